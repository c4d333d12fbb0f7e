using Monocle;
using Microsoft.Xna.Framework;
using Celeste.Mod.Entities;
using Celeste.Mod.CollabUtils2;


namespace Celeste.Mod.NorveTra.Triggers {
    [CustomEntity("NorveTra/CollabUtils2MetadataTrigger")]
    public class CollabUtils2MetadataTrigger : Trigger {
        //LobbySID and LobbyRoom work as an override for setting the lobby, but I need properties here to check if they're to be updated
        private Vector2 lobbySpawnPos;
        private string lobbySID = "";
        private string lobbyRoom = "";
        private bool updateSpawnPos = false;
        private bool allowSaving = true;

        /// <summary>
        /// Map data is read once here; the triggers apply it only when entered.
        /// </summary>
        public CollabUtils2MetadataTrigger(EntityData data, Vector2 offset)
            : base(data, offset) {
            //"" does not update, "None" sets to null, everything else is the value
            lobbySID = data.Attr("lobbySID", "");
            lobbyRoom = data.Attr("lobbyRoom", "");

            //check both fields because setting one unintentionally is possible
            var posX = data.Attr("lobbySpawnPosX", "") != "";
            var posY = data.Attr("lobbySpawnPosY", "") != "";
            if (posX && posY) {
                updateSpawnPos = true;
                // Both attributes must parse as floats, otherwise the constructor throws and the
                // trigger is not created.
                lobbySpawnPos = new Vector2(float.Parse(data.Attr("lobbySpawnPosX", "")), float.Parse(data.Attr("lobbySpawnPosY", "")));
            }

            // An empty or missing allowSaving makes bool.Parse throw, so every placed trigger must
            // set it.
            allowSaving = bool.Parse(data.Attr("allowSaving", ""));
        }

        /// <summary>
        /// Writes only the fields this trigger was configured for into the CollabUtils2 session;
        /// empty strings and an unset spawn position leave existing values as they are.
        /// </summary>
        public void SetNewMetadata() {
            //Set LobbySID
            switch (lobbySID) {
                case "":
                    break;
                case "None":
                    CollabModule.Instance.Session.LobbySID = null;
                    break;
                default:
                    CollabModule.Instance.Session.LobbySID = lobbySID;
                    break;
            }

            //Set LobbyRoom
            switch (lobbyRoom) {
                case "":
                    break;
                case "None":
                    CollabModule.Instance.Session.LobbyRoom = null;
                    break;
                default:
                    CollabModule.Instance.Session.LobbyRoom = lobbyRoom;
                    break;
            }

            //Set LobbySpawnPoint
            if (updateSpawnPos) {
                CollabModule.Instance.Session.LobbySpawnPointX = lobbySpawnPos.X;
                CollabModule.Instance.Session.LobbySpawnPointY = lobbySpawnPos.Y;
            }

            //SaveAndReturnToLobbyAllowed should always have something to set it to
            CollabModule.Instance.Session.SaveAndReturnToLobbyAllowed = allowSaving;
        }

        public override void OnEnter(Player player) {
            base.OnEnter(player);

            // Without CollabUtils2 the session is not touched at all, including
            // SaveAndReturnToLobbyAllowed.
            if (!NorveTraModule.collabUtilsLoaded) return;
            SetNewMetadata();
        }

        public override void OnStay(Player player) {
            base.OnStay(player);
        }

        public override void OnLeave(Player player) {
            base.OnLeave(player);
        }
    }
}
