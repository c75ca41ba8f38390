// What the Unity scene and its assets would hold, built in code: every Inspector field wired,
// managers on always-active objects, blank placeholder sprites, silent clips with lengths, the
// Animator controllers, and the prefabs in Resources.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the whole game scene in code. Build makes the camera and canvas, then each manager object
/// in turn, and gives GameLogic, UIManager and the other managers their references through public
/// fields. It ends by calling Prefabs, which registers the objects that spawners and lists later
/// load from Resources by path. BuildTweens makes a separate small scene of three sprite cubes. The
/// private helpers at the end build on one another: ButtonObject uses Picture, Picture and Label
/// use Ui, and Object makes non-UI objects with one given component.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Indexes 0 to 3 become the regular soaps and 4 and 5 the gift soaps, as split below into
    /// soapClasses and giftSoap. Each name also picks the soap's sprite and its Animator state.
    /// </summary>
    static readonly string[] soapNames = { "up", "middle", "down", "bomb", "gift1", "gift2" };
    /// <summary>
    /// The order sets the tab indexes: 0 home is the page open at start, then 1 shop, 2 owned, 3
    /// achievements and 4 rank. Later code reaches these pages as tabs.UIs[1] to tabs.UIs[4].
    /// </summary>
    static readonly string[] tabNames = { "home", "shop", "owned", "achievements", "rank" };

    /// <summary>
    /// The game's scene; HttpManager is pointed at the score server's base address.
    /// </summary>
    public static void Build(string serverUrl)
    {
        // The camera sits 10 units back on z, so the sprites and UI at z 0 lie in front of it.
        Object(typeof(Camera), "Main Camera", null).transform.position = new Vector3(0f, 0f, -10f);
        GameObject canvas = Ui("Canvas", null);

        // The loading arts come first, so LoadingManager has started when GameLogic starts.
        LoadingManager loading = Ui("loading", canvas.transform).AddComponent<LoadingManager>();
        // This one controller object is shared by all five loading arts, so any state added to it
        // applies to each of them.
        RuntimeAnimatorController loadingController = new RuntimeAnimatorController { name = "loading" };
        loadingController.AddState("play", "", 1f);
        loading.person1 = LoadingArt("person1", loading, loadingController);
        loading.person10 = LoadingArt("person10", loading, loadingController);
        loading.person11 = LoadingArt("person11", loading, loadingController);
        loading.person12 = LoadingArt("person12", loading, loadingController);
        loading.person13 = LoadingArt("person13", loading, loadingController);

        // GameLogic and UserInfo share one object. The same UserInfo instance is also handed to
        // AudioManager below, so both read one set of user data.
        GameObject logicObject = new GameObject("GameLogic");
        UserInfo userInfo = logicObject.AddComponent<UserInfo>();
        GameLogic logic = logicObject.AddComponent<GameLogic>();
        logic.userInfo = userInfo;
        // UIManager needs the loading manager because ReadyGame and StartGame show or hide the art
        // that loading.GetLoading returns.
        UIManager ui = Object(typeof(UIManager), "UIManager", null).GetComponent<UIManager>();
        logic.uiManager = ui;
        ui.loading = loading;

        AudioManager audio = Object(typeof(AudioManager), "AudioManager", null).GetComponent<AudioManager>();
        audio.userInfo = userInfo;
        // Each source is a child of the AudioManager object. The start button's source is also
        // wired directly to the start button below.
        audio.ConfirmAudioSource = Sound("confirm", audio, 0.5f);
        audio.LaughAudioSource = Sound("laugh", audio, 2f);
        audio.BathRoomAudioSource = Sound("bathroom", audio, 8f);
        audio.PlayGroundAudioSource = Sound("playground", audio, 8f);
        audio.StartButtonAudioSource = Sound("startButton", audio, 0.5f);
        audio.StartingAudioSource = Sound("starting", audio, 10f);
        audio.ThrowAudioSource = Sound("throw", audio, 0.3f);
        logic.audioManager = audio;

        // Listeners run in the order given, so ui.StartGame hides the menu and sets the game state
        // before the start sound plays. UIManager hides and shows this button's whole GameObject.
        ui.startButtons = ButtonObject("start", canvas.transform, ui.StartGame, audio.StartButtonAudioSource.Play).gameObject;

        // The bottom menu: tab buttons and their pages.
        ui.downUI = Ui("menu", canvas.transform);
        // TabManager is a root object, outside the canvas. Its four arrays are parallel and
        // indexed by tab number.
        TabManager tabs = Object(typeof(TabManager), "TabManager", null).GetComponent<TabManager>();
        tabs.UIButtons = new Button[5];
        tabs.UIs = new GameObject[5];
        tabs.openButtons = new Sprite[5];
        tabs.closeButtons = new Sprite[5];
        for (int i = 0; i < 5; i++)
        {
            // The index is copied into chosen so that each click handler keeps its own tab number.
            // If the lambdas captured i, all of them would see its final value, 5.
            int chosen = i;
            tabs.openButtons[i] = Blank(tabNames[i] + "TabOpen");
            tabs.closeButtons[i] = Blank(tabNames[i] + "TabClosed");
            tabs.UIButtons[i] = ButtonObject(tabNames[i] + "Tab", ui.downUI.transform, () => tabs.ChooseTab(chosen));
            // Tab 0 starts with its open sprite and a visible page. The other four start with
            // closed sprites and hidden pages, matching the i == 0 passed to Ui.
            tabs.UIButtons[i].GetComponent<Image>().sprite = i == 0 ? tabs.openButtons[i] : tabs.closeButtons[i];
            tabs.UIs[i] = Ui(tabNames[i], ui.downUI.transform, i == 0);
        }

        // The top bar: gold, the point digits, the settings and the pause button.
        UpUIManager upUI = Ui("upUI", canvas.transform).AddComponent<UpUIManager>();
        ui.upUI = upUI;
        upUI.gold = Label("gold", upUI.transform, "");
        // The point display starts hidden. UpUIManager.GameModeOpen shows and resets it when a run
        // starts, and SettingModeOpen hides it again.
        upUI.point = Ui("point", upUI.transform, false).AddComponent<PointControl>();
        upUI.point.NumberSprites = new Sprite[10];
        upUI.point.pointDigits = new Image[6];
        upUI.point.rotateDigits = new Image[6];
        for (int i = 0; i < 10; i++)
        {
            upUI.point.NumberSprites[i] = Blank("number" + i);
        }
        // The ten sprites are indexed by digit value, number0 to number9. Each of the six digit
        // images and six card images starts on number0.
        for (int i = 0; i < 6; i++)
        {
            upUI.point.pointDigits[i] = Picture("digit" + i, upUI.point.transform, upUI.point.NumberSprites[0]);
            upUI.point.rotateDigits[i] = Picture("card" + i, upUI.point.transform, upUI.point.NumberSprites[0]);
        }
        // The settings start hidden. BackToMenu shows them through UpUIManager.SettingModeOpen,
        // and GameModeOpen hides them at a run's start.
        upUI.settings = Ui("settings", upUI.transform, false);
        ButtonObject("music", upUI.settings.transform, audio.MusicChange);
        ButtonObject("sound", upUI.settings.transform, audio.SoundChange);
        // PauseGame flips Time.timeScale between 0 and 1, so this one button both pauses and
        // resumes.
        ui.PauseButton = ButtonObject("pause", upUI.transform, ui.PauseGame);

        ui.endPanel = Ui("endPanel", canvas.transform);
        // UIManager.ReadyGame records this raised position, and BackToMenu moves the panel back
        // there, which undoes any move made during a run.
        ui.endPanel.transform.position = new Vector3(0f, 20f, 0f);
        Label("point", ui.endPanel.transform, "");
        Label("gold", ui.endPanel.transform, "");
        // The back button first rebuilds the room and returns to the menu, then plays the confirm
        // sound.
        ButtonObject("back", ui.endPanel.transform, ui.BackToMenu, audio.ConfirmAudioSource.Play);
        // The hint starts hidden. Choosing the achievements tab hides it again through the
        // listener added near the end of Build.
        ui.hintImage = Picture("hint", canvas.transform, Blank("hint")).gameObject;
        ui.hintImage.SetActive(false);

        TutorialManager tutorial = Object(typeof(TutorialManager), "TutorialManager", null).GetComponent<TutorialManager>();
        GameObject hints = Ui("tutorial", canvas.transform);
        tutorial.tutorialHint = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            tutorial.tutorialHint[i] = Picture("hint" + i, hints.transform, Blank("tutorialHint" + i)).gameObject;
            // Hints are spaced 0.5 apart going down: hint0 at y 1, hint2 at 0, hint4 at -1.
            tutorial.tutorialHint[i].transform.localPosition = new Vector3(0f, 1f - i * 0.5f, 0f);
            tutorial.tutorialHint[i].SetActive(false);
        }
        tutorial.handHint = Picture("hand", hints.transform, Blank("hand")).gameObject;
        // The hand gets a legacy Animation component. Host.Show prints that component's playing
        // clip when one is set.
        tutorial.handHint.AddComponent<Animation>();
        tutorial.handHint.SetActive(false);
        logic.tutorialManager = tutorial;

        GiftManager gifts = Object(typeof(GiftManager), "GiftManager", null).GetComponent<GiftManager>();
        // Gift sprites in index order: slow, auto, double.
        gifts.gifts = new[] { Blank("giftSlow"), Blank("giftAuto"), Blank("giftDouble") };
        // The gift is a root sprite object, not part of the canvas, and it starts hidden.
        gifts.gift = Object(typeof(SpriteRenderer), "gift", null).transform;
        gifts.gift.gameObject.SetActive(false);
        gifts.lastRound = Label("lastRound", canvas.transform, "");
        gifts.lastRound.gameObject.SetActive(false);
        logic.giftManager = gifts;

        SoapManager soaps = Object(typeof(SoapManager), "soaps", null).GetComponent<SoapManager>();
        // All six soaps share this controller. The loop adds one state per soap name on top of
        // idle.
        RuntimeAnimatorController soapController = new RuntimeAnimatorController { name = "soap" };
        soapController.AddState("idle", "", 1f);
        SoapClass[] soapClasses = new SoapClass[6];
        for (int i = 0; i < 6; i++)
        {
            soapController.AddState(soapNames[i], "valid", 1f);
            GameObject soap = Object(typeof(SpriteRenderer), soapNames[i], soaps.transform);
            soap.GetComponent<SpriteRenderer>().sprite = Blank("soap_" + soapNames[i]);
            soap.AddComponent<Animator>().runtimeAnimatorController = soapController;
            // Soaps start at zero scale, so they stay active but cannot be seen until something
            // scales them up.
            soap.transform.localScale = Vector3.zero;
            soapClasses[i] = soap.AddComponent<SoapClass>();
        }
        // The first four soaps are the regular ones and the last two the gift soaps. Both arrays
        // hold the same SoapClass components created above.
        soaps.soapClasses = new[] { soapClasses[0], soapClasses[1], soapClasses[2], soapClasses[3] };
        soaps.giftSoap = new[] { soapClasses[4], soapClasses[5] };
        logic.soapManager = soaps;

        TextBubble bubble = Object(typeof(SpriteRenderer), "bubble", null).AddComponent<TextBubble>();
        bubble.BubbleSprites = new Sprite[12];
        for (int i = 0; i < 12; i++)
        {
            bubble.BubbleSprites[i] = Blank("bubble" + i);
        }
        // The bubble has twelve normal sprites, bubble0 to bubble11, and three fail sprites in the
        // order early, error, late.
        bubble.BubbleFailSprites = new[] { Blank("bubbleEarly"), Blank("bubbleError"), Blank("bubbleLate") };
        // The bubble is both scaled to zero and inactive at start.
        bubble.transform.localScale = Vector3.zero;
        bubble.gameObject.SetActive(false);
        logic.bubbleManager = bubble;

        GoldManager gold = Object(typeof(GoldManager), "gold", null).GetComponent<GoldManager>();
        gold.goldBounce = Object(typeof(SpriteRenderer), "bounce", gold.transform).transform;
        gold.goldAdd = Label("add", gold.transform, "");
        // The whole gold object, with its bounce sprite and add label, starts inactive.
        gold.gameObject.SetActive(false);
        logic.goldManager = gold;

        RankControl rank = Object(typeof(RankControl), "RankControl", null).GetComponent<RankControl>();
        rank.topPoint = new Text[5];
        rank.topGold = new Text[5];
        for (int i = 0; i < 5; i++)
        {
            // Five rows of rank labels start at "0" and sit on the rank page, tabs.UIs[4], which
            // is hidden until that tab is chosen.
            rank.topPoint[i] = Label("point" + i, tabs.UIs[4].transform, "0");
            rank.topGold[i] = Label("gold" + i, tabs.UIs[4].transform, "0");
        }
        logic.rankControl = rank;

        // The shop, owned and achievements pages, and their managers.
        UserManager user = Object(typeof(UserManager), "UserManager", null).GetComponent<UserManager>();
        // UserManager places each new entry 65 units below the last by using these containers'
        // child counts. Any other child added here would shift the list.
        user.personContent = (RectTransform)Ui("persons", tabs.UIs[2].transform).transform;
        user.bgContent = (RectTransform)Ui("backgrounds", tabs.UIs[2].transform).transform;

        // ShopManager is handed the UserManager. UserManager.AddPanel is what stores a bought item
        // in PlayerPrefs and adds it to the owned list.
        ShopManager shop = Object(typeof(ShopManager), "ShopManager", null).GetComponent<ShopManager>();
        shop.userManager = user;
        shop.personPanels = new List<RectTransform>();
        shop.bgPanels = new List<RectTransform>();
        shop.personContent = (RectTransform)Ui("persons", tabs.UIs[1].transform).transform;
        shop.bgContent = (RectTransform)Ui("backgrounds", tabs.UIs[1].transform).transform;
        // The confirm panel starts hidden. Its yes button runs ConfirmBusiness and then the
        // confirm sound; its no button runs CancelBusiness.
        shop.confirmPanel = Ui("confirm", tabs.UIs[1].transform, false);
        ButtonObject("yes", shop.confirmPanel.transform, shop.ConfirmBusiness, audio.ConfirmAudioSource.Play);
        ButtonObject("no", shop.confirmPanel.transform, shop.CancelBusiness);
        shop.noticePanel = Notice(tabs.UIs[1].transform, shop.NoEnoughConfirm);

        AchiManager achi = Object(typeof(AchiManager), "AchiManager", null).GetComponent<AchiManager>();
        achi.content = (RectTransform)Ui("list", tabs.UIs[3].transform).transform;
        // Each panel's two numbers are its target and its reward. For example, playgametimes has a
        // target of 3 and a reward of 100.
        achi.panels = new List<RectTransform>
        {
            AchiPanel("collectpersons", 3, 300, achi),
            AchiPanel("playgametimes", 3, 100, achi),
            AchiPanel("oncepasscount", 20, 200, achi),
        };
        achi.noticePanel = Notice(tabs.UIs[3].transform, achi.ConfirmReward);
        // These listeners are added after ChooseTab(3), so a click first switches the tab, then
        // refreshes the panels, then hides the hint image.
        tabs.UIButtons[3].onClick.AddListener(achi.UpdateAll);
        tabs.UIButtons[3].onClick.AddListener(() => ui.hintImage.SetActive(false));
        logic.achiManager = achi;

        HttpManager http = Object(typeof(HttpManager), "HttpManager", null).GetComponent<HttpManager>();
        // Program passes this address in from SCORE_SERVER or --server, and otherwise uses its
        // local default.
        http.baseUrl = serverUrl;

        // BackGroundSpawn.InitRoom parents the bathrooms and people under this object, with a
        // bathroom at local x 0 and people at 0 and 1.08. Everything on it therefore sits 1 unit
        // down.
        logic.backGround = Object(typeof(BackGroundSpawn), "background", null).transform;
        logic.backGround.position = new Vector3(0f, -1f, 0f);

        // Prefabs are registered before Build returns and before any frame is stepped. This lets
        // Start methods such as UserManager's find their "user/" entries.
        Prefabs();
    }

    /// <summary>
    /// The second scene: three cubes moved by Basics and Sequences.
    /// </summary>
    public static void BuildTweens()
    {
        Object(typeof(Camera), "Main Camera", null).transform.position = new Vector3(0f, 0f, -10f);
        // Basics moves the cubes at x -3 and 0, and Sequences moves the cube at x 3.
        Basics basics = Object(typeof(Basics), "Basics", null).GetComponent<Basics>();
        basics.cubeA = Cube("cubeA", -3f);
        basics.cubeB = Cube("cubeB", 0f);
        Object(typeof(Sequences), "Sequences", null).GetComponent<Sequences>().target = Cube("cubeC", 3f);
    }

    /// <summary>
    /// Cubes are root sprite objects placed on the x axis at y 0.
    /// </summary>
    static Transform Cube(string name, float x)
    {
        GameObject cube = Object(typeof(SpriteRenderer), name, null);
        cube.GetComponent<SpriteRenderer>().sprite = Blank("cube");
        cube.transform.position = new Vector3(x, 0f, 0f);
        return cube.transform;
    }

    /// <summary>
    /// The Resources folder: people, bathrooms, shop entries and owned entries.
    /// </summary>
    static void Prefabs()
    {
        // All 13 person prefabs share this one controller. From idle, isStart set to 1 leads to
        // throw. The throw state is given rest as a further argument.
        RuntimeAnimatorController person = new RuntimeAnimatorController { name = "person" };
        person.AddState("idle", "", 1f);
        person.AddState("throw", "throw", 1f, "rest");
        person.AddState("rest", "", 1f);
        person.AddTransition("idle", "isStart", 1, "throw");
        // For each n from 0 to 4, idle goes to catchN when catchID equals n. From there, isThrow
        // set to 1 leads to throw, and catchID set to -1 leads back to idle. For example, catchID
        // 2 moves idle to catch2.
        for (int i = 0; i < 5; i++)
        {
            person.AddState("catch" + i, "catch", 0.5f);
            person.AddTransition("idle", "catchID", i, "catch" + i);
            person.AddTransition("catch" + i, "isThrow", 1, "throw");
            person.AddTransition("catch" + i, "catchID", -1, "idle");
        }
        // The four fail states get no transitions here.
        foreach (string fail in new[] { "early", "error", "late", "hurt" })
        {
            person.AddState(fail, "fail", 1f);
        }

        for (int n = 1; n <= 13; n++)
        {
            string name = "person" + n;
            // The script's name is the prefab name with its first letter upper-cased, so "person3"
            // gives "Person3", looked up in Assembly-CSharp. Type.GetType returns null when no
            // such type exists.
            Type script = Type.GetType(char.ToUpper(name[0]) + name.Substring(1) + ", Assembly-CSharp");
            GameObject body = Object(typeof(SpriteRenderer), name, null);
            body.GetComponent<SpriteRenderer>().sprite = Blank(name);
            body.AddComponent<Animator>().runtimeAnimatorController = person;
            body.AddComponent(script);
            // Each person gets three Resources entries: the body under "person/", the shop entry
            // under "shop/" and the owned entry under "user/".
            Resources.Add("person/" + name, body);

            GameObject entry = Ui(name, null);
            PersonPanelClass panel = entry.AddComponent<PersonPanelClass>();
            // The shop entry carries the same script, read as a GoodsClass, so that its label can
            // show the script's level and price.
            GoodsClass goods = (GoodsClass)entry.AddComponent(script);
            Label("label", entry.transform, name + " " + goods.GetLevel() + " " + goods.GetPrice());
            // The short view's button switches to the extended view and the extended view's button
            // switches back. Each view holds a buy button with no listeners. The extended view
            // starts hidden.
            Button more = ButtonObject("short", entry.transform, panel.ChangeToExtend);
            panel.funcButton1 = ButtonObject("buy", more.transform);
            Button less = ButtonObject("extend", entry.transform, panel.ChangeToShort);
            panel.funcButton2 = ButtonObject("buy", less.transform);
            less.gameObject.SetActive(false);
            Resources.Add("shop/" + name, entry);

            Resources.Add("user/" + name, UserEntry(name));
        }

        // Both backgrounds get a bathroom prefab and an owned entry, but only background2 gets a
        // shop entry below.
        for (int n = 1; n <= 2; n++)
        {
            string name = "background" + n;
            GameObject bathroom = Object(typeof(SpriteRenderer), name, null);
            bathroom.GetComponent<SpriteRenderer>().sprite = Blank("bathroom_" + name);
            Resources.Add("bathroom/" + name, bathroom);
            Resources.Add("user/" + name, UserEntry(name));
        }

        GameObject bgEntry = Ui("background2", null);
        BGPanelClass bg = bgEntry.AddComponent<BGPanelClass>();
        // Unlike a person entry, whose label values come from its script, this entry's price, name
        // and level are set on it directly.
        bg.price = 1000;
        bg.goodsName = "background2";
        bg.level = "R";
        Label("label", bgEntry.transform, "background2 R 1000");
        bg.funcButton = ButtonObject("buy", bgEntry.transform);
        Resources.Add("shop/background2", bgEntry);
    }

    static GameObject UserEntry(string name)
    {
        // The entry's button has no listeners here. UserManager.AddEntry adds a ChooseItem
        // listener to each copy it makes.
        GameObject entry = ButtonObject(name, null).gameObject;
        Label("label", entry.transform, name);
        return entry;
    }

    static GameObject LoadingArt(string name, LoadingManager loading, RuntimeAnimatorController controller)
    {
        // Each art is hidden at start. UIManager shows whichever one loading.GetLoading returns.
        GameObject art = Picture(name, loading.transform, Blank("loading_" + name)).gameObject;
        art.AddComponent<Animator>().runtimeAnimatorController = controller;
        art.SetActive(false);
        return art;
    }

    static RectTransform AchiPanel(string name, int target, int reward, AchiManager achi)
    {
        // The panel's name, target and reward are stored on it. The claim button starts off with
        // the claimOff sprite, and press keeps the claimOn sprite.
        AchiPanelClass panel = Ui(name, achi.content).AddComponent<AchiPanelClass>();
        panel.thisName = name;
        panel.fixedNum = target;
        panel.reward = reward;
        panel.press = Blank("claimOn");
        panel.record = Label("record", panel.transform, "");
        RectTransform rect = (RectTransform)panel.transform;
        // The lambda captures this panel's own RectTransform, the same one returned into
        // achi.panels, so ConfirmAchi receives that list entry.
        panel.confirm = ButtonObject("claim", panel.transform, () => achi.ConfirmAchi(rect));
        panel.confirm.GetComponent<Image>().sprite = Blank("claimOff");
        panel.confirm.interactable = false;
        return rect;
    }

    /// <summary>
    /// A hidden notice: its first child holds the "Text" and the ok button.
    /// </summary>
    static GameObject Notice(Transform parent, UnityAction ok)
    {
        // Only the outer object is inactive, while box stays active in itself. Activating the
        // notice alone therefore shows the box, its text and its button.
        GameObject notice = Ui("notice", parent, false);
        GameObject box = Ui("box", notice.transform);
        Label("Text", box.transform, "");
        ButtonObject("ok", box.transform, ok);
        return notice;
    }

    static AudioSource Sound(string name, AudioManager audio, float seconds)
    {
        AudioSource source = Object(typeof(AudioSource), name, audio.transform).GetComponent<AudioSource>();
        // Every source is parented to the AudioManager object, and each clip gets its own length
        // in seconds.
        source.clip = new AudioClip { name = name, length = seconds };
        return source;
    }

    static Button ButtonObject(string name, Transform parent, params UnityAction[] clicks)
    {
        // The button's sprite takes the button's own name. Listeners are added in the order
        // passed. With none passed, the caller wires the button later.
        Button button = Picture(name, parent, Blank(name)).gameObject.AddComponent<Button>();
        foreach (UnityAction click in clicks)
        {
            button.onClick.AddListener(click);
        }
        return button;
    }

    static Image Picture(string name, Transform parent, Sprite sprite)
    {
        Image image = Ui(name, parent).AddComponent<Image>();
        image.sprite = sprite;
        return image;
    }

    static Text Label(string name, Transform parent, string text)
    {
        Text label = Ui(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Sprite Blank(string name)
    {
        // Each call makes a new Sprite, so two calls with the same name give separate objects.
        return new Sprite { name = name };
    }

    static GameObject Ui(string name, Transform parent, bool active = true)
    {
        // The RectTransform is added when the object is created. SetParent with worldPositionStays
        // false keeps the local values, and a null parent makes the object a root.
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    static GameObject Object(Type component, string name, Transform parent)
    {
        // Non-UI objects get an ordinary Transform plus the one given component, which is fetched
        // afterwards with GetComponent.
        GameObject go = new GameObject(name, component);
        go.transform.SetParent(parent, false);
        return go;
    }
}
