/*
 * Runs each NorveTra trigger through the calls a level makes and checks the static state it is
 * expected to change: the Collab session, the level's flags, the player's stamina and SaveData's
 * cheat mode. Load empties Everest.Modules before it registers anything, so an earlier test's
 * modules are gone. Data turns "key=value" text into EntityData, and Enter puts trigger and player
 * in a new Level before OnEnter. Tests that check timing call OnStay and OnLeave themselves.
 */
using System;
using System.IO;
using System.Linq;
using Celeste;
using Celeste.Mod;
using Celeste.Mod.CollabUtils2;
using Celeste.Mod.NorveTra;
using Celeste.Mod.NorveTra.Triggers;
using ExtendedVariants.Module;
using Microsoft.Xna.Framework;
using Xunit;

// The module's flags, the loaded modules and the save are static, so all tests stay in this one
// class, which xunit runs one test at a time.
public class JobTests {
    /// <summary>Registers the optional mods asked for, then NorveTraModule, as the loader does.</summary>
    private static void Load(string collab = null, string variants = null) {
        // Modules is static, so without this an earlier test's CollabModule would still match in
        // Everest.Loader.DependencyLoaded.
        Everest.Modules.Clear();
        if (collab != null) Everest.Register(new CollabModule(new Version(collab)));
        if (variants != null) Everest.Register(new ExtendedVariantsModule(new Version(variants)));
        // Registered last, so the optional modules are already in Modules when its Load runs.
        Everest.Register(new NorveTraModule());
    }

    /// <summary>
    /// Each pair is split at its first '=' only, so "lobbySpawnPosY=" gives an empty value. A key
    /// given twice makes ToDictionary throw.
    /// </summary>
    private static EntityData Data(params string[] pairs) => new() {
        Values = pairs.Select(p => p.Split('=', 2)).ToDictionary(p => p[0], p => (object) p[1])
    };

    /// <summary>Adds the trigger and the player to a level and enters the trigger.</summary>
    private static Level Enter(Trigger trigger, Player player) {
        // A new Level per call means its Session starts with no flags.
        Level level = new();
        level.Add(trigger);
        level.Add(player);
        trigger.OnEnter(player);
        return level;
    }

    /// <summary>
    /// Versions exactly at 1.12.7 and 0.47.10 are expected to count as loaded and one patch below
    /// each not, as DependencyLoaded compares with &gt;=.
    /// </summary>
    [Theory]
    [InlineData("1.12.7", "0.47.10", true)]
    [InlineData("1.12.6", "0.47.9", false)]
    [InlineData(null, null, false)]
    public void Load_FindsOptionalModsAtTheirMinimumVersions(string collab, string variants, bool found) {
        Load(collab, variants);
        Assert.Equal(found, NorveTraModule.collabUtilsLoaded);
        Assert.Equal(found, NorveTraModule.extendedVariantsLoaded);
    }

    [Fact]
    public void BerryIDToFlag_LogsEntryAndTheSecondsOfEachVisit() {
        Load();
        // The finally block restores Console.Out even when a trigger throws, so later tests do not
        // write into this StringWriter.
        TextWriter console = Console.Out;
        StringWriter log = new();
        Console.SetOut(log);
        try {
            Player player = new();
            BerryIDToFlag_Trigger trigger = new(Data(), Vector2.Zero);
            // With DeltaTime at 1/60, 60 OnStay calls are expected to log 1.00 sec and 30 calls
            // 0.50 sec. Reusing one trigger shows the time starts over on each visit.
            foreach (int frames in new[] { 60, 30 }) {
                Enter(trigger, player);
                for (int i = 0; i < frames; i++) trigger.OnStay(player);
                trigger.OnLeave(player);
            }
        } finally {
            Console.SetOut(console);
        }
        string text = log.ToString();
        Assert.Contains("The trigger has been entered.", text);
        Assert.Contains("The trigger has been exited. Time: 1.00 sec.", text);
        Assert.Contains("The trigger has been exited. Time: 0.50 sec.", text);
    }

    [Fact]
    public void CollabUtils2Metadata_WritesTheConfiguredLobbyFields() {
        Load("1.12.7");
        Enter(new CollabUtils2MetadataTrigger(Data("lobbySID=Lobby/A", "lobbyRoom=r1",
            "lobbySpawnPosX=10", "lobbySpawnPosY=-4.5", "allowSaving=true"), Vector2.Zero), new Player());
        CollabModuleSession session = CollabModule.Instance.Session;
        Assert.Equal(("Lobby/A", "r1", 10f, -4.5f, true),
            (session.LobbySID, session.LobbyRoom, session.LobbySpawnPointX, session.LobbySpawnPointY, session.SaveAndReturnToLobbyAllowed));
    }

