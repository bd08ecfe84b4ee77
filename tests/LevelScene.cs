using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// A playable level scene as Unity would load it: the persistent "PicStorage" the menu leaves, and on every
/// level scene load (start, reload after a death, next level) the level's objects wired as in the scene.
/// Use: LevelScene.AfterMenu(server); LevelScene.Play("Baby1", extras); then level.StartPlaying().
/// LevelScene.Current is the level built last (a reload builds a new one).
/// </summary>
public class LevelScene
{
    public static LevelScene Current;
    /// <summary>Extra level objects (walls, collectibles, ...) built with every level scene after the common ones.</summary>
    public static Action<LevelScene> Extras;
    /// <summary>Collectibles the level needs (PointsScript.neededPoints); 0 = the goal is the bottle from the start.</summary>
    public static int Needed;

    public Scene Scene;
    public GameObject Canvas, ScoreBoard, Wall, Cam, Spawn, Bottle, Ads, Sounds, PauseImage, NextButton;
    public PointsScript Points;
    public ScoreBoardScript Board;
    public FriendTaulu[] Top = new FriendTaulu[3];
    public FriendTaulu Me;
    public Text Dist, TextNext, Amount, EndLength, EndDeaths;
    public Animator CanvasAnim, BoardAnim, PageAnim, ReadyAnim;

    public static GameObject Storage => GameObject.FindGameObjectWithTag("PicStorage");
    public static GameObject HandObject => GameObject.FindGameObjectWithTag("Player");
    public RollBackPositions Roll => HandObject ? HandObject.GetComponent<RollBackPositions>() : null;
    public HandCollide Hand => HandObject ? HandObject.GetComponent<HandCollide>() : null;
    public MovementScript Move => HandObject ? HandObject.GetComponent<MovementScript>() : null;

    /// <summary>
    /// One shared minute of mono audio at 44100 Hz, reused by every level build.
    /// </summary>
    static readonly AudioClip music = AudioClip.Create("GameMusic", 44100 * 60, 1, 44100, false);
    /// <summary>
    /// WWW's private static count of requests still in flight; Pending reads it.
    /// </summary>
    static readonly FieldInfo pending = typeof(WWW).GetField("Pending", BindingFlags.NonPublic | BindingFlags.Static);
    static GameObject handPrefab;

    public static GameObject Go(string name, GameObject parent = null, string tag = null)
    {
        var g = new GameObject(name);
        // worldPositionStays is false, so the child keeps its local pose under the parent.
        if (parent) g.transform.SetParent(parent.transform, false);
        if (tag != null) g.tag = tag;
        return g;
    }
    public static AudioSource Sound(GameObject g, float seconds = 0.5f)
    {
        var a = g.AddComponent<AudioSource>();
        // With playOnAwake off, isPlaying turns true only when a script plays the clip.
        a.playOnAwake = false;
        // The length in samples is seconds × 44100; for example 0.5 s gives 22050.
        a.clip = AudioClip.Create(g.name, (int)(44100 * seconds), 1, 44100, false);
        return a;
    }
    static GameObject SoundGo(string name, GameObject parent = null) { var g = Go(name, parent); Sound(g); return g; }
    static Text Label(string name, GameObject parent) => Go(name, parent).AddComponent<Text>();
    static Image Picture(string name, GameObject parent) => Go(name, parent).AddComponent<Image>();

    /// <summary>Runs frames until every web request has been answered and handled.</summary>
    public static int Pending => (int)pending.GetValue(null);
    /// <summary>
    /// The two extra steps let the handlers of the last responses run.
    /// </summary>
    public static void Settle() { Host.RunUntil(() => Pending == 0); Host.Step(2); }

