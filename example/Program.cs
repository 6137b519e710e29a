/*
 * Picks day or night from the first argument, seeds saved gold, loads a Game scene and feeds its
 * bike throttle, tilt, N2O and brake inputs in turn, printing the run's state after each step.
 * Each input stays set until it is changed. Frames then run until a hit on traffic ends the run,
 * and a showroom buys the bike and is reopened to show that the purchase is kept.
 */
using System;
using System.Linq;
using UnityEngine;

// Starts the game as Unity would: the Game scene by day, or by night when the first argument is
// "night", ridden frame by frame with the tilt and the buttons; then the showroom.
EnvironmentSetting.environmentType = args.Length > 0 && args[0] == "night" ? EnvironmentType.night : EnvironmentType.day;
// PlayerDate reads this key once, in its static constructor, so the value must be set before
// PlayerDate is first used.
PlayerPrefs.SetInt("PlayerGold", 100); // gold saved by earlier runs

// The prop is at x 0, z 40, then three traffic cars at (-4, 250), (0, 120) and (4, 200), in lanes
// 0, 1 and 2.
Scene scene = Scene.LoadGame(PropsType.N2O, 0, 40, -4, 250, 0, 120, 4, 200);
Car bike = scene.bike;
Console.WriteLine($"environment {EnvironmentSetting.environmentType}: fog {RenderSettings.fog}, ambient light {RenderSettings.ambientLight}, skybox {RenderSettings.skybox.name}, sun {(scene.environment.sun.gameObject.activeSelf ? "on" : "off")}, ambient sun {scene.environment.ambientSun.intensity}");

void Show(string step)
{
    Console.WriteLine($"{step}: {GameDate.gameStatus}, bike speed {bike.getMoveSpeed:0.0}, x {bike.transform.position.x:0.0}, N2O {bike.N2O}, boost {bike.isUseN2O}, distance {GameDate.gameDistance:0}, hits {GameDate.hitCarNumber}, sounds [{string.Join(" ", AudionManger.inter.audionObjects.Where(o => o.isPlaying).Select(o => o.gameObject.name))}]");
    foreach (Car car in scene.traffic)
    {
        Console.WriteLine($"  {car.gameObject.name}: speed {car.moveSpeed}, lane {Mathf.RoundToInt(car.transform.position.x / 4) + 1}, {car.transform.position.z - bike.transform.position.z:0} ahead");
    }
}

Show("start");
scene.Run(2);
Show("rode 2 s");
bike.Throttle(true);
scene.Run(2);
Show("throttle held 2 s, through the N2O prop");
Input.acceleration = new Vector3(-0.5f, 0, 0);
scene.Run(0.4f);
Show("tilted left 0.4 s");
Input.acceleration = new Vector3(0, 0, 0);
scene.Run(0.2f);
Show("level again");
bike.UseN2O(true);
scene.Run(0.5f);
Show("N2O button");
bike.Brakes(true);
scene.Run(1);
bike.Brakes(false);
Show("brake held 1 s");
// At most 3000 frames of 0.02 s, which is 60 s, stopping as soon as a hit ends the run.
for (int i = 0; i < 3000 && GameDate.gameStatus == GameStatus.Gaming; i++)
{
    scene.Frame(0.02f);
}
Show($"ran into traffic: bike thrown at {bike.rigidbody.velocity}, camera shaking {scene.cameraShake.isPlaying}");
scene.Run(2);
Show("2 s after the crash");

Scene showroom = Scene.LoadShowroom("Moto");
// The showroom has no GameManger to call Init from Start.
showroom.bike.Init(); // as the showroom does when it shows a bike
showroom.Run(1);
Console.WriteLine($"showroom: wheel turned {showroom.bike.motoWheelF.localEulerAngles.x} degrees in 1 s, bought {showroom.bike.purchased}, gold {PlayerDate.playerGold}");
showroom.bike.ToBuy();
Console.WriteLine($"buy button: bought {showroom.bike.purchased}, gold {PlayerDate.playerGold}, saved gold {PlayerPrefs.GetInt("PlayerGold")}");
Car again = Scene.LoadShowroom("Moto").bike;
again.Init();
Console.WriteLine($"showroom opened again: bought {again.purchased}");
