/*
 * Plays levels as a player would and checks what the scene shows at set moments. Each test reaches
 * a level through OpenLevel or ToFirstStop and skips earlier stops with PlayStop, which reads the
 * arrow's Target and does what that stop asks. It then drives the stop under test with Do commands
 * and asserts through Find, Get, Target, PlayerPrefs and the captured Log. Many checks come in
 * pairs a fraction of a second apart, which pins the moment an event happens between them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// What a player does in a level, each level reached the player's way.
/// </summary>
public class LevelTests : Play
{
    [Fact]
    public void TheCutsceneEndsInTheFirstStopWithItsHintTypedAndTheArrowOnIt()
    {
        OpenLevel(1);
        // OpenLevel leaves the cutscene just started: Camera2D plays it and no Player exists yet.
        Assert.Equal("2dCamraCutSceneAnimation", Get<Animation>("Camera2D").playing);
        Assert.Null(Find("Player"));
        Do("wait 3");
        Assert.True(Get<AudioSource>("Cutscene").isPlaying);
        Do("wait 9");
        // Camera3D is still absent 12 seconds in and Camera2D is gone by 12.3, so ToFirstStop's
        // wait of 12.4 lands just after the handover.
        Assert.Null(Find("Camera3D"));
        Do("wait 0.3");
        Assert.Null(Find("Camera2D"));
        foreach (var shown in new[] { "Camera3D", "Player", "Pause", "Setting", "Joystick", "Classroom1" })
            Assert.NotNull(Find(shown));
        Do("wait 1.2");
        // At 13.5 seconds the hint is partly typed; a second later it has grown.
        var typed = Get<Text>("HintText").text;
        Do("wait 1");
        // The earlier text must be a prefix of the later one, the later one a prefix of the full
        // hint, and the earlier one non-empty and at least five characters shorter, which shows
        // the letters appear over time rather than at once.
        Assert.StartsWith(typed, Get<Text>("HintText").text);
        Assert.StartsWith(Get<Text>("HintText").text, "Goto The Classroom And Take Kindergarten Class");
        Assert.InRange(typed.Length, 1, Get<Text>("HintText").text.Length - 5);
        var arrow = Find("Arrow").transform;
        // Both vectors are unit length, so a distance under 0.05 means the arrow points at
        // Classroom1 within about three degrees.
        Assert.True(Vector3.Distance(arrow.forward, (Find("Classroom1").transform.position - arrow.position).normalized) < 0.05f);
    }

    [Fact]
    public void AClassroomHidesThePlayerTurnsTheCameraThenFinishingItsLessonMovesOn()
    {
        ToFirstStop(1);
        Do("goto Classroom1", "wait 0.1");
        // 0.1 seconds after arriving the stop is taken: the Tick shows and the player, controls
        // and hint are hidden.
        Assert.NotNull(Find("Tick"));
        foreach (var hidden in new[] { "Player", "Hint", "Pause", "Joystick", "Question" })
            Assert.Null(Find(hidden));
        Do("wait 2.2");
        // Either camera animation is accepted.
        Assert.Contains(Get<Animation>("Camera2D").playing, new[] { "2dCamra1Animation", "2dCamra1.2Animation" });
        Do("wait 3.2");
        // 5.5 seconds after arriving, the same wait PlayStop uses for classrooms, the lesson
        // prefab is the panel's first child and the stop's marker and hint are gone.
        Assert.Equal("Lesson0(Clone)", Find("POSPANEL").transform.GetChild(0).name);
        Assert.Null(Find("Classroom1"));
        Assert.Null(Find("Hint"));
        // Level 1 has this one stop, so Finish both empties the panel and completes the level.
        Do("click Finish", "wait 0.1");
        Assert.Equal(0, Find("POSPANEL").transform.childCount);
        Assert.NotNull(Find("Level_Complete"));
    }

    [Fact]
    public void LessonsShowTheirHintsAndNineReusesLessonFourWithABCDAtZero()
    {
        // Level 8's first stop is Classroom2; the lesson hint is read from the TypewriterText's
        // TutorialString, not from the shown text.
        ToFirstStop(8);
        Do("goto Classroom2", "wait 5.5");
        Assert.Equal("Arranged The Words", Get<TypewriterText>("Hint").TutorialString);
        Do("click Finish", "wait 6");
        // Six seconds after Finish the hint names the next stop, the race.
        Assert.Equal("Goto The School Stadium And Participate In The Race", Get<Text>("HintText").text);
        // Three more stops bring the arrow back to Classroom2 as the level's fifth stop.
        PlayStop();
        PlayStop();
        PlayStop();
        Do("goto Classroom2", "wait 5.5");
        Assert.Equal("Lesson4(Clone)", Find("POSPANEL").transform.GetChild(0).name);
        Assert.Equal("Match The Animal With The First Letter Of Their Name", Get<TypewriterText>("Hint").TutorialString);
        // ABCD exists and is 0 here; after Finish and one more PlayStop, Classroom1 as the seventh
        // stop shows the same prefab with ABCD at 1 and a different hint.
        Assert.True(PlayerPrefs.HasKey("ABCD"));
        Assert.Equal(0, PlayerPrefs.GetInt("ABCD"));
        Do("click Finish", "wait 0.1");
        PlayStop();
        Do("goto Classroom1", "wait 5.5");
        Assert.Equal("Lesson4(Clone)", Find("POSPANEL").transform.GetChild(0).name);
        Assert.Equal("Drag the Similar Characters", Get<TypewriterText>("Hint").TutorialString);
        Assert.Equal(1, PlayerPrefs.GetInt("ABCD"));
    }

    // FEEDUP starts a coroutine every frame once the food is eaten; only the first may move on.
    [Fact]
    public void TheCanteenDrainsTheFoodThenMovesOnExactlyOneStop()
    {
        // Level 3's second stop is the canteen.
        ToFirstStop(3);
        PlayStop();
        Do("goto Canteen", "wait 5.5");
        Assert.NotNull(Find("Table"));
        // 5.5 seconds after arriving the table is shown with a product image.
        Assert.NotNull(Get<Image>("ProdImg").sprite);
        Do("wait 4");
        // Four seconds later the image is about half filled.
        Assert.InRange(Get<Image>("ProdImg").fillAmount, 0.4f, 0.6f);
        // The food is still there 15.5 seconds after arriving and gone by 15.7, within PlayStop's
        // 16-second wait for the canteen.
        Do("wait 6");
        Assert.NotNull(Find("Food"));
        Do("wait 0.2");
        Assert.Null(Find("Food"));
        Assert.Null(Find("Canteen"));
        // Three seconds after the canteen closes only one stop has passed: the arrow points at
        // Classroom2 and the level is not complete.
        Do("wait 3");
        Assert.Equal("Classroom2", Target);
        Assert.NotNull(Find("Classroom2"));
        Assert.Null(Find("Level_Complete"));
    }

    [Fact]
    public void TheFriendsFleeAndThreeFreezesWithinReachEndTheGame()
    {
        // Level 5's second stop is the green area; half a second after arriving every friend has a
        // path.
        ToFirstStop(5);
        PlayStop();
        Do("goto GreenArea", "wait 0.5");
        var friends = new[] { "Friend1", "Friend2", "Friend3" };
        Assert.All(friends, f => Assert.True(Get<NavMeshAgent>(f).hasPath));
        // With no friend near, the Freeze button is not interactable, so the click is refused and
        // the log says so.
        Do("click Freeze");
        Assert.Contains("Freeze is not interactable", Log);
        // Friend3 is moved to a fixed point before its goto; the later goto Friend3 and its freeze
        // still count as the third.
        Find("Friend3").transform.position = new Vector3(0, 0, -60);
        Do("goto Friend1", "wait 0.1", "click Freeze");
        // Freezing one friend disables exactly one runningCHAR.
        Assert.Equal(1, friends.Count(f => !Get<runningCHAR>(f).enabled));
        // The third freeze ends the stop after 2 seconds: the area is still there at 1.9 and gone,
        // with its Freeze button, at 2.1.
        Do("goto Friend2", "wait 0.1", "click Freeze", "goto Friend3", "wait 0.1", "click Freeze", "wait 1.9");
        Assert.NotNull(Find("GreenArea"));
        Do("wait 0.2");
        Assert.Null(Find("GreenArea"));
        Assert.Null(Find("Freeze"));
        Assert.NotNull(Find("Arrow"));
        // Compared as strings, which round to one decimal, so the friend only has to end within
        // 0.05 of this point on each axis.
        Assert.Equal(new Vector3(-60, 0, -60).ToString(), Find("Friend1").transform.position.ToString());
        Assert.Equal("Classroom2", Target);
    }

    [Fact]
    public void TheRaceStartsAtTheFirstDoorAndEndsFourSecondsAfterTheLast()
    {
        // Level 8's second stop is the race.
        ToFirstStop(8);
        PlayStop();
        Do("goto Door1", "wait 0.1");
        // The first door starts a 30-second clock and hides the ribbon and the arrow.
        Assert.Equal("Clock_30Animation", Get<Animation>("Clock").playing);
        Assert.Null(Find("Ribbon"));
        Assert.Null(Find("Arrow"));
        Do("wait 1.5");
        // 1.5 seconds in, runners and gates are animating.
        Assert.Equal("Running", Get<Animation>("Runner1").playing);
        Assert.Equal("StartGate", Get<Animation>("Start2").playing);
        // After the last door the race lasts 4 seconds: present at 3.9, gone at 4.1 with its
        // clock, and the arrow is back.
        Do("goto Door2", "wait 0.1", "goto Door3", "wait 0.1", "goto Door4", "wait 3.9");
        Assert.NotNull(Find("Race"));
        Do("wait 0.2");
        Assert.Null(Find("Race"));
        Assert.Null(Find("Clock"));
        Assert.NotNull(Find("Arrow"));
        Assert.Equal("Classroom1", Target);
    }

    [Fact]
    public void TheAuditoriumShowsTheTwoDViewAndTheClockForTwentySeconds()
    {
        // Level 7's fourth stop is the auditorium.
        ToFirstStop(7);
        PlayStop();
        PlayStop();
        PlayStop();
        Do("goto Auditorium", "wait 0.1");
        // Arriving switches to the 2D camera and a 20-second clock, with the player and the 3D
        // camera hidden.
        Assert.Equal("2dCamraADITORIUMAnimation", Get<Animation>("Camera2D").playing);
        Assert.Equal("Clock_20Animation", Get<Animation>("Clock").playing);
        Assert.NotNull(Find("Tick"));
        Assert.Null(Find("Player"));
        Assert.Null(Find("Camera3D"));
        // Checked 19.9 and 20.1 seconds after arriving, so the stop ends between them.
        Do("wait 19.8");
        Assert.NotNull(Find("Auditorium"));
        Do("wait 0.2");
        Assert.Null(Find("Auditorium"));
        Assert.Null(Find("Clock"));
        Assert.NotNull(Find("Player"));
        Assert.Equal("Classroom1", Target);
    }

    [Fact]
    public void GoingOutsideHidesTheArrowWhileTheClockRuns()
    {
        // Level 2's second stop is the gate, which PlayStop plays through its default case with a
        // 20-second wait.
        ToFirstStop(2);
        PlayStop();
        Do("goto Gate", "wait 0.1");
        Assert.Null(Find("Arrow"));
        Assert.Equal("Clock_20Animation", Get<Animation>("Clock").playing);
        // The arrow stays hidden until the clock ends, between 19.9 and 20.1 seconds after
        // arriving.
        Do("wait 19.8");
        Assert.Null(Find("Arrow"));
        Do("wait 0.2");
        Assert.NotNull(Find("Arrow"));
        Assert.Null(Find("Clock"));
        Assert.Equal("Classroom2", Target);
    }

    [Fact]
    public void TheCompanionRunsItsPosesAndTwoTripsThroughTheBallEndIt()
    {
        // Level 4's first stop is played first; the companion then runs through its poses.
        ToFirstStop(4);
        PlayStop();
        Do("wait 1");
        Assert.Equal("Running", Get<Animation>("Companion").playing);
        Do("wait 6");
        Assert.Equal("Idle", Get<Animation>("Companion").playing);
        // By 7 seconds it stands idle exactly at Pose3, compared as rounded strings.
        Assert.Equal(Find("Pose3").transform.position.ToString(), Find("Companion").transform.position.ToString());
        Do("wait 1");
        // A second later the companion's animation time has reached 1.
        Assert.True(Get<Animation>("Companion").time >= 1);
        var friend = Find("Friend1").transform;
        // A friend carried onto the ball and away twice does not end the stop; only the player's
        // trips do.
        for (int trip = 0; trip < 2; trip++)
        {
            friend.position = Find("Ball").transform.position;
            Do("wait 0.1");
            friend.position = new Vector3(-60, 0, -60);
            Do("wait 0.1");
        }
        Assert.NotNull(Find("Ball"));
        // Reaching the ball hides the arrow; one trip to Spawn leaves the ball, and the second
        // removes it and brings back the arrow.
        Do("goto Ball", "wait 0.1");
        Assert.Null(Find("Arrow"));
        Do("goto Spawn", "wait 0.1", "goto Ball", "wait 0.1");
        Assert.NotNull(Find("Ball"));
        Do("goto Spawn", "wait 0.1");
        Assert.Null(Find("Ball"));
        Assert.NotNull(Find("Arrow"));
        Assert.Equal("Classroom1", Target);
    }

    [Fact]
    public void ACompleteLevelOpensTheNextAndNextPlaysIt()
    {
        // Level 1 has one stop, so one PlayStop completes it and LEVEL2 changes from the launch's
        // 1 to 0, opening level 2.
        ToFirstStop(1);
        PlayStop();
        Assert.NotNull(Find("Level_Complete"));
        Assert.Equal(0, PlayerPrefs.GetInt("LEVEL2"));
        // Only the log after the last echoed Finish click is searched, so the interstitial must
        // follow completion.
        Assert.Contains("Ads: interstitial", Log[Log.LastIndexOf("> click Finish")..]);
        // Next stores 2 as the selected level and loads it; 3.3 seconds covers the same load that
        // OpenLevel waits 3.1 for.
        Do("click Next", "wait 3.3");
        Assert.Equal(2, PlayerPrefs.GetInt("selected_level"));
        Assert.Equal("2dCamraCutSceneAnimation", Get<Animation>("Camera2D").playing);
    }

    [Fact]
    public void LevelTenCompletesWithoutALevelElevenAndNextWrapsToLevelOne()
    {
        // Level 10 has fifteen stops: ToFirstStop reaches the first and each PlayStop plays one.
        ToFirstStop(10);
        for (int stop = 0; stop < 15; stop++)
            PlayStop();
        Assert.NotNull(Find("Level_Complete"));
        // No LEVEL11 key is written, and Next goes back to level 1.
        Assert.False(PlayerPrefs.HasKey("LEVEL11"));
        Do("click Next", "wait 3.3");
        Assert.Equal(1, PlayerPrefs.GetInt("selected_level"));
        Assert.NotNull(Find("MainGameMaganer"));
    }

    [Fact]
    public void PauseStopsTimeAndItsButtonsResumeReplayOrLeave()
    {
        ToFirstStop(1);
        // Pausing sets timeScale to 0 and shows an interstitial.
        Do("click Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Find("PanelPause"));
        Assert.Contains("Ads: interstitial", Log[Log.LastIndexOf("> click Pause")..]);
        // The hint has not started typing when the pause begins, and two paused seconds add
        // nothing; a null text counts as empty.
        Do("wait 2");
        Assert.Equal("", Get<Text>("HintText").text ?? "");
        // After Resume, two seconds are enough for typing to start.
        Do("click Resume", "wait 2");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("PanelPause"));
        Assert.NotEqual("", Get<Text>("HintText").text ?? "");
        // Replay restarts the level with time running again.
        Do("click Pause", "click PauseReplay", "wait 3.3");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("2dCamraCutSceneAnimation", Get<Animation>("Camera2D").playing);
        // 12.4 seconds reach the first stop again before leaving for the menu, where timeScale is
        // 1 too.
        Do("wait 12.4", "click Pause", "click PauseMenu", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Find("BGMENU"));
    }
}