    /// <summary>The "PicStorage" as the main menu leaves it for a registered player: DontDestroy (nickname), ScoreStore with
    /// the player's row from the server (GetPlayerScores), the profile picture, then FreeToPlay. Stamina given = the saved
    /// stamina of an earlier session (FreeToPlay reads it back), else a first run (50).</summary>
    public static ScoreStore AfterMenu(GameServer.Server server, string id = "123456789", string nimi = "Tester", int language = 1, int levelselect = 0, int? stamina = null)
    {
        PlayerPrefs.SetInt("Language", language);
        PlayerPrefs.SetInt("Ads", 1);
        PlayerPrefs.SetInt("levelselect", levelselect);
        PlayerPrefs.SetInt("startanimation", 1);
        // Stamina is saved together with both time stamps. Without a value none of the three keys
        // is written, which means a first run.
        if (stamina.HasValue)
        {
            PlayerPrefs.SetString("LopetusAika", DateTime.Now.ToString());
            PlayerPrefs.SetString("AloitusAika", DateTime.Now.ToString());
            PlayerPrefs.SetInt("Stamina", stamina.Value);
        }
        PlayerPrefs.Save();
        // Players is shared with the running server, so it is changed under its lock; an existing
        // player is kept as it is.
        lock (server.Players)
            if (!server.Players.ContainsKey(id)) server.Players[id] = new GameServer.Player { Id = id, Name = nimi, HasPowers = true };
        ScoreStore store = null;
        Host.Build(() =>
        {
            var g = Go("PicStorage", null, "PicStorage");
            store = g.AddComponent<ScoreStore>();
            store.MyInfo = new string[0];
            store.FriendStrings = new string[0];
            store.friendIDt = new List<string>();
            g.AddComponent<DontDestroy>().nimi = nimi;
            g.AddComponent<GetPlayerScores>();
            g.AddComponent<Image>().sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
            Sound(g);
        });
        // The scores are fetched and settled before FreeToPlay is added.
        store.GetComponent<GetPlayerScores>().GetPlayerScoret(long.Parse(id));
        Settle();
        store.gameObject.AddComponent<FreeToPlay>();
        Settle();
        return store;
    }

    /// <summary>Loads a level as the menu's level button does (SceneManager.LoadScene at the end of the frame); every level
    /// scene load from now on builds the level's objects.</summary>
    public static LevelScene Play(string sceneName, Action<LevelScene> extras = null, int needed = 0)
    {
        Extras = extras;
        Needed = needed;
        // Only level scenes are built: index 14 (level 1) to 58, and 62 up, skipping 59 to 61.
        SceneManager.sceneLoaded += (s, m) => { if (s.buildIndex >= 14 && (s.buildIndex < 59 || s.buildIndex > 61)) Build(s); };
        SceneManager.LoadScene(sceneName);
        Host.Step();
        // Build sets Current during the load that this step runs.
        return Current;
    }

    /// <summary>The intro page's "Play!" (Next) button, then a tap once the level is ready, as the player starts a level;
    /// returns when the arm moves and can be steered.</summary>
    public void StartPlaying()
    {
        // The waits are bounded at 600 steps.
        Host.RunUntil(() => Roll != null && TextNext.text.StartsWith("Play"), 600);
        Points.NextSceneGo();
        Host.RunUntil(() => Points.ready.activeSelf, 600);
        // Waits 0.6 s after Ready appears before tapping.
        Host.RunFor(0.6f);
        Tap();
        Host.RunUntil(() => Move.movementon, 600);
        Host.RunFor(0.4f); // "Grab it!" shows; steering starts after it
    }

    /// <summary>
    /// Space is held for one frame and released on the next, so both the press and the release are
    /// seen.
    /// </summary>
    public static void Tap() { Input.SetKey(KeyCode.Space, true); Host.Step(); Input.SetKey(KeyCode.Space, false); Host.Step(); }

