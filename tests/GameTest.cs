using System;
using System.Globalization;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh engine, an empty PlayerPrefs folder and its own game-server stand-in.</summary>
public abstract class GameTest : IDisposable
{
    // The scenes of the build, as the scripts index them: level N is build index N + 13.
    public static readonly string[] BuildScenes = {
        "ObvonoSplash", "TitleScreen", "MainMenu", "Options", "Ranking", "Levels1-6", "Levels7-12", "Levels13-18",
        "Levels20-25", "Levels26-31", "Levels30-35", "Levels37-42", "Levels43-45", "TutorialScreen",
        "Baby1", "Baby2", "Baby3", "Olohuone1", "Olohuone2", "Olohuone3", "Rattaissa1", "Rattaissa2", "Rattaissa3",
        "Mummola1Part1", "AtticChild", "MummolaNavetta", "Huvipuisto1", "Huvipuisto2", "Huvipuisto3",
        "Treehouse1", "Treehouse2", "Treehouse3", "ChildBoss", "School1", "School2", "School3",
        "Bicycle1", "Bicycle2", "Bicycle3", "Cinema1", "Cinema2", "Sewer1", "Sewer2", "Party1", "Party2", "Party3",
        "YoungBoss", "Work1", "Work2", "Work3", "Holidays1", "Holidays2", "Holidays3",
        "Dementia1", "Dementia2", "Dementia3", "Eldercare1", "Eldercare2", "OldBoss",
        "Loppukuvat", "EndScreen", "LevelsEAEnd", "Mummola1Part2", "DemoSmoothie", "PuzzleTest2",
    };

    protected readonly GameServer.Server server = new GameServer.Server();
    readonly string prefs = Path.Combine(Path.GetTempPath(), "gtb-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Directory.CreateDirectory(prefs);
        Environment.SetEnvironmentVariable("GTB_PREFS_DIR", prefs);
        server.Start();
        Environment.SetEnvironmentVariable("GTB_SERVER_URL", server.Url);
        Host.Reset();
        Host.BuildScenes = BuildScenes;
    }

    public void Dispose()
    {
        Host.Reset();
        server.Dispose();
        Directory.Delete(prefs, true);
    }
}
