/*
 * Drives the excavator level through Play. Each test restarts scene 2, or the paint scene 0, with
 * a chosen level and mode. It sends button messages to the Controlls object and advances time with
 * Host.Wait or Engine.Step. It then checks the shared GameManager, active objects, cameras,
 * sounds, PlayerPrefs and the printed ad log. Play.Log empties that log, so calling it just before
 * an action limits a later Contains check to what the action printed.
 */
using System;
using UnityEngine;
using Xunit;

public class ExcavatorLevelTests
{
	/// <summary>
	/// Looked up on every access rather than cached, so it reads the Controlls component of the
	/// scene most recently loaded by Play.Scene.
	/// </summary>
	static Controlls Controls { get { return Play.Named("Controlls").GetComponent<Controlls>(); } }

	/// <summary>Player reaches the active marker and its 5-second cutscene plays out.</summary>
	static void Reach()
	{
		// The same TargetArrow1 collider stands for whichever marker is active. The 5.1 s wait
		// runs just past the cutscene, so the next marker or the win is already in place when
		// Reach returns.
		GameObject.Find("Player").SendMessage("OnTriggerEnter", GameObject.Find("TargetArrow1").collider);
		Host.Wait(5.1f);
	}

	[Fact]
	public void MainObjectPutsTheChosenSchemeOnTheExcavator()
	{
		Play.Scene(0);
		Play.Send("CarColor", "CarPaint", 2);
		Play.Send("CarColor", "PlayBtn");
		// Clears what the paint scene printed, so the check below sees only the ad calls from
		// loading the level.
		Play.Log();
		Engine.Step(Host.Frame);
		// The scheme chosen in scene 0 survives the load. Scheme 2 gives textures 2 and 3 on body
		// materials 1 and 2, and texture 2 on the arm.
		Assert.Equal("ExcavatorTextures[2]", Play.Texture("ExcavatorBody", 1));
		Assert.Equal("ExcavatorTextures[3]", Play.Texture("ExcavatorBody", 2));
		Assert.Equal("ExcavatorTextures[2]", Play.Texture("ExcavatorArm", 0));
		Assert.Contains("ConsoliAds: LogScreen FinalScene/GamePlay\nConsoliAds: HideBanner", Play.Log());
	}

	[Fact]
	public void ALevelKeepsOnlyItsMarkerAndHidesTheTutorialAndSecondaryControls()
	{
		Play.Scene(2, 3);
		for (int marker = 1; marker <= 16; marker++)
			Assert.Equal(marker == 4, Play.Shown("Marker" + marker));
		// Level 3 expects life 230 / 5 = 46 and vanMove 2 / 5 = 0.4.
		Assert.Equal(230f / 5, Play.Game.life);
		Assert.Equal(2f / 5, Play.Game.vanMove);
		Assert.Equal(1, Play.Game.totalPoints);
		Assert.True(Play.CameraOn("Main_Camera"));
		Assert.False(Play.CameraOn("Top_Camera"));
		foreach (string hidden in new[] { "GearR", "SettingDialog", "Manual", "click1", "click2", "click3", "1", "20", "3" })
			Assert.False(Play.Shown(hidden));
		// Loading the level sets FirstTime to 2.
		Assert.Equal(2, PlayerPrefs.GetInt("FirstTime"));
	}

