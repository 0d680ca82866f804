/*
 * Builds the menu scene (index 0) and the level scene (index 1) as object trees. Engine.Load runs
 * them with its building flag set, so no Awake or OnEnable fires until a whole tree exists. Each
 * scene creates objects with Make and its helpers, adds the game's scripts, then fills their
 * public fields by hand. Button callbacks are lambdas or method groups on those scripts and run
 * only when a click invokes them. That is why a callback may name a script assigned later in the
 * same method.
 */
using System;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The game's two scenes, built in code in place of the engine's scene files: only the objects the
/// scripts look up or are wired to, in creation order. Art
/// is a blank placeholder: a sprite, clip or animation is only a name.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.Register(0, Menu);
        Engine.Register(1, Level);
    }

    /// <summary>
    /// Positions are world coordinates even for children, because the parent is set first and the
    /// position is written afterwards. A child left at the default x and z therefore sits at the
    /// origin, not on its parent. Deactivation comes last, and during a build it only marks the
    /// object inactive, since nothing has woken yet.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float z = 0, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.SetParent(parent?.transform);
        made.transform.position = new Vector3(x, 0, z);
        made.SetActive(active);
        return made;
    }

    static Button Button(string name, GameObject parent, Action onClick, bool active = true)
    {
        var button = Make(name, parent, active).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static Sprite Sprite(string name) => new Sprite { name = name };

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// The clip name is only stored, and the animation stays stopped until Play is called.
    /// </summary>
    static Animation Animated(GameObject target, string clip = null)
    {
        var animation = target.AddComponent<Animation>();
        animation.clip = clip;
        return animation;
    }

    static void Menu()
    {
        // The global objects come first and hang under GlobalGameObject. Their Banner, CPIcon and
        // QuitPopup children start inactive.
        var global = Make("GlobalGameObject");
        global.AddComponent<GlobalGameObject>();
        var music = Make("MusicManager", global).AddComponent<AudioSource>();
        music.clip = Clip("music");
        // The source is enabled and active here, so the music already counts as playing when the
        // menu loads.
        music.Play();
        var ads = Make("AdsInappManager", global);
        ads.AddComponent<AdsInappManager>();
        Make("Banner", ads, false);
        var promotion = Make("CrossPromotion", global);
        promotion.AddComponent<CrossPromotion>();
        Make("CPIcon", promotion, false);
        var popup = Make("PopupCanvas", global);
        popup.AddComponent<PopUpManager>();
        Make("QuitPopup", popup, false);

        // Declared early and left null, because the button lambdas below read menu only when
        // clicked, by which time the MainMENU created further down has been assigned.
        MainMENU menu = null;
        var canvas = Make("Canvas");
        var main = Make("BGMENU", canvas, false);
        var play = Button("PLAY", main, () => menu.PLAY());
        Animated(play.gameObject);
        Button("RateUs", main, () => menu.Rate_us());
        Button("More", main, () => menu.More());
        Button("Privacy", main, () => menu.privacy_policy());
        Button("Setting", main, () => menu.Setting());
        var select = Make("Select_level", canvas, false);
        var scrollbar = Make("Scrollbar", select);
        // The listener drops the new value, and Select_levelSCROLL gets no argument.
        scrollbar.AddComponent<Scrollbar>().onValueChanged.AddListener(value => menu.Select_levelSCROLL());
        var arrows = Make("Arrows", select);
        Make("ArrowRight", arrows);
        Make("ArrowLeft", arrows, false);
        var levels = Make("Levels", select);
        for (int i = 1; i <= 10; i++)
        {
            // Each pass takes its own copy, because the lambdas would otherwise share the loop
            // variable and every level button would pass 11.
            int level = i;
            var button = Button("Level" + level, levels, () => menu.LEVEL_SELECTion(level));
            // All ten start locked: not interactable and showing the "locked" sprite.
            button.interactable = false;
            button.gameObject.AddComponent<Image>().sprite = Sprite("locked");
        }
        Button("Back", select, () => menu.Select_levelTOBACK());
        var loading = Make("Loading", canvas, false);
        var bar = Make("LoadingBar", loading).AddComponent<Image>();
        // An Image starts full, so the bar is emptied explicitly.
        bar.fillAmount = 0;

        // Fields set after AddComponent still precede MainMENU's Awake and OnEnable, which run
        // only once the whole scene is built.
        menu = Make("MainMENU").AddComponent<MainMENU>();
        menu.BGMENU = main;
        menu.Select_level = select;
        menu.ScrollbarSelect_level = scrollbar;
        menu.ScrollbarSelect_level_arrow = arrows;
        menu.loading = loading;
        menu.lock_button_into = levels;
        menu.PLAYBTN = play.gameObject;
        menu.LOginbAR = bar;
        menu.lock_button = Sprite("level");

        var sound = Make("SoundManager");
        sound.AddComponent<AudioSource>();
        var cues = sound.AddComponent<SoundManager>();
        cues.buttonplay = Clip("buttonplay");
        cues.smallBTNS = Clip("smallBTNS");
        cues.SOUND = Clip("SOUND");
        cues.Freez = Clip("Freez");
        cues.incorrect = Clip("incorrect");
        cues.winningSOUND = new[] { Clip("winning1"), Clip("winning2"), Clip("winning3") };

        var settings = Make("Setting__").AddComponent<SettingScript>();
        // Index 0 of each sprite pair is the one the buttons show at start.
        settings.soundSprite = new[] { Sprite("sound_on"), Sprite("sound_off") };
        settings.MUSicSPRITE = new[] { Sprite("music_on"), Sprite("music_off") };
        var panel = Make("SettingsPanel", settings.gameObject, false);
        // The buttons call SettingScript methods as method groups, so they act on this settings
        // instance.
        settings.MUSicBTN = Button("Music", panel, settings.music_on).gameObject;
        settings.MUSicBTN.AddComponent<Image>().sprite = settings.MUSicSPRITE[0];
        settings.soundBTN = Button("Sound", panel, settings.Sound_on).gameObject;
        settings.soundBTN.AddComponent<Image>().sprite = settings.soundSprite[0];
        Button("RestorePurchase", panel, settings.restore_purchase);
        Button("SettingsPrivacy", panel, settings.privacy_policy);
        Button("Close", panel, settings.CUT);
    }

    // Stops lie more than 10 units apart. The friends' run points lie within 2.5 units of
    // (0, -37), 4.5 to 9.5 units from the green area's trigger, so the friends stay within reach.
    static void Level()
    {
        // The game manager is made first, but its fields are filled at the end of the method, once
        // every object it refers to exists.
        var game = Make("MainGameMaganer").AddComponent<MainGameMaganer>();
        Make("Spawn");
        // The Player tag makes show print this object's position. The whole subtree, Arrow
        // included, is switched off once the arrow exists.
        var player = Make("Player", tag: "Player");
        player.AddComponent<vThirdPersonInput>();
        player.AddComponent<CapsuleCollider>();
        var arrow = Make("Arrow", player);
        arrow.AddComponent<LookAtTargetController>();
        player.SetActive(false);
        // Camera3D starts off and Camera2D on, and _CAMERA lists them in that order.
        var camera3D = Make("Camera3D", active: false);
        var camera2D = Make("Camera2D");
        Animated(camera2D);
        var cutscene = Make("Cutscene").AddComponent<AudioSource>();
        cutscene.clip = Clip("cutscene");
        // While the source is disabled, Play leaves it silent.
        cutscene.enabled = false;

        var canvas = Make("Canvas");
        // Pause, Setting and Freeze start hidden. Freeze is also not interactable, so clicking it
        // reports that even once it is shown.
        var pause = Button("Pause", canvas, game.PanelPause_FUN, false).gameObject;
        var setting = Button("Setting", canvas, game.Setting, false).gameObject;
        Button("Freeze", canvas, game.FREZZBTN, false).interactable = false;
        var hint = Make("Hint", canvas, false);
        var typewriter = hint.AddComponent<TypewriterText>();
        var hintText = Make("HintText", hint);
        typewriter.TypewriterDisplayText = hintText.AddComponent<Text>();
        Animated(hintText, "HintFade");
        var joystick = Make("Joystick", canvas, false);
        joystick.AddComponent<ETCJoystick>();
        var pausePanel = Make("PanelPause", canvas, false);
        Button("Resume", pausePanel, game.Resume_FUN);
        Button("PauseReplay", pausePanel, game.Replay_FUN);
        Button("PauseMenu", pausePanel, game.MENU_FUN);
        var complete = Make("Level_Complete", canvas, false);
        Button("Next", complete, game.NXT);
        Button("Replay", complete, game.Replay_FUN);
        Button("Menu", complete, game.MENU_FUN);
        var food = Make("Food", canvas, false);
        var feed = food.AddComponent<FEEDUP>();
        feed.ProdImg = Make("ProdImg", food).AddComponent<Image>();
        feed.ProdImgSprite = new[] { Sprite("apple"), Sprite("sandwich"), Sprite("milk") };
        // POSPANEL starts active and empty. Each lesson's Finish destroys its first child, so it
        // must hold at least one by the time Finish is clicked.
        var lessonPanel = Make("POSPANEL", canvas);
        var clock = Make("Clock", canvas, false);
        Animated(clock);

        // Both arrays go to POS_collider before they are filled. The friend loop further down
        // fills these same arrays in place, so the green area ends up holding all three friends.
        var friends = new Transform[3];
        var friendArrows = new GameObject[3];
        // Index order matters. Later lines reach the canteen as [2], the green area as [3], the
        // companion as [4], the race as [5], the auditorium as [6], the gate as [7] and the ball
        // as [8], and POS_towdMove receives this same array.
        var stops = new[]
        {
            MarkedStop("Classroom1", "GameObject_0", 20, 0),
            MarkedStop("Classroom2", "GameObject_1", -20, 0),
            MarkedStop("Canteen", "GameObject_2", 0, 20),
            Stop("GreenArea", 0, -30, "GameObject_3"),
            Stop("Companion", 46, -30, collider: false),
            Stop("Race", -30, 20, trigger: false),
            MarkedStop("Auditorium", "GameObject_6", 40, 20),
            Stop("Gate", -40, -10, "Door"),
            Stop("Ball", 40, -30),
        };
        Make("Table", stops[2], false);
        feed.GameObject_2 = stops[2];

        var tag = stops[3].AddComponent<POS_collider>();
        Make("Question", stops[3]);
        var runPoints = Make("RunPoints", stops[3]);
        for (int i = 0; i < 7; i++)
            Make("RunPoint" + (i + 1), runPoints, x: 2.5f * (float)Math.Sin(i * 0.9), z: -37 + 2.5f * (float)Math.Cos(i * 0.9));
        // The three places sit at world (-2, -36), (0, -39) and (2, -36) and are roots, not
        // children of the green area.
        tag.CHAR_POS = new[] { Make("FriendPos1", x: -2, z: -36).transform, Make("FriendPos2", x: 0, z: -39).transform, Make("FriendPos3", x: 2, z: -36).transform };
        tag.CHAR = friends;
        tag.ARROW = friendArrows;

        var companion = stops[4].AddComponent<FOOTTOFNISHED>();
        stops[4].AddComponent<NavMeshAgent>();
        Animated(stops[4]);
        companion.poses = new[] { Make("Pose1", x: 44, z: -36), Make("Pose2", x: 36, z: -36), Make("Pose3", x: 38, z: -31) };

        var race = stops[5].AddComponent<hurdlesRUN>();
        race.CLOCK = clock;
        // race.player is the player's Arrow child, not the Player object.
        race.player = arrow;
        var doors = Make("Doors", stops[5]);
        for (int i = 1; i <= 4; i++)
        {
            // Doors 1 to 4 line up along x = -30 at z 25, 30, 35 and 40. Each is a unit trigger
            // tagged Cls_door_1 to Cls_door_4.
            var door = Make("Door" + i, doors, x: -30, z: 20 + 5 * i, tag: "Cls_door_" + i);
            door.AddComponent<footballPOS>();
            door.AddComponent<BoxCollider>().isTrigger = true;
        }
        // Ribbon is a child of Door1 and sits on the same spot.
        Make("Ribbon", doors.transform.GetChild(0).gameObject, x: -30, z: 25);
        var starts = Make("Starts");
        var finishes = Make("Finishes");
        race.POSES = new[] { starts, finishes };
        race.CHAR_MY = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Lane i gets a start at (-26 + 2i, 20) with the StartGate clip, a goal at z 45 and a
            // runner at (-50 - 2i, 60). Lane 1 starts from (-24, 20).
            Animated(Make("Start" + (i + 1), starts, x: -26 + 2 * i, z: 20), "StartGate");
            Animated(Make("Goal" + (i + 1), finishes, x: -26 + 2 * i, z: 45));
            race.CHAR_MY[i] = Make("Runner" + (i + 1), x: -50 - 2 * i, z: 60);
            race.CHAR_MY[i].AddComponent<ColliderScript>();
            race.CHAR_MY[i].AddComponent<CapsuleCollider>();
            Animated(race.CHAR_MY[i]);
        }

        // The auditorium already has a POS_collider from MarkedStop, so it is fetched, while the
        // gate gets a new one. Both share the one clock.
        stops[6].GetComponent<POS_collider>().CLOCK = clock;
        stops[7].AddComponent<POS_collider>().CLOCK = clock;
        stops[8].AddComponent<FOOTBALL>();
        // All nine stops start inactive, so neither GameObject.Find nor the trigger check sees
        // them until something activates them.
        foreach (var stop in stops)
            stop.SetActive(false);

        for (int i = 0; i < 3; i++)
        {
            // Friends wait at x = -60, z -60, -62 and -64, with runningCHAR disabled and an
            // inactive arrow on the same spot.
            var friend = Make("Friend" + (i + 1), x: -60, z: -60 - 2 * i);
            var running = friend.AddComponent<runningCHAR>();
            running.enabled = false;
            friend.AddComponent<NavMeshAgent>();
            Animated(friend);
            friend.AddComponent<CapsuleCollider>();
            friend.AddComponent<ColliderScript>();
            running.ARROW = friendArrows[i] = Make("FriendArrow", friend, false, -60, -60 - 2 * i);
            running.runningpos = runPoints.transform;
            running.player = player.transform;
            friends[i] = friend.transform;
        }

        // The mini-games are not in the files: each lesson is a blank panel whose Finish button
        // stands in for the mini-game ending.
        var lessons = Make("Lessons", active: false);
        game.class_lesson_MINIgames = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            game.class_lesson_MINIgames[i] = Make("Lesson" + i, lessons);
            // Finish sets the game's run flag and queues POSPANEL's first child for destruction at
            // the end of the frame.
            Button("Finish", game.class_lesson_MINIgames[i], () =>
            {
                game.RUN_THE_GAME = true;
                GameObject.Destroy(lessonPanel.transform.GetChild(0).gameObject);
            });
        }

        game.Arrow_my = arrow;
        game.Player = player;
        game.PanelPause = pausePanel;
        game._MainCanves = canvas;
        game.Level_Complete = complete;
        game.food = food;
        game.CUTSCENE_OBJ = cutscene.gameObject;
        game.POSPANEL = lessonPanel;
        game.pauseBTN = pause;
        game.POS_towdMove = stops;
        game._CAMERA = new[] { camera3D, camera2D };
        game.Object_3dOFF = new[] { hint, pause, setting, arrow, joystick };
    }

    /// <summary>
    /// Half of each box size is added, so a unit-sized collider touches a stop when it lies within
    /// 2.5 units on every axis: an offset of (2, 0, 1) touches, (3, 0, 0) does not. The companion
    /// gets no box. The race gets a solid one, which raises trigger messages only against a trigger
    /// collider.
    /// </summary>
    static GameObject Stop(string name, float x, float z, string tag = "Untagged", bool collider = true, bool trigger = true)
    {
        var stop = Make(name, x: x, z: z, tag: tag);
        if (collider)
        {
            var box = stop.AddComponent<BoxCollider>();
            box.isTrigger = trigger;
            box.size = new Vector3(4, 4, 4);
        }
        return stop;
    }

    // A stop with POS_collider and its Question and Tick marks.
    static GameObject MarkedStop(string name, string tag, float x, float z)
    {
        var stop = Stop(name, x, z, tag);
        stop.AddComponent<POS_collider>();
        // Both marks are placed at the stop's own x and z, since Make takes world coordinates. The
        // Tick starts hidden.
        Make("Question", stop, x: x, z: z);
        Make("Tick", stop, false, x, z);
        return stop;
    }
}