    /// <summary>The objects of a level scene (build index 14..58 and 62..64), wired as in the Unity scene.</summary>
    public static LevelScene Build(Scene scene)
    {
        // Current is replaced on every build, so a reload after a death gives a new instance.
        var l = Current = new LevelScene { Scene = scene };
        l.Ads = Go("Ads");
        l.Ads.AddComponent<Ads>();

        // music: persistent SoundScript (the scene's copy replaces or joins the running one)
        l.Sounds = Go("Music");
        var ss = l.Sounds.AddComponent<SoundScript>();
        ss.gamemusic = l.Sounds.AddComponent<AudioSource>();
        ss.gamemusic.playOnAwake = false; ss.gamemusic.loop = true; ss.gamemusic.clip = music;
        ss.startsounds = new[] { SoundGo("StartSound", l.Sounds) };
        ss.endsounds = new[] { SoundGo("EndSound", l.Sounds) };

        l.Cam = Go("Main Camera", null, "MainCamera");
        l.Cam.transform.position = new Vector3(0, 0, -10);
        l.Cam.AddComponent<Camera>();
        var cs = l.Cam.AddComponent<CameraScript>();
        cs.offsetX = 4; cs.offsetY = 6;
        var page = Go("Page", l.Cam);
        page.AddComponent<SpriteRenderer>();
        l.PageAnim = page.AddComponent<Animator>();

        l.Canvas = Go("Canvas");
        l.Canvas.AddComponent<Canvas>();
        l.CanvasAnim = l.Canvas.AddComponent<Animator>();
        l.Dist = Label("Dist", l.Canvas);
        var indicator = Picture("CollectibleIndicator", l.Canvas);
        l.Amount = Label("CollectibleAmount", l.Canvas);
        var nappi = new GameObject[5];
        string[] names = { "PauseButton", "RetryButton", "StaminaButton", "CoinButton", "MenuButton" };
        // The buttons are created in the order nappi1..nappi5 take them.
        for (int i = 0; i < 5; i++) { nappi[i] = Go(names[i], l.Canvas); nappi[i].AddComponent<Image>(); nappi[i].AddComponent<Button>(); }
        Text stamina = Label("StaminaText", l.Canvas), coins = Label("CoinText", l.Canvas);
        l.PauseImage = Go("PauseImage", l.Canvas);
        l.PauseImage.AddComponent<Animator>();
        Text menustamina = Label("MenuStamina", l.PauseImage), menucoins = Label("MenuCoins", l.PauseImage);
        Go("ExitButton", l.PauseImage).AddComponent<Button>();
        // The pause menu starts hidden.
        l.PauseImage.SetActive(false);
        Go("RIGHT", l.Canvas);

        l.ScoreBoard = BuildScoreBoard(l);

        var readytexts = Go("Readytexts");
        foreach (var n in new[] { "Ready", "GrabIt" })
        {
            var r = Go(n, readytexts);
            r.AddComponent<SpriteRenderer>();
            var a = r.AddComponent<Animator>();
            if (n == "Ready") l.ReadyAnim = a;
            r.SetActive(false);
        }
        Go("PageTurner").AddComponent<SpriteRenderer>();
        SoundGo("Clear");

        var scripts = Go("Scripts 1");
        var ps = l.Points = scripts.AddComponent<PointsScript>();
        scripts.AddComponent<AndroidMouseScript>();
        ps.collectibleindicator = indicator; ps.collectibleamount = l.Amount; ps.PauseImage = l.PauseImage;
        (ps.nappi1, ps.nappi2, ps.nappi3, ps.nappi4, ps.nappi5) = (nappi[0], nappi[1], nappi[2], nappi[3], nappi[4]);
        ps.stamina = stamina.gameObject; ps.coins = coins.gameObject; ps.menustamina = menustamina.gameObject; ps.menucoins = menucoins.gameObject;
        // An empty array rather than null.
        ps.numeroitavat = new GameObject[0];
        ps.neededPoints = Needed;

        l.Spawn = Go("SpawnPoint", null, "Spawn");
        l.Spawn.transform.position = new Vector3(0, -4, 0);
        l.Spawn.AddComponent<SpriteRenderer>();
        var sp = l.Spawn.AddComponent<SpawnPlayer>();
        // The prefab is made once and reused by every later load.
        if (!handPrefab) handPrefab = HandPrefab("PivotBaby");
        sp.spawnedPlayer = handPrefab;
        sp.age1babyJNE = 1;

        l.Wall = Go("Wall", null, "Scenery");
        l.Wall.transform.position = new Vector3(-4, 0, 0);
        l.Wall.AddComponent<EdgeCollider2D>();

        // When collectibles are needed, the bottle starts as "NotYetPullo" with a TagChange.
        l.Bottle = Draggable("Pullo", new Vector3(0, 6, 0), Needed > 0 ? "NotYetPullo" : "Pullo");
        if (Needed > 0) l.Bottle.AddComponent<TagChange>();
        // Extras run after the common objects, so they can use them.
        Extras?.Invoke(l);
        return l;
    }