	[Fact]
	public void InMode2TheLapTimeRunsDownToGameOver()
	{
		Play.Scene(2, 1, 2);
		Host.Wait(10);
		// Ten seconds into mode 2 the timer reads 149 or 150, so the lap starts at about 160
		// seconds.
		Assert.InRange(Play.Game.timerTime, 149, 150);
		Host.Wait(119.9f);
		// At 129.9 s the fuel warning is still silent, and by 130.9 s it plays, so it starts with
		// about 30 seconds left.
		Assert.False(Play.Playing("FuelSound"));
		Host.Wait(1);
		Assert.True(Play.Playing("FuelSound"));
		Play.Log();
		// Thirty more seconds run the timer out, at about 160.9 s in total.
		Host.Wait(30);
		Assert.True(Play.Shown("GameOverText"));
		foreach (string hidden in new[] { "WinText", "PauseText", "ResumeBtn", "NextButton" })
			Assert.False(Play.Shown(hidden));
		Assert.True(Play.Playing("GameOverSound"));
		Assert.False(Play.Playing("FuelSound"));
		Assert.True(Play.Shown("AdPanel1"));
		// Game over asks for interstitial 1, while pause uses 0 and a win uses 2.
		Assert.Contains("ConsoliAds: ShowInterstitial 1", Play.Log());

		Play.Scene(2, 1, 2);
		Host.Wait(158);
		// With about 2 seconds left, the 3-second loading notice does not keep the run from ending
		// in game over.
		Play.Send("Controlls", "loadCars", 1);
		Host.Wait(3.1f);
		Assert.True(Play.Game.gameoverStatus);

		Play.Scene(2, 1, 1);
		Host.Wait(2);
		// In mode 1 the timer still reads 220 after 2 seconds.
		Assert.Equal(220, Play.Game.timerTime);
	}

	[Fact]
	public void PauseFreezesTimeWithTheBannerUpAndResumeGoesOnFromWhereItStood()
	{
		Play.Scene(2, 1, 2);
		Host.Wait(1);
		Play.Log();
		Play.Send("Controlls", "pauseButton");
		Engine.Step(Host.Frame);
		Assert.True(Play.Shown("PauseText"));
		foreach (string hidden in new[] { "WinText", "GameOverText", "NextButton" })
			Assert.False(Play.Shown(hidden));
		Assert.True(Play.Shown("AdPanel0"));
		// Pausing adds a FinalSceneAds component to ResettingObject, and resuming removes it.
		Assert.NotNull(Play.Named("ResettingObject").GetComponent("FinalSceneAds"));
		Assert.Contains("ConsoliAds: ShowInterstitial 0\nConsoliAds: ShowBanner", Play.Log());
		// Pause stops time with timeScale 0, so 5 seconds later the timer holds the same value.
		Assert.Equal(0, Time.timeScale);
		int left = Play.Game.timerTime;
		Host.Wait(5);
		Assert.Equal(left, Play.Game.timerTime);

		Play.Send("Controlls", "resumeBtn");
		Assert.Null(Play.Named("ResettingObject").GetComponent("FinalSceneAds"));
		Assert.Contains("ConsoliAds: HideBanner", Play.Log());
		foreach (string shown in new[] { "WinText", "GameOverText", "NextButton" })
			Assert.True(Play.Shown(shown));
		Assert.False(Play.Shown("AdPanel0"));
		Host.Wait(2);
		// After resuming, 2 seconds take 1 to 3 off the value the timer had when paused.
		Assert.InRange(Play.Game.timerTime, left - 3, left - 1);
	}

