/*
 * A trigger that logs when the player enters and leaves it, and reports how long the player stayed
 * inside between the two.
 */
using Celeste.Mod.Entities;
using Microsoft.Xna.Framework;
using Monocle;

namespace Celeste.Mod.NorveTra.Triggers
{
    [CustomEntity("NorveTra/BerryIDToFlag_Trigger")]
    public class BerryIDToFlag_Trigger : Trigger
    {
        /// <summary>
        /// Seconds added from Engine.DeltaTime on each frame the player stays inside. It is reset
        /// on leave, so each visit is timed from zero.
        /// </summary>
        private float Timer;
        public BerryIDToFlag_Trigger(EntityData data, Vector2 offset)
            : base(data, offset)
        {
        }

        public override void OnEnter(Player player)
        {
            Logger.Info("NorveTra/BerryIDToFlag_Trigger", "The trigger has been entered.");
        }

        public override void OnStay(Player player)
        {
            Timer += Engine.DeltaTime;
        }

        public override void OnLeave(Player player)
        {
            Logger.Info("NorveTra/BerryIDToFlag_Trigger", $"The trigger has been exited. Time: {Timer:F2} sec.");
            Timer = 0;
        }
    }
}
