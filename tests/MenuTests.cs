/*
 * Launches the game and drives the menu scene and the level picker with Do commands. Checks cover
 * the saved locks in PlayerPrefs, what the scene shows, the music and sound sources, and the ad
 * service's log lines. Most tests start from ToMenu, a first launch plus the loading wait; the
 * first two test the launch itself and what it saves.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// What a player does in the menu, scene 0.
/// </summary>
public class MenuTests : Play
{
    /// <summary>
    /// Lock values of levels 1 to 10; a missing key reads as 0, the same as an open level, so tests
    /// that must tell them apart use HasKey.
    /// </summary>
    static int[] Locks() => Enumerable.Range(1, 10).Select(i => PlayerPrefs.GetInt("LEVEL" + i)).ToArray();

    [Fact]
    public void FirstLaunchSavesTheLocksFillsTheBarThenShowsTheMenu()
    {
        Engine.Start();
        Do("wait 1");
        // A first launch leaves only level 1 open, 0 meaning open and 1 locked.
        Assert.Equal(new[] { 0, 1, 1, 1, 1, 1, 1, 1, 1, 1 }, Locks());
        // One second in, the bar is about a third full and the menu is not shown; by three seconds
        // the menu has replaced the loading screen.
        Assert.InRange(Get<Image>("LoadingBar").fillAmount, 0.3f, 0.4f);
        Assert.Null(Find("BGMENU"));
        Do("wait 2");
        Assert.Null(Find("Loading"));
        Assert.NotNull(Find("BGMENU"));
        Assert.NotNull(Find("Banner"));
        Assert.NotNull(Find("CPIcon"));
        // Full music volume in the menu; the picker lowers it to 0.3.
        Assert.Equal(1, Get<AudioSource>("MusicManager").volume);
    }

    [Fact]
    public void ALaterLaunchKeepsTheSavedLocks()
    {
        // With this key set, the launch keeps the stored locks: LEVEL2 stays 0 and no LEVEL3 is
        // written.
        PlayerPrefs.SetInt("settingsDone293728", 1);
        PlayerPrefs.SetInt("LEVEL2", 0);
        ToMenu();
        Assert.Equal(0, PlayerPrefs.GetInt("LEVEL2"));
        Assert.False(PlayerPrefs.HasKey("LEVEL3"));
    }

    [Fact]
    public void PlayShowsThePickerWithTheOpenLevelsTappable()
    {
        ToMenu();
        // Opened after launch; the picker reads it when it opens.
        PlayerPrefs.SetInt("LEVEL3", 0);
        Do("click PLAY");
        Assert.Equal("buttonplay", Get<AudioSource>("SoundManager").clip.name);
        Assert.Equal("PLAYgoneAnimation", Get<Animation>("PLAY").playing);
        Assert.Contains("Ads: interstitial", Log);
        // The picker is not yet shown at 1.1 seconds and the menu is gone by 1.2, the wait the
        // other tests use.
        Do("wait 1.1");
        Assert.Null(Find("Select_level"));
        Do("wait 0.1");
        Assert.Null(Find("BGMENU"));
        Assert.Equal(0.3f, Get<AudioSource>("MusicManager").volume);
        // Open levels 1 and 3 can be tapped, locked levels 2 and 10 cannot, and open and locked
        // buttons have different images.
        Assert.Equal(new[] { true, false, true, false }, new[] { 1, 2, 3, 10 }.Select(i => Get<Button>("Level" + i).interactable));
        Assert.Equal(new[] { "level", "locked" }, new[] { 3, 2 }.Select(i => Get<Image>("Level" + i).sprite.name));
    }

    [Fact]
    public void ThePickerTurnsItsArrowsAtTheEndsAndBackReturnsToTheMenu()
    {
        ToMenu();
        // Scrolling to 1 shows only the left arrow and scrolling to 0 only the right one; halfway
        // keeps the left one.
        Do("click PLAY", "wait 1.2", "scroll Scrollbar 1");
        Assert.NotNull(Find("ArrowLeft"));
        Assert.Null(Find("ArrowRight"));
        Do("scroll Scrollbar 0.5");
        Assert.NotNull(Find("ArrowLeft"));
        Do("scroll Scrollbar 0");
        Assert.NotNull(Find("ArrowRight"));
        Assert.Null(Find("ArrowLeft"));
        Do("click Back");
        Assert.NotNull(Find("BGMENU"));
        Assert.NotNull(Find("CPIcon"));
        Assert.Null(Find("Select_level"));
    }

    [Fact]
    public void ALockedLevelDoesNothingAndAnOpenOneLoadsTheLevel()
    {
        ToMenu();
        // Clicking a locked level is refused and the picker stays.
        Do("click PLAY", "wait 1.2", "click Level2");
        Assert.Contains("Level2 is not interactable", Log);
        Assert.NotNull(Find("Select_level"));
        // An open level stores its number, shows the loading screen and hides the banner.
        Do("click Level1");
        Assert.Equal(1, PlayerPrefs.GetInt("selected_level"));
        Assert.NotNull(Find("Loading"));
        Assert.Null(Find("Banner"));
        Do("wait 3");
        // The bar stops at 0.9 while the load waits, and the level scene is in by 3.1 seconds.
        Assert.Equal(0.9f, Get<Image>("LoadingBar").fillAmount);
        Do("wait 0.1");
        Assert.Null(Find("MainMENU"));
        Assert.NotNull(Find("MainGameMaganer"));
    }

    [Fact]
    public void RateUsMoreAndPrivacyClickAndAskTheAdService()
    {
        ToMenu();
        Do("click RateUs", "click More", "click Privacy");
        Assert.Equal("smallBTNS", Get<AudioSource>("SoundManager").clip.name);
        foreach (var asked in new[] { "rate us", "more apps", "privacy policy" })
            Assert.Contains("Ads: " + asked, Log);
    }

    // The level's Setting button opens the same panel, which survives the scene load.
    [Fact]
    public void SettingsToggleMusicAndSoundEachWithItsOwnIcon()
    {
        ToMenu();
        // Turning music off leaves the sound icon on; each toggle has its own sprite.
        Do("click Setting", "click Music");
        Assert.False(Get<AudioSource>("MusicManager").enabled);
        Assert.Equal(new[] { "music_off", "sound_on" }, new[] { "Music", "Sound" }.Select(b => Get<Image>(b).sprite.name));
        Do("click RestorePurchase", "click SettingsPrivacy", "click Sound");
        Assert.False(Get<AudioSource>("SoundManager").enabled);
        Assert.Equal("sound_off", Get<Image>("Sound").sprite.name);
        Do("click Close");
        Assert.Null(Find("SettingsPanel"));
        // Music is still off from the menu, so one toggle in the level's panel turns it back on;
        // 15.5 seconds is OpenLevel's 3.1 plus ToFirstStop's 12.4.
        Do("click PLAY", "wait 1.2", "click Level1", "wait 15.5", "click Setting", "click Music");
        Assert.True(Get<AudioSource>("MusicManager").enabled);
        Assert.Equal("music_on", Get<Image>("Music").sprite.name);
        Do("click Close");
        Assert.Null(Find("SettingsPanel"));
    }

    [Fact]
    public void TheBackKeyShowsTheQuitPopupAndAnInterstitial()
    {
        ToMenu();
        Do("key Escape");
        Assert.NotNull(Find("QuitPopup"));
        Assert.Contains("Ads: interstitial", Log);
        Assert.Equal("smallBTNS", Get<AudioSource>("SoundManager").clip.name);
        // Holding the key adds exactly one more interstitial, as GetKeyDown fires only in the
        // frame the key goes down.
        Engine.HoldKey(KeyCode.Escape, 3);
        Assert.Equal(2, Log.Split("Ads: interstitial").Length - 1);
    }

    [Fact]
    public void EachSoundCuePlaysItsClipAndWinningPicksAnyOfItsThree()
    {
        ToMenu();
        var cues = Get<SoundManager>("SoundManager");
        var source = Get<AudioSource>("SoundManager");
        var calls = new (Action cue, string clip)[]
        {
            (cues.buttonplay_fun, "buttonplay"), (cues.smallBTNS_fun, "smallBTNS"), (cues.SOUND_fun, "SOUND"),
            (cues.Freez_fun, "Freez"), (cues.incorrect_fun, "incorrect"),
        };
        // Each cue swaps the sound source's clip and starts it.
        foreach (var call in calls)
        {
            call.cue();
            Assert.Equal(call.clip, source.clip.name);
            Assert.True(source.isPlaying);
        }
        // The Select is lazy, so the 30 calls run once, while Distinct enumerates it. The stub's
        // Random starts from a fixed seed, so which of the three clips come up is repeatable.
        var won = Enumerable.Range(0, 30).Select(i =>
        {
            cues.winningSOUND_fun();
            return source.clip.name;
        });
        Assert.Equal(new[] { "winning1", "winning2", "winning3" }, won.Distinct().OrderBy(n => n));
    }
}
