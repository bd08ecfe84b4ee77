// The start: does the engine's part for the main menu. Usage: dotnet run --project example -- <nickname>
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

// Scripts format numbers with the current culture, such as the score from stretch.ToString(); the
// invariant culture keeps a dot as the decimal mark on any machine.
string nickname = args.Length > 0 ? args[0] : "Pelaaja";
CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
using var server = new GameServer.Server();
server.Start();
Environment.SetEnvironmentVariable("GTB_SERVER_URL", server.Url);
Environment.SetEnvironmentVariable("GTB_PREFS_DIR", Path.GetFullPath(".prefs"));
Host.BuildScenes = MenuScene.BuildScenes;
// The constructor hooks sceneLoaded, so it has to come before StartScene; otherwise Build never
// runs and every field of scene stays null.
var scene = new MenuScene();

Host.StartScene("MainMenu");
Host.Step();
// A "getu" trigger on the chooser after the first step is taken to mean that no nickname was
// stored yet.
if (scene.nameChooser.Triggers.Contains("getu"))
{
    Console.WriteLine("First run: the nickname chooser opens; entering \"" + nickname + "\"");
    scene.nameField.text = nickname;
    scene.menu.TimeToFinishName();
}
else Console.WriteLine("Nickname stored in PlayerPrefs: the chooser stays shut");
// The overlay stays up until the player's data is in, so the fields read below are filled only
// after this.
Host.RunUntil(() => !scene.overlay.activeSelf);
Console.WriteLine("Name:    " + scene.nick.text.Split('\n')[0] + " (on the game server: id " + scene.menu.koodi + " is \"" + server.Players[scene.menu.koodi.ToString()].Name + "\")");
Console.WriteLine("Coins:   " + scene.coins.text);
Console.WriteLine("Stamina: " + scene.stamina.text);
Console.WriteLine("Top1:    " + scene.top1.nametus.text + " " + scene.top1.scoreteksti.text + " of the levels");

scene.menu.LoadLevelOne();
Host.RunUntil(() => SceneManager.GetActiveScene().name != "MainMenu");
Console.WriteLine("Level 1 button loads scene: " + SceneManager.GetActiveScene().name);
Host.Quit();
foreach (var e in Host.Exceptions) Console.WriteLine("Script exception: " + e.Message);
