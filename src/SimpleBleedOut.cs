using System;
using RDR2;
using RDR2.Math;
using RDR2.Native;
using RDR2.UI;

public class SimpleBleedOut : Script
{
    private bool bleeding = false;
    private int nextDrop = 0;

    public SimpleBleedOut()
    {
        Tick += OnTick;
        Interval = 100; // check 10x per second
    }

    private void OnTick(object sender, EventArgs e)
    {
        Ped player = Game.Player.Character;
        // Skips the tick when there is no living player, so bleeding state is left as is and a
        // drop can fire right after respawn if the timer has already passed.
        if (player == null || !player.Exists() || !player.IsAlive) return;

        int health = Function.Call<int>(Hash.GET_ENTITY_HEALTH, player);

        // Start bleeding if health < 100
        if (health < 100 && !bleeding)
        {
            bleeding = true;
            // Only set on entry, so re-wounding while already bleeding keeps the current
            // two-second schedule.
            nextDrop = Game.GameTime + 2000; // first drop in 2s
        }

        // Stop bleeding if fully healed
        if (health >= 100 && bleeding)
        {
            bleeding = false;
        }

        // Bleeding logic
        if (bleeding && Game.GameTime >= nextDrop)
        {
            // Health 3 becomes 0 here rather than -2, since Math.Max clamps at zero.
            if (health > 0)
            {
                // 5 HP per step
                Function.Call(Hash.SET_ENTITY_HEALTH, player, Math.Max(health - 5, 0), true, 0, false, false);
                nextDrop = Game.GameTime + 2000; // repeat every 2s
            }
            else
            {
                bleeding = false; // dead
            }
        }
    }
}