	[Fact]
	public void WhilePausedControlsAreIgnoredAndRateUsHoldsEveryDialogButton()
	{
		Play.Scene(2);
		PlayerPrefs.SetInt("sandexcavator_unlock_remove_ads", 1);
		Play.Send("Controlls", "pauseButton");
		// With the remove-ads pref set to 1, pausing leaves AdPanel0 hidden.
		Assert.False(Play.Shown("AdPanel0"));
		Play.Send("Controlls", "AccelDown");
		// Accelerator presses are ignored while paused.
		Assert.False(Controls.isAccelEnabled);

		GameObject scene = Play.Named("Controlls");
		// With rateUsTrue set, none of the four dialog buttons acts. After 6 seconds the game is
		// still paused, the Controlls object is the same one, and scene 2 is still loaded.
		Play.Game.rateUsTrue = true;
		foreach (string button in new[] { "resumeBtn", "mainMenuBtn", "replayBtn", "NextBtn" })
			Play.Send("Controlls", button);
		Host.Wait(6);
		Assert.True(Play.Game.pauseStatus);
		Assert.Same(scene, Play.Named("Controlls"));
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void EachMarkerPlaysItsCutsceneThenOpensTheNextOrWinsTheLevel()
	{
		Play.Scene(2, 2);
		GameObject.Find("Player").SendMessage("OnTriggerEnter", GameObject.Find("TargetArrow1").collider);
		// During a cutscene both driving cameras and the Ui are off, and the player is lifted to
		// (0, 50, 0) as a kinematic body.
		Assert.False(Play.CameraOn("Main_Camera") || Play.CameraOn("Top_Camera"));
		Assert.False(Play.Shown("Ui"));
		Assert.True(Play.Shown("Cutscene2"));
		Assert.Equal(new Vector3(0, 50, 0), Play.Named("Player").transform.position);
		Assert.True(Play.Named("Player").rigidbody.isKinematic);
		Host.Wait(5.1f);
		Assert.False(Play.Shown("Marker2"));
		Assert.True(Play.Shown("Marker3"));
		// When the cutscene ends, the player returns to the origin with physics on, and the next
		// marker is shown.
		Assert.Equal(Vector3.zero, Play.Named("Player").transform.position);
		Assert.False(Play.Named("Player").rigidbody.isKinematic);

		Play.Log();
		// Level 2 has a second marker, and reaching it wins.
		Reach();
		Assert.True(Play.Shown("WinText"));
		foreach (string hidden in new[] { "GameOverText", "PauseText", "ResumeBtn" })
			Assert.False(Play.Shown(hidden));
		Assert.True(Play.Playing("WinSound"));
		// A win on level 2 advances currentLevel to 3 and sets trackcounter and CountRateUs to 1.
		Assert.Equal(3, Play.Game.currentLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("trackcounter"));
		Assert.Equal(1, PlayerPrefs.GetInt("CountRateUs"));
		Assert.True(Play.Shown("AdPanel2"));
		Assert.Contains("ConsoliAds: ShowInterstitial 2", Play.Log());
	}

	[Fact]
	public void AfterAWinNextGoesOnReplayRepeatsTheLastLevelAndMainMenuLeaves()
	{
		Play.Scene(2, 1);
		Reach();
		// After the win, the level-1 cutscene sits at local y -3.
		Assert.Equal(-3, Play.At("Cutscene1").y);
		Play.Send("Controlls", "NextBtn");
		// Next places Restart and Next at x 7 and MainMenu at x -7. It also turns off tilt
		// steering while the next cutscene runs.
		Assert.Equal(new[] { 7f, -7f, 7f }, new[] { Play.At("RestartBtn").x, Play.At("MainMenuBtn").x, Play.At("NextButton").x });
		Assert.False(Play.Named("Player").GetComponent<WheelRotate>().enabled);
		Host.Wait(5.1f);
		Assert.True(Play.Shown("Marker2"));

		Play.Scene(2, 10);
		// Level 10 takes four markers, and trackcounter is set to 10 after the scene has loaded.
		PlayerPrefs.SetInt("trackcounter", 10);
		for (int marker = 0; marker < 4; marker++)
			Reach();
		Assert.True(Play.Shown("WinText"));
		// At trackcounter 10 the win hides Next and leaves the counter at 10.
		Assert.False(Play.Shown("NextButton"));
		Assert.Equal(10, PlayerPrefs.GetInt("trackcounter"));
		Play.Send("Controlls", "replayBtn");
		Engine.Step(Host.Frame);
		// Replay keeps level 10, whose first marker is Marker13.
		Assert.Equal(10, Play.Game.currentLevel);
		Assert.True(Play.Shown("Marker13"));

		Play.Send("Controlls", "mainMenuBtn");
		Engine.Step(Host.Frame);
		// Main menu loads scene 1.
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void TheSelectedPartTurnsADegreeAFrameWithTheArmKeptBetweenMinus40And0()
	{
		Play.Scene(2);
		// Scheme 1 selects the Base and shows click1 only.
		Play.Send("Controlls", "setExControls", 1);
		Assert.Equal(new[] { true, false, false }, new[] { Play.Shown("click1"), Play.Shown("click2"), Play.Shown("click3") });
		Play.Send("Controlls", "positiveDown");
		Assert.True(Play.Playing("MachineSound"));
		Host.Wait(0.1f);
		// Holding positive for 0.1 s turns the Base 5 degrees about z.
		Assert.Equal(5, Play.Named("Base").transform.localEulerAngles.z);

		// Positive stays held across the switch to scheme 2, so the arm keeps turning without a
		// new press.
		Play.Send("Controlls", "setExControls", 2);
		Assert.True(Play.Shown("click2"));
		Host.Wait(1);
		// After 1 s the arm stops at -40 degrees, read back as 320, with Basket1 turned the
		// opposite way to 40.
		Assert.Equal(320, Play.Named("Arm").transform.localEulerAngles.x);
		Assert.Equal(40, Play.Named("Basket1").transform.localEulerAngles.x);
		Play.Send("Controlls", "positiveUp");
		Assert.False(Play.Playing("MachineSound"));
		Play.Send("Controlls", "negativeDown");
		Host.Wait(1);
		// Holding negative for 1 s brings both parts back only as far as 0.
		Assert.Equal(0, Play.Named("Arm").transform.localEulerAngles.x);
		Assert.Equal(0, Play.Named("Basket1").transform.localEulerAngles.x);

		Play.Send("Controlls", "setExControls", 3);
		Assert.True(Play.Shown("click3"));
		Host.Wait(0.1f);
		// Scheme 3 turns Basket1 about z instead.
		Assert.Equal(5, Play.Named("Basket1").transform.localEulerAngles.z);
	}

	[Fact]
	public void TruckButtonsSetTheirFlagsSwapGearsCamerasAndControlSets()
	{
		Play.Scene(2);
		Play.Send("Controlls", "AccelDown");
		Play.Send("Controlls", "BreakDown");
		Assert.True(Controls.isAccelEnabled && Controls.isBreakEnabled);
		Play.Send("Controlls", "AccelUp");
		Play.Send("Controlls", "BreakUp");
		Assert.False(Controls.isAccelEnabled || Controls.isBreakEnabled);
		Play.Send("Controlls", "DriveForward");
		// DriveForward toggles between GearD and GearR, starting from D.
		Assert.Equal(new[] { false, true }, new[] { Play.Shown("GearD"), Play.Shown("GearR") });
		Play.Send("Controlls", "DriveForward");
		Assert.Equal(new[] { true, false }, new[] { Play.Shown("GearD"), Play.Shown("GearR") });
		// SetCurrentCamera swaps the two cameras on each press, just as settingDialog toggles the
		// dialog.
		Play.Send("Controlls", "SetCurrentCamera");
		Assert.Equal(new[] { false, true }, new[] { Play.CameraOn("Main_Camera"), Play.CameraOn("Top_Camera") });
		Play.Send("Controlls", "SetCurrentCamera");
		Assert.Equal(new[] { true, false }, new[] { Play.CameraOn("Main_Camera"), Play.CameraOn("Top_Camera") });
		Play.Send("Controlls", "settingDialog");
		Assert.True(Play.Shown("SettingDialog"));
		Play.Send("Controlls", "settingDialog");
		Assert.False(Play.Shown("SettingDialog"));
		// The two Hide methods swap which control set is active.
		Play.Send("Controlls", "Hide_TruckControls_Methods");
		Assert.Equal(new[] { false, true }, new[] { Play.Shown("truckControls"), Play.Shown("ex_all_Controls") });
		Play.Send("Controlls", "Hide_CraneControls_Methods");
		Assert.Equal(new[] { true, false }, new[] { Play.Shown("truckControls"), Play.Shown("ex_all_Controls") });
		Play.Send("Controlls", "left");
		Play.Send("Controlls", "right");
		Assert.True(Play.Game.left && Play.Game.right);
		Play.Send("Controlls", "leftup");
		Play.Send("Controlls", "rightup");
		Assert.False(Play.Game.left || Play.Game.right);
	}

	[Fact]
	public void SwitchuserAlternatesTiltAndManualSteeringAndTiltSteersPastADeadZone()
	{
		Play.Scene(2);
		WheelRotate tilt = Play.Named("Player").GetComponent<WheelRotate>();
		// The level starts with tilt off and the manual controls shown, and each press flips both.
		Play.Send("Controlls", "Switchuser");
		Assert.True(tilt.enabled && !Play.Shown("Manual"));
		Play.Send("Controlls", "Switchuser");
		Assert.True(!tilt.enabled && Play.Shown("Manual"));
		Play.Send("Controlls", "Switchuser");
		Assert.True(tilt.enabled && !Play.Shown("Manual"));

		// Tilt past ±0.1 sets left or right, while 0.05 sets neither.
		foreach (float x in new[] { -0.5f, 0.5f, 0.05f })
		{
			Input.acceleration = new Vector3(x, 0, 0);
			Engine.Step(Host.Frame);
			Assert.Equal(new[] { x < -0.1f, x > 0.1f }, new[] { Play.Game.left, Play.Game.right });
		}
	}

	[Fact]
	public void TheTruckInTheTutorialAreaSwitchesCameraAndOnLevel1ShowsTheTutorial()
	{
		Play.Scene(2, 2);
		Engine.Step(Host.Frame);
		// The arrow's y angle equals atan2(20, 60) ≈ 18.435 degrees, checked to three decimal
		// places.
		Assert.Equal(Math.Atan2(20, 60) * 180 / Math.PI, Play.Named("Arrow").transform.localEulerAngles.y, 3);
		// Moving the player to z 20 enters the tutorial area. At level 2 the tutorial is tagged
		// complete and the top camera takes over.
		Play.Named("Player").transform.position = new Vector3(0, 0, 20);
		Engine.Step(Host.Frame);
		Assert.Equal("complete", Play.Named("LevelTutorial").tag);
		Assert.Equal(new[] { false, true }, new[] { Play.CameraOn("Main_Camera"), Play.CameraOn("Top_Camera") });
		Assert.True(Play.Shown("Arrow") && !Play.Shown("1"));

		Play.Scene(2, 1);
		Play.Named("Player").transform.position = new Vector3(0, 0, 20);
		Engine.Step(Host.Frame);
		// On level 1 the same spot shows the tutorial objects 1, 20 and 3 and hides the arrow.
		Assert.True(Play.Shown("1") && Play.Shown("20") && Play.Shown("3"));
		Assert.False(Play.Shown("Arrow"));
	}

	[Fact]
	public void HelpPausesTheGameAndLoadingShowsItsNotice()
	{
		Play.Scene(2, 1, 2);
		Play.Send("Controlls", "showHelpScreen");
		Assert.True(Play.Game.pauseStatus);
		// The help screen slides to x 0 and pauses the game, so the timer holds. Hiding it moves
		// it to x -8, and the timer runs again.
		Assert.Equal(new Vector3(0, 0, 6), Play.At("HelpScreen"));
		int left = Play.Game.timerTime;
		Host.Wait(1);
		Assert.Equal(left, Play.Game.timerTime);
		Play.Send("Controlls", "hideHelpScreen");
		Assert.Equal(new Vector3(-8, 0, 6), Play.At("HelpScreen"));
		Host.Wait(1);
		Assert.True(Play.Game.timerTime < left);

		// loadCars hides Luguage, moves Loaded into view, plays BoxSound and pauses for about 3
		// seconds.
		Play.Send("Controlls", "loadCars", 1);
		Assert.False(Play.Shown("Luguage"));
		Assert.Equal(new Vector3(0, 0, 6), Play.At("Loaded"));
		Assert.True(Play.Playing("BoxSound"));
		Assert.True(Play.Game.pauseStatus);
		Host.Wait(3.1f);
		Assert.False(Play.Game.pauseStatus);
	}

	[Fact]
	public void TheDashboardShowsSpeedTimesThreeRoundedUpAndTheTimeLeft()
	{
		Play.Scene(2);
		Play.Named("Player").rigidbody.velocity = new Vector3(4.2f, 0, 0);
		Engine.Step(Host.Frame);
		// Speed 4.2 times 3 is 12.6, shown rounded up as 13.
		Assert.Equal("13", Play.Named("SpeedText").GetComponent<tk2dTextMesh>().text);
		// Mode 1 shows the full 220.
		Assert.Equal("220", Play.Named("TimerText").GetComponent<tk2dTextMesh>().text);
	}
}
