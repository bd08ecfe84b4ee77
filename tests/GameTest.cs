using System;
using System.Globalization;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh engine, an empty PlayerPrefs folder and its own game-server stand-in.</summary>
public abstract class GameTest : IDisposable
{
    // The scenes of the build, as the scripts index them: level N is build index N + 13.
    public static readonly string[] BuildScenes = MenuScene.BuildScenes;

    protected readonly GameServer.Server server = new GameServer.Server();
    readonly string prefs = Path.Combine(Path.GetTempPath(), "gtb-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        // DateTime strings saved to PlayerPrefs are written and parsed with the invariant culture,
        // whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Directory.CreateDirectory(prefs);
        Environment.SetEnvironmentVariable("GTB_PREFS_DIR", prefs);
        server.Start();
        // The URL is read only after Start has run.
        Environment.SetEnvironmentVariable("GTB_SERVER_URL", server.Url);
        Host.Reset();
        Host.BuildScenes = BuildScenes;
    }

    public void Dispose()
    {
        Host.Reset();
        server.Dispose();
        // The prefs folder is removed only after the host is reset.
        Directory.Delete(prefs, true);
    }
}
