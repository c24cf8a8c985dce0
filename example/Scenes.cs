// The game's two scenes and its ritual prefabs, as the Unity editor would hold them: the objects, the components
// and the values that the scripts' public fields, GetComponent and GetChild calls expect, and the calls that the
// buttons wire. Scenes are not files here, so the start builds them when the engine loads them.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // Scene 0 is a single Splash object with a loadscene component; scene 1 is everything
        // MainScene creates.
        Engine.scenes[0] = () => new GameObject("Splash").AddComponent<loadscene>();
        Engine.scenes[1] = MainScene;
    }

    /// <summary>
    /// The parent is set first and the active state after it. An object created inactive keeps
    /// itself and all its children out of Host's screen until something activates it.
    /// </summary>
    static GameObject Obj(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// The calls are added as persistent, so RemoveAllListeners, which clears only listeners added
    /// from code, leaves them in place; they run in the order given. A null label makes no child
    /// Text, while an empty label still makes the child that LabelOf returns.
    /// </summary>
    static Button Tap(string name, Transform parent, string label, params UnityAction[] calls)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        foreach (UnityAction call in calls)
        {
            b.onClick.AddPersistentListener(call);
        }
        if (label != null)
        {
            Label("Label", go.transform, label);
        }
        return b;
    }

    /// <summary>
    /// Child 0 is the Label that Tap made, so this works only on buttons given a non-null label.
    /// </summary>
    static Text LabelOf(Button b)
    {
        return b.transform.GetChild(0).GetComponent<Text>();
    }

    static Slider Slide(string name, Transform parent)
    {
        return Obj(name, parent).AddComponent<Slider>();
    }

    static AudioSource Sound(string name, Transform parent)
    {
        return Obj(name, parent).AddComponent<AudioSource>();
    }

    /// <summary>
    /// The children come in the order Name, Picture and then, for the locked variant only, Lock,
    /// Skull, Open and Cost. As a result, GetChild(0) and GetChild(1) name the same parts in both
    /// prefabs.
    /// </summary>
    static GameObject Prefab(string name, bool open)
    {
        GameObject go = Obj(name, null);
        go.AddComponent<Image>();
        go.AddComponent<Button>();
        go.AddComponent<Ritual>();
        Label("Name", go.transform);
        Obj("Picture", go.transform).AddComponent<Image>();
        if (!open)
        {
            Obj("Lock", go.transform).AddComponent<Image>();
            Obj("Skull", go.transform).AddComponent<Image>();
            Label("Open", go.transform);
            Label("Cost", go.transform);
        }
        return Engine.Prefab(go);
    }

    /// <summary>
    /// A toggle built from a Slider and an Image on the same object; its Button runs tap when one
    /// is given, otherwise the switch's own Click.
    /// </summary>
    static SliderButtonOn Switch(string name, Transform parent, Options options, GoogleMobileAdsDemoScript uab, bool music, bool noads, UnityAction tap = null)
    {
        GameObject go = Obj(name, parent);
        SliderButtonOn s = go.AddComponent<SliderButtonOn>();
        s.Name = name;
        s.Music = music;
        s.NoAds = noads;
        s.mod = 5;
        s.options = options;
        s.uab = uab;
        s.Slider = go.AddComponent<Slider>();
        s.background = go.AddComponent<Image>();
        go.AddComponent<Button>().onClick.AddPersistentListener(tap ?? s.Click);
        return s;
    }

    static void MainScene()
    {
        // Slot indexes, not creation order, give each Text its place in the two lists handed to
        // ALLTEXT at the end; all 23 slots of each array are filled by then.
        Text[] all = new Text[23];
        Text[] lines = new Text[23];
        // Gcam finds Player with GetComponent, so both must sit on this camera object, next to the
        // CameraEffect that OptionIni receives as termalvision.
        GameObject camera = Obj("Main Camera", null);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        Player player = camera.AddComponent<Player>();
        camera.AddComponent<Gcam>();
        CameraEffect effect = camera.AddComponent<CameraEffect>();

        GameObject game = Obj("Game", null);
        ALLTEXT alt = game.AddComponent<ALLTEXT>();
        AllRitual alrit = game.AddComponent<AllRitual>();
        SpawnRituals spwn = game.AddComponent<SpawnRituals>();
        Options options = game.AddComponent<Options>();
        OptionIni optin = game.AddComponent<OptionIni>();
        MainPlayServises mps = game.AddComponent<MainPlayServises>();
        GoogleMobileAdsDemoScript uab = game.AddComponent<GoogleMobileAdsDemoScript>();
        // These references are set by hand where the editor's inspector would hold them.
        player.options = options;
        player.alt = alt;
        player.alrit = alrit;
        player.spwn = spwn;
        alrit.alt = alt;
        alt.spwn = spwn;
        alt.optini = optin;
        spwn.pl = player;
        optin.alt = alt;
        optin.termalvision = effect;
        options.uab = uab;
        options.optin = optin;
        options.Click = Sound("Click", camera.transform);
        options.Flash = Sound("Flash", camera.transform);
        options.MusicSource = Sound("Music", camera.transform);
        uab.options = options;
        mps.pl = player;

        Transform canvas = Obj("Canvas", null).transform;
        optin.imgcam = Obj("CameraImage", canvas).AddComponent<RawImage>();
        optin.negative = Obj("Negative", canvas);
        optin.negative.AddComponent<Image>();
        GameObject radar = Obj("Radar", canvas);
        radar.AddComponent<Image>();
        // RadarFlash and the three Point objects are the only objects given a Collider2D, so
        // Host's sweep delivers exactly Point1, Point2 and Point3 to FlashTriger.
        GameObject flash = Obj("RadarFlash", radar.transform);
        flash.AddComponent<Collider2D>();
        flash.AddComponent<FlashTriger>();
        for (int i = 1; i <= 3; i++)
        {
            GameObject point = Obj("Point" + i, radar.transform);
            point.tag = "Point";
            point.AddComponent<Collider2D>();
        }
        // The main buttons carry empty labels, so until their Text in all gets words, Host can tap
        // them only by object name, for example tap RitualsButton.
        all[0] = Label("Title", canvas);
        all[1] = LabelOf(Tap("RitualsButton", canvas, "", options.OpenRituals));
        all[2] = LabelOf(Tap("SettingsButton", canvas, "", options.OpenOptions));
        all[3] = LabelOf(Tap("ShopButton", canvas, "", options.OpenShop));
        all[4] = LabelOf(Tap("SpiritBoxButton", canvas, "", options.OpenGMSpBox));
        all[5] = LabelOf(Tap("RouletteButton", canvas, "", options.OpenRuletka));
        // FlashLight is built with no label, so tap FlashLight works only by name; look shows it
        // by its sprite name.
        options.FlashLight = Tap("FlashLight", canvas, null, options.FlashLightOn).gameObject;
        options.FlashLight.GetComponent<Image>().sprite = Resources.Load<Sprite>("Настройки/FLESh");
        alt.ScullsTEXT.Add(Label("SkullsLabel", canvas));
        player.monetTxt.Add(Label("Skulls", canvas));
        uab.button = Tap("GetPrize", canvas, null);
        uab.button2 = Tap("GetPrize2", canvas, null);

        // The Rituals panel starts inactive, so neither it nor anything under it shows in look or
        // can be tapped until a script activates it.
        GameObject rituals = Obj("Rituals", canvas, false);
        options.Rituals = rituals;
        alt.Ritualsinterface = Label("Title", rituals.transform);
        string[] powers = { "Safe", "Dangerous", "Deadly" };
        UnityAction[] openers = { options.OpenLightRitual, options.OpenNormalRitual, options.OpenHardRitual };
        UnityAction[] closers = { options.CloseLightRitual, options.CloseNormalRitual, options.CloseHardRitual };
        GameObject[] panels = new GameObject[3];
        GameObject[] grids = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Each category's first child is its label, then Open. Only Dangerous and Deadly get
            // NotAvailable, so CategoryNot[0] belongs to Dangerous while CategoryOpen[0] belongs
            // to Safe.
            Button category = Tap(powers[i] + "Category", rituals.transform, "", openers[i]);
            alt.RitualNameTXT.Add(LabelOf(category));
            alt.CategoryOpen.Add(Label("Open", category.transform));
            if (i > 0)
            {
                alt.CategoryNot.Add(Label("NotAvailable", category.transform));
            }
        }
        Tap("CloseRituals", rituals.transform, "X", options.CloseRituals);
        for (int i = 0; i < 3; i++)
        {
            // Each power gets an inactive panel holding a Title (all[12] to all[14]), the grid
            // given to SpawnRituals and a close button.
            panels[i] = Obj(powers[i] + "Rituals", rituals.transform, false);
            all[12 + i] = Label("Title", panels[i].transform);
            grids[i] = Obj(powers[i] + "Grid", panels[i].transform);
            Tap("Close" + powers[i], panels[i].transform, "X", closers[i]);
        }
        options.LightRitual = panels[0];
        options.NormalRitual = panels[1];
        options.HardRitual = panels[2];
        spwn.LightStart = grids[0];
        spwn.NormalStart = grids[1];
        spwn.HardStart = grids[2];
        // Both prefabs are roots outside any canvas; only the open one is also registered under
        // the key Prefab/OpenMonster.
        spwn.PrefabOpen = Prefab("OpenMonster", true);
        spwn.PrefabClose = Prefab("CloseMonster", false);
        Engine.prefabs["Prefab/OpenMonster"] = spwn.PrefabOpen;

        GameObject description = Obj("DescriptionMonsters", canvas, false);
        options.DescriptionMonsters = description;
        Label("Name", description.transform);
        Obj("Picture", description.transform).AddComponent<Image>();
        Label("Text", Obj("Content", Obj("Viewport", Obj("Scroll", description.transform).transform).transform).transform);
        Tap("CloseDescription", description.transform, "X", options.CloseDescriptionMonsters);

        GameObject settings = Obj("GMOptions", canvas, false);
        Transform st = settings.transform;
        options.GMOptions = settings;
        alt.OptionsSettingsTXT = Label("Title", st);
        all[6] = Label("SoundLabel", st);
        options.Volume = Slide("Volume", st);
        options.volumetxt = Label("VolumePercent", st);
        all[7] = Label("MusicLabel", st);
        // Music is the only switch with Music set, and Noads the only one with NoAds set;
        // options.Music reads the Music switch's Slider.
        optin.music = Switch("Music", st, options, uab, true, false);
        options.Music = optin.music.Slider;
        all[22] = Label("NoadsLabel", st);
        optin.noads = Switch("Noads", st, options, uab, false, true);
        all[9] = Label("PremiumLabel", st);
        // Premium passes openBuyPro as its tap, so tapping it opens the BuyPro panel instead of
        // running the switch's own Click.
        optin.premium = Switch("Premium", st, options, uab, false, false, optin.openBuyPro);
        for (int i = 0; i < 3; i++)
        {
            alt.SprradInOptions.Add(Label("ProInfo" + i, st));
        }
        all[10] = Label("LanguageLabel", st);
        Tap("PreviousLanguage", st, "<", alt.previousL);
        alt.textleng = Label("Language", st);
        Tap("NextLanguage", st, ">", alt.nextL);
        all[11] = Label("FilterLabel", st);
        Tap("PreviousFilter", st, "<", optin.Previous);
        optin.txt = Label("Filter", st);
        Tap("NextFilter", st, ">", optin.Next);
        all[15] = LabelOf(Tap("SignIn", st, "", mps.Login));
        all[16] = LabelOf(Tap("SignOut", st, "", mps.Exit));
        mps.save = Tap("Save", st, "", mps.Save);
        mps.load = Tap("Load", st, "", mps.Load);
        // Save and Load start non-interactable, so Host answers that they can't be pressed until a
        // script enables them.
        mps.save.interactable = mps.load.interactable = false;
        all[17] = LabelOf(mps.save);
        all[18] = LabelOf(mps.load);
        // BuyPro is a child of GMOptions, so it is visible only while the settings panel is active
        // too.
        GameObject pro = Obj("BuyPro", st, false);
        optin.BuyPro = pro;
        for (int i = 8; i <= 10; i++)
        {
            lines[i] = Label("Line" + i, pro.transform);
        }
        alt.BuyBut = LabelOf(Tap("BuyPremium", pro.transform, "", options.BUYPREMIUM));
        Tap("CloseBuyPro", pro.transform, "X", optin.closeBuyOptions);
        Tap("CloseOptions", st, "X", options.CloseOptions);

        GameObject shop = Obj("GMShop", canvas);
        shop.AddComponent<loadshop>();
        options.GMShop = shop;
        all[19] = Label("SkullsLabel", shop.transform);
        player.monetTxt.Add(Label("Skulls", shop.transform));
        string[] products = { "250", "900", "2000", "5000", "noads", "x2" };
        UnityAction[] buys = { options.Buysmall, options.Buynormal, options.Buybig, options.Buyverybig, options.Buynoads, options.Buyx2 };
        Button[] buttons = new Button[products.Length];
        // The first four buttons show their product id as a label, so "tap 250" works, while noads
        // and x2 get empty labels kept in all[8] and all[21]. No call is wired to onClick here:
        // IAPButton adds its purchase at Start, and only a completed purchase runs the matching
        // Buy method.
        for (int i = 0; i < products.Length; i++)
        {
            buttons[i] = Tap("Buy" + products[i], shop.transform, i < 4 ? products[i] : "");
            IAPButton iap = buttons[i].gameObject.AddComponent<IAPButton>();
            iap.productId = products[i];
            // Each pass copies the method into a local, so each lambda keeps its own. Capturing i
            // instead would read it after the loop, when it is 6, past the end of buys.
            UnityAction buy = buys[i];
            iap.onPurchaseComplete.AddPersistentListener(p => buy());
        }
        options.NoadsButton = buttons[4];
        options.X2Button = buttons[5];
        all[8] = LabelOf(buttons[4]);
        all[21] = LabelOf(buttons[5]);
        Tap("CloseShop", shop.transform, "X", options.CloseShop);

        // In the spirit box, Intro and Box are visible, while BuyBox and the box's Screen and Lamp
        // start inactive. FM and Word live under Screen, so they show only once Screen is active.
        GameObject box = Obj("GMSpBox", canvas, false);
        options.GMSpBox = box;
        Obj("Intro", box.transform);
        Obj("BuyBox", box.transform, false);
        GameObject spiritbox = Obj("Box", box.transform);
        GMPBOX gmp = spiritbox.AddComponent<GMPBOX>();
        alt.gmp = gmp;
        gmp.alt = alt;
        gmp.GMPSource = spiritbox.AddComponent<AudioSource>();
        gmp.Screen = Obj("Screen", spiritbox.transform, false);
        gmp.FMvalue = Label("FM", gmp.Screen.transform);
        gmp.GMPText = Label("Word", gmp.Screen.transform);
        gmp.ButtonOn = Tap("Power", spiritbox.transform, null, gmp.ScreenOn).gameObject;
        gmp.ButtonOn.GetComponent<Image>().sprite = Resources.Load<Sprite>("Spirit box/павер2");
        gmp.Lamp = Obj("Lamp", spiritbox.transform, false);
        gmp.IMGsound = Tap("SoundButton", spiritbox.transform, null, gmp.SoundOn).gameObject;
        gmp.IMGsound.GetComponent<Image>().sprite = Resources.Load<Sprite>("Spirit box/аудио оф");
        gmp.Volume = Slide("BoxVolume", spiritbox.transform);
        Tap("CloseSpiritBox", box.transform, "X", options.CloseGMSpBox);

        GameObject roulette = Obj("Ruletka", canvas, false);
        options.Ruletka = roulette;
        Koleso koleso = roulette.AddComponent<Koleso>();
        koleso.pl = player;
        // Spinning costs 20, matching the fixed Cost label below; that label does not follow
        // costStart if costStart changes.
        koleso.costStart = 20;
        float[] wins = { 5, 50, 10, 100, 15, 20, 200, 25, 5, 30, 10, 500, 15, 40, 20, 1000 };
        // Sixteen sectors 22.5 degrees apart cover 360 degrees. Each payout also serves as the
        // sector's AllAngleChanse entry, so sector 3 at 67.5 degrees holds 100 in both lists.
        for (int i = 0; i < wins.Length; i++)
        {
            koleso.AllAngle.Add(i * 22.5f);
            koleso.AllAngleChanse.Add(wins[i]);
            koleso.AllAngleWinSkulls.Add(wins[i]);
        }
        lines[21] = Label("Title", roulette.transform);
        alt.ScullsTEXT.Add(Label("SkullsLabel", roulette.transform));
        player.monetTxt.Add(Label("Skulls", roulette.transform));
        koleso.canterKoleso = Obj("Wheel", roulette.transform);
        lines[22] = LabelOf(Tap("Spin", roulette.transform, "", koleso.buyProkrutka));
        Label("Cost", roulette.transform, "20");
        Tap("CloseRoulette", roulette.transform, "X", options.CloseRuletka);

        GameObject message = Obj("Message", canvas, false);
        options.Message = message;
        Label("Text", message.transform);
        Tap("CloseMessage", message.transform, "X", options.CloseMessage);

        GameObject global = Obj("GlobalMessage", canvas, false);
        options.GlobalMessage = global;
        // There are ten inactive messages, each with its own CloseMessage button. Host's tap picks
        // the last active one, which is the open message's button when only one message shows.
        string[] names = { "NotEnoughSkulls", "DangerousLocked", "DeadlyFullVersion", "Unused", "OpenRitual", "DeadlyLocked", "SpiritBoxFullVersion", "Cloud", "RouletteWin", "PrizeOffer" };
        Transform[] m = new Transform[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            m[i] = Obj(names[i], global.transform, false).transform;
            Tap("CloseMessage", m[i], "X", options.CloseGlobalMessage);
        }
        lines[1] = LabelOf(Tap("GetFree", m[0], "", uab.OpenMessage));
        // Persistent calls run in the order added, so the global message closes first and then the
        // shop opens.
        lines[2] = LabelOf(Tap("ToShop", m[0], "", options.CloseGlobalMessage, options.GlobalMessageOpenShop));
        // The prices are fixed in the lambdas, 500 here and 1000 for Deadly; the Price labels are
        // separate text and must be changed with them.
        alt.OpenTXT.Add(LabelOf(Tap("BuyDangerous", m[1], "", options.CloseGlobalMessage, () => options.buyOpenNormalCategory(500))));
        Label("Price", m[1], "500");
        // OpenOptions runs before openBuyPro, since BuyPro sits under GMOptions and shows only
        // when that panel is active.
        lines[7] = LabelOf(Tap("MoreDeadly", m[2], "", options.CloseGlobalMessage, options.OpenOptions, optin.openBuyPro));
        spwn.nameritual = Label("Name", m[4]);
        spwn.Countcost = Label("Cost", m[4]);
        spwn.ok = Tap("OK", m[4], "", options.CloseGlobalMessage);
        all[20] = LabelOf(spwn.ok);
        alt.OpenTXT.Add(LabelOf(Tap("BuyDeadly", m[5], "", options.CloseGlobalMessage, () => options.buyOpenHardCategory(1000))));
        Label("Price", m[5], "1000");
        lines[17] = LabelOf(Tap("MoreSpiritBox", m[6], "", options.CloseGlobalMessage, options.OpenOptions, optin.openBuyPro));
        mps.Title = Label("Title", m[7]);
        mps.Content = Label("Content", m[7]);
        mps.ok = Tap("OK", m[7], "OK", options.CloseGlobalMessage);
        koleso.money = Label("Won", m[8]);
        lines[20] = LabelOf(Tap("Take", m[8], "", options.CloseGlobalMessage));
        uab.getreward = Tap("Watch", m[9], "", options.CloseGlobalMessage);
        alt.GetSkull = LabelOf(uab.getreward);
        // Gives the owning message index for each lines slot from 0 to 20. The value -1 marks
        // slots 8 to 10, which are already filled from BuyPro, so m[-1] is never read. For
        // example, slot 3 is empty and owners[3] is 1, so Line3 goes under DangerousLocked.
        // Unused, Cloud and PrizeOffer get no lines.
        int[] owners = { 0, 0, 0, 1, 1, 1, 2, 2, -1, -1, -1, 4, 4, 5, 5, 6, 6, 6, 8, 8, 8 };
        for (int i = 0; i < owners.Length; i++)
        {
            if (lines[i] == null)
            {
                lines[i] = Label("Line" + i, m[owners[i]]);
            }
        }
        alt.allText.AddRange(all);
        alt.listLngMassage.AddRange(lines);

        // The language choice starts active and its buttons carry fixed labels, so tap English
        // matches by label.
        GameObject choice = Obj("LanguageChoice", canvas);
        FirstSelectL first = choice.AddComponent<FirstSelectL>();
        first.alt = alt;
        Tap("Russian", choice.transform, "Русский", first.SelectRus);
        Tap("English", choice.transform, "English", first.SelectEng);
        Tap("Japanese", choice.transform, "日本語", first.SelectJpn);
    }
}
