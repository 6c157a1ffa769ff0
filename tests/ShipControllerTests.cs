// The player's ship (ShipController) in the "Submarine" scene with the real NodeSystem.
using UnityEngine;
using Xunit;

public class ShipControllerTests : GameTest
{

    [Fact]
    public void StoresAreFilledAtStartAndNoHealthEndsTheGameOnceStoringTheDeath()
    {
        Submarine();
        Run(1);
        // After one frame the ship's stores equal the NodeSystem capacities, with health cast to
        // int.
        Assert.Equal((int)NodeSystem.Ship_Health, ShipController.ShipHealth);
        Assert.Equal(NodeSystem.Ship_OilTank, ShipController.DieselStatus);
        Assert.Equal(NodeSystem.Ship_BatteryCapacity, ShipController.BatteryStatus);
        Assert.False(ShipController.IsGameOver);

        // At x=900 the ship is in zone 3, and the raised health keeps it alive through the 3100
        // frames.
        Ship.transform.position = new Vector3(900, 0, 0);
        ShipController.ShipHealth = 100000;         // the enemies close in for a minute
        Run(3100);
        Assert.Contains(GUI.Calls, c => c.content == "MapBackground");
        // Zero health ends the game, hides the map and stores one death.
        ShipController.ShipHealth = 0;
        Run(2);
        Assert.True(ShipController.IsGameOver);
        Assert.DoesNotContain(GUI.Calls, c => c.content == "MapBackground");
        Assert.Equal(1, PlayerPrefs.GetInt("user_died"));
        Assert.Equal(1, PlayerPrefs.GetInt("user_died_time"));
        Assert.Equal(3, PlayerPrefs.GetInt("user_died_zone"));
        // Health falling further below zero does not store a second death.
        ShipController.ShipHealth = -50;
        Run(2);
        Assert.Equal(1, PlayerPrefs.GetInt("user_died"));
    }

    [Fact]
    public void ZoneAndUnderwaterFollowTheShip()
    {
        Submarine();
        // x=1200 is zone 4 and y=-3 counts as underwater. At y=-1 the ship is not underwater.
        Ship.transform.position = new Vector3(1200, -3, 0);
        Run(1);
        Assert.Equal(4, NodeSystem.ActualZone);
        Assert.True(NodeSystem.Underwater);
        Ship.transform.position = new Vector3(0, -1, 100);
        Run(1);
        Assert.Equal(0, NodeSystem.ActualZone);
        Assert.False(NodeSystem.Underwater);
    }

    [Fact]
    public void CollectedDropItemIsStoredForTheStatistics()
    {
        Submarine();
        Run(1);
        // One frame spawns the drop before it is collected. The statistics message carries the
        // collected count in its tenth "_" field.
        Find<health>().DropItem(1, 10);
        Run(1);
        Find<DropedItem>().GiveGoodies();
        Assert.Equal(1, PlayerPrefs.GetInt("drop_item_colleted"));
        Find<NodeSystem>().SendGameStatisticToServer();
        Assert.Equal("1", ServerCommunication.Message.Split('_')[9]);
    }
}
