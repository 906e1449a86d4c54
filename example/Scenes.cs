// The host's part of the game's two scenes: the objects that the scripts reach, built in code and
// wired as the scene files would wire them. An object holding one of the game's scripts is named after
// it (FriendEscapeHandling objects after their taskType, LevelCompleteDetector objects after their
// detectionType), any other after the field that holds it, an array item with its index.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Host.AddScene("Menu", Menu);
        Host.AddScene("Gameplay", Gameplay);
    }

    static GameObject G(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        if (parent)
            g.transform.parent = parent.transform;
        g.transform.position = (parent ? parent.transform.position : default) + new Vector3(x, y, z);
        g.SetActive(active);
        return g;
    }

    static T C<T>(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0) where T : Component =>
        G(name, parent, active, x, y, z).AddComponent<T>();

    static T[] Items<T>(string name, int count, Func<string, T> make) =>
        Enumerable.Range(0, count).Select(i => make(name + i)).ToArray();

    // Objects named after the fields of target that hold them.
    static void Fields(object target, string names, Func<string, object> make)
    {
        foreach (var name in names.Split(' '))
            target.GetType().GetField(name).SetValue(target, make(name));
    }

    static Animator Door(string name, GameObject parent = null)
    {
        var door = C<Animator>(name, parent);
        door.enabled = false;
        door.gameObject.AddComponent<NavMeshObstacle>();
        return door;
    }

    static void Sound()
    {
        var sound = C<SoundController>("SoundController");
        sound.musicSource = sound.gameObject.AddComponent<AudioSource>();
        sound.musicSource.clip = new AudioClip { name = "music" };
        sound.effectsSource = sound.gameObject.AddComponent<AudioSource>();
        Fields(sound, "buttonClick gameComplete checkPoint thanksSolider policaMan sniperShoot", n => new AudioClip { name = n });
    }

    // Screen 1: missions, shown first; 3: the level screen; 5: loading; 6: the store.
    static void Menu()
    {
        Sound();
        var screens = C<UIScreensHandler>("UIScreensHandler");
        var levels = C<LevelSelectionUI>("LevelSelectionUI", active: false);
        screens.screens = Items("screens", 7, n => n == "screens3" ? levels.gameObject : G(n, active: n == "screens1"));
        screens.cashPanel = G("cashPanel", screens.screens[6], false);
        levels.Objs_toShow = screens.Objs_toShow = G("Objs_toShow");
        Fields(levels, "RewardPanel MoreMissions LevelUp", n => G(n, active: false));
        levels.SB = Items("SB", 20, n => C<Button>(n, levels.gameObject));
        levels.stagesArray = levels.SB.Select((button, i) =>
        {
            button.interactable = false;
            button.gameObject.AddComponent<Animator>().enabled = false;
            G("highlight" + i, button.gameObject, false);
            return G("stagesArray" + i, button.gameObject);
        }).ToArray();
    }

    // Levels 0-19 (mission 1) alike; level 20 is mission 2, level 1, with its parts under one root.
    static void Gameplay()
    {
        Sound();
        C<UIController>("UIController").tipText = C<Text>("tipText");
        var gc = C<Game_Controller>("Game_Controller");
        gc.gameObject.AddComponent<AudioSource>().enabled = false;

        var player = G("Player", z: -5);
        player.tag = "Player";
        player.AddComponent<Collider>();
        player.AddComponent<Animator>();
        player.AddComponent<Player_BehaviourController>();
        gc.Player = player;
        gc.PlayerBody = Items("PlayerBody", 2, n => C<SkinnedMeshRenderer>(n, player, false).gameObject);
        Fields(gc, "policeManMaterial prisnerMaterial", n => new Material { name = n });

        Fields(gc, "Lvl_Completed Lvl_Failed Lvl_Paused WC_Btn Cash_Msg Lock_Scene_Changer TipText GC_Anim Mission_Des PC_Msg Fader Continue_Panel Locator", n => G(n, active: false));
        Fields(gc, "Gameplay_Panel JoyPad Stealth_Btn", n => G(n));
        Fields(gc, "Acc T GO_Msg T_E Cash_Txt Msg_Txt Lock_Txt", n => C<Text>(n));
        gc.GameUI_Texts = Items("GameUI_Texts", 4, n => C<Text>(n));
        gc.GameUI_Texts[3].gameObject.AddComponent<Animator>().enabled = false;
        gc.Passcode_Texts = Items("Passcode_Texts", 6, n => C<Text>(n));
        gc.Passcode_imgs = Items("Passcode_imgs", 3, n => G(n, active: false));
        gc.ContinueBtns = Items("ContinueBtns", 3, n => G(n, active: n != "ContinueBtns2"));
        gc.Stealth_TImages = Items("Stealth_TImages", 1, n => G(n, active: false));
        gc.GO_Img = Items("GO_Img", 1, n => G(n, active: false));
        gc.Xp_Img = C<Image>("Xp_Img");
        gc.Cam = G("Cam", y: 2, z: -8);
        var cam = gc.Cam.AddComponent<Camera>();
        gc.indicat = G("indicat");
        gc.indicat.AddComponent<Indicator>();
        gc.F_Lock = G("F_Lock");
        gc.F_Lock.AddComponent<Moving_Pin>();
        G("Lock");
        var cruiser = C<Enemy_FrontView>("Enemy_FrontView", x: 30);
        cruiser.gameObject.AddComponent<Collider>();
        gc.P_Cruiser = new[] { cruiser.gameObject };
        gc.EnemyFace = Items<Texture>("EnemyFace", 4, n => new Texture { name = n });

        var prefabs = G("Prefabs", active: false);
        gc.Drop_Objs = Items("Drop_Objs", 5, n => G(n, prefabs));
        var enemy = C<Enemy_Behaviour>("Enemy_Behaviour", prefabs);
        enemy.gameObject.tag = "Enemy";
        enemy.gameObject.AddComponent<Animator>();
        enemy.gameObject.AddComponent<SphereCollider>();
        for (int i = 0; i < 9; i++)
        {
            var part = G(i == 1 ? "Enemy_E" : "part" + i, enemy.gameObject, i != 1);
            if (i == 0 || i >= 7)
                part.AddComponent<SkinnedMeshRenderer>();
        }
        enemy.Enemy_E = enemy.transform.GetChild(1).gameObject;
        gc.Enemy = enemy.gameObject;

        // Level 20: the guard stands straight in front of the sniper's camera.
        var root = G("FurtherLevelHandler", active: false);
        var handler = root.AddComponent<FurtherLevelHandler>();
        handler.messageInTip = "Rescue your friend and take down the officer";
        handler.isChangeFOV = true;
        handler.cameraFarValue = 300;
        handler.mainCamera = cam;
        handler.playerType = FurtherLevelHandler.PlayerType.policeMan;
        handler.gameControllerJalvabex = gc;
        handler.doorsAnimInStart = new[] { Door("doorsAnimInStart0", root) };
        var tasks = Enum.GetValues<FriendEscapeHandling.TaskType>().Select(task =>
        {
            var item = C<FriendEscapeHandling>(task.ToString(), root, x: 5 + (int)task * 5, z: 5);
            item.taskType = task;
            item.gameObject.AddComponent<SphereCollider>();
            return item;
        }).ToArray();
        tasks[0].gameObject.AddComponent<Animator>();
        tasks[0].gameObject.AddComponent<NavMeshAgent>();
        tasks[0].destinationPos = G("destinationPos", root, x: 5, z: 30).transform;
        LevelCompleteDetector Detector(LevelCompleteDetector.DetectionType type, GameObject parent, bool active, float x)
        {
            var detector = C<LevelCompleteDetector>(type.ToString(), parent, active, x, 0, 15);
            detector.detectionType = type;
            detector.gameObject.AddComponent<SphereCollider>();
            return detector;
        }
        handler.levelCompleteObj = Detector(LevelCompleteDetector.DetectionType.levelClear, root, false, -20).gameObject;
        handler.LevelCompletePosition = G("LevelCompletePosition", root, x: -5, z: 40);
        Detector(LevelCompleteDetector.DetectionType.reachedAtPoint, root, true, -10);
        gc.checkPointObj = Detector(LevelCompleteDetector.DetectionType.checkPoint, null, false, 0).gameObject;
        C<ChangeCameraFar>("ChangeCameraFar", root, x: 15, z: 15).gameObject.AddComponent<Collider>();
        C<PolicaManLocator>("PolicaManLocator", root, x: 20, z: 15).gameObject.AddComponent<Collider>();
        var cctv = C<CctvImagesHandler>("CctvImagesHandler", root, x: 25);
        cctv.spriteRendrer = cctv.gameObject.AddComponent<SpriteRenderer>();
        cctv.cctvImages = Items("cctvImages", 2, n => new Sprite { name = n });
        var takedown = G("Enemy", G("enemyHolder", root, x: 3, z: 5));
        takedown.transform.rotation = Quaternion.Euler(10, 45, 5);
        C<Animation_Test>("Animation_Test", root).Enemy = takedown;
        Door("door", C<DoorsOpeningHandler>("DoorsOpeningHandler", root).gameObject);

        var sniper = C<ShootHandling>("ShootHandling", root, false);
        handler.secondPlayerObj = sniper.gameObject;
        sniper.firstPlayer = player;
        sniper.firstPlayerUiPanel = gc.Gameplay_Panel;
        sniper.firstPlayerCamera = cam;
        sniper.sniperAnimator = sniper.gameObject.AddComponent<Animator>();
        sniper.sniperRifle = G("sniperRifle", sniper.gameObject);
        sniper.tipPanel = G("tipPanel", sniper.gameObject);
        sniper.playerBody = Items("playerBody", 1, n => C<SkinnedMeshRenderer>(n, sniper.gameObject));
        sniper.sniperCamera = C<Camera>("MouseLookingSecondPlayer", sniper.gameObject, y: 1);
        sniper.sniperCamera.gameObject.AddComponent<MouseLookingSecondPlayer>();
        var panel = sniper.sniperPlayerUiPanel = G("sniperPlayerUiPanel", sniper.gameObject, false);
        sniper.aim = C<Image>("aim", panel, x: Screen.width / 2, y: Screen.height / 2).gameObject;
        var shootUi = C<ShootUiController>("ShootUiController", panel);
        shootUi.shootHandling = sniper;
        shootUi.zoomBtn = G("zoomBtn", panel);
        shootUi.slider = C<Slider>("slider", panel, false).gameObject;
        shootUi.scopeImage = G("scopeImage", panel, false);

        var enemyPositions = Items("EnemyPostions", 2, n => G(n, x: n == "EnemyPostions0" ? 0 : 8, y: 1, z: 20));
        var movePositions = Items("Move_Pos", 2, n => G(n, x: n == "Move_Pos0" ? 8 : -8, y: 1, z: 20));
        var checkPoint = G("checkPointPosition", x: -5, z: 10);
        checkPoint.transform.rotation = Quaternion.Euler(0, 180, 0);
        var laptop = G("Laptop_Access", x: 10, y: 1, z: 10);
        laptop.transform.rotation = Quaternion.Euler(0, 90, 0);
        var passcode = G("Passcode_Door", x: -10, y: 1, z: 10);
        passcode.transform.rotation = Quaternion.Euler(0, 270, 0);
        var tip = G("Tip", active: false);
        var start = G("PlayerStartPosition", z: -5);
        var pickUpDoor = Door("Door_forPickuP").gameObject;
        var passDoor = Door("Doorfor_Pass").gameObject;
        gc.Levels = Enumerable.Range(0, 21).Select(i => new Game_Controller.Level_Design
        {
            Level_name = "Level " + (i + 1),
            indexOfMainObjective = i < 20 ? -1 : 0,
            Tip = tip,
            PlayerStartPosition = start,
            checkPointPosition = checkPoint,
            Laptop_Access = laptop,
            Passcode_Door = passcode,
            Door_forPickuP = pickUpDoor,
            Doorfor_Pass = passDoor,
            First_Lock = i < 20 ? Game_Controller.Level_Design.Lock_Term.Laptop : Game_Controller.Level_Design.Lock_Term.None,
            Sec_Lock = i < 20 ? Game_Controller.Level_Design.Lock_Term.Passcode : Game_Controller.Level_Design.Lock_Term.None,
            EnemyPostions = enemyPositions.Take(i < 20 ? 2 : 1).ToArray(),
            E_Pos = new[]
            {
                new Game_Controller.Enemy_Move_Points { AttackType = "Pistol" },
                new Game_Controller.Enemy_Move_Points { AttackType = "Rifle", Walk = true, Move_Pos = movePositions },
            },
            ExtraObjs = i < 20 ? new GameObject[0] : new[] { root },
            PlayerInJail_Pos = new GameObject[0],
            DoorstoBeOpened = new GameObject[0],
            Btns_ToTurnOff = new GameObject[0],
            Timer = 300,
            Door_LockPick_Time = 60,
        }).ToArray();
    }
}
