/*
 * Registers the mod with Everest and exposes its single instance and its typed settings, session
 * and save-data objects through static properties. On load it records whether two optional mods
 * are present, in flags that the triggers check before calling into those mods.
 */
using System;
using Celeste.Mod.CollabUtils2;
using Monocle;

namespace Celeste.Mod.NorveTra {
    public class NorveTraModule : EverestModule {
        public static NorveTraModule Instance { get; private set; }

        public static bool extendedVariantsLoaded = false;
        public static bool collabUtilsLoaded = false;

        public override Type SettingsType => typeof(NorveTraModuleSettings);
        /// <summary>
        /// The cast holds because Everest creates _Settings from the type given by SettingsType;
        /// the same pairing applies to Session and SaveData below.
        /// </summary>
        public static NorveTraModuleSettings Settings => (NorveTraModuleSettings) Instance._Settings;

        public override Type SessionType => typeof(NorveTraModuleSession);
        public static NorveTraModuleSession Session => (NorveTraModuleSession) Instance._Session;

        public override Type SaveDataType => typeof(NorveTraModuleSaveData);
        public static NorveTraModuleSaveData SaveData => (NorveTraModuleSaveData) Instance._SaveData;

        public NorveTraModule() {
            Instance = this;
            Logger.SetLogLevel(nameof(NorveTraModule), LogLevel.Verbose);
        }

        public override void Load() {
            EverestModuleMetadata extendedVariantsMetadata = new() {
                Name = "ExtendedVariantMode",
                Version = new Version(0, 47, 10)
            };
            EverestModuleMetadata collabUtilsMetadata = new() {
                Name = "CollabUtils2",
                Version = new Version(1, 12, 7)
            };

            // These flags are set only here, so they read false until Load has run.
            extendedVariantsLoaded = Everest.Loader.DependencyLoaded(extendedVariantsMetadata);
            collabUtilsLoaded = Everest.Loader.DependencyLoaded(collabUtilsMetadata);

        }

        public override void Unload() {
        }
    }
}
