/*
 * Drives one vehicle on a three-lane road, acting as the player or as an AI car depending on
 * carType. Each frame Update sends the player to Move (only while GameDate.gameStatus is Gaming)
 * and general AI to AIMove, unless GameDate.gamePuash is set. Both paths steer through Shift,
 * which relies on canShift to hold x within ±GameSetting.maxShiftDir. Init must run first to reset
 * lane-change state, read the purchase flag and set up CarEffects, and Start caches the transform
 * the movement code uses. Speed factors and distance are shared through static GameDate, and
 * OnTriggerEnter either ends the game or knocks enemies aside.
 */
using UnityEngine;

public class Car : MonoBehaviour
{
    /// <summary>
    /// Set to Time.time by Invincible.
    /// </summary>
    private float time;
    public bool isMotorcycle = false;

    public GameObject biker;

    public Transform motoWheelF;
    public Transform motoWheelB;

    public CarType carType;
    private CarEffects carEffects;

    [HideInInspector]
    public bool show = true;
    [HideInInspector]
    public bool defulOpen = false;
    [HideInInspector]
    public bool purchased = false;
    [HideInInspector]
    public int price = 30;


    /// <summary>
    /// Rider's rest rotation, captured in Init; Move adds lean offsets to this base each frame so
    /// the lean does not build up.
    /// </summary>
    private Vector3 bikerAngle;

    [HideInInspector]
    public float moveSpeed = 30.0f;
    [HideInInspector]
    public float accel = 10.0f;

    private float targetSpeed;


    [HideInInspector]
    public float shiftSpeed = 20.0f;

    [HideInInspector]
    public int shiftNumber = 0;
    /// <summary>
    /// Steering strength that scales both sideways distance and lean in Shift: taken from
    /// |acceleration.x| for the player, and set to 0.15 or 0.5 by AIMove.
    /// </summary>
    private float shiftAngle = 0.0f;

    /// <summary>
    /// Handle to the "Shift" sound, kept so Move can stop it once tilt returns to zero.
    /// </summary>
    AudionObject audionObj;

    private bool brakeing = false;



    private bool useN2O = false;

    private bool isInvincible = false;


    private Vector3 target;

    /// <summary>
    /// Lane the AI car occupies (0..2); curTrackNumber is the lane it is heading for, and AIMove
    /// sets the two equal when the move finishes.
    /// </summary>
    private int trackNmuber = 1;

    private int curTrackNumber = 1;



    private float curMoveSpeed = 0.0f;

    [HideInInspector]
    public float maxN2O = 100;

    private float curN2O = 0f;

    private bool canMove = true;

    /// <summary>
    /// Target lean set by Shift; curAngles is eased toward it in Move.
    /// </summary>
    private float myAngles;

    private float curAngles;

    private Transform myTransform;

    public bool isBrakes
    {
        set { brakeing = value; }
        get { return brakeing; }
    }

    public bool isUseN2O
    {
        get { return useN2O; }
    }

    public bool invincible
    {

        set { isInvincible = value; }
        get { return isInvincible; }
    }

    public float getMoveSpeed
    {
        get { return curMoveSpeed; }
    }

    public float N2O
    {
        // Clamps to the range 0 to maxN2O: with maxN2O 100, 150 stores 100 and -5 stores 0.
        set
        {
            if (value >= 0 && value <= maxN2O)
                curN2O = value;
            if (value < 0)
                curN2O = 0;
            if (value > maxN2O)
                curN2O = maxN2O;

        }
        get
        {
            return curN2O;
        }
    }

    public float getMaxN2O
    {

        get { return maxN2O; }
    }

    /// <summary>
    /// Resets lane-change and braking state, so it must run before each use of the car.
    /// </summary>
    public void Init()
    {
        shifted = false;
        canMove = true;
        isBrakes = false;
        shiftNumber = 0;

        if (isMotorcycle && biker != null)
        {
            bikerAngle = biker.transform.localEulerAngles;
            if (Application.loadedLevelName == "Game")
            {
                biker.SetActive(true);
            }
            else
            {
                biker.SetActive(true);
            }


        }

        // The key is built from the GameObject name, the same key ToBuy writes, so the purchase is
        // kept per object name.
        if (PlayerPrefs.GetString("BuyCar" + this.gameObject.name) == "Buy")
        {

            purchased = true;
        }

        switch (carType)
        {
            case CarType.Player:

                if (carEffects == null)
                {
                    carEffects = this.GetComponent<CarEffects>();
                }
                carEffects.Init();

                break;
            case CarType.GeneralAI:
                // The integer overload excludes the maximum, so AI speed is a whole number from 5
                // to 24.
                moveSpeed = Random.Range(5, 25);


                if (carEffects == null)
                {
                    carEffects = this.GetComponent<CarEffects>();
                }
                carEffects.Init();


                break;
            case CarType.BlockAI:
                break;
            default:

                break;
        }
    }

