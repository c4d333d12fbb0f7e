// Plain stand-in for Everest, the Celeste mod loader, which cannot be had here: only what this mod
// calls, plus registering and loading a module as the loader does. It is not the real loader.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Celeste.Mod {
    public class EverestModuleSettings { }
    public class EverestModuleSession { }
    public class EverestModuleSaveData { }

    public class EverestModuleMetadata {
        public string Name { get; set; }
        public Version Version { get; set; }
    }

    public abstract class EverestModule {
        public EverestModuleMetadata Metadata { get; set; }
        public EverestModuleSettings _Settings { get; set; }
        public EverestModuleSession _Session { get; set; }
        public EverestModuleSaveData _SaveData { get; set; }
        public virtual Type SettingsType => null;
        public virtual Type SessionType => null;
        public virtual Type SaveDataType => null;
        public abstract void Load();
        public abstract void Unload();
    }

    public static class Everest {
        public static List<EverestModule> Modules { get; } = new();

        /// <summary>Creates the module's settings, session and save data, adds it to the loaded modules and loads it.</summary>
        public static void Register(EverestModule module) {
            module._Settings = (EverestModuleSettings) Create(module.SettingsType);
            module._Session = (EverestModuleSession) Create(module.SessionType);
            module._SaveData = (EverestModuleSaveData) Create(module.SaveDataType);
            Modules.Add(module);
            module.Load();
        }

        private static object Create(Type type) => type == null ? null : Activator.CreateInstance(type);

        public static class Loader {
            /// <summary>True when a loaded module has the dependency's name at its version or newer.</summary>
            public static bool DependencyLoaded(EverestModuleMetadata dependency) =>
                Modules.Any(m => m.Metadata?.Name == dependency.Name && m.Metadata.Version >= dependency.Version);
        }
    }

    public enum LogLevel { Verbose, Debug, Info, Warn, Error }

    public static class Logger {
        private static readonly Dictionary<string, LogLevel> levels = new();

        public static void SetLogLevel(string tag, LogLevel level) => levels[tag] = level;

        public static void Info(string tag, string message) => Log(LogLevel.Info, tag, message);

        private static void Log(LogLevel level, string tag, string message) {
            if (level >= levels.GetValueOrDefault(tag, LogLevel.Info)) {
                Console.WriteLine($"[{tag}] {level}: {message}");
            }
        }
    }
}

namespace Celeste.Mod.Entities {
    [AttributeUsage(AttributeTargets.Class)]
    public class CustomEntityAttribute : Attribute {
        public string[] IDs { get; }
        public CustomEntityAttribute(params string[] ids) => IDs = ids;
    }
}
