/*
 * Checks props and the showroom on Scenes from the example. Only the player's bike collects a
 * prop, N2O fills the tank, and Invincible turns a hit into knocking the car away. Buying takes
 * gold, saves it, and is remembered per bike name, and showroom wheels turn while the run is over.
 */
using UnityEngine;
using Xunit;

public class PropsTests
{
    [Fact]
    public void TheBikeCollectsAnN2OPropAndTrafficDoesNot()
    {
        Scene scene = Scene.LoadGame(PropsType.N2O, 0, 10, 4, 200);
        Scene.Touch(scene.traffic[0], scene.prop);
        Assert.True(scene.prop.gameObject.activeSelf);

        // The bike starts at z 0 and the prop at z 10, so Frame's 3-along test brings them
        // together within the 2 s.
        scene.Run(2);
        Assert.False(scene.prop.gameObject.activeSelf);
        Assert.Equal(100, scene.bike.N2O);
        scene.bike.UseN2O(true);
        Assert.True(scene.bike.isUseN2O);
    }

    [Fact]
    public void AnInvinciblePropLetsTheBikeKnockTrafficAway()
    {
        Scene scene = Scene.LoadGame(PropsType.Invincible, 0, 10, 0, 200);
        scene.Run(2);
        Car car = scene.traffic[0];
        Scene.Touch(scene.bike, car);
        Assert.Equal(GameStatus.Gaming, GameDate.gameStatus);
        Assert.Equal(1, GameDate.hitCarNumber);
        Assert.Equal(1, RideTests.Playing("car_crash"));
        Assert.True(car.rigidbody.useGravity);
        Assert.False(car.collider.isTrigger);
        Assert.True(car.rigidbody.velocity.y > 0);
    }

    [Fact]
    public void ToBuyMarksTheBikeBoughtTakesItsPriceAndSaves()
    {
        PlayerDate.playerGold = 100;
        Car bike = Scene.LoadShowroom("Bought bike").bike;
        bike.Init();
        Assert.False(bike.purchased);
        bike.ToBuy();
        // 100 - 70 gives a price of 30, both in memory and in PlayerPrefs.
        Assert.Equal(70, PlayerDate.playerGold);
        Assert.Equal(70, PlayerPrefs.GetInt("PlayerGold"));

        Car same = Scene.LoadShowroom("Bought bike").bike;
        same.Init();
        Assert.True(same.purchased);
        Car other = Scene.LoadShowroom("Other bike").bike;
        other.Init();
        Assert.False(other.purchased);
    }

    [Fact]
    public void ShowroomWheelsTurnAt120DegreesASecond()
    {
        GameManger.GameOver(); // the run before the showroom has ended
        Scene scene = Scene.LoadShowroom("Shown bike");
        scene.bike.Init();
        scene.Run(1);
        // -120 after 1 s, checked to 2 decimal places.
        Assert.Equal(-120, scene.bike.motoWheelF.localEulerAngles.x, 2);
    }
}
