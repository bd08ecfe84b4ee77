/*
 * Builds the test fixtures for the shop, power-up and daily-bonus code. Prefabs clears Purchaser's
 * static store fields, builds the splash object, and registers each popup prefab in Resources
 * under "Prefabs/"+name, with a RectTransform, an Animator, its script, and named children
 * assigned to that script's fields. Menu calls Prefabs, adds MenuExtras whenever MainMenu loads,
 * creates the server player under DeviceId and starts the scene. LevelExtras is passed to
 * LevelScene.Play by the level tests. Shop, Kanava, Opener, TextOf and ButtonOf look objects up by
 * name on every call.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The shop side of the scenes and prefabs: the StorePopUp, SuccessPopUp, NoStaminaPopUp, NoInternetPopUp, SalePopUp and
/// Aktivointikanava prefabs, the glove hand prefab, the hint number prefab, the main menu's shop and daily-bonus objects and
/// the level's power-up button, wired as in the Unity scenes.
/// </summary>
public static class ShopScene
{
    public static GameObject Go(string name, GameObject parent = null) => LevelScene.Go(name, parent);
    static Text Label(string name, GameObject parent, string text = "") { var t = Go(name, parent).AddComponent<Text>(); t.text = text; return t; }
    static Sprite Art(string name) { var s = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero); s.name = name; return s; }
    static Button Knob(string name, GameObject parent)
    {
        var g = Go(name, parent);
        g.AddComponent<Image>().sprite = Art(name);
        return g.AddComponent<Button>();
    }
    /// <summary>
    /// The prefab is registered only after its components are added, and the caller adds children
    /// through the returned component and its out object.
    /// </summary>
    static T Popup<T>(string name, out GameObject p) where T : Component
    {
        p = Host.NewPrefab(name);
        p.AddComponent<RectTransform>();
        p.AddComponent<Animator>();
        var c = p.AddComponent<T>();
        Resources.Register("Prefabs/" + name, p);
        return c;
    }

    public static string DeviceId
    {
        get
        {
            // Keeps only the digits, takes at most the first 18 so the number fits in a long, and
            // parses it, which drops leading zeros: "a0012b345" gives "0012345" and then "12345".
            // An identifier without digits makes long.Parse throw a FormatException.
            string digits = Regex.Replace(SystemInfo.deviceUniqueIdentifier, "[^0-9]+", "");
            return long.Parse(digits.Substring(0, Math.Min(18, digits.Length))).ToString();
        }
    }
    /// <summary>Runs a few frames, then until every web request has been answered and handled.</summary>
    public static void Settle() { do { Host.Step(3); LevelScene.Settle(); } while (LevelScene.Pending > 0); }
    public static FreeToPlay Free => GameObject.FindGameObjectWithTag("PicStorage").GetComponent<FreeToPlay>();
    public static ShopScript Shop => GameObject.Find("StorePopUp")?.GetComponent<ShopScript>();
    public static Button ButtonOf(string name) => GameObject.Find(name).GetComponent<Button>();
    public static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;

    /// <summary>Registers the prefabs; the channel's splash scene has run (ObvonoSplashPlay.Instance), the IAP set-up of an
    /// earlier run is gone (Purchaser's static store references).</summary>
    public static void Prefabs()
    {
        // Both static fields are looked up by name through reflection, so renaming either one
        // makes GetField return null and this line throw.
        foreach (var f in new[] { "m_StoreController", "m_StoreExtensionProvider" })
            typeof(Purchaser).GetField(f, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Host.Build(() => Go("ObvonoSplash").AddComponent<ObvonoSplashPlay>());

        var shop = Popup<ShopScript>("StorePopUp", out var s);
        shop.taustapimeys = Go("Tausta", s); shop.taustapimeys.AddComponent<Image>();
        shop.storecoins = Label("StoreCoins", s).gameObject;
        shop.pimeyte2 = Go("Pimeys2", s); shop.pimeyte2.SetActive(false);
        // Each pack sits at height y and gets two buttons, f and f+"lisanappi". It also gets an
        // optional timer label whose ProductTimer points back at that same label, and ShopTests
        // read that label's colour.
        GameObject Pack(string name, float y, string f, string timer)
        {
            var g = Go(name, s);
            g.transform.position = new Vector3(0, y, 0);
            Knob(f, g); Knob(f + "lisanappi", g);
            if (timer != null) { var t = Label(timer, g); t.gameObject.AddComponent<ProductTimer>().muutapunaseks = t; }
            return g;
        }
        (shop.pack1, shop.pack2, shop.pack3, shop.pack4, shop.pack5, shop.pack6) =
            (Pack("pack1", 5, "F1", "Pack1Timer"), Pack("pack2", 4, "F2", "Pack2Timer"), Pack("pack3", 3, "F12", "Pack3Timer"),
             Pack("pack4", 2, "F13", "Pack4Timer"), Pack("pack5", 1, "F3", "Pack5Timer"), Pack("pack6", 0, "F10", null));
        // Made a child of pack1 so that it goes away together with pack1.
        Go("tuttivalo", shop.pack1);
        shop.pack13 = Pack("pack13", -1, "F11", null);
        Go("back (13)", s);
        // These buttons are direct children of the popup and are found by name, for example F4's
        // interactable flag in ShopTests.
        foreach (var n in new[] { "F4", "lisanappiG1", "F5", "F6", "F7", "lisanappiG2", "F8", "F9", "GloveButBut", "HintButBut", "StaminaButBut" }) Knob(n, s);
        Label("propname1", s, "Stamina"); Label("propname2", s, "Green glove"); Label("propname3", s, "Small clue");
        foreach (var n in new[] { "BlueProp", "BluePrice", "BlueDescription", "GreenPowerDescription" }) Label(n, s).gameObject.AddComponent<PropsNamer>();
        // ShopTests call SaaOstaa on this child and read its Animator's triggers, so it needs both
        // components.
        var buy = Go("BuyPopUp", s);
        buy.AddComponent<Animator>();
        buy.AddComponent<ReviewScript>();
        Knob("ContiButS", buy);
        Go("WhatToBuySS", buy).AddComponent<Image>();

        // The success popup's image and its PowerUpNimike label are where the tests read the name
        // of what was bought.
        Popup<ReviewScript>("SuccessPopUp", out var ok).powerupimage = Go("Kuva", ok).AddComponent<Image>();
        Label("PowerUpNimike", ok);
        Popup<ReviewScript>("NoInternetPopUp", out _);
        Popup<ReviewScript>("NoStaminaPopUp", out var ns);
        Knob("BuyBut", ns); Knob("AdBut", ns);
        var sale = Popup<ReviewScript>("SalePopUp", out var sp);
        sale.price = Label("Price", sp);
        sale.description = Label("Description", sp);
        sale.description.gameObject.AddComponent<PropsNamer>();
        sale.salepercent = Label("SaleText", sp).gameObject;

        // Powerupkauppa and ReviewScript sit on the same object; T1 to T6 show the six counts and
        // B1 to B6 are the matching buttons.
        var k = Popup<Powerupkauppa>("Aktivointikanava", out var kp);
        kp.AddComponent<ReviewScript>();
        (k.t1, k.t2, k.t3, k.t4, k.t5, k.t6) = (Label("T1", kp), Label("T2", kp), Label("T3", kp), Label("T4", kp), Label("T5", kp), Label("T6", kp));
        for (int i = 1; i <= 6; i++) Knob("B" + i, kp);
        Go("ChangePopUp", kp).AddComponent<Animator>();

        // The OrderNumber prefab has only a SpriteRenderer, and the glove hand comes from
        // LevelScene.HandPrefab.
        var number = Host.NewPrefab("OrderNumber");
        number.AddComponent<SpriteRenderer>();
        Resources.Register("Prefabs/OrderNumber", number);
        Resources.Register("Prefabs/PivotGloveBaby", LevelScene.HandPrefab("PivotGloveBaby"));
    }

    /// <summary>The main menu (the example's MenuScene) with the shop's parent and button and the daily-bonus card,
    /// started as a registered player's later run would be; the coins and power-ups the server holds are fetched.</summary>
    public static MenuScene Menu(GameServer.Server server, Action<GameServer.Player> powers = null)
    {
        Prefabs();
        var menu = new MenuScene();
        // The handler is added on every Menu call and never removed, so it runs on every later
        // load of a scene named MainMenu.
        SceneManager.sceneLoaded += (sc, m) => { if (sc.name == "MainMenu") Host.Build(MenuExtras); };
        string id = DeviceId;
        // The player is keyed by DeviceId, as ShopTests' Me is, and powers edits it before the
        // scene starts so the server already holds those values when the menu fetches them.
        var p = server.Players[id] = new GameServer.Player { Id = id, Name = "Matti", HasPowers = true };
        powers?.Invoke(p);
        PlayerPrefs.SetString("nimimerkki", "Matti");
        PlayerPrefs.Save();
        Host.StartScene("MainMenu");
        // The wait ends when the overlay is hidden, FreeToPlay can be found and PowerArray[1] has
        // been set.
        Host.RunUntil(() => !menu.overlay.activeSelf && Free != null && Free.PowerArray[1] != null);
        LevelScene.Settle();
        return menu;
    }

    static void MenuExtras()
    {
        var canvas = GameObject.Find("Canvas");
        Go("ForShop", canvas);
        Knob("StoreButton", canvas);
        Knob("DailyBonus", canvas);
        var card = Go("DailyBonusKortti", canvas);
        card.AddComponent<Animator>();
        LevelScene.Sound(card);
        var d = card.AddComponent<DailyScript>();
        // Thirty children named "2 (1)" to "2 (30)" are placed 0.01 apart along x, so each one has
        // its own position.
        for (int i = 1; i <= 30; i++) Go("2 (" + i + ")", card).AddComponent<RectTransform>().position = new Vector3(i * 0.01f, 0, 0);
        // The four reward objects start with their Animators turned off.
        for (int i = 1; i <= 4; i++) { var g = Go("Palkinto" + i, card); g.AddComponent<Animator>().enabled = false; LevelScene.Sound(g); }
        Knob("TakasBut", card);
        d.osoitin = Go("Osoitin", card);
        d.osoitin.AddComponent<RectTransform>();
        d.osoitin.AddComponent<Animator>();
        d.osoitinteksti = Label("OsoitinTeksti", d.osoitin);
        var bonus = Go("Bonus", card);
        bonus.AddComponent<Animator>();
        d.bonusteksti = Label("BonusTeksti", bonus);
        d.aikaa = Go("Aikaa", card);
        d.aikaa.AddComponent<Text>();
        (d.bonus1, d.bonus2, d.bonus3) = (Go("Bonus1", bonus), Go("Bonus2", bonus), Go("Bonus3", bonus));
        foreach (var b in new[] { d.bonus1, d.bonus2, d.bonus3 }) b.AddComponent<Image>();
        (d.hinttilevel1, d.hanskalevel1, d.hinttilv2, d.hanskalv2, d.hinttilv3, d.hanskalv3) = (Art("h1"), Art("g1"), Art("h2"), Art("g2"), Art("h3"), Art("g3"));
    }

    /// <summary>Level extras for the shop and power-ups: the Purchaser beside Ads, the scoreboard's power-up badges and
    /// its power-up button (the Aktivointikanava opener).</summary>
    public static void LevelExtras(LevelScene l)
    {
        // The level's opener is the PowerUpButton on the scoreboard, which gets its own
        // Powerupkauppa; Kanava is the spawned Aktivointikanava instance, a separate object.
        l.Ads.AddComponent<Purchaser>();
        // Six badge sprites, power1 to power6, in order.
        l.Board.jeejee = Enumerable.Range(1, 6).Select(i => Art("power" + i)).ToArray();
        var opener = l.ScoreBoard.transform.Find("PowerUpButton").gameObject;
        opener.AddComponent<Button>();
        opener.AddComponent<Powerupkauppa>();
    }

    public static Powerupkauppa Opener => LevelScene.Current.ScoreBoard.transform.Find("PowerUpButton").GetComponent<Powerupkauppa>();
    public static Powerupkauppa Kanava => GameObject.Find("Aktivointikanava")?.GetComponent<Powerupkauppa>();
}