    public void ToBuy()
    {
        // Deducts price from PlayerDate.playerGold and saves it.
        PlayerPrefs.SetString("BuyCar" + this.gameObject.name, "Buy");
        purchased = true;
        PlayerDate.playerGold -= price;
        PlayerDate.Save();

    }

    public void SetTrackNumber(int no)
    {

        // Setting both fields places the AI car in this lane with no lane change pending.
        trackNmuber = no;
        curTrackNumber = no;
    }

    // Use this for initialization
    void Start()
    {
        myTransform = transform;
    }

    // Update is called once per frame
    void Update()
    {
        // While gamePuash is set no car moves, but the menu wheel spin below still runs.
        if (!GameDate.gamePuash)
            switch (carType)
            {
                case CarType.Player:
                    rigidbody.WakeUp();
                    if (GameDate.gameStatus == GameStatus.Gaming)
                    {
                        Move();
                    }

                    break;
                case CarType.GeneralAI:
                    AIMove();
                    break;
                case CarType.BlockAI:

                    break;
                default:

                    break;
            }

        // Outside the "Game" scene the wheels turn at a fixed 120 degrees per second for display.
        if (Application.loadedLevelName != "Game")
        {
            motoWheelF.Rotate(-120 * Time.deltaTime, 0, 0);
            motoWheelB.Rotate(-120 * Time.deltaTime, 0, 0);
        }
    }

    public void Move()
    {
        if (!isBrakes)
        {
            // For example, moveSpeed 30, speedMultiple 1 and throttleSpeed 2 give a target of 60.
            targetSpeed = moveSpeed * GameDate.speedMultiple * GameDate.throttleSpeed;
        }
        else
        {
            targetSpeed = 0;
        }

        // Speed steps toward the target by accel per second, so it hovers around the target
        // without settling on it; braking slows four times as fast and stops at 0.
        if (curMoveSpeed < targetSpeed)
        {
            curMoveSpeed += Time.deltaTime * accel;
        }
        else if (!isBrakes)
        {

            curMoveSpeed -= Time.deltaTime * accel;
        }
        else
        {

            curMoveSpeed -= Time.deltaTime * accel * 4;

            if (curMoveSpeed <= 0)
            {
                curMoveSpeed = 0;
            }
        }



        motoWheelF.Rotate(-20 * curMoveSpeed * Time.deltaTime, 0, 0);
        motoWheelB.Rotate(-20 * curMoveSpeed * Time.deltaTime, 0, 0);



        GameDate.gameDistance += curMoveSpeed * Time.deltaTime;

        myTransform.Translate(0, 0, curMoveSpeed * Time.deltaTime);

        // Each frame closes deltaTime*6 of the gap, which is about 10% at 60 fps; yaw is twice the
        // lean and roll is its negative.
        curAngles += (myAngles - curAngles) * Time.deltaTime * 6;
        myTransform.localEulerAngles = new Vector3(0, curAngles * 2, -curAngles);

        // The rider gets the same yaw and roll offsets on top of the rest rotation, not the
        // doubled yaw.
        biker.transform.localEulerAngles = bikerAngle + new Vector3(0, -curAngles, -curAngles);

        Vector3 ac = Input.acceleration;

        // In the editor the A and D keys replace device tilt with a fixed ±0.5, and no key means
        // zero tilt.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            if (Input.GetKey(KeyCode.A))
            {

                ac = new Vector3(-0.5f, 0, 0);
            }
            else if (Input.GetKey(KeyCode.D))
            {

                ac = new Vector3(0.5f, 0, 0);
            }
            else
            {
                ac = new Vector3(0, 0, 0);
            }
        }

