/*
 * An empty settings type that gives Everest a concrete class to create.
 */
namespace Celeste.Mod.NorveTra {
    public class NorveTraModuleSettings : EverestModuleSettings {

    }
}
