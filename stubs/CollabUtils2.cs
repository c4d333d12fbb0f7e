// Small working replacement for the optional mod CollabUtils2, written from this mod's calls: its
// module and the session fields that this mod reads and writes. It is not the real mod.
using System;

namespace Celeste.Mod.CollabUtils2 {
    public class CollabModuleSession : EverestModuleSession {
        public string LobbySID { get; set; }
        public string LobbyRoom { get; set; }
        public float LobbySpawnPointX { get; set; }
        public float LobbySpawnPointY { get; set; }
        public bool SaveAndReturnToLobbyAllowed { get; set; }
    }

    public class CollabModule : EverestModule {
        public static CollabModule Instance { get; private set; }

        public CollabModule(Version version) {
            Instance = this;
            Metadata = new EverestModuleMetadata { Name = "CollabUtils2", Version = version };
        }

        public override Type SessionType => typeof(CollabModuleSession);
        public CollabModuleSession Session => (CollabModuleSession) _Session;

        public override void Load() { }
        public override void Unload() { }
    }
}
