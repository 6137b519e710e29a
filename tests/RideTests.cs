/*
 * Drives Game scenes frame by frame and checks the ride: lighting by environment, speed settling
 * at 30 or at 60 with the throttle, steering by tilt or editor keys inside the road, braking, the
 * N2O tank and boost, and a crash on traffic. Each LoadGame's GameManger.Start resets status,
 * distance and hits, so a GameOver left by one test does not carry into the next scene.
 */
using UnityEngine;
using Xunit;

// The game keeps its state in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RideTests
{
    /// <summary>
    /// Counts sounds of that name still playing; a non-looping clip counts for its length, which is
    /// 1 s for every clip Scene loads.
    /// </summary>
    internal static int Playing(string name) => AudionManger.inter.audionObjects.FindAll(o => o.isPlaying && o.gameObject.name == name).Count;

    [Fact]
    public void DayAndNightLightTheScene()
    {
        EnvironmentSetting.environmentType = EnvironmentType.night;
        // The environment type is set before loading because the lighting is already applied when
        // LoadGame returns; the prop at z 500 stays out of reach.
        Scene night = Scene.LoadGame(PropsType.N2O, 0, 500);
        Assert.Equal(new Color(0.1f, 0.2f, 0.3f, 1), RenderSettings.ambientLight);
        Assert.Equal("NightSky", RenderSettings.skybox.name);
        Assert.False(night.environment.sun.gameObject.activeSelf);
        Assert.Equal(1, night.environment.ambientSun.intensity);

        EnvironmentSetting.environmentType = EnvironmentType.day;
        Scene day = Scene.LoadGame(PropsType.N2O, 0, 500);
        Assert.False(RenderSettings.fog);
        Assert.Equal(new Color(0.43f, 0.48f, 0.52f, 1), RenderSettings.ambientLight);
        Assert.Equal("DaySky", RenderSettings.skybox.name);
        Assert.True(day.environment.sun.gameObject.activeSelf);
        Assert.Equal(0.5f, day.environment.ambientSun.intensity);
    }

    [Fact]
    public void SpeedEasesToItsTargetAndStopsWhilePausedOrOver()
    {
        Scene scene = Scene.LoadGame(PropsType.N2O, 0, 5000);
        Car bike = scene.bike;
        scene.Run(4);
        Assert.InRange(bike.getMoveSpeed, 29.8f, 30.2f);
        Assert.Equal(bike.transform.position.z, GameDate.gameDistance, 2);
        // The front wheel turns -20 degrees per unit travelled, so its angle tracks z.
        Assert.Equal(-20 * bike.transform.position.z, bike.motoWheelF.localEulerAngles.x, 2);

        bike.Throttle(true);
        scene.Run(4);
        bike.Throttle(false);
        // Holding the throttle doubles the settled speed to 60.
        Assert.InRange(bike.getMoveSpeed, 59.8f, 60.2f);

        // Neither a pause nor GameOver moves the bike.
        float z = bike.transform.position.z;
        GameDate.gamePuash = true;
        scene.Run(1);
        GameDate.gamePuash = false;
        Assert.Equal(z, bike.transform.position.z);
        GameManger.GameOver();
        scene.Run(1);
        Assert.Equal(z, bike.transform.position.z);
    }

    [Fact]
    public void TiltSteersInsideTheRoadAndPlaysTheShiftSoundOnce()
    {
        Scene scene = Scene.LoadGame(PropsType.N2O, 0, 5000);
        Car bike = scene.bike;
        scene.Run(3);
        Input.acceleration = new Vector3(-0.5f, 0, 0);
        scene.Run(0.2f);
        // Half tilt for 10 frames moves the bike 2 units left, which is 10 a second, leans it, and
        // starts one Shift sound.
        Assert.Equal(-2, bike.transform.position.x, 1);
        Assert.True(bike.transform.localEulerAngles.z > 0);
        Assert.Equal(1, Playing("Shift"));

        scene.Run(2);
        // Held tilt stops just past the road edge, within 0.2 of -maxShiftDir.
        Assert.InRange(bike.transform.position.x, -GameSetting.maxShiftDir - 0.2f, -GameSetting.maxShiftDir);
        Input.acceleration = new Vector3(0, 0, 0);
        scene.Frame(0.02f);
        Assert.Equal(0, Playing("Shift"));

        // In the editor a held D moves x right, from near -5 to between -3.3 and -2.9 in 0.2 s,
        // despite the left tilt.
        Application.platform = RuntimePlatform.WindowsEditor;
        Input.acceleration = new Vector3(-0.5f, 0, 0);
        Input.keysHeld.Add(KeyCode.D);
        scene.Run(0.2f);
        // Restored at once so later tests run as Android; LoadGame clears keysHeld.
        Application.platform = RuntimePlatform.Android;
        Assert.InRange(bike.transform.position.x, -3.3f, -2.9f);
    }

    [Fact]
    public void BrakingSlowsFourTimesFasterToZeroAndEndsBoost()
    {
        Scene scene = Scene.LoadGame(PropsType.N2O, 0, 5000);
        Car bike = scene.bike;
        bike.N2O = 100;
        bike.UseN2O(true);
        scene.Run(3);
        bike.Brakes(true);
        Assert.Equal(0, bike.N2O);
        Assert.False(bike.isUseN2O);
        Assert.Equal(1, Playing("Brakes"));
        scene.Run(0.5f);
        // 0.5 s of braking leaves about 10, and 1 s stops the bike at exactly 0, not below.
        Assert.InRange(bike.getMoveSpeed, 9.7f, 10.3f);
        Assert.True(bike.GetComponent<CarEffects>().brakeLight.activeSelf);
        scene.Run(0.5f);
        bike.Brakes(false);
        Assert.Equal(0, bike.getMoveSpeed);
    }

    [Fact]
    public void N2OTankClampsAndBoostStartsOnlyWhenFull()
    {
        Scene scene = Scene.LoadGame(PropsType.N2O, 0, 5000);
        Car bike = scene.bike;
        bike.N2O = 150;
        Assert.Equal(100, bike.N2O);
        bike.N2O = -5;
        Assert.Equal(0, bike.N2O);

        bike.N2O = 99;
        bike.UseN2O(true);
        Assert.False(bike.isUseN2O);
        bike.N2O = 100;
        bike.UseN2O(true);
        // CarEffects.Update copies isUseN2O to the flame, so a frame must run first.
        scene.Frame(0.02f);
        Assert.True(bike.isUseN2O);
        Assert.Equal(1, Playing("UseN2O"));
        Assert.True(bike.GetComponent<CarEffects>().n2oFlame.activeSelf);
    }

    [Fact]
    public void HittingTrafficEndsTheRunAndThrowsTheBike()
    {
        Scene scene = Scene.LoadGame(PropsType.N2O, 0, 5000, 0, 20);
        // Touching the camera's collider shakes it but leaves the run going; a fresh scene follows
        // so the shake checked below comes from the hit.
        Scene.Touch(scene.bike, scene.cameraShake);
        Assert.True(scene.cameraShake.isPlaying);
        Assert.Equal(GameStatus.Gaming, GameDate.gameStatus);

        scene = Scene.LoadGame(PropsType.N2O, 0, 5000, 0, 20);
        Scene.Touch(scene.bike, scene.traffic[0]);
        Assert.Equal(GameStatus.GameOver, GameDate.gameStatus);
        Assert.Equal(1, Playing("CarHit"));
        Assert.True(scene.cameraShake.isPlaying);
        Assert.True(scene.bike.rigidbody.useGravity);
        Assert.False(scene.bike.collider.isTrigger);
        Assert.True(scene.bike.rigidbody.velocity.z > 0);
        // Without invincibility, a hit is not counted in hitCarNumber.
        Assert.Equal(0, GameDate.hitCarNumber);
    }
}
