// Small working replacement for the optional mod ExtendedVariantMode, written from this mod's calls:
// its module and the current value of a variant, which the caller truncates to an int. It is not
// the real mod.
using System;
using System.Collections.Generic;

namespace ExtendedVariants.Module {
    using Celeste.Mod;

    public class TriggerManager {
        private readonly Dictionary<ExtendedVariantsModule.Variant, float> values = new() {
            [ExtendedVariantsModule.Variant.Stamina] = 110
        };

        public float GetCurrentVariantValue(ExtendedVariantsModule.Variant variant) => values[variant];

        public void SetVariantValue(ExtendedVariantsModule.Variant variant, float value) => values[variant] = value;
    }

    public class ExtendedVariantsModule : EverestModule {
        public enum Variant { Stamina }

        public static ExtendedVariantsModule Instance { get; private set; }
        public TriggerManager TriggerManager { get; } = new();

        public ExtendedVariantsModule(Version version) {
            Instance = this;
            Metadata = new EverestModuleMetadata { Name = "ExtendedVariantMode", Version = version };
        }

        public override void Load() { }
        public override void Unload() { }
    }
}
