/*
 * Runs whole game scenes through Program.Start and Program.Command and then checks game state, UI
 * objects, the save file and the console log. The constructor gives each test a reset engine and a
 * new random save folder under the temp path. Dispose deletes that whole temp tree. Commands are
 * semicolon-separated strings such as "press MainBtn;wait 1". Tests run one at a time because they
 * share static engine state, GameData statics, the console and Application.persistentDataPath.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job, each through the example's scene, driven as its commands drive it.
public class JobTests : IDisposable
{
    /// <summary>
    /// Parent folder for every test's saves; each play gets its own random subfolder beneath it.
    /// </summary>
    static readonly string saveFolders = Path.Combine(Path.GetTempPath(), "game-tests");
    /// <summary>
    /// Collects all console output, so asserts can search it for logged lines such as the analytics
    /// POST and its echoed reply.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    public JobTests()
    {
        // Redirected before the first scene starts, so nothing it logs is lost.
        Console.SetOut(log);
        Fresh();
    }

    public void Dispose() => Directory.Delete(saveFolders, true);

    /// <summary>
    /// Clears both engine and game statics so a second play inside one test starts as a first run;
    /// the new data path means no save file exists yet.
    /// </summary>
    static void Fresh()
    {
        Engine.Reset();
        Application.persistentDataPath = Path.Combine(saveFolders, Path.GetRandomFileName());
        // With gD null, the next scene must load or create its data again; the checkpoint flags
        // would otherwise carry over into the next play.
        GameData.gD = null;
        GameData.checkpointUsed = false;
        GameData.checkpointNo = 0;
    }

    /// <summary>
    /// Returns null when no active object is named GameManager, because Find skips inactive
    /// objects.
    /// </summary>
    static GameManager Play(string scene, string commands = "")
    {
        Program.Start(scene);
        Run(commands);
        return GameObject.Find("GameManager")?.GetComponent<GameManager>();
    }

    static void Run(string commands)
    {
        // Empty entries are dropped, so the default "" runs nothing and a trailing ";" is
        // harmless; "press MainBtn;wait 1;release MainBtn" runs three commands.
        foreach (string command in commands.Split(';', StringSplitOptions.RemoveEmptyEntries))
        {
            Program.Command(command);
        }
    }

    // The first object of that name, active or not: a craft before its controls.
    static GameObject Obj(string name) => Engine.objects.First(o => o.name == name);

    /// <summary>
    /// Child 0 of Controls belongs to the Lander and child 1 to any other name; activeSelf is read
    /// so a hidden parent does not hide the answer.
    /// </summary>
    static bool ControlsShown(string craft) => Obj("Controls").transform.GetChild(craft == "Lander" ? 0 : 1).gameObject.activeSelf;

    static string SaveFile => File.ReadAllText(Application.persistentDataPath + "/gameData.json");

    [Fact]
    public void StartingALevelSavesCountsThePlayAndPostsAnalytics()
    {
        Play("LvlG030", "wait 0.1");
        Assert.Equal("ganymede", GameData.gD.moon);
        Assert.Equal(3, GameData.gD.ganymedeLevel);
        Assert.Contains("\"noPlays\":1", SaveFile);
        Assert.Equal("0/1", Obj("LoneSurvivorText").GetComponent<Text>().text);
        Assert.True(ControlsShown("Lander"));
        Assert.False(ControlsShown("Carrier"));
        Assert.Contains("POST https://game-analytics.example/RA function=Analytics&game=LRMP&os=ANDROID&deviceId=", log.ToString());
        Assert.Contains("received function=Analytics&game=LRMP", log.ToString());
        // a new save opens level 1 of each moon only
        bool[] firstOnly = { true, false, false, false, false, false };
        Assert.Equal(firstOnly, GameData.gD.europaLevelAvailable);
        Assert.Equal(firstOnly, GameData.gD.ganymedeLevelAvailable);
        Assert.Equal(firstOnly, GameData.gD.ioLevelAvailable);

        // a second start reads the file back
        Engine.Reset();
        // The data path is kept, unlike in Fresh, so the file written above is read back and
        // noPlays rises to 2.
        GameData.gD = null;
        Play("LvlI010");
        Assert.Contains("Loading GameData from disk", log.ToString());
        Assert.Equal(2, GameData.gD.noPlays);
        Assert.Equal(3, GameData.gD.ganymedeLevel);
        Assert.Equal("io", GameData.gD.moon);
    }

    [Fact]
    public void TouchButtonsThrustBurnFuelAndRotateSwappedWhenInverted()
    {
        // A full tank left at 0.9 after 1 s of thrust fits a burn of about 0.1 a second, which the
        // fuel-out cases near 10 s also rely on.
        GameManager gameManager = Play("LvlE010", "press MainBtn;wait 1;release MainBtn");
        Assert.InRange(Obj("Lander").transform.position.y, 4f, 6f);
        Assert.Equal(0.9f, gameManager.fuel, 2);
        Assert.Equal(gameManager.fuel, Obj("Fuel").GetComponent<Image>().fillAmount, 2);

        Run("press LhsBtn;wait 0.5;release LhsBtn");
        // 0.5 s of left turn gives 45°, so the rate is 90° a second; inverted, 1 s more gives 45 -
        // 90 = -45, which eulerAngles normalises to 315.
        Assert.Equal(45f, Obj("Lander").transform.eulerAngles.z, 1);
        Run("click BtnInvert;press LhsBtn;wait 1;release LhsBtn");
        Assert.Equal(315f, Obj("Lander").transform.eulerAngles.z, 1);
    }

    [Fact]
    public void RunningOutOfFuelLeavingTheBoundsOrAWreckFails()
    {
        // a test scene: fuel out fails nothing (thrusting downward, with no lower bound)
        GameManager gameManager = Play("Test", "press LhsBtn;wait 2;release LhsBtn;press MainBtn;wait 10.5");
        // The 2 s left turn points the lander down (180°), so 10.5 s of main thrust empties the
        // tank without reaching any failure.
        Assert.True(gameManager.fuel <= 0f);
        Assert.True(ControlsShown("Lander"));
        // but leaving the bounds does
        Run("key c;wait 0.1;press RhsDirBtn;wait 9");
        Assert.False(ControlsShown("Carrier"));
        Run("wait 4");
        Assert.True(Obj("GameFailed").activeSelf);

        // in a level, fuel out hides the controls at once and shows GameFailed 4 s later
        Fresh();
        // 10.2 s of thrust runs just past the fuel, so failure begins with no crash.
        Play("LvlE010", "press MainBtn;wait 10.2");
        Assert.False(ControlsShown("Lander"));
        Assert.False(Obj("GameFailed").activeSelf);
        Run("wait 4");
        Assert.True(Obj("GameFailed").activeSelf);
        Assert.False(Obj("UI").activeSelf);

        // a wreck fails a level
        Fresh();
        gameManager = Play("LvlE010", "break Cabin;wait 4.1");
        Assert.True(gameManager.wrecked);
        Assert.True(Obj("GameFailed").activeSelf);
    }

    [Fact]
    public void KeyCSwitchesCraftClearsFlagsAndTheCameraGlides()
    {
        // MainBtn is still held when the craft switches, so this checks that the switch clears the
        // button flag.
        GameManager gameManager = Play("LvlE010", "press MainBtn;key c;wait 0.1");
        Assert.Same(Obj("Carrier"), gameManager.playerObj);
        Assert.False(gameManager.mainBtn);
        Assert.True(ControlsShown("Carrier"));
        Assert.False(ControlsShown("Lander"));
        // 0.1 s into the glide the camera lies between the two craft; after 2.1 s more it rests at
        // x 0, y 100, z -10.
        Assert.InRange(Obj("Main Camera").transform.position.y, 1f, 99f);
        Run("wait 2.1");
        Assert.Equal(new Vector3(0f, 100f, -10f), Obj("Main Camera").transform.position);
        Run("key c;wait 0.1");
        Assert.Same(Obj("Lander"), gameManager.playerObj);
        Assert.True(ControlsShown("Lander"));
    }

    [Fact]
    public void ElevatorRampsOpensTheDoorAndReversesFromRest()
    {
        // After 3.1 s of UpBtn the speed has ramped to its limit of -3, and the negative speed
        // drives jointTranslation below -1.
        Play("LvlE010", "key c;wait 0.1;press UpBtn;wait 3.1");
        ElevatorController elevator = Obj("Carrier").GetComponent<ElevatorController>();
        Assert.Equal(-3f, elevator.speedCurrent);
        Assert.True(Obj("Elevator").GetComponent<SliderJoint2D>().jointTranslation < -1f);
        Assert.Equal(50f, Obj("ElevatorDoor").GetComponent<HingeJoint2D>().motor.motorSpeed);
        // The range expects the speed to restart near zero, ramping about 1 a second, rather than
        // swing back from -3.
        Run("release UpBtn;press DownBtn;wait 0.1");
        Assert.InRange(elevator.speedCurrent, 0.05f, 0.15f);
    }

    [Fact]
    public void ABrokenLegMarksDamageShowsSparksAndPlaysTheSound()
    {
        GameManager gameManager = Play("LvlE010", "break Leg;wait 4.1");
        Assert.True(gameManager.damaged);
        Assert.False(gameManager.wrecked);
        // Child 0 of Leg is the sparks object, switched on by the damage.
        Assert.True(Obj("Leg").transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Obj("Leg").GetComponent<AudioSource>().isPlaying);
        Assert.False(Obj("GameFailed").activeSelf);
    }

    [Fact]
    public void PanelsPauseAndResumeInvertIsSavedAndDevButtonsLog()
    {
        // Opening Options sets timeScale to 0, and the panel still takes clicks while paused.
        Play("LvlE010", "click BtnOptions;wait 0.1");
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Obj("InvertOn").activeSelf);
        Run("click BtnInvert;wait 0.1");
        Assert.True(Obj("InvertOn").activeSelf);
        Assert.Contains("\"invertControls\":true", SaveFile);
        Run("click BtnOptions");
        Assert.False(Obj("GameOptions").activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Run("click BtnHelpCarrier");
        Assert.Equal(0f, Time.timeScale);
        // The second help click closes the panel; key p logs a "screenshot " line.
        Run("click BtnHelpCarrier;click BtnRemoveAds;key p;wait 0.1");
        Assert.False(Obj("HelpCarrier").activeSelf);
        Assert.Contains("remove ads btn press", log.ToString());
        Assert.Contains("screenshot ", log.ToString());
    }

    [Fact]
    public void ACheckpointShowsItsBannerAndARestartStartsThere()
    {
        // The banner is still up at 1.9 s and gone by 2.1 s, so it shows for about 2 s.
        Play("LvlE010", "touch Checkpoint1;wait 1.9");
        Assert.True(Obj("CheckpointBanner").activeSelf);
        Run("wait 0.2");
        Assert.False(Obj("CheckpointBanner").activeSelf);
        // A restart counts a new play, sets checkpointUsed and places the Lander at the
        // checkpoint's x of 300.
        Run("click BtnRestart;wait 2.5");
        Assert.Equal(2, GameData.gD.noPlays);
        Assert.True(GameData.checkpointUsed);
        Assert.Equal(300f, Obj("Lander").transform.position.x);
        // LoadScene applies only at the end of a frame, so the wait lets the Menu become the
        // active scene.
        Run("click BtnMenu;wait 0.5");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LandingWithTheSurvivorWinsThreeStarsAndLoadsTheNextLevel()
    {
        GameManager gameManager = Play("LvlE010", "touch LoneSurvivor");
        Assert.Equal("1/1", Obj("LoneSurvivorText").GetComponent<Text>().text);
        Run("touch LandingPad;wait 0.1");
        Assert.False(ControlsShown("Lander"));
        // The next level loads 10 s or so after landing.
        Run("wait 10.5");
        Assert.Equal("LvlE020", SceneManager.GetActiveScene().name);
        Assert.Contains("\"europaLevelStars\":[3,0,0,0,0,0]", SaveFile);
        Assert.True(GameData.gD.europaLevelComplete[0]);
        Assert.True(GameData.gD.europaLevelAvailable[1]);
    }

    [Theory]
    [InlineData("LvlE010", "touch LoneSurvivor;break Leg", 2, "LvlE020")]
    [InlineData("LvlE010", "break Leg", 1, "LvlE020")]
    [InlineData("LvlE010", "touch Checkpoint1;click BtnRestart;wait 1;touch LoneSurvivor", 0, "LvlE020")]
    [InlineData("LvlE060", "touch LoneSurvivor", 3, "Menu")]
    public void StarsFollowTheRulesAndTheSixthLevelGoesToMenu(string scene, string commands, int stars, string next)
    {
        Play(scene, commands + ";touch LandingPad;wait 10.5");
        // Character 5 is the level digit: "LvlE010" gives 1 and "LvlE060" gives 6, which index the
        // arrays from 0.
        int level = scene[5] - '0';
        Assert.Equal(stars, GameData.gD.europaLevelStars[level - 1]);
        Assert.True(GameData.gD.europaLevelComplete[level - 1]);
        Assert.Equal(next, SceneManager.GetActiveScene().name);
    }
}
