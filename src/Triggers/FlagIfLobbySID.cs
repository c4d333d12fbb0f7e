using Monocle;
using Microsoft.Xna.Framework;
using Celeste.Mod.Entities;
using Celeste.Mod.CollabUtils2;

namespace Celeste.Mod.NorveTra.Triggers {
    [CustomEntity("NorveTra/FlagIfLobbySID")]
    public class FlagIfLobbySID : Trigger {
        //child properties
        private string flag = "";
        private string expectedLobby = "";

        public FlagIfLobbySID(EntityData data, Vector2 offset)
            : base(data, offset) {
            // An empty flag name is passed to SetFlag unchanged.
            flag = data.Attr("flag", "");
            expectedLobby = data.Attr("lobbySID", "");
        }

        /// <summary>
        /// Null means no lobby is recorded in the CollabUtils2 session.
        /// </summary>
        public string GetCurrentLobbySID() => CollabModule.Instance.Session.LobbySID;

        public override void OnEnter(Player player) {
            base.OnEnter(player);

            // Without CollabUtils2 the flag is never set, even when no lobby is expected.
            if (!NorveTraModule.collabUtilsLoaded) return;

            //if we have a lobby set or if there's no lobby set and none expected
            if (GetCurrentLobbySID() != null || (GetCurrentLobbySID() == null && expectedLobby == "")) {
                //if we have any lobby or if there's no lobby expected
                if (expectedLobby == "" || GetCurrentLobbySID() == expectedLobby) {
                    //set flag
                    (Scene as Level).Session.SetFlag(flag, true);
                }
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
