/*
 * Checks the loaded scripts against the stub game by setting the player's health, running the host
 * clock, and asserting on health and ragdoll counts. Health gives the scripts 100 ms of ticks
 * after each change, before the next step or assertion.
 */
using System;
using RDR2;
using Xunit;

// The game state is static, so every test lives in this one class and starts from a new player.
public class ScriptTests
{
    private readonly Ped player;

    public ScriptTests()
    {
        // Load clears the old instances and creates new ones, so the scripts' own fields also
        // restart with each test.
        Game.GameTime = 0;
        Game.Player = new Player();
        player = Game.Player.Character;
        Script.Load(typeof(SimpleBleedOut).Assembly);
    }

    // Sets health, then lets both scripts see it.
    private void Health(int health)
    {
        player.Health = health;
        Script.Run(100);
    }

    [Fact]
    public void BleedsFiveEveryTwoSecondsUnderHundred()
    {
        Health(90);
        Script.Run(2000);
        Assert.Equal(85, player.Health);
        Script.Run(2000);
        Assert.Equal(80, player.Health);
    }

    [Fact]
    public void BleedingStopsAtHundredAndAtZero()
    {
        Health(99);
        Health(100);
        Script.Run(4000);
        Assert.Equal(100, player.Health);
        Health(3);
        Script.Run(6000);
        Assert.Equal(0, player.Health);
    }

    [Fact]
    public void RagdollsOnHitUnderThreshold()
    {
        // A hit is a drop between two Health calls, so a starting value comes first; here 200 to
        // 195 is expected to give one ragdoll.
        Health(200);
        Health(195);
        Assert.Equal(1, player.Ragdolls);
    }

    [Fact]
    public void RagdollWaitsOutCooldown()
    {
        Health(200);
        Health(190);
        Health(180);
        Assert.Equal(1, player.Ragdolls);
        Script.Run(3000);
        Health(170);
        Assert.Equal(2, player.Ragdolls);
    }

    [Fact]
    public void NoRagdollAtThresholdOrForSmallDrop()
    {
        Health(300);
        Health(250);
        Health(246);
        Assert.Equal(0, player.Ragdolls);
    }

    [Fact]
    public void NoRagdollInVehicleOnMountOrInSpecialState()
    {
        Health(200);
        foreach (Action<bool> state in new Action<bool>[]
            { on => player.InVehicle = on, on => player.OnMount = on, on => player.InSpecialState = on })
        {
            state(true);
            Health(player.Health - 10);
            state(false);
        }
        Assert.Equal(0, player.Ragdolls);
    }

    [Fact]
    public void FirstTickAfterDeathOnlyRecordsHealth()
    {
        Health(200);
        // Health 0 makes IsAlive false; the test expects the rise to 150 to bring no ragdoll, and
        // the later drop to 140 to give one.
        Health(0);
        Health(150);
        Assert.Equal(0, player.Ragdolls);
        Health(140);
        Assert.Equal(1, player.Ragdolls);
    }
}
