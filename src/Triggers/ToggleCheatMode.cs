/*
 * On entry, this trigger turns the save file's cheat mode on or off, or flips it, depending on the
 * map's mode attribute.
 */
using Microsoft.Xna.Framework;
using Celeste.Mod.Entities;

namespace Celeste.Mod.NorveTra.Triggers {
    [CustomEntity("NorveTra/ToggleCheatMode")]
    public class ToggleCheatMode : Trigger {
        private string mode = "Toggle";

        public ToggleCheatMode(EntityData data, Vector2 offset)
            : base(data, offset) {
            // This replaces the field's initial value. A missing attribute gives an empty string,
            // which falls to the default case and leaves cheat mode unchanged.
            mode = data.Attr("mode", "");
        }

        public override void OnEnter(Player player) {
            base.OnEnter(player);

            // "Toggle" case is a bit longer, so it gets braces
            switch (mode) {
                case "On":
                    SaveData.Instance.CheatMode = true;
                    break;
                case "Off":
                    SaveData.Instance.CheatMode = false;
                    break;
                // The current value is flipped, so every entry into the trigger switches cheat
                // mode again.
                case "Toggle": {
                    if (SaveData.Instance.CheatMode) {
                            SaveData.Instance.CheatMode = false;
                    }
                    else {
                            SaveData.Instance.CheatMode = true;
                    }
                    break;
                }
                default:
                    break;
            }
        }

        public override void OnStay(Player player) {
            base.OnStay(player);
        }

        public override void OnLeave(Player player) {
            base.OnLeave(player);
        }
    }
}
