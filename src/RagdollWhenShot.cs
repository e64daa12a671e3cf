/*
 * Polls the player's health every 100 ms and ragdolls the player for two seconds when health,
 * already below 250, drops by at least 5 between polls. The fields carry the previous reading and
 * the earliest game time of the next ragdoll across ticks.
 */
using System;
using RDR2;
using RDR2.Native;

public class RagdollWhenShot : Script
{
    private const int HEALTH_THRESHOLD = 250;
    private const int HEALTH_DROP_MIN = 5;
    private const int COOLDOWN_MS = 3000;
    private const int RAGDOLL_TIME_MS = 2000;

    private int lastHealth = 0;
    private int nextRagdollTime = 0;

    public RagdollWhenShot()
    {
        Tick += OnTick;

        Interval = 100;
    }

    private void OnTick(object sender, EventArgs e)
    {
        Ped player = Game.Player.Character;

        // Skip if player is dead or no longer valid
        if (player == null || !player.Exists() || !player.IsAlive)
        {
            // Clearing the baseline makes the next live tick reseed it rather than compare against
            // pre-death health.
            lastHealth = 0;
            return;
        }

        int currentHealth = player.Health;

        // Zero means no baseline yet, so this tick only records health.
        if (lastHealth == 0)
        {
            lastHealth = currentHealth;
            return;
        }

        // Detect meaningful health change
        if (currentHealth < HEALTH_THRESHOLD)
        {
            // Example: previous 200, current 190 gives delta 10, enough to trigger.
            int delta = lastHealth - currentHealth;

            if (delta >= HEALTH_DROP_MIN &&
                Game.GameTime > nextRagdollTime)
            {
                bool inVehicle = Function.Call<bool>(Hash.IS_PED_IN_ANY_VEHICLE, player.Handle, false);
                bool onMount = Function.Call<bool>(Hash.IS_PED_ON_MOUNT, player.Handle);
                // All three native checks must return false for the ragdoll to apply.
                bool inSpecialState = Function.Call<bool>(unchecked((Hash)0x47E4E977581C5B55), player.Handle);

                if (!inVehicle && !onMount && !inSpecialState)
                {
                    Function.Call(
                        Hash.SET_PED_TO_RAGDOLL,
                        player.Handle,
                        RAGDOLL_TIME_MS,
                        RAGDOLL_TIME_MS,
                        0,
                        false,
                        false,
                        false
                    );

                    // Example: at GameTime 10000, another ragdoll needs GameTime above 13000.
                    nextRagdollTime = Game.GameTime + COOLDOWN_MS;
                }
            }
        }

        // Always update last known health after processing
        lastHealth = currentHealth;
    }
}
