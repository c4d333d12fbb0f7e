/*
 * An empty save-data type that gives Everest a concrete class to create.
 */
namespace Celeste.Mod.NorveTra {
    public class NorveTraModuleSaveData : EverestModuleSaveData {

    }
}
