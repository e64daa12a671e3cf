// Stand-in for the game and its script host: what the two scripts call, the host's loop and the
// player's state that the host feeds in.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace RDR2
{
    public abstract class Script
    {
        private static readonly List<Script> loaded = new List<Script>();
        private int nextTick;

        public event EventHandler Tick;
        public int Interval { get; set; }

        // As the host does: creates every Script class in the assembly, in place of those loaded before.
        public static void Load(Assembly assembly)
        {
            loaded.Clear();
            foreach (Type type in assembly.GetTypes())
            {
                if (type.IsSubclassOf(typeof(Script)))
                {
                    loaded.Add((Script)Activator.CreateInstance(type));
                }
            }
        }

        // The host's loop: runs the game clock on, raising each Tick once its Interval has passed.
        public static void Run(int ms)
        {
            for (int end = Game.GameTime + ms; Game.GameTime < end; )
            {
                Game.GameTime++;
                foreach (Script script in loaded)
                {
                    if (Game.GameTime >= script.nextTick)
                    {
                        script.nextTick = Game.GameTime + script.Interval;
                        script.Tick?.Invoke(script, EventArgs.Empty);
                    }
                }
            }
        }
    }

    public static class Game
    {
        public static Player Player { get; set; } = new Player();
        public static int GameTime { get; set; }
    }

    public class Player
    {
        public Ped Character { get; } = new Ped();
    }

    public class Ped
    {
        private static readonly List<Ped> all = new List<Ped>();

        public Ped()
        {
            Handle = all.Count;
            all.Add(this);
        }

        public int Handle { get; }
        public int Health { get; set; }
        public bool IsAlive => Health > 0;
        public bool InVehicle { get; set; }
        public bool OnMount { get; set; }
        public bool InSpecialState { get; set; }
        public int Ragdolls { get; set; }

        public bool Exists() => true;

        internal static Ped Of(object ped) => ped as Ped ?? all[(int)ped];
    }
}

namespace RDR2.Native
{
    public enum Hash : ulong
    {
        GET_ENTITY_HEALTH,
        SET_ENTITY_HEALTH,
        IS_PED_IN_ANY_VEHICLE,
        IS_PED_ON_MOUNT,
        SET_PED_TO_RAGDOLL,
    }

    public static class Function
    {
        private const Hash IS_PED_IN_SPECIAL_STATE = (Hash)0x47E4E977581C5B55;

        public static T Call<T>(Hash hash, params object[] args) => (T)Call(hash, args);

        // Each native reads or writes the state of the ped given as its first argument.
        public static object Call(Hash hash, params object[] args)
        {
            Ped ped = Ped.Of(args[0]);
            switch (hash)
            {
                case Hash.GET_ENTITY_HEALTH: return ped.Health;
                case Hash.SET_ENTITY_HEALTH: return ped.Health = (int)args[1];
                case Hash.IS_PED_IN_ANY_VEHICLE: return ped.InVehicle;
                case Hash.IS_PED_ON_MOUNT: return ped.OnMount;
                case IS_PED_IN_SPECIAL_STATE: return ped.InSpecialState;
                case Hash.SET_PED_TO_RAGDOLL: return ++ped.Ragdolls;
                default: throw new NotSupportedException(hash.ToString());
            }
        }
    }
}

namespace RDR2.Math { }

namespace RDR2.UI { }