    [Theory]
    [InlineData("1.12.7", "Lobby/A", null, true)]
    [InlineData("1.0.0", "Lobby/Old", "old", false)]
    public void CollabUtils2Metadata_EmptyLeavesNoneClearsAndSpawnNeedsBothCoordinates(
        string collab, string sid, string room, bool allowed) {
        Load(collab);
        CollabModuleSession session = CollabModule.Instance.Session;
        (session.LobbySID, session.LobbyRoom, session.LobbySpawnPointX) = ("Lobby/Old", "old", 7f);
        Enter(new CollabUtils2MetadataTrigger(Data("lobbySID=Lobby/A", "lobbyRoom=None",
            "lobbySpawnPosX=1", "lobbySpawnPosY=", "allowSaving=true"), Vector2.Zero), new Player());
        Assert.Equal((sid, room, 7f, allowed),
            (session.LobbySID, session.LobbyRoom, session.LobbySpawnPointX, session.SaveAndReturnToLobbyAllowed));

        // A second trigger with only allowSaving is expected to leave SID and room unchanged.
        Enter(new CollabUtils2MetadataTrigger(Data("allowSaving=false"), Vector2.Zero), new Player());
        Assert.Equal((sid, room, false), (session.LobbySID, session.LobbyRoom, session.SaveAndReturnToLobbyAllowed));
    }

    /// <summary>
    /// A null lobby is expected to match only an empty lobbySID. At 1.12.6 the flag is never set.
    /// </summary>
    [Theory]
    [InlineData("1.12.7", "Lobby/A", "Lobby/A", true)]
    [InlineData("1.12.7", "Lobby/B", "Lobby/A", false)]
    [InlineData("1.12.7", null, "", true)]
    [InlineData("1.12.7", null, "Lobby/A", false)]
    [InlineData("1.12.6", "Lobby/A", "Lobby/A", false)]
    public void FlagIfLobbySID_SetsTheFlagWhenTheLobbyMatches(string collab, string current, string expected, bool set) {
        Load(collab);
        CollabModule.Instance.Session.LobbySID = current;
        Level level = Enter(new FlagIfLobbySID(Data("flag=inLobby", "lobbySID=" + expected), Vector2.Zero), new Player());
        Assert.Equal(set, level.Session.Flags.Contains("inLobby"));
    }

    /// <summary>
    /// Examples: 100 + 30 with overflow prevention is expected to give 110, and 150 - 20 to give
    /// 90, not 130. Setting 200 gives 200, and 20 - 50 gives 0 with preventNegatives or -30
    /// without. A variant stamina of 150 raises the cap, so 100 + 100 gives 150.
    /// </summary>
    [Theory]
    [InlineData(100, "30", false, false, true, 0, 110)]
    [InlineData(150, "-20", false, false, true, 0, 90)]
    [InlineData(20, "200", true, false, false, 0, 200)]
    [InlineData(20, "-50", false, true, false, 0, 0)]
    [InlineData(20, "-50", false, false, false, 0, -30)]
    [InlineData(100, "100", false, false, true, 150, 150)]
    public void StaminaModification_AddsOrSetsAndClamps(float stamina, string amount, bool set, bool preventNegatives,
        bool preventOverflow, int variantStamina, float expected) {
        Load(variants: variantStamina > 0 ? "0.47.10" : null);
        if (variantStamina > 0) {
            // ExtendedVariantsModule.Instance is only set once Load has constructed the module, so
            // this has to come after Load.
            ExtendedVariantsModule.Instance.TriggerManager.SetVariantValue(ExtendedVariantsModule.Variant.Stamina, variantStamina);
        }
        Player player = new() { Stamina = stamina };
        Enter(new StaminaModification(Data("amount=" + amount, $"setStamina={set}", $"preventNegatives={preventNegatives}",
            $"preventOverflow={preventOverflow}"), Vector2.Zero), player);
        Assert.Equal(expected, player.Stamina);
    }

    [Fact]
    public void RequiredAttributes_MissingThrowsWhenTheTriggerIsCreated() {
        // A missing required attribute, such as preventOverflow here, is expected to throw when
        // the trigger is constructed, not when it is entered.
        Assert.Throws<FormatException>(() => new StaminaModification(Data("amount=5", "setStamina=true", "preventNegatives=true"), Vector2.Zero));
        Assert.Throws<FormatException>(() => new CollabUtils2MetadataTrigger(Data("lobbySID=Lobby/A"), Vector2.Zero));
    }

    [Theory]
    [InlineData("On", false, 1, true)]
    [InlineData("Off", true, 1, false)]
    [InlineData("Toggle", false, 1, true)]
    [InlineData("Toggle", false, 2, false)]
    [InlineData("toggle", true, 1, true)]
    public void ToggleCheatMode_TurnsCheatModeOnOffOrOver(string mode, bool before, int entries, bool after) {
        Load();
        SaveData.Instance = new SaveData { CheatMode = before };
        ToggleCheatMode trigger = new(Data("mode=" + mode), Vector2.Zero);
        // The same trigger is entered each time, so two "Toggle" entries are expected to end back
        // at false. Lowercase "toggle" is expected to leave true as it was.
        for (int i = 0; i < entries; i++) Enter(trigger, new Player());
        Assert.Equal(after, SaveData.Instance.CheatMode);
    }
}
