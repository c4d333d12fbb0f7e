// Plain stand-in for the game Celeste and its engine Monocle, which cannot be had here: only the
// members this mod calls, enough for its triggers to run. It is not the game.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Monocle {
    public static class Engine {
        /// <summary>Seconds of one frame.</summary>
        public static float DeltaTime { get; set; } = 1f / 60f;
    }

    public class Entity {
        public Vector2 Position;
        public Scene Scene { get; set; }
    }

    public class Scene {
        public void Add(Entity entity) => entity.Scene = this;
    }
}

namespace Celeste {
    using Monocle;

    public class EntityData {
        public string Name;
        public Vector2 Position;
        public Dictionary<string, object> Values = new();

        /// <summary>The value as text, or the default when the key is absent.</summary>
        public string Attr(string key, string defaultValue = "") =>
            Values != null && Values.TryGetValue(key, out object value) ? value.ToString() : defaultValue;
    }

    public class Trigger : Entity {
        public Trigger(EntityData data, Vector2 offset) => Position = data.Position + offset;
        public virtual void OnEnter(Player player) { }
        public virtual void OnStay(Player player) { }
        public virtual void OnLeave(Player player) { }
    }

    public class Player : Entity {
        public float Stamina = 110;
    }

    public class Session {
        public HashSet<string> Flags = new();

        public void SetFlag(string flag, bool setTo = true) {
            if (setTo) Flags.Add(flag);
            else Flags.Remove(flag);
        }
    }

    public class Level : Scene {
        public Session Session = new();
    }

    public class SaveData {
        public static SaveData Instance;
        public bool CheatMode;
    }
}
