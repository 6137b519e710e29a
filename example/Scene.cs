using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part, which Unity plays in the game: builds a scene as Unity would load it, sends
/// Awake, Start and Update to its objects, and OnTriggerEnter when two of them meet.
/// </summary>
public class Scene
{
    public readonly List<GameObject> objects = new List<GameObject>();
    public readonly List<Car> traffic = new List<Car>();
    private readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
    public EnvironmentSetting environment;
    public Animation cameraShake;
    public Car bike;
    public Props prop;

    /// <summary>
    /// Loads the "Game" scene: the bike at x 0, z 0, a prop of that type at (propX, propZ), and a
    /// traffic car at each (x, z) pair of trafficXZ.
    /// </summary>
    public static Scene LoadGame(PropsType propsType, float propX, float propZ, params float[] trafficXZ)
    {
        Application.loadedLevelName = "Game";
        Input.acceleration = new Vector3(0, 0, 0);
        Input.keysHeld.Clear();
        Scene scene = new Scene();

        scene.environment = scene.Add("Environment", 0, 0).AddComponent<EnvironmentSetting>();
        scene.environment.daySkyBox = new Material { name = "DaySky" };
        scene.environment.nightSkyBox = new Material { name = "NightSky" };
        scene.environment.sun = scene.Add("Sun", 0, 0).AddComponent<Light>();
        scene.environment.ambientSun = scene.Add("AmbientSun", 0, 0).AddComponent<Light>();

        GameObject camera = scene.Add("Camera", 0, -10, "MainCamera");
        camera.AddComponent<GameCamera>();
        camera.AddComponent<Collider>();
        scene.cameraShake = camera.AddComponent<Animation>();

        scene.Add("Audio", 0, 0).AddComponent<AudionManger>().clips = new[] { "Shift", "Brakes", "UseN2O", "car_crash", "CarHit" }
            .Select(n => new AudioClip { name = n, length = 1 }).ToArray();

        scene.bike = scene.AddCar("Moto", CarType.Player, 0, 0);
        scene.Add("GameManger", 0, 0).AddComponent<GameManger>().curCar = scene.bike;
        for (int i = 0; i < trafficXZ.Length; i += 2)
        {
            scene.traffic.Add(scene.AddCar("Car" + i / 2, CarType.GeneralAI, trafficXZ[i], trafficXZ[i + 1]));
        }
        scene.Add("LoadScene", 0, 0).AddComponent<LoadScene>().cars = scene.traffic.ToArray();

        GameObject prop = scene.Add("Prop", propX, propZ, "Props");
        prop.AddComponent<Collider>().isTrigger = true;
        scene.prop = prop.AddComponent<Props>();
        scene.prop.propsType = propsType;

        scene.Send("Awake");
        scene.Send("Start");
        return scene;
    }

    /// <summary>Loads a showroom level with one bike on show under that name.</summary>
    public static Scene LoadShowroom(string bikeName)
    {
        Application.loadedLevelName = "Showroom";
        Scene scene = new Scene();
        scene.bike = scene.AddCar(bikeName, CarType.Player, 0, 0);
        scene.Send("Awake");
        scene.Send("Start");
        return scene;
    }

    public GameObject Add(string name, float x, float z, string tag = "Untagged")
    {
        GameObject gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.position = new Vector3(x, 0, z);
        objects.Add(gameObject);
        return gameObject;
    }

    private Car AddCar(string name, CarType carType, float x, float z)
    {
        GameObject gameObject = Add(name, x, z, carType == CarType.Player ? "Player" : "Enemy");
        Car car = gameObject.AddComponent<Car>();
        car.carType = carType;
        car.isMotorcycle = carType == CarType.Player;
        car.biker = new GameObject("Biker");
        car.motoWheelF = new GameObject("WheelF").transform;
        car.motoWheelB = new GameObject("WheelB").transform;
        CarEffects effects = gameObject.AddComponent<CarEffects>();
        effects.n2oFlame = new GameObject("N2OFlame");
        effects.brakeLight = new GameObject("BrakeLight");
        gameObject.AddComponent<Rigidbody>();
        gameObject.AddComponent<Collider>().isTrigger = true;
        return car;
    }

    public void Send(string message)
    {
        foreach (GameObject gameObject in objects.Where(o => o.activeSelf).ToList())
        {
            gameObject.SendMessage(message);
        }
    }

    /// <summary>Runs the frames of that many seconds at 50 frames a second.</summary>
    public void Run(float seconds)
    {
        for (int i = 0; i < Mathf.RoundToInt(seconds * 50); i++)
        {
            Frame(0.02f);
        }
    }

    /// <summary>
    /// One frame: Update, then the physics engine's part. Two colliders, one a trigger, that come
    /// within 2 across and 3 along of each other meet once while they stay so.
    /// </summary>
    public void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        Send("Update");

        List<Collider> colliders = objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
        for (int i = 0; i < colliders.Count; i++)
        {
            for (int j = i + 1; j < colliders.Count; j++)
            {
                Collider a = colliders[i], b = colliders[j];
                Vector3 d = a.transform.position - b.transform.position;
                if (!(a.isTrigger || b.isTrigger) || Mathf.Abs(d.x) >= 2 || Mathf.Abs(d.z) >= 3)
                {
                    touching.Remove((a, b));
                }
                else if (touching.Add((a, b)))
                {
                    Touch(a, b);
                }
            }
        }
    }

    /// <summary>Sends OnTriggerEnter to both, each with the other's collider.</summary>
    public static void Touch(Component a, Component b)
    {
        a.gameObject.SendMessage("OnTriggerEnter", b.collider);
        b.gameObject.SendMessage("OnTriggerEnter", a.collider);
    }
}
