/*
 * Checks traffic on Scenes from the example. Cars draw whole-number speeds from 5 to 24, slow to 5
 * behind a car in their lane, and near the bike some decide once to move one lane toward it. Lane
 * changes stop when turned off, when the bike is in line, or after GameOver. After a crash, cars
 * behind swerve while struck cars stop.
 */
using UnityEngine;
using Xunit;

public class TrafficTests
{
    // Eight cars in lane 0 behind the bike, which stands in lane 1.
    private static Scene LaneZeroTraffic()
    {
        // Seed 1 fixes which cars decide to move, so the split into moving and staying repeats.
        Random.InitState(1);
        return Scene.LoadGame(PropsType.N2O, 0, 5000, -4, -30, -4, -35, -4, -40, -4, -45, -4, -50, -4, -55, -4, -60, -4, -65);
    }

    [Fact]
    public void TrafficDrivesAtItsSpeedAndCrawlsBehindACarInItsLane()
    {
        Scene scene = Scene.LoadGame(PropsType.N2O, 0, 5000, 4, 200, 4, 210, -4, 200);
        foreach (Car car in scene.traffic)
        {
            Assert.InRange(car.moveSpeed, 5, 24);
            Assert.Equal(System.Math.Floor(car.moveSpeed), car.moveSpeed);
        }
        scene.Run(0.2f);
        // Car0 is 10 behind Car1 in lane 2, so it crawls at 5: 200 + 5 × 0.2 = 201. The other cars
        // keep their own speeds.
        Assert.Equal(201, scene.traffic[0].transform.position.z, 2);
        Assert.Equal(210 + scene.traffic[1].moveSpeed * 0.2f, scene.traffic[1].transform.position.z, 2);
        Assert.Equal(200 + scene.traffic[2].moveSpeed * 0.2f, scene.traffic[2].transform.position.z, 2);
    }

    [Fact]
    public void TrafficNearTheBikeDecidesOnceToMoveOneLaneTowardIt()
    {
        Scene scene = LaneZeroTraffic();
        scene.Run(1);
        // Moving at 0.15 of shiftSpeed 20, a car that chose to move is at x -1 after 1 s.
        Car[] moving = System.Array.FindAll(scene.traffic.ToArray(), c => System.Math.Abs(c.transform.position.x + 1) < 0.1f);
        Car[] staying = System.Array.FindAll(scene.traffic.ToArray(), c => c.transform.position.x == -4);
        Assert.NotEmpty(moving);
        Assert.NotEmpty(staying);
        Assert.Equal(8, moving.Length + staying.Length);

        // Three more seconds bring the moving cars to x 0, the bike's lane, and no staying car
        // starts moving later.
        scene.Run(3);
        Assert.All(moving, c => Assert.InRange(c.transform.position.x, 0, 0.1f));
        Assert.All(staying, c => Assert.Equal(-4, c.transform.position.x));
    }

    [Fact]
    public void NoLaneChangeWhenOffInLineWithTheBikeOrOver()
    {
        GameSetting.aiShiftOff = true;
        Scene scene = LaneZeroTraffic();
        scene.Run(1);
        // Turned back off before asserting, so a failed assert cannot leave it on for other tests.
        GameSetting.aiShiftOff = false;
        Assert.All(scene.traffic, c => Assert.Equal(-4, c.transform.position.x));

        scene = LaneZeroTraffic();
        scene.bike.transform.position = new Vector3(-2, 0, 0);
        scene.Run(1);
        Assert.All(scene.traffic, c => Assert.Equal(-4, c.transform.position.x));

        scene = LaneZeroTraffic();
        GameManger.GameOver();
        scene.Run(1);
        Assert.All(scene.traffic, c => Assert.Equal(-4, c.transform.position.x));
    }

    [Fact]
    public void AfterTheCrashTrafficBehindSwervesAndStruckCarsStop()
    {
        Scene scene = Scene.LoadGame(PropsType.N2O, 0, 5000, 0, -20, 0, 10, 0, 13);
        Car behind = scene.traffic[0], struck = scene.traffic[1], other = scene.traffic[2];
        // Before the crash, two cars touching each other keep driving.
        Scene.Touch(other, struck);
        scene.Run(0.2f);
        Assert.True(struck.transform.position.z > 10);
        Assert.True(other.transform.position.z > 13);

        // This hit ends the run; afterwards a touch between traffic cars stops both.
        Scene.Touch(scene.bike, struck);
        Scene.Touch(other, struck);
        float struckZ = struck.transform.position.z, otherZ = other.transform.position.z;
        scene.Run(0.5f);
        Assert.Equal(struckZ, struck.transform.position.z);
        Assert.Equal(otherZ, other.transform.position.z);
        Assert.True(behind.transform.position.x >= 3);
    }
}
