using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>The host's part for the main menu: the build list, and the "MainMenu" scene's objects (those that
/// MenuManager.Awake and the scripts it starts look up or are given), built each time the scene loads.</summary>
public class MenuScene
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

    public MenuManager menu;
    public GameObject overlay;                 // blokkaaja: covers the menu until the player's data is in
    public Animator page, nameChooser, noInternet;
    public Text nick, nameField, coins, stamina; // FBIndicator, the chooser's "Text", "CText", "HText"
    public FriendLevelRanking top1;

    public MenuScene() => SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "MainMenu") Build(); };

    public static GameObject Go(string name, GameObject parent = null)
    {
        var g = new GameObject(name);
        if (parent) g.transform.SetParent(parent.transform, false);
        return g;
    }
    public static Text Label(string name, GameObject parent = null) => Go(name, parent).AddComponent<Text>();
    public static AudioSource Sound(string name, GameObject parent = null, bool playOnAwake = false)
    {
        var a = Go(name, parent).AddComponent<AudioSource>();
        a.playOnAwake = playOnAwake;
        a.clip = AudioClip.Create(name, 44100, 1, 44100, false);
        return a;
    }

    static FriendLevelRanking Top(string name, GameObject parent)
    {
        var g = Go(name, parent);
        g.AddComponent<Image>();
        var row = g.AddComponent<FriendLevelRanking>();
        row.profpic = Go("Photo", g).AddComponent<Image>();
        row.nametus = Label("Name", g);
        row.scoreteksti = Label("Score", g);
        return row;
    }

    void Build()
    {
        var storage = Go("PicStorage"); // kept across scenes; a later copy is destroyed by MenuManager
        storage.tag = "PicStorage";
        storage.AddComponent<DontDestroy>();
        var store = storage.AddComponent<ScoreStore>();
        store.MyInfo = new string[0];
        store.FriendStrings = new string[0];
        storage.AddComponent<GetPlayerScores>();

        var ads = Go("Ads");
        ads.AddComponent<Ads>();
        ads.AddComponent<Purchaser>();
        var music = GameObject.Find("MenuMusic"); // made once, as the title scene would, and kept: the levels turn it down and off
        if (!music)
        {
            music = Go("MenuMusic");
            music.AddComponent<DontDestroy>();
            Sound("Music", music, true).loop = true;
        }

        var camera = Go("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        var pageTurn = Go("PageChanger", camera);
        pageTurn.AddComponent<SpriteRenderer>().enabled = false;
        page = pageTurn.AddComponent<Animator>();
        page.enabled = false;

        var canvas = Go("Canvas");
        coins = Label("CText", canvas);
        stamina = Label("HText", canvas);
        Label("StaminaReminder", canvas).gameObject.AddComponent<ShowReminder>();
        nick = Label("FBIndicator", canvas);
        var chooser = Go("NameChooser", canvas);
        nameChooser = chooser.AddComponent<Animator>();
        nameField = Label("Text", chooser);
        top1 = Top("Top1", canvas);
        Top("Top2", canvas);
        Top("Top3", canvas);
        noInternet = Go("NoInternetPopUp", canvas).AddComponent<Animator>();
        overlay = Go("Blokkaaja", canvas);
        overlay.AddComponent<Image>();

        menu = Go("UI").AddComponent<MenuManager>();
        menu.blokkaaja = overlay;
        menu.menumusic = music;
        menu.pagevaihtaja = pageTurn;
        menu.pageSounds = new[] { Sound("PageSound").gameObject };
        menu.FBIndicator = nick.gameObject;
        menu.ProfilePicture = Go("ProfilePicture", canvas).AddComponent<Image>();
    }
}
