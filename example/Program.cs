// The host's part: loads both scripts, then runs commands on the player from standard input.
using System;
using RDR2;

// Any line other than a command and one integer falls to the default branch, which prints the
// usage and skips the status line.
Script.Load(typeof(SimpleBleedOut).Assembly);
Ped player = Game.Player.Character;
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    int n = 0;
    if (words.Length != 2 || !int.TryParse(words[1], out n))
    {
        words = new[] { "" };
    }
    switch (words[0])
    {
        case "health": player.Health = n; break;
        case "mount": player.OnMount = n != 0; break;
        case "vehicle": player.InVehicle = n != 0; break;
        case "special": player.InSpecialState = n != 0; break;
        // Only this command advances game time and ticks the scripts; the others just set the
        // player's state.
        case "wait": Script.Run(n); break;
        default:
            Console.WriteLine("commands: health N, mount 0|1, vehicle 0|1, special 0|1, wait MS");
            continue;
    }
    Console.WriteLine($"time {Game.GameTime} ms, health {player.Health}, ragdolls {player.Ragdolls}");
}
