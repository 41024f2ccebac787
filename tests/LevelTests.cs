/*
 * Drives the game's levels through Play command scripts and checks their effects on wheel
 * colliders, drawn UI, saved prefs and the loaded scene. Each test builds a fresh Play on a level
 * scene and runs waits, clicks, pedal presses, moves and collisions in order, asserting between
 * runs. Play.ArmTask and Play.Park are reused as the normal way to finish a level, so several
 * tests depend on their exact timing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// The most recent draw named timebar; draws stay in the list across frames, so Last gives the
    /// current width.
    /// </summary>
    static float TimeBarWidth() { return Engine.draws.Last(d => d.name == "timebar").rect.width; }
    /// <summary>
    /// Looks up the named truck's CarController and returns the WheelCollider on its i-th wheel.
    /// </summary>
    static WheelCollider Wheel(string truck, int i) { return Play.Script<CarController>(truck).wheels[i].GetComponent<WheelCollider>(); }

    [Fact]
    public void LevelStartSlidesTheNameThroughAndStartsTheEngineAndTimeBar()
    {
        // Gas pressed two seconds in gives no torque; at six seconds in it does, so the controls
        // only come alive after the intro.
        Play play = new Play(4).Run("wait 2", "down Gas");
        Assert.Equal(0, Wheel("truck1", 2).motorTorque);
        play.Run("up", "wait 4", "down Gas");
        // 0.6 times 30; the next test shows the 30 follows the engine pref, since engine=25 gives
        // 0.6 times 25.
        Assert.Equal(0.6f * 30, Wheel("truck1", 2).motorTorque);
        Assert.Equal(Utils.getX(2), Host.Named("Label").transform.position.x);
        float width = TimeBarWidth();
        play.Run("wait 2");
        Assert.True(TimeBarWidth() < width);
        // After adding 60 to the timer the bar must still be shrinking.
        Play.Script<GameTimer>("GameTimer(Clone)").Increment(60);
        play.Run("wait 1");
        width = TimeBarWidth();
        play.Run("wait 1");
        Assert.True(TimeBarWidth() < width);
    }

    [Fact]
    public void PedalsGearAndSteeringWheelDriveTheWheels()
    {
        // After clicking the gear lever, gas drives wheel 0 backwards, negative 0.6 times 25,
        // because fourwheeldrive=1 powers the front wheels too.
        Play play = new Play(4, RuntimePlatform.WindowsEditor, "steer=20", "engine=25", "fourwheeldrive=1").Run("wait 6", "click Gearlevel", "down Gas");
        Assert.Equal(-0.6f * 25, Wheel("truck1", 0).motorTorque);
        Assert.Equal("GearDownAnimation", Play.Script<Animation>("Gearlevel").playing);
        play.Run("up", "down Break");
        Assert.True(Wheel("truck1", 3).brakeTorque > 0 && Wheel("truck1", 3).motorTorque == 0);
        // The points 100,310 and 170,380 are a quarter turn apart around 100,380, so the wheel
        // turns 90 of its 270 degrees and steers 90/270 of the steer pref, 20, giving about 6.667.
        play.Run("up", "down 100 310", "down 170 380", "up");
        Assert.Equal(90f * 20 / 270, Wheel("truck1", 1).steerAngle, 3);
        // A drag through all four points turns the full 270 degrees, which reaches the whole steer
        // pref of 20.
        play.Run("down 100 450", "down 30 380", "down 100 310", "down 170 380", "up", "wait 0.1");
        Assert.Equal(20, Wheel("truck1", 0).steerAngle, 3);
    }

    [Fact]
    public void StayingOnTheFinalSpotCompletesTheLevel()
    {
        Play play = new Play(4).Run(Play.ArmTask).Run(Play.Park);
        Assert.True(play.Drawn("gamecomplete dialog"));
        int time = Play.Pref("time_level0");
        // Reward is (100 + (30 - time) / 60 * 100, truncated) times 10; a time of 30 gives 1000
        // and a time of 0 gives 1500.
        Assert.Equal((100 + (int)((30 - time) / 60f * 100)) * 10, Play.Pref("cash"));
        Assert.Equal(2, Play.Pref("levels"));
        Assert.Equal(3, Play.Pref("level_star0"));
        play.Run("click Button_Restart");
        // Restart reloads the same scene, 4; finishing again and choosing Menu loads scene 0 and
        // sets rateus to 1.
        Assert.Equal(4, Application.loadedLevel);
        play.Run(Play.ArmTask).Run(Play.Park).Run("click Button_Menu");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(1, Play.Pref("rateus"));
    }

    [Theory]
    [InlineData(55, 2)]
    [InlineData(75, 1)]
    public void SlowerParkingEarnsFewerStarsButKeepsTheBestRecord(int delay, int stars)
    {
        // Waiting 55 extra seconds earns 2 stars, and 75 earns 1.
        new Play(4).Run(Play.ArmTask).Run("wait " + delay).Run(Play.Park);
        Assert.Equal(stars, Play.Pref("level_star0"));
        // A saved record of 3 stars in 10 seconds survives a slower run: neither pref goes down.
        new Play(4, RuntimePlatform.WindowsEditor, "level_star0=3", "time_level0=10").Run(Play.ArmTask).Run("wait " + delay).Run(Play.Park);
        Assert.Equal(3, Play.Pref("level_star0"));
        Assert.Equal(10, Play.Pref("time_level0"));
    }

    static Play CompleteAfterCarSelection(int cash)
    {
        // Picks level 4 from car selection, finishes it, then presses Next.
        return new Play(2, RuntimePlatform.WindowsEditor, "level=4", "cash=" + cash).Run("click skin_button_play", "wait 0.1")
            .Run(Play.ArmTask).Run(Play.Park).Run("click Button_Next", "wait 0.1");
    }

    [Fact]
    public void NextOffersACarTheCashNowReaches()
    {
        Play play = CompleteAfterCarSelection(30000);
        // The level's reward lifts 30000 cash to at least 31000, so Next offers the car priced
        // 31000.
        Assert.True(play.Drawn("dialog_can_unlock") && play.Drawn("31000"));
        play.Run("click Button_UnlockIt", "wait 0.1", "click Button_Yes", "wait 0.1");
        Assert.Equal(1, Play.Pref("car2"));
        // Cash is the start plus the level's reward, minus the 31000 price.
        Assert.Equal(30000 + Play.Pref("cash_level0") - 31000, Play.Pref("cash"));
        play.Run("click Button_UseIt");
        Assert.Equal("car2", PlayerPrefs.GetString("selected_car"));
        Assert.Equal(new[] { 21, 12, 500, 0 }, new[] { Play.Pref("steer"), Play.Pref("engine"), Play.Pref("carscore"), Play.Pref("fourwheeldrive") });
        Assert.Equal(5, Application.loadedLevel);

        CompleteAfterCarSelection(0);
        // With no cash nothing is offered and Next loads the following scene, 5, at once.
        Assert.Equal(5, Application.loadedLevel);
    }

    [Fact]
    public void ArmAndDiggerTasksHandControlToTheCarrier()
    {
        // The first four arm steps end on click startani; the barrel colliding with truck1 then
        // attaches it to pviotArm.
        Play play = new Play(4).Run(Play.ArmTask.Take(4).ToArray()).Run("collide Barrel truck1");
        Assert.Equal("pviotArm", Host.Named("Barrel").transform.parent.name);
        // After the rest of the task truck1 is disabled, the camera follows the carrier "truck"
        // and its parking spot is armed.
        play.Run(Play.ArmTask.Skip(4).ToArray());
        Assert.False(Play.Script<CarController>("truck1").enabled);
        Assert.Equal("truck", Play.Script<SmoothFollow>("GamePlay").target.name);
        Assert.True(Host.Named("Parking").activeSelf && Play.Script<Detection>("truck").pking);

        // Scene 14 runs the digger version of the same handover, passing to "truckb" and showing
        // the loaded dirt.
        new Play(14).Run("wait 6", "move truck1 onto Parking2b", "wait 0.1", "click startani", "wait 1", "move truck1 onto Parking3b", "wait 6");
        Assert.False(Play.Script<CarController>("truck1").enabled);
        Assert.Equal("truckb", Play.Script<SmoothFollow>("GamePlay").target.name);
        Assert.True(Host.Named("Parking").activeSelf && Play.Script<Detection>("truckb").pking);
        Assert.True(Host.Named("tankbLoadDirt").activeSelf);
    }

    [Theory]
    [InlineData("collide truck1 body")]
    [InlineData("collide truck1 Barrel")]
    [InlineData("collide Barrel Ground")]
    [InlineData("collide truck1/roof Terrain")]
    public void CrashesFailTheMission(string crash)
    {
        // Each crash ends the game, marks it as crashed and clears the level's earned cash of 500.
        Play play = new Play(4, RuntimePlatform.WindowsEditor, "cash_level0=500").Run("wait 6", crash, "wait 0.1");
        Assert.True(play.Drawn("gameover dialog") && GamePlayScript.isCrashed);
        Assert.Equal(0, Play.Pref("cash_level0"));
        play.Run("click Button_Restart");
        Assert.Equal(4, Application.loadedLevel);
    }

    [Fact]
    public void TimeOverFailsTheMission()
    {
        // At 123 seconds the time is not yet up; by 125 it is, without counting as a crash.
        Play play = new Play(4).Run("wait 123");
        Assert.False(play.Drawn("timeup dialog"));
        play.Run("wait 2");
        Assert.True(play.Drawn("timeup dialog") && GamePlayScript.isGameOver && !GamePlayScript.isCrashed);
        play.Run("click Button_Menu");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void PauseStopsTheLevelUntilResumeAndConfirmsRestartAndMenu()
    {
        // While paused, gas gives no torque.
        Play play = new Play(4).Run("wait 6", "click Button_Pause", "wait 0.1", "down Gas");
        Assert.True(play.Drawn("Dialog_Pause") && GamePlayScript.isGamePaused);
        Assert.Equal(0, Wheel("truck1", 2).motorTorque);
        // Escape after Resume opens the pause dialog again.
        play.Run("up", "click Button_Resume", "wait 0.1", "key Escape", "wait 0.1");
        Assert.True(play.Drawn("Dialog_Pause"));
        // Restart asks first: No leaves the pause dialog up, Yes reloads scene 4.
        play.Run("click Button_Restart", "wait 0.1", "click Button_No", "wait 0.1");
        Assert.True(play.Drawn("Dialog_Pause"));
        play.Run("click Button_Restart", "wait 0.1", "click Button_Yes");
        Assert.Equal(4, Application.loadedLevel);
        // Pausing and resuming at once leaves the gas working.
        play.Run("wait 6", "click Button_Pause", "click Button_Resume", "down Gas");
        Assert.Equal(0.6f * 30, Wheel("truck1", 2).motorTorque);
        play.Run("up", "click Button_Pause", "wait 0.1", "click Button_Menu", "wait 0.1", "click Button_Yes");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void CameraSwitchAndCoinPickUp()
    {
        Play play = new Play(4).Run("wait 6", "click CameraSwitch");
        Assert.True(Host.Named("innerCamera").activeSelf);
        play.Run("click CameraSwitch");
        Assert.False(Host.Named("innerCamera").activeSelf);
        // By eleven seconds in, the CoinBox is hidden.
        play.Run("wait 5");
        Assert.False(Host.Named("CoinBox").activeSelf);

        new Play(9).Run("trigger Coin truck1", "wait 3");
        Assert.False(Host.Named("Coin").activeSelf);
        // The coin hides after three seconds and plays CoinGrab as a one-shot; with sound=0
        // nothing plays.
        Assert.Equal("CoinGrab", Play.Script<AudioSource>("Coin").oneShot.name);
        new Play(9, RuntimePlatform.WindowsEditor, "sound=0").Run("trigger Coin truck1");
        Assert.Null(Play.Script<AudioSource>("Coin").oneShot);
        // A picked-up coin is only banked, as 300, when the level completes; finishing without it
        // leaves 0.
        new Play(9).Run("trigger Coin truck1").Run(Play.ArmTask).Run(Play.Park);
        Assert.Equal(300, Play.Pref("coins"));
        new Play(9).Run(Play.ArmTask).Run(Play.Park);
        Assert.Equal(0, Play.Pref("coins"));
    }

    [Fact]
    public void PickTwiceTasksHandOverOnlyAfterTheSecondLoad()
    {
        Play play = new Play(4);
        Detection loader = Play.Script<Detection>("truck1");
        // With pickTwoTime set, the first full arm task loads only once: truck1 keeps control, the
        // counter is 1 and the second barrel becomes pickable.
        loader.pickTwoTime = true;
        Play.Script<BarrelScript>("Barrel").barrel2 = new GameObject("Barrel2").transform;
        play.Run(Play.ArmTask);
        Assert.True(Play.Script<CarController>("truck1").enabled && loader.pickCounter == 1);
        Assert.Equal("barrel", Host.Named("Barrel2").tag);
        // The second pass skips the opening wait, since the level is already running.
        play.Run(Play.ArmTask.Skip(1).ToArray());
        Assert.False(Play.Script<CarController>("truck1").enabled);
        Assert.Equal("truck", Host.Named("Barrel2").transform.parent.name);

        string[] digging = { "move truck1 onto Parking2b", "wait 0.1", "click startani", "wait 1", "move truck1 onto Parking3b", "wait 6" };
        play = new Play(14).Run("wait 6");
        loader = Play.Script<Detection>("truck1");
        loader.pickTwoTime = true;
        // The digger scene needs the same two loads before handing over to truckb.
        play.Run(digging);
        Assert.True(Play.Script<CarController>("truck1").enabled && loader.pickCounter == 1);
        play.Run(digging);
        Assert.False(Play.Script<CarController>("truck1").enabled);
        Assert.Equal("truckb", Play.Script<SmoothFollow>("GamePlay").target.name);
    }
}
