// The scenes of the game, built in code since engine scenes are not written here: the objects, names
// and wiring that the scripts look up, with blank placeholders for the art.
using System;
using Invector;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Scenes
{
    public static void Build(string name)
    {
        Console.WriteLine("scene " + name);
        if (name == "Splash")
            Make("Splash").AddComponent<LoadingSplash>();
        else if (name == "Menu")
            Menu();
        else if (name.StartsWith("level"))
            Level();
    }

    static void Menu()
    {
        GameObject canvas = Make("Canvas");
        MainMenuSceneManager menu = Make("SceneManager").AddComponent<MainMenuSceneManager>();
        menu.Fading = Fade(canvas);
        menu.loadingGO = Label("Loading", canvas, "Loading...");
        menu.loading_2GO = Hidden(Label("Loading_2", canvas, "Loading..."));

        menu.mainMenuGO = Hidden(Make("MainMenu", canvas));
        Press("Play", menu.mainMenuGO, menu.PlayerSelection);
        menu.SettingGO = Press("Setting", menu.mainMenuGO, menu.SettingEnter);
        Press("PrivacyPolicy", menu.mainMenuGO, menu.PrivacyPolicy);
        Press("MoreApp", menu.mainMenuGO, menu.MoreApp);
        Press("RateUs", menu.mainMenuGO, menu.RateUs);

        menu.SettingPanel = Hidden(Make("SettingPanel", canvas));
        Setting setting = menu.SettingPanel.AddComponent<Setting>();
        setting.lowQ = Press("Low", menu.SettingPanel, setting.LowQ).GetComponent<Button>();
        setting.highQ = Press("High", menu.SettingPanel, setting.HighQ).GetComponent<Button>();
        Press("Close", menu.SettingPanel, menu.SettingExit);

        menu.playerSelectionGO = Hidden(Make("PlayerSelection", canvas));
        PlayerSelection players = menu.playerSelectionGO.AddComponent<PlayerSelection>();
        players.TextShow = Label("PickText", menu.playerSelectionGO, "Pick a character");
        Press("DarkFox", menu.playerSelectionGO, () => players.SelectPlayer(1));
        Press("BraveLion", menu.playerSelectionGO, () => players.SelectPlayer(2));
        players.PlayButton = Press("Play", menu.playerSelectionGO, players.Play);
        Press("Back", menu.playerSelectionGO, players.Back);

        menu.levelSelectionGO = Hidden(Make("LevelSelection", canvas));
        LevelSelection levels = menu.levelSelectionGO.AddComponent<LevelSelection>();
        levels.Fading = menu.Fading;
        levels.LevelsImage = new GameObject[5];
        for (int i = 1; i <= 5; i++)
        {
            int level = i;
            levels.LevelsImage[i - 1] = Press("Level" + i, menu.levelSelectionGO, () => levels.touch(level));
        }
        levels.txt = Hidden(Label("Locked", menu.levelSelectionGO, "This level is locked"));
        levels.playButton = Hidden(Press("Play", menu.levelSelectionGO, levels.Play));
        Press("Back", menu.levelSelectionGO, levels.PlayerSelection);
        Picture("PlayerImage", menu.levelSelectionGO).AddComponent<PlayerImage>().Player = new[] { new Sprite { name = "DarkFox" }, new Sprite { name = "BraveLion" } };
    }

    static void Level()
    {
        GameObject canvas = Make("Canvas");
        ManageScene scene = Make("SceneManager").AddComponent<ManageScene>();
        Fade(canvas);
        scene.Loading = Label("Loading", canvas, "Loading...");
        scene.Instruction = Hidden(Make("Instruction", canvas));
        GameObject text = Label("Text", scene.Instruction, "");
        text.AddComponent<AudioSource>();
        text.AddComponent<InstructionText>();
        Press("Play", scene.Instruction, scene.Play);
        Label("LevelText", scene.Instruction, "").AddComponent<LevelText>();

        scene.PlayerScreen = Hidden(Make("PlayerScreen", canvas));
        Press("Pause", scene.PlayerScreen, scene.pause);
        scene.PauseScreen = Hidden(Make("PauseScreen", canvas));
        Press("Resume", scene.PauseScreen, scene.Resume);
        scene.GameWin = Hidden(Make("GameWin", canvas));
        Press("NextLevel", scene.GameWin, scene.NextLevel);
        scene.GameOver = Hidden(Make("GameOver", canvas));
        foreach (GameObject screen in new[] { scene.PauseScreen, scene.GameWin, scene.GameOver })
        {
            Press("Restart", screen, scene.Restart);
            Press("MainMenu", screen, scene.MainMenu);
        }
        Label("Subtitle", canvas, "Guard: Who goes there?");
        Picture("Blood", canvas).AddComponent<PlayerBlood>();
        scene.MobileControl = Make("MobileControl", canvas);
        Picture("LeftAnalog", scene.MobileControl).AddComponent<InvectorJoystick>();
        Press("EquipRight", scene.MobileControl, () => CrossPlatformInputManager.SetButtonDown("EquipRightMobile")).GetComponent<Image>().enabled = false;
        Press("Strangle", scene.MobileControl, () => GameObject.FindGameObjectWithTag("Player").GetComponent<Strangling>().Strangle());
        scene.Minimap = Picture("Minimap", canvas);

        Make("GM").AddComponent<GameManager>();
        GameObject prefabs = Hidden(Make("Prefabs"));
        PlayerPref pref = Make("PlayerPref").AddComponent<PlayerPref>();
        pref.DeadBody_DarkFox = Make("DeadBody_DarkFox", prefabs);
        pref.DeadBody_BraveLion = Make("DeadBody_BraveLion", prefabs);
        pref.DeadBody_Guard = Make("DeadBody_Guard", prefabs);
        pref.Player_DarkFox = Player("Player_DarkFox", prefabs);
        pref.Player_BraveLion = Player("Player_BraveLion", prefabs);
        pref.Player_Guard = Player("Player_Guard", prefabs);

        GameObject camera = Make("MainCamera", null, 0, 2.5f, -6.5f);
        camera.tag = "MainCamera";
        camera.AddComponent<v3rdPersonCamera>().target = Player("Player", null).transform;
        camera.AddComponent<SubtitleCamera>();

        Body("Key", 10, 0, 0);
        Body("Crown", 20, 0, 0);
        Body("LevelEnd", 30, 0, 0).AddComponent<LevelComplete>();
        Body("CLOTH", -10, 0, 0);
        Body("PlayerCloth", -20, 0, 0);
        GameObject guard = Body("Guard", 0, 0, 10);
        guard.AddComponent<v_AIController>();
        Body("CLOTH", 0, 0, 0, 0.5f, guard);
        // The eye sees the player only from beside the enemy, at about (10, 0, -50); the wall hides the rest.
        GameObject enemy = Body("Enemy", 0, 0, -50);
        enemy.AddComponent<AlarmEnemy>();
        Make("Eye", enemy, 0, 1.5f, 0).AddComponent<SearchingPlayer>();
        Body("EyeWall", 0, 0, -45, 4f);

        GameObject lasers = Make("Lasers", null, 0, 1, 0);
        LaserControl control = lasers.AddComponent<LaserControl>();
        Body("Laser1", 117, 0, -39.184f, 0.3f, Make("LaserHolder1", lasers)).AddComponent<Laser>();
        control.SecondLaser = Make("LaserHolder2", lasers);
        Body("Laser2", 117, 0, -39.184f, 0.3f, control.SecondLaser).AddComponent<Laser>();

        GameObject squeezeWall = Make("SqueezeWall", null, 50, 0, 0);
        squeezeWall.AddComponent<squeeze>();
        Body("SqueezeCollider", 0, 0, 0, 1f, squeezeWall).AddComponent<SqueezeCollider>();
        Make("Damage", squeezeWall);
        Body("Wall", 50, 0, 10, 1f);
        Make("Temple_Front", null, 981.5f, 1000, 980);
        Make("TempleOutside_Front", null, -121.47f, -0.36f, 60);
    }

    // A player: its body, the reach of PickUp and of StrangleRange, which sight passes through.
    static GameObject Player(string name, GameObject parent)
    {
        GameObject player = Body(name, 0, 0, 0, 0.5f, parent);
        player.tag = "Player";
        player.AddComponent<Strangling>();
        Body("PickUp", 0, 0, 0, 1.5f, player).AddComponent<PickUp>().gameObject.layer = 2;
        Body("StrangleRange", 0, 0, 0, 1.5f, player).AddComponent<StranglingRange>().gameObject.layer = 2;
        return player;
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject o = new GameObject(name);
        o.transform.SetParent(parent?.transform);
        o.transform.localPosition = new Vector3(x, y, z);
        return o;
    }

    static GameObject Body(string name, float x, float y, float z, float radius = 0.5f, GameObject parent = null)
    {
        GameObject o = Make(name, parent, x, y, z);
        o.AddComponent<Collider>().radius = radius;
        return o;
    }

    static GameObject Hidden(GameObject o)
    {
        o.SetActive(false);
        return o;
    }

    static GameObject Label(string name, GameObject parent, string text)
    {
        GameObject o = Make(name, parent);
        o.AddComponent<Text>().text = text;
        return o;
    }

    static GameObject Picture(string name, GameObject parent)
    {
        GameObject o = Make(name, parent);
        o.AddComponent<Image>();
        return o;
    }

    static GameObject Press(string name, GameObject parent, Action onClick)
    {
        GameObject o = Picture(name, parent);
        o.AddComponent<Button>().onClick.AddListener(onClick);
        return o;
    }

    static GameObject Fade(GameObject canvas)
    {
        GameObject fade = Picture("Fade", canvas);
        fade.GetComponent<Image>().CrossFadeAlpha(0f, 0f, true);
        fade.AddComponent<Fading>();
        return fade;
    }
}
