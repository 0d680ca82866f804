using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's two scenes, built in code in place of the engine's scene files (../shared/DESIGN.md
/// sections 6 and 7): only the objects the scripts look up or are wired to, in creation order. Art
/// is a blank placeholder: a sprite, clip or animation is only a name.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.Register(0, Menu);
    }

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

    static Animation Animated(GameObject target, string clip = null)
    {
        var animation = target.AddComponent<Animation>();
        animation.clip = clip;
        return animation;
    }

    static void Menu()
    {
        var global = Make("GlobalGameObject");
        global.AddComponent<GlobalGameObject>();
        var music = Make("MusicManager", global).AddComponent<AudioSource>();
        music.clip = Clip("music");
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
        scrollbar.AddComponent<Scrollbar>().onValueChanged.AddListener(value => menu.Select_levelSCROLL());
        var arrows = Make("Arrows", select);
        Make("ArrowRight", arrows);
        Make("ArrowLeft", arrows, false);
        var levels = Make("Levels", select);
        for (int i = 1; i <= 10; i++)
        {
            int level = i;
            var button = Button("Level" + level, levels, () => menu.LEVEL_SELECTion(level));
            button.interactable = false;
            button.gameObject.AddComponent<Image>().sprite = Sprite("locked");
        }
        Button("Back", select, () => menu.Select_levelTOBACK());
        var loading = Make("Loading", canvas, false);
        var bar = Make("LoadingBar", loading).AddComponent<Image>();
        bar.fillAmount = 0;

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
        settings.soundSprite = new[] { Sprite("sound_on"), Sprite("sound_off") };
        settings.MUSicSPRITE = new[] { Sprite("music_on"), Sprite("music_off") };
        var panel = Make("SettingsPanel", settings.gameObject, false);
        settings.MUSicBTN = Button("Music", panel, settings.music_on).gameObject;
        settings.MUSicBTN.AddComponent<Image>().sprite = settings.MUSicSPRITE[0];
        settings.soundBTN = Button("Sound", panel, settings.Sound_on).gameObject;
        settings.soundBTN.AddComponent<Image>().sprite = settings.soundSprite[0];
        Button("RestorePurchase", panel, settings.restore_purchase);
        Button("SettingsPrivacy", panel, settings.privacy_policy);
        Button("Close", panel, settings.CUT);
    }
}