    static GameObject BuildScoreBoard(LevelScene l)
    {
        var sb = Go("ScoreBoard", l.Canvas);
        sb.AddComponent<Image>();
        l.BoardAnim = sb.AddComponent<Animator>();
        Label("ClearText", sb);
        Go("PowerUpButton", sb).AddComponent<Image>();
        l.NextButton = Go("NextButton", sb);
        l.NextButton.AddComponent<Image>(); l.NextButton.AddComponent<Button>();
        l.TextNext = Label("TextNext", l.NextButton);
        Go("Bileet!", sb).AddComponent<Image>();
        var board = l.Board = sb.AddComponent<ScoreBoardScript>();
        board.FBIndicator = Label("FBIndicator", sb).gameObject;
        board.ProfilePicture = Picture("ProfilePicture", sb);
        board.PauseProfileImage = Picture("PauseProfileImage", sb);
        board.PauseProfileName = Label("PauseProfileName", sb);
        board.sharebutton = Go("ShareButton", sb);
        board.shopbutton = Go("ShopButton", sb);
        board.shopbutton.AddComponent<Button>();
        board.powermerkki = Picture("PowerBadge", sb).gameObject;
        board.powermerkki.SetActive(false);
        var reika = Go("Reika", sb);
        reika.AddComponent<RectTransform>();
        board.nayttoreika = reika;
        l.Me = Row("MyScore", reika);
        // The player's own row lives inside the "Reika" mask.
        board.FriendShowSpace = l.Me.gameObject;
        for (int i = 0; i < 3; i++) l.Top[i] = Row("TopRow" + (i + 1), sb);
        (board.firstTop, board.secondTop, board.thirdTop) = (l.Top[0].gameObject, l.Top[1].gameObject, l.Top[2].gameObject);
        var met = sb.AddComponent<MakeEndTexts>();
        met.teksti = l.EndLength = Label("EndLength", sb);
        met.tekstikaksi = l.EndDeaths = Label("EndDeaths", sb);
        sb.AddComponent<HSController>();
        return sb;
    }

    static FriendTaulu Row(string name, GameObject parent)
    {
        var g = Go(name, parent);
        g.AddComponent<RectTransform>();
        var f = g.AddComponent<FriendTaulu>();
        f.scorete = Label("Score", g); f.nimite = Label("Name", g); f.positio = Label("Position", g);
        f.profiilikuva = Picture("Picture", g);
        return f;
    }