        // Sign picks the direction and size sets the strength; tilt beyond 0.4 also plays the
        // shift sound, and zero tilt clears the lean and stops it.
        shiftAngle = Mathf.Abs(ac.x);
        if (ac.x < 0)
        {
            Shift(true);

            if (ac.x < -0.4f)
            {
                audionObj = AudionManger.inter.Play("Shift", false, true);
            }

        }
        else if (ac.x > 0)
        {

            Shift(false);

            if (ac.x > 0.4f)
            {
                audionObj = AudionManger.inter.Play("Shift", false, true);
            }
        }
        else
        {
            shiftNumber = 0;
            myAngles = 0;
            if (audionObj != null)
            {
                audionObj.Stop();
                audionObj = null;
            }
        }
    }

    /// <summary>
    /// Braking also empties the N2O tank and turns the boost off.
    /// </summary>
    public void Brakes(bool doIt)
    {

        if (doIt)
        {
            AudionManger.inter.Play("Brakes", false, true);
        }
        isBrakes = doIt;
        N2O = 0;
        UseN2O(false);
    }

    /// <summary>
    /// Doubles the player's target speed through GameDate.throttleSpeed while held.
    /// </summary>
    public void Throttle(bool doIt)
    {

        if (doIt)
        {
            GameDate.throttleSpeed = 2;
        }
        else
        {
            GameDate.throttleSpeed = 1;
        }
    }

    public void UseN2O(bool use)
    {

        // The boost can only start with a full tank; turning it off is always allowed.
        if (use && N2O < maxN2O)
        {
            return;
        }

        if (use)
        {
            AudionManger.inter.Play("UseN2O");
        }

        useN2O = use;
    }

    public void Invincible()
    {

        isInvincible = true;
        time = Time.time;

    }

    private void AIMove()
    {

        if (canMove)
        {
            // After game over, an AI car more than 5 units behind the player and within 3 units of
            // it sideways steers away at strength 0.5: lanes 0 and 1 go right, lane 2 goes left.
            if (GameManger.getCurCar.transform.position.z - myTransform.position.z > 5 && GameDate.gameStatus == GameStatus.GameOver)
            {
                if (Mathf.Abs(myTransform.position.x - GameManger.getCurCar.transform.position.x) < 3.0f)
                {
                    if (trackNmuber == 0)
                    {
                        Shift(false);
                    }
                    if (trackNmuber == 1)
                    {
                        Shift(false);
                    }
                    if (trackNmuber == 2)
                    {
                        Shift(true);
                    }
                    shiftAngle = 0.5f;
                }
            }


            // While LoadScene.InCarDir returns true the car moves at 5 units per second instead of
            // moveSpeed.
            if (LoadScene.InCarDir(this, 20.0f))
            {

                myTransform.Translate(0, 0, 5 * Time.deltaTime);
            }
            else
            {
                myTransform.Translate(0, 0, moveSpeed * Time.deltaTime);
            }


            // Distance ahead of the player; the lane decision is made once within 80 units,
            // because AIToShift latches shifted.
            float tz = myTransform.position.z - GameManger.getCurCar.transform.position.z;

            if (tz < 80)
            {
                AIToShift();
            }


            // The lane change only moves while the car is under 40 or at least 80 units ahead, so
            // a choice made at 60 units waits until the car is within 40.
            if (tz < 40 || tz >= 80)
            {

                // Lane centres are 4 units apart: lane 0 at -4, lane 1 at 0, lane 2 at 4.
                float targetTrackX = curTrackNumber * 4 - 4;

                if (curTrackNumber != trackNmuber)
                {
                    if (curTrackNumber < trackNmuber)
                    {

                        shiftAngle = 0.15f;

                        Shift(true);
                        // The change ends once x passes the target lane centre, after which the
                        // occupied lane is updated and steering stops.
                        if (myTransform.position.x < targetTrackX)
                        {
                            trackNmuber = curTrackNumber;
                            shiftAngle = 0;
                            shiftNumber = 0;
                        }
                    }
                    else
                    {

                        shiftAngle = 0.15f;
                        Shift(false);

                        if (myTransform.position.x > targetTrackX)
                        {
                            trackNmuber = curTrackNumber;
                            shiftAngle = 0;
                            shiftNumber = 0;
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Latches after the first AIToShift call, so each AI car decides at most once until Init
    /// clears it.
    /// </summary>
    private bool shifted = false;


    public void AIToShift()
    {

        // Cars already beside the player, cars with AI shifting turned off, and cars after game
        // over never change lanes, and the decision still counts as made.
        if (shifted || Mathf.Abs(myTransform.position.x - GameManger.getCurCar.transform.position.x) < 3.0f || GameSetting.aiShiftOff || GameDate.gameStatus == GameStatus.GameOver)
        {
            shifted = true;
            return;
        }
        shifted = true;

        // The integer range gives 0 or 1, so only half of the cars change lanes.
        int r = Random.Range(0, 2);

        if (r != 0)
        {
            return;
        }

        // Moves one lane toward the player's side, limited to lanes 0 to 2.
        if (myTransform.position.x < GameManger.getCurCar.transform.position.x && curTrackNumber < 2)
        {

            curTrackNumber++;
            shiftNumber = 1;

        }

        if (myTransform.position.x > GameManger.getCurCar.transform.position.x && curTrackNumber > 0)
        {

            curTrackNumber--;
            shiftNumber = -1;
        }
    }

    private void Shift(bool left)
    {
        // The player's sideways speed scales with current speed, capped at full: curMoveSpeed 15
        // with moveSpeed 30 gives ss 0.5, so shiftSpeed 20 becomes 10. AI cars use full
        // shiftSpeed, but lean still uses ss.
        float ss = curMoveSpeed / moveSpeed;
        if (ss > 1)
            ss = 1;
        float cshiftSpeed = shiftSpeed * ss;
        if (carType != CarType.Player)
            cshiftSpeed = shiftSpeed;
        if (left)
        {
            if (canShift)
            {
                // Moves cshiftSpeed*shiftAngle units per second sideways and leans up to
                // 30*shiftAngle*ss degrees.
                myTransform.Translate(-cshiftSpeed * shiftAngle * Time.deltaTime, 0, 0);
                myAngles = -30 * shiftAngle * ss;
            }
            else
            {
                myAngles = 0;
            }
        }
        else
        {

            if (canShift)
            {
                myTransform.Translate(cshiftSpeed * shiftAngle * Time.deltaTime, 0, 0);
                myAngles = 30 * shiftAngle * ss;
            }
            else
            {
                myAngles = 0;
            }
        }

    }

    /// <summary>
    /// Outside the limits the getter moves the car back to the edge and returns false, so that
    /// frame there is no sideways movement and the lean drops to 0.
    /// </summary>
    private bool canShift
    {
        get
        {
            if (myTransform.position.x >= -GameSetting.maxShiftDir && myTransform.position.x <= GameSetting.maxShiftDir)
            {
                return true;
            }
            else
            {
                if (myTransform.position.x < -GameSetting.maxShiftDir)
                {
                    myTransform.position = new Vector3(-GameSetting.maxShiftDir, myTransform.position.y, myTransform.position.z);
                }
                if (myTransform.position.x > GameSetting.maxShiftDir)
                {
                    myTransform.position = new Vector3(GameSetting.maxShiftDir, myTransform.position.y, myTransform.position.z);
                }

                return false;
            }

        }
    }

    private void OnTriggerEnter(Collider other)
    {

        switch (other.tag)
        {
            case "Enemy":

                if (carType == CarType.Player)
                {

                    // An invincible player knocks the enemy away: it becomes a physical body and
                    // gets a force of 100 times (dx, 6*dz, 1) at the midpoint. An enemy 1 unit
                    // right and 2 ahead gets (100, 1200, 100).
                    if (invincible)
                    {
                        other.rigidbody.useGravity = true;
                        other.isTrigger = false;
                        GameDate.hitCarNumber++;
                        AudionManger.inter.Play("car_crash");
                        Vector3 ao = other.transform.position - this.myTransform.position;
                        Vector3 forcev = new Vector3(ao.x, ao.z * 6, 1);

                        other.rigidbody.AddForceAtPosition(forcev * 100.0f, myTransform.position + ao * 0.5f);


                    }
                    else
                    {
                        // Otherwise the game ends, the boost is cut, and the car turns into a
                        // physical body with a random integer spin of -30 to 29 on each axis and
                        // an impulse of 6 to 11 along (0, 0.5, 1).
                        GameManger.GameOver();
                        AudionManger.inter.Play("CarHit");
                        GameCamera.mainCamera.animation.Play();
                        UseN2O(false);
                        N2O = 0;
                        rigidbody.useGravity = true;

                        this.collider.isTrigger = false;
                        rigidbody.angularVelocity = new Vector3(Random.Range(-30, 30), Random.Range(-30, 30), Random.Range(-30, 30));
                        rigidbody.AddForce(new Vector3(0, 0.5f, 1) * Random.Range(6, 12), ForceMode.Impulse);
                    }
                }
                else
                {
                    // AI cars hit by an enemy stop only after game over.
                    if (GameDate.gameStatus == GameStatus.GameOver)
                    {
                        canMove = false;
                    }
                }
                break;
            case "Player":
                // Any car touching the player stops its AI movement for good, since nothing shown
                // sets canMove back except Init.
                canMove = false;

                break;
            case "Props":
                if (carType == CarType.Player)
                {
                    other.GetComponent<Props>().Initiate();
                }
                break;
            case "MainCamera":

                GameCamera.mainCamera.animation.Play();

                break;
            default:

                break;
        }
    }
}
