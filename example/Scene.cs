// Lays out the game's scene in code, as the Unity scene file would: managers, camera, the canvas
// with its eight screens, tip and splash, and the world. Art and sound are named placeholders.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class Host
{
    /// <summary>
    /// The order gives the clip ids: e_PlaySoundType's Button 1, Click 2 and ClickStart 6 pick
    /// "Button", "Click" and "Start", and index 3 is the long Music clip.
    /// </summary>
    static readonly string[] clipNames = { "Boom", "Button", "Click", "Music", "Coin", "Buy", "Start", "Use", "NoCoin" };

    /// <summary>Builds everything under an inactive root (returned) so nothing runs before it is activated.</summary>
    GameObject Build()
    {
        var root = new GameObject("Scene");
        root.SetActive(false);
        // The prefab root lies outside the scene root and is never activated, so the templates
        // under it (roads, Boom, the mission row) never run; only their copies do.
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);

        var managers = Node("Managers", root.transform);
        var gm = managers.AddComponent<GameManager>();
        var sm = managers.AddComponent<SceneManager>();
        var audio = managers.AddComponent<AudioManager>();
        var sprites = managers.AddComponent<SpriteManager>();
        audio.AudioCp = new AudioClip[clipNames.Length];
        for (int i = 0; i < clipNames.Length; i++)
            audio.AudioCp[i] = AudioClip.Create(clipNames[i], 44100 * (i == 3 ? 60 : 1), 1, 44100, false);
        sprites.spriteList = new List<Sprite>();
        // Thirteen skins, one for each car that BuildShop builds.
        for (int i = 0; i < 13; i++)
            sprites.spriteList.Add(Art("Skin" + i));
        sprites.lightList = new List<Sprite>();
        Node("BuildInfo", root.transform).AddComponent<VELMENEX.DevKit.BuildVersion.Info>();
        var cam = Node("Main Camera", root.transform);
        cam.AddComponent<Camera>();
        // The tag is what lets Camera.main find this camera, which Refusal and Map use.
        cam.tag = "MainCamera";
        // At z -10 the camera sits in front of the world, which lies at z 0.
        cam.transform.position = new Vector3(0, 0, -10);
        fps = Node("FPS", root.transform);
        fps.AddComponent<GUIText>();
        fps.AddComponent<FPS>();

        MainCanvas = Node("MainCanvas", root.transform);
        canvas = MainCanvas.transform;
        var world = Node("World", root.transform);
        // Player and MapRoot are made before the screens because BuildGame, BuildTitle,
        // BuildFinish and BuildRevive copy them into their fields.
        Player = World.BuildPlayer(world.transform, prefabs.transform);
        MapRoot = Node("MapRoot", world.transform);
        MapRoot.AddComponent<MapManager>().roads = World.BuildRoads(prefabs.transform);

        var game = BuildGame();
        BuildTitle();
        BuildFinish();
        BuildRevive();
        // Screens become canvas children in this order, each starting inactive. The shop is kept
        // so its coin label can be wired to GameManager below.
        var shop = BuildShop();
        BuildMission(prefabs.transform);
        BuildRedeem();
        BuildComment();

        var anchor = Node("URAnchor", canvas);
        anchor.transform.position = new Vector3(3.6f, 6.4f, 0);
        // Tip and Splash are added after the eight screens, so as later siblings they draw over
        // them.
        tip = Node("Tip", canvas);
        // The tip starts invisible; Show prints it only once its alpha rises above 0.
        tip.AddComponent<CanvasGroup>().alpha = 0;
        Img("Bg", tip.transform);
        // Bg comes first and Text second, because Show reads the tip's text as child 1.
        Label("Text", tip.transform, "");
        // The splash starts inactive and fully transparent, and Host.Start keeps stepping until it
        // no longer exists.
        splash = Node("Splash", canvas, false);
        splash.AddComponent<Image>().color = new Color(1, 1, 1, 0);

        // Wiring happens only after every object exists, while the root is still inactive.
        gm.player = Player;
        gm.tip = tip;
        gm.shopCoin = shop.coin.gameObject;
        gm.splash = splash;
        gm.gamesceneCoin = game.coin;
        gm.GUI_FPS = fps;
        sm.URAnchor = anchor.transform;
        sm.MainCanvas = canvas;
        // The root is still inactive here; Host.Start switches it on.
        return root;
    }

    GameScene BuildGame()
    {
        var s = Screen<GameScene>("Game");
        var t = s.transform;
        s.timerText = Label("Score", t, "0");
        s.coin = Label("Coin", t, "0");
        s.bgColor = new Color[10];
        // Ten background colours, from (0, 0.5, 1) at i 0 to (0.9, 0.5, 0.1) at i 9.
        for (int i = 0; i < 10; i++)
            s.bgColor[i] = new Color(0.1f * i, 0.5f, 1 - 0.1f * i);
        s.mask = Img("Mask", t, "StartMask").gameObject;
        s.line = Img("Line", t, "StartLine").gameObject;
        s.text = Label("Go", t, "GO!").gameObject;
        s.teach = Node("Teach", t);
        // The Teach group gives Show an alpha to report, and at 0 it hides the Left and Right
        // arrows from the listing.
        s.teach.AddComponent<CanvasGroup>();
        s.left = Img("Left", s.teach.transform, "TeachLeft").gameObject;
        s.right = Img("Right", s.teach.transform, "TeachRight").gameObject;
        s.mapRoot = MapRoot;
        s.player = Player;
        return s;
    }

    void BuildTitle()
    {
        var s = Screen<TitleScene>("Title");
        var t = s.transform;
        s.player = Player;
        // The screen component already exists, so each Btn listener is bound to this instance's
        // method.
        s.startBtn = Btn("StartBtn", t, "开始", s.StartGame);
        Btn("ShopBtn", t, "商店", s.OpenShop);
        s.commentBtn = Btn("CommentBtn", t, "评价", s.OpenComment);
        s.redeemBtn = Btn("RedeemBtn", t, "兑换码", s.OpenRedeem);
        s.voiceOn = Btn("VoiceOn", t, "声音：开", s.OpenVoice);
        s.voiceOff = Btn("VoiceOff", t, "声音：关", s.CloseVoice);
        s.noAdBtn = Btn("NoAdBtn", t, "去广告", s.NoADBtnClick);
        s.pushAd = Label("PushAd", t, "推荐游戏").gameObject;
    }

    void BuildFinish()
    {
        var s = Screen<FinishScene>("Finish");
        var t = s.transform;
        s.player = Player;
        s.mapRoot = MapRoot;
        s.currentSocre = Label("Score", t, "0");
        s.highScore = Label("HighScore", t, "");
        s.againBtn = Btn("AgainBtn", t, "再来一局", s.Restart);
        Btn("HomeBtn", t, "主页", s.BackToMain);
        Btn("ShopBtn", t, "商店", s.OpenShop);
        Btn("MissionBtn", t, "任务", s.OpenMission);
        s.redeemBtn = Btn("RedeemBtn", t, "兑换码", s.OpenRedeem);
        s.commentBtn = Btn("CommentBtn", t, "评价", s.OpenComment);
        s.voiceOn = Btn("VoiceOn", t, "声音：开", s.OpenVoice);
        s.voiceOff = Btn("VoiceOff", t, "声音：关", s.CloseVoice);
        s.noAdBtn = Btn("NoAdBtn", t, "去广告", s.NoADBtnClick);
        s.pushAd = Label("PushAd", t, "推荐游戏").gameObject;
    }

    void BuildRevive()
    {
        var s = Screen<ReviveScene>("Revive");
        var t = s.transform;
        s.player = Player;
        s.currentScore = Label("Score", t, "0");
        s.highScore = Label("HighScore", t, "");
        s.text = Label("Hint", t, "看广告复活").gameObject;
        // Show prints the slider's value to two decimals.
        s.time = Node("Time", t).AddComponent<Slider>();
        Btn("ReviveBtn", t, "复活", s.Revive);
        Btn("Skip", t, "跳过", s.ShowFinish);
    }

    ShopScene BuildShop()
    {
        var s = Screen<ShopScene>("Shop");
        var t = s.transform;
        s.coin = Label("Coin", t, "0");
        s.example = Img("Example", t).gameObject;
        s.lightEffect = Img("Light", t, "Light").gameObject;
        s.carRoot = Node("Cars", t);
        // One material named Locked serves all thirteen cars; Show prints an image's material name
        // in brackets.
        var locked = new Material();
        locked.name = "Locked";
        for (int i = 0; i < 13; i++)
        {
            // Entries are named 0 to 12, all unique, so their paths read as Shop/Cars/5/Buy.
            var e = Node(i.ToString(), s.carRoot.transform).transform;
            var car = e.gameObject.AddComponent<Car>();
            Img("Skin", e);
            car.buy = Btn("Buy", e, "购买", car.Buy).GetComponent<Button>();
            car.use = Btn("Use", e, "使用", car.Use).GetComponent<Button>();
            // Every car starts with Use hidden and Buy shown.
            car.use.gameObject.SetActive(false);
            car.price = Label("Price", e, "100金币").gameObject;
            car.dot = Label("Dot", e, "使用中").gameObject;
            car.root = s.gameObject;
            car.unlockMaterial = locked;
        }
        s.adBtn = Btn("AdBtn", t, "看广告 +20金币", s.WatchAD);
        s.adBtn.AddComponent<Animator>();
        s.ani = new RuntimeAnimatorController();
        s.ani.name = "AdBtnShake";
        Btn("BuyCoins", t, "800金币", s.Buy);
        Btn("Back", t, "返回", s.Back);
        return s;
    }

    void BuildMission(Transform prefabs)
    {
        var s = Screen<MissionScene>("Mission");
        var t = s.transform;
        s.coin = Label("Coin", t, "0");
        s.missionRoot = Node("Missions", t);
        Btn("Close", t, "关闭", s.Close);

        // The row prefab: five state panels, all hidden until CheckLevel picks one.
        var row = Node("Row", prefabs);
        var m = row.AddComponent<Mission>();
        var p = new Transform[5];
        var names = new[] { "Unlock", "Complete", "Finish", "HasSkip", "Locking" };
        var states = new[] { "进行中", "已达成", "已完成", "已跳过", "未解锁" };
        var num = new Text[5];
        for (int i = 0; i < 5; i++)
        {
            p[i] = Node(names[i], row.transform, false).transform;
            // Num is each panel's first child and State its second; Des and Prog come after them.
            num[i] = Label("Num", p[i], "");
            Label("State", p[i], states[i]);
        }
        m.unlock = p[0].gameObject;
        m.complete = p[1].gameObject;
        m.finish = p[2].gameObject;
        m.hasskip = p[3].gameObject;
        m.locking = p[4].gameObject;
        m.num1 = num[0];
        m.num2 = num[1];
        m.num3 = num[2];
        m.num4 = num[3];
        m.num5 = num[4];
        // Des goes in the first four panels only, and Prog in the first two.
        m.des1 = Label("Des", p[0], "").gameObject;
        m.des2 = Label("Des", p[1], "").gameObject;
        m.des3 = Label("Des", p[2], "").gameObject;
        m.des4 = Label("Des", p[3], "").gameObject;
        m.prog1 = Label("Prog", p[0], "").gameObject;
        m.prog2 = Label("Prog", p[1], "").gameObject;
        // Instantiate points listeners on the row's own Mission at the copy's Mission.
        Btn("Skip", p[0], "跳过 -30金币", m.Skip);
        // GetAward sits on the Complete panel, while Skip sits on the Unlock panel.
        Btn("GetAward", p[1], "领取 +20金币", m.GetAward);
        s.missionPrefab = row;
    }

    void BuildRedeem()
    {
        var s = Screen<RedeemScene>("Redeem");
        var t = s.transform;
        Label("Title", t, "输入兑换码");
        // The only input field in the scene; Host.Type writes its text.
        s.code = Node("Code", t).AddComponent<InputField>();
        Btn("Confirm", t, "兑换", s.Confirm);
        Btn("Close", t, "关闭", s.Close);
    }

    void BuildComment()
    {
        var s = Screen<CommentScene>("Comment");
        var t = s.transform;
        Label("Title", t, "给个好评，送100金币");
        Btn("Rate", t, "去评价", s.Comment);
        Btn("Close", t, "关闭", s.Close);
    }

    /// <summary>A screen: an inactive child of the canvas named after SceneManager.SceneName.</summary>
    T Screen<T>(string name) where T : SceneCtrl
    {
        // Screens start inactive. The CanvasGroup is needed because Show reads every open screen's
        // alpha through it.
        var go = Node(name, canvas, false);
        go.AddComponent<CanvasGroup>();
        return go.AddComponent<T>();
    }

    static GameObject Node(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        // Passing false for worldPositionStays keeps the local position at zero instead of keeping
        // a world position.
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, Transform parent, string text)
    {
        var t = Node(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>A button with a child Text "Label", wired as the scene wires it.</summary>
    static GameObject Btn(string name, Transform parent, string label, UnityAction click)
    {
        var go = Node(name, parent);
        // The label is child 0, which ShowNode prints beside the button's path.
        Label("Label", go.transform, label);
        // Host.Tap runs this listener through onClick.Invoke.
        go.AddComponent<Button>().onClick.AddListener(click);
        return go;
    }

    static Image Img(string name, Transform parent, string sprite = null)
    {
        var i = Node(name, parent).AddComponent<Image>();
        // Without a name no sprite is set, and ShowNode prints nothing for such an image.
        if (sprite != null)
            i.sprite = Art(sprite);
        return i;
    }

    static Sprite Art(string name)
    {
        // A placeholder with only a name, which is what Show prints for images.
        var s = new Sprite();
        s.name = name;
        return s;
    }
}