    /// <summary>The hand prefab (a "Pivot..." prefab the SpawnPoint instantiates): the "Player"-tagged arm tip with
    /// RollBackPositions, HandCollide, MovementScript, the trail, the grabber, HandSounds, its sprites and colliders.</summary>
    public static GameObject HandPrefab(string name)
    {
        var p = Host.NewPrefab(name);
        p.tag = "Player";
        var roll = p.AddComponent<RollBackPositions>();
        var hc = p.AddComponent<HandCollide>();
        var mv = p.AddComponent<MovementScript>();
        mv.speed = 0.05f; mv.turnspeed = 3.5f;
        var trail = p.AddComponent<TrailRendererWith2DCollider>();
        // Both hand colliders are triggers on a kinematic body.
        p.AddComponent<PolygonCollider2D>().isTrigger = true;
        p.AddComponent<Rigidbody2D>().isKinematic = true;
        Sound(p); Sound(p);
        var handi = Go("Hand", p);
        handi.AddComponent<SpriteRenderer>(); handi.AddComponent<Animator>();
        var thumb = Go("Thumb", p);
        thumb.AddComponent<SpriteRenderer>(); thumb.AddComponent<Animator>();
        var bruise = Go("Bruise", p);
        bruise.AddComponent<SpriteRenderer>();
        var wrist = Go("Wristband", p);
        wrist.AddComponent<SpriteRenderer>();
        var tip = Go("ObjectHand", p, "ObjectHand");
        tip.AddComponent<PolygonCollider2D>().isTrigger = true;
        var grabber = Go("Grabber", p).AddComponent<GrabAndPull>();
        var snd = Go("Sounds", p).AddComponent<HandSounds>();
        GameObject[] Many(string n, int k) { var a = new GameObject[k]; for (int i = 0; i < k; i++) a[i] = SoundGo(n + i, snd.gameObject); return a; }
        snd.crash = Many("Crash", 2); snd.pain = Many("Pain", 3);
        snd.sodaopen = Many("SodaOpen", 1); snd.sodadrink = Many("SodaDrink", 1); snd.sodaenjoy = Many("SodaEnjoy", 1);
        snd.skid = Sound(Go("Skid", snd.gameObject)); snd.stretchtheme = Sound(Go("Stretch", snd.gameObject), 5);
        snd.stretchbacktheme = Sound(Go("StretchBack", snd.gameObject), 5);
        snd.fanfare = Sound(Go("Fanfare", snd.gameObject)); snd.success = Sound(Go("Success", snd.gameObject));
        (roll.trailrender, roll.movement, roll.grabber, roll.handcollide, roll.sounds, roll.hand, roll.wristbandonthishand) = (trail, mv, grabber, hc, snd, p.transform, wrist);
        (hc.rollbackpositions, hc.thumb, hc.bruise, hc.handi) = (roll, thumb, bruise, handi);
        return p;
    }

    /// <summary>A level object the hand can grab (tag "CollusionObject", or "Pullo" for the bottle) with an Outline.</summary>
    public static GameObject Draggable(string name, Vector3 at, string tag = "CollusionObject")
    {
        var g = Go(name, null, tag);
        g.transform.position = at;
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<BoxCollider2D>().isTrigger = true;
        g.AddComponent<Rigidbody2D>();
        Sound(g);
        g.AddComponent<DraggableObjects>();
        g.AddComponent<Outline>();
        return g;
    }

    /// <summary>A collectible (tag "Collectible", CollectScript) with its spinning glow child.</summary>
    public static GameObject Collectible(string name, Vector3 at)
    {
        var g = Go(name, null, "Collectible");
        g.transform.position = at;
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<EdgeCollider2D>().isTrigger = true;
        Sound(g);
        var c = g.AddComponent<CollectScript>();
        c.regrowsound = Sound(Go("Regrow", g));
        var glow = Go("Glow", g);
        glow.AddComponent<SpriteRenderer>();
        glow.AddComponent<GlowSpinner>();
        return g;
    }

    /// <summary>Physics: the hand runs into a solid object (a wall: tag "Scenery").</summary>
    public static void Hit(GameObject obj) => HandObject.SendMessage("OnCollisionEnter2D", new Collision2D(obj.GetComponent<Collider2D>()));

    /// <summary>Physics: the hand's collider (or its tip "ObjectHand") enters / stays in / leaves the object's trigger.</summary>
    public static void Touch(GameObject obj, bool tip = false, string message = "OnTriggerEnter2D")
    {
        var hand = HandObject;
        // The tip uses the "ObjectHand" collider; otherwise the arm's polygon collider is used.
        Collider2D c = tip ? hand.transform.Find("ObjectHand").GetComponent<Collider2D>() : hand.GetComponent<PolygonCollider2D>();
        var own = obj.GetComponent<Collider2D>();
        if (message == "OnTriggerExit2D") own.Touching.Remove(c); else if (!own.Touching.Contains(c)) own.Touching.Add(c);
        obj.SendMessage(message, c, SendMessageOptions.DontRequireReceiver);
        // Without tip, the hand also receives the message, with the object's collider.
        if (!tip) hand.SendMessage(message, own, SendMessageOptions.DontRequireReceiver);
    }
}
