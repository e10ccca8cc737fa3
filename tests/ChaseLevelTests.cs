/*
 * Plays the chase level, scene 3, through the host's frame loop and checks what its scripts show,
 * play, save and keep in GameManager. Each test loads the scene with Play.Scene, then drives it by
 * moving Player into the CurrentLevel and Police zones, sending button messages to the Controller
 * object and waiting whole frames. It then reads positions, active flags, playing sounds,
 * GameManager fields and PlayerPrefs. Positions are compared exactly, so an expected Vector3 must
 * match the floats the scripts set. Win chains the catch, the delivery and the wait for the win
 * dialog.
 */
using UnityEngine;
using Xunit;

public class ChaseLevelTests
{
	/// <summary>
	/// Looked up on each use, since loading a scene replaces every object and an earlier Controller
	/// is gone.
	/// </summary>
	static Controller Chase { get { return Play.Named("Controller").GetComponent<Controller>(); } }

	static void DriveInto(string zone)
	{
		// Puts Player's world position on the zone's centre, then one frame lets the scripts'
		// Start or Update see it there.
		Play.Named("Player").transform.position = Play.Named(zone).transform.position;
		Engine.Step(Host.Frame);
	}

	/// <summary>Catches the thief and delivers him, until the win dialog is up.</summary>
	static void Win()
	{
		DriveInto("CurrentLevel");
		DriveInto("Police");
		// 3.1 s is 155 frames.
		Host.Wait(3.1f);
	}

	[Fact]
	public void TheLevelStartsOnCamera0WithItsNoticeOrMapByMode()
	{
		Play.Scene(3, 1, 2);
		Assert.Equal(new[] { true, false }, new[] { Play.CameraOn("Main_Camera"), Play.CameraOn("Top_Camera") });
		Assert.Equal(new Vector3(-8, 0, 6), Play.At("DashBoard"));
		Assert.False(Play.Shown("Level"));
		Assert.Equal(new Vector3(0, 0, 6), Play.At("LevelPre1"));
		Assert.True(Play.Shown("Level1"));
		Assert.False(Play.Shown("Hurdles"));

		Play.Scene(3, 4, 2);
		Assert.True(Play.Shown("Hurdles"));

		Play.Scene(3, 2, 1);
		Assert.False(Play.Shown("Level2"));
		Assert.Equal(Vector3.zero, Play.At("LevelPre2"));
	}

	[Fact]
	public void InMode2TheCountdownEndsInGameOverWithTheEndOfLevelAd()
	{
		Play.Scene(3, 1, 2);
		// 7475 frames of silence; the next second of waiting is where the fuel sound must start.
		Host.Wait(149.5f);
		Assert.False(Play.Playing("FuelSound"));
		Host.Wait(1);
		Assert.True(Play.Playing("FuelSound"));
		Host.Wait(30);
		Assert.True(Play.Playing("GameOverSound"));
		Assert.False(Play.Playing("FuelSound"));
		Assert.NotNull(Play.Named("Main_Object").GetComponent("FinalSceneAds"));
		Assert.Equal(0, Play.At("DialogBox").x);
		Assert.True(Play.Shown("GameOverText"));
		foreach (string hidden in new[] { "WinText", "PauseText", "ResumeBtn", "NextButton" })
			Assert.False(Play.Shown(hidden));
	}

	[Fact]
	public void TheThiefIsCaughtAtCurrentLevelThenDeliveredToPoliceToWin()
	{
		Play.Scene(3, 1, 2);
		// Police is entered first, while the thief is still free, and only then is he caught.
		DriveInto("Police");
		DriveInto("CurrentLevel");
		Assert.True(Play.Game.isTheifCaught);
		Assert.Equal(new Vector3(0, 0, 6), Play.At("Busted"));
		Assert.True(Play.Shown("Level"));
		Assert.False(Play.Shown("Level1"));
		DriveInto("Police");
		Host.Wait(3.1f);
		Assert.Equal(2, Play.Game.currentLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("trackcounter"));
		Assert.True(Play.Shown("WinText") && Play.Shown("NextButton"));
		Assert.NotNull(Play.Named("Main_Object").GetComponent("FinalSceneAds"));

		Play.Scene(3, 5, 2);
		// With trackcounter already at 6, the win leaves it there, and level 5 shows no Next
		// button.
		PlayerPrefs.SetInt("trackcounter", 6);
		Win();
		Assert.Equal(6, PlayerPrefs.GetInt("trackcounter"));
		Assert.False(Play.Shown("NextButton"));
	}

	[Fact]
	public void AReplayAfterTheTimeRanOutStartsWithTheThiefFree()
	{
		Play.Scene(3, 1, 2);
		DriveInto("CurrentLevel");
		// The countdown runs out with the thief caught, so the replay below must free him again.
		Host.Wait(180);
		Assert.True(Play.Playing("GameOverSound"));
		Play.Send("Controller", "replayBtn");
		// A scene load asked for by a button happens only as the next frame begins, hence this
		// step.
		Engine.Step(Host.Frame);
		DriveInto("Police");
		Host.Wait(3.1f);
		Assert.Equal(1, Play.Game.currentLevel);
		Assert.False(Play.Game.isTheifCaught);
	}

