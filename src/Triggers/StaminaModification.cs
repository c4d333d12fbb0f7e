/*
 * On entry, this trigger sets or adds to the player's stamina by a configured amount. It can clamp
 * the result at zero from below and at a maximum from above. The maximum comes from the Extended
 * Variants stamina variant when that mod is loaded, and is otherwise 110.
 */
using Microsoft.Xna.Framework;
using Celeste.Mod.Entities;
using ExtendedVariants.Module;


namespace Celeste.Mod.NorveTra.Triggers {
    [CustomEntity("NorveTra/StaminaModification")]
    public class StaminaModification : Trigger {
        private const string LogID = "NorveTra";

        //child properties
        private float staminaMod;
        private bool setStamina;
        private bool preventNegatives;
        private bool preventOverflow;

        public StaminaModification(EntityData data, Vector2 offset)
            : base(data, offset) {
            // Each attribute is parsed with no fallback value, so a missing or malformed attribute
            // makes the parse throw while the trigger is being built.
            staminaMod = float.Parse(data.Attr("amount", ""));
            setStamina = bool.Parse(data.Attr("setStamina", ""));
            preventNegatives = bool.Parse(data.Attr("preventNegatives", ""));
            preventOverflow = bool.Parse(data.Attr("preventOverflow", ""));
        }

        private int getEVStamina() => (int) ExtendedVariantsModule.Instance.TriggerManager.GetCurrentVariantValue(ExtendedVariantsModule.Variant.Stamina);

        private void limitStamina(Player player) {
            //default to the game's maximum stamina
            float staminaMax = 110;
            if (NorveTraModule.extendedVariantsLoaded) {
                //if we're using the Extended Variants module, use its stamina instead
                staminaMax = getEVStamina();
            }

            if (preventNegatives && player.Stamina < 0) {
                player.Stamina = 0;
            }
            if (preventOverflow && player.Stamina > staminaMax) {
                player.Stamina = staminaMax;
            }
        }

        public override void OnEnter(Player player) {
            base.OnEnter(player);

            // Clamping first lets an added amount start from an in-range value, and clamping again
            // bounds the result. For example, stamina 100 plus 30 with preventOverflow and a
            // maximum of 110 gives 130, which is then cut to 110.
            limitStamina(player);

            if (setStamina) {
                player.Stamina = staminaMod;
            }
            else {
                player.Stamina += staminaMod;
            }

            limitStamina(player);
        }

        public override void OnStay(Player player) {
            base.OnStay(player);
        }

        public override void OnLeave(Player player) {
            base.OnLeave(player);
        }
    }
}
