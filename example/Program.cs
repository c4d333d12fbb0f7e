// Does Everest's part so that each trigger can be run by hand: registers the optional mods asked
// for and NorveTraModule, creates the trigger from map data as the level loader does, and walks a
// player through it.
// Usage: ENTITY [attribute=value ...] [--collab VERSION] [--lobby SID] [--variants VERSION]
//        [--variant-stamina N] [--stamina N] [--cheat true|false] [--frames N]
using System;
using System.Collections.Generic;
using System.Linq;
using Celeste;
using Celeste.Mod;
using Celeste.Mod.CollabUtils2;
using Celeste.Mod.Entities;
using Celeste.Mod.NorveTra;
using ExtendedVariants.Module;
using Microsoft.Xna.Framework;

Dictionary<string, string> options = new();
EntityData data = new() { Name = args[0] };
for (int i = 1; i < args.Length; i++) {
    if (args[i].StartsWith("--")) {
        options[args[i][2..]] = args[++i];
    } else {
        string[] pair = args[i].Split('=', 2);
        data.Values[pair[0]] = pair[1];
    }
}
string Option(string name, string fallback = null) => options.GetValueOrDefault(name, fallback);

if (Option("collab") is string collab) Everest.Register(new CollabModule(new Version(collab)));
if (Option("variants") is string variants) {
    Everest.Register(new ExtendedVariantsModule(new Version(variants)));
    ExtendedVariantsModule.Instance.TriggerManager.SetVariantValue(ExtendedVariantsModule.Variant.Stamina,
        float.Parse(Option("variant-stamina", "110")));
}
Everest.Register(new NorveTraModule());
Console.WriteLine($"CollabUtils2 loaded: {NorveTraModule.collabUtilsLoaded}; ExtendedVariantMode loaded: {NorveTraModule.extendedVariantsLoaded}");
if (CollabModule.Instance != null) CollabModule.Instance.Session.LobbySID = Option("lobby");

Type type = typeof(NorveTraModule).Assembly.GetTypes().FirstOrDefault(t => t.GetCustomAttributes(typeof(CustomEntityAttribute), false)
    .Cast<CustomEntityAttribute>().Any(a => a.IDs.Contains(data.Name))) ?? throw new ArgumentException($"No trigger is named {data.Name}");
Trigger trigger = (Trigger) Activator.CreateInstance(type, data, Vector2.Zero);

Level level = new();
Player player = new() { Stamina = float.Parse(Option("stamina", "110")) };
SaveData.Instance = new SaveData { CheatMode = bool.Parse(Option("cheat", "false")) };
level.Add(trigger);
level.Add(player);
trigger.OnEnter(player);
for (int frame = int.Parse(Option("frames", "60")); frame > 0; frame--) trigger.OnStay(player);
trigger.OnLeave(player);

Console.WriteLine($"Stamina: {player.Stamina}");
Console.WriteLine($"Flags: {string.Join(", ", level.Session.Flags)}");
Console.WriteLine($"CheatMode: {SaveData.Instance.CheatMode}");
if (CollabModule.Instance?.Session is CollabModuleSession session) {
    Console.WriteLine($"LobbySID: {session.LobbySID ?? "(none)"}; LobbyRoom: {session.LobbyRoom ?? "(none)"}; " +
        $"spawn point: {session.LobbySpawnPointX}, {session.LobbySpawnPointY}; SaveAndReturnToLobbyAllowed: {session.SaveAndReturnToLobbyAllowed}");
}