	[Fact]
	public void PauseFreezesTimeAndSoundUntilResumeBringsBothBack()
	{
		Play.Scene(3, 1, 2);
		Play.Send("Controller", "pauseButton");
		Assert.True(Play.Shown("PauseText"));
		foreach (string hidden in new[] { "WinText", "GameOverText", "NextButton" })
			Assert.False(Play.Shown(hidden));
		Assert.Equal(0, Play.At("DialogBox").x);
		// At time scale 0, game time stands still in Engine.Step, so coroutines waiting on seconds
		// are held until time runs again.
		Assert.True(Time.timeScale == 0 && AudioListener.pause);
		Play.Send("Controller", "resumeBtn");
		Assert.Equal(-8, Play.At("DialogBox").x);
		Assert.True(Play.Shown("WinText") && Play.Shown("GameOverText") && Play.Shown("NextButton"));
		// Time and sound are checked only after two seconds of frames.
		Host.Wait(2);
		Assert.True(Time.timeScale == 1 && !AudioListener.pause);
	}

	[Fact]
	public void AfterAWinReplayStepsTheLevelBackNextKeepsItAndMainMenuLeaves()
	{
		Play.Scene(3, 1, 2);
		Win();
		Play.Send("Controller", "replayBtn");
		Engine.Step(Host.Frame);
		Assert.Equal(1, Play.Game.currentLevel);
		Assert.Equal(new Vector3(0, 0, 6), Play.At("LevelPre1"));

		Win();
		Play.Send("Controller", "NextBtn");
		Engine.Step(Host.Frame);
		Assert.Equal(2, Play.Game.currentLevel);
		Assert.Equal(new Vector3(0, 0, 6), Play.At("LevelPre2"));

		Play.Send("Controller", "mainMenuBtn");
		Engine.Step(Host.Frame);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void ClosingHelpStartsMode1OrShowsTheFirstHintInOtherModes()
	{
		Play.Scene(3, 1, 1);
		Play.Send("Controller", "hideHelpScreen");
		Assert.True(Play.Game.startTimer);
		Assert.False(Play.Shown("Boxes"));
		Assert.Equal(new Vector3(-8.7f, 0, 2), Play.At("HelpScreen"));

		Play.Scene(3, 1, 2);
		Play.Send("Controller", "hideHelpScreen");
		Host.Wait(1.1f);
		Assert.Equal(new Vector3(0, 0.93f, 6), Play.At("HelpDialog1"));
		Host.Wait(2);
		Assert.Equal(new Vector3(0, 2.6f, 6), Play.At("HelpDialog1"));
		Assert.True(Play.Shown("Boxes"));
	}

	[Fact]
	public void EveryThirdBoxShowsTheHintAndRestartsTheCountdown()
	{
		Play.Scene(3, 1, 2);
		Host.Wait(10);
		// The box number travels as the message's int argument.
		Play.Send("Controller", "loadBoxes", 1);
		Assert.False(Play.Shown("Box1"));
		Assert.True(Play.Playing("BoxSound"));
		Play.Send("Controller", "loadBoxes", 2);
		Play.Send("Controller", "loadBoxes", 3);
		// The third box brings the count back to 0.
		Assert.Equal(0, Play.Game.numBoxes);
		Assert.Equal(new Vector3(0, 0.93f, 6), Play.At("HelpDialog2"));
		Host.Wait(2.1f);
		Assert.Equal(new Vector3(0, 2.6f, 6), Play.At("HelpDialog2"));
		// With 10 s already gone, the fuel sound is still silent 145 s later and starts within the
		// next 10. Since 155 s is past the 150 s at which it starts in the countdown test, the
		// countdown here began again at the third box.
		Host.Wait(145);
		Assert.False(Play.Playing("FuelSound"));
		Host.Wait(10);
		Assert.True(Play.Playing("FuelSound"));
	}

	[Fact]
	public void DrivingButtonsWorkUntilThePause()
	{
		// Loaded with only the scene index, unlike the other tests.
		Play.Scene(3);
		Play.Send("Controller", "AccelDown");
		Play.Send("Controller", "BreakDown");
		Assert.True(Chase.isAccelEnabled && Chase.isBreakEnabled);
		Play.Send("Controller", "DriveForward");
		// Each DriveForward puts Nob at a set height: -0.53 after the first and 0.28 after the
		// second.
		Assert.Equal(-0.53f, Play.At("Nob").y);
		Play.Send("Controller", "DriveForward");
		Assert.Equal(0.28f, Play.At("Nob").y);
		Play.Send("Controller", "SetCurrentCamera");
		Assert.Equal(new[] { false, true }, new[] { Play.CameraOn("Main_Camera"), Play.CameraOn("Top_Camera") });
		Assert.Equal(0, Play.At("DashBoard").x);
		Play.Send("Controller", "SetCurrentCamera");
		Assert.Equal(new[] { true, false }, new[] { Play.CameraOn("Main_Camera"), Play.CameraOn("Top_Camera") });
		Assert.Equal(-8, Play.At("DashBoard").x);

		// These messages are sent after the pause, and the assertions below find the earlier state
		// kept: the accelerator still on and Main_Camera still the live one.
		Play.Send("Controller", "pauseButton");
		Play.Send("Controller", "AccelUp");
		Play.Send("Controller", "DriveForward");
		Play.Send("Controller", "SetCurrentCamera");
		Assert.True(Chase.isAccelEnabled && Chase.isDriveEnabled);
		Assert.True(Play.CameraOn("Main_Camera"));
	}
}
