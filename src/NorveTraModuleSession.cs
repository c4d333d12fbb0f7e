/*
 * An empty session type that gives Everest a concrete class to create.
 */
namespace Celeste.Mod.NorveTra {
    public class NorveTraModuleSession : EverestModuleSession {

    }
}
