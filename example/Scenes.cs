/*
 * Builds each scene's objects in code when Engine loads it: Build picks the builder by index, and
 * each level builder makes named objects, attaches components and sets the public fields that the
 * scripts read. Small helpers make an object at a local position under an optional parent, add a
 * cube collider for trigger zones, or add sound and camera components. AddComponent runs OnEnable
 * at once on an active object, so a script's OnEnable sees its fields still unset. Its Start, run
 * on the next frame, sees everything the builder wired. Most objects are bare and exist only so
 * that scripts can find them by name.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// What the scene files hold, built in code: each scene's named objects, their components and the
/// public fields the inspector would set. Art is blank: a texture is named after its slot.
/// </summary>
public static class Scenes
{
	public static void Build(int scene)
	{
		// Any other index builds nothing and leaves an empty scene; scene 1 only prints a line.
		if (scene == 0)
			PaintScreen();
		else if (scene == 1)
			System.Console.WriteLine("scene 1: the main menu, not part of these scripts");
		else if (scene == 2)
			ExcavatorLevel();
		else if (scene == 3)
			ChaseLevel();
	}

	static void PaintScreen()
	{
		// The body gets three material slots and the arm one, and the six textures hold one per
		// slot of ExcavatorTextures, none of them with an image.
		CarColor paint = Make("CarColor").AddComponent<CarColor>();
		paint.ExcavatorBody = Painted("ExcavatorBody", 3);
		paint.ExcavatorArm = Painted("ExcavatorArm", 1);
		paint.ExcavatorTextures = Textures();
	}

	static void ExcavatorLevel()
	{
		Main_Object colour = Make("Main_Object").AddComponent<Main_Object>();
		colour.ExcavatorBody = Painted("ExcavatorBody", 3);
		colour.ExcavatorArm = Painted("ExcavatorArm", 1);
		colour.ExcavatorTextures = Textures();
		// These get no components; they exist, active, so that a script looking one up by name
		// finds it.
		foreach (string name in new[] { "1", "20", "3", "Base", "Arm", "Basket1", "GearD", "GearR", "SettingDialog", "click1", "click2", "click3",
			"GameOverText", "ResumeBtn", "WinText", "PauseText", "NextButton", "RestartBtn", "MainMenuBtn", "Manual", "HelpDialog1", "HelpScreen",
			"TimerTxt", "Level", "Luguage", "Loaded", "ResettingObject" })
			Make(name);
		// DialogBox starts at zero scale, so it begins shrunk to nothing.
		Make("DialogBox").transform.localScale = Vector3.zero;
		Sounds("FuelSound", "GameOverSound", "WinSound", "MachineSound", "BoxSound");
		Zone("LevelTutorial", null, 0, 0, 20, 10);
		// playDummyPos sits 50 up, at (0, 50, 0), with nothing under it.
		Make("playDummyPos", null, 0, 50, 0);
		// One pair of cameras is shared by LevelManager and Controlls below, so both refer to the
		// same two camera objects.
		GameObject[] cameras = Cameras();
		// Each marker's child 0 plays the cutscene; its trigger TargetArrow1 starts it.
		GameObject[] markers = new GameObject[16];
		// Sixteen markers lie along x, 20 apart at z 60: Marker1 is at (0, 0, 60) and Marker16 at
		// (300, 0, 60). Those with i divisible by 3 (Marker1, 4, 7, 10, 13 and 16) are tagged
		// fire.
		for (int i = 0; i < markers.Length; i++)
		{
			markers[i] = Make("Marker" + (i + 1), null, 20 * i, 0, 60);
			if (i % 3 == 0)
				markers[i].tag = "fire";
			// Made before the trigger so it is the marker's child 0, and made inactive so its
			// scripts wait until the cutscene is shown. TargetArrow1 becomes child 1, a cube of
			// side 4 at the marker's own position.
			Make("Cutscene" + (i + 1), markers[i]).SetActive(false);
			Zone("TargetArrow1", markers[i], 0, 0, 0, 4).tag = "progress";
		}

		GameObject player = Make("Player");
		player.AddComponent<Rigidbody>();
		player.AddComponent<Collider>().size = new Vector3(2, 2, 4);
		Make("WheelFR", player, 1, 0, 1.5f);
		Make("WheelRR", player, 1, 0, -1.5f);
		Make("SpeedText").AddComponent<tk2dTextMesh>();
		Make("TimerText").AddComponent<tk2dTextMesh>();
		// Added once Rigidbody and Collider are on Player. Its OnEnable runs inside this call,
		// before player, Ui and the arrays below are set; its Start runs on the next frame, after
		// them.
		LevelManager levels = player.AddComponent<LevelManager>();
		levels.player = player;
		levels.Ui = Make("Ui");
		levels.camerArray = cameras;
		levels.levelsArray = markers;
		player.AddComponent<UpdateText>();
		player.AddComponent<WheelRotate>();

		Controlls controls = Make("Controlls").AddComponent<Controlls>();
		controls.cameraArray = cameras;
		controls.LevelsArry = markers;
		controls.Arrow = Make("Arrow");
		controls.ex_all_Controls = Make("ex_all_Controls");
		controls.truckControls = Make("truckControls");
		// The ad panels: 0 on pause, 1 on game over, 2 on a win.
		controls.adObj = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			controls.adObj[i] = Make("AdPanel" + i);
			// Each panel is made inactive before myScript is added, so neither OnEnable nor Start
			// of myScript runs until a script shows that panel.
			controls.adObj[i].SetActive(false);
			controls.adObj[i].AddComponent<myScript>().adNum = i;
		}
	}

	static void ChaseLevel()
	{
		GameObject player = Make("Player");
		// As in the excavator level, the component is added before its fields are set; the fields
		// are in place by the time its Start runs.
		Controller chase = Make("Controller").AddComponent<Controller>();
		chase.cameraArray = Cameras();
		chase.dashBoard = Make("DashBoard");
		// Make returns the wheel, so the wheels hang under Player at x 1 and -1, 1.5 ahead and 1.5
		// behind.
		chase.frontWheel = Make("WheelFR", player, 1, 0, 1.5f);
		chase.rareWheel = Make("WheelRL", player, -1, 0, -1.5f);
		foreach (string name in new[] { "DialogBox", "GameOverText", "ResumeBtn", "WinText", "PauseText", "NextButton", "HelpDialog1", "HelpDialog2",
			"HelpScreen", "Level", "Hurdles", "Nob", "Pin", "Busted", "Complete", "Boxes", "Box1", "Box2", "Box3", "Main_Object" })
			Make(name);
		// Level1 to Level6 and LevelPre1 to LevelPre6: one pair per level number.
		for (int i = 1; i <= 6; i++)
		{
			Make("Level" + i);
			Make("LevelPre" + i);
		}
		Sounds("FuelSound", "GameOverSound", "WinSound", "BoxSound");
		// Where the thief is caught, and where he is delivered.
		Zone("CurrentLevel", null, 0, 0, 60, 10);
		// Cube zones of side 10, 60 ahead of and 60 behind the origin, so a Player at the origin
		// starts in neither.
		Zone("Police", null, 0, 0, -60, 10);
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject made = new GameObject(name);
		// The parent is set first so the coordinates given are local to it. Make("WheelFR",
		// player, 1, 0, 1.5f) with Player at the origin sits at (1, 0, 1.5) and moves with Player.
		if (parent != null)
			made.transform.parent = parent.transform;
		made.transform.localPosition = new Vector3(x, y, z);
		return made;
	}

	static GameObject Zone(string name, GameObject parent, float x, float y, float z, float size)
	{
		GameObject zone = Make(name, parent, x, y, z);
		// A cube of side size centred on the object: size 10 at z 60 covers z 55 to 65.
		zone.AddComponent<Collider>().size = new Vector3(size, size, size);
		return zone;
	}

	static void Sounds(params string[] names)
	{
		foreach (string name in names)
			Make(name).AddComponent<AudioSource>();
	}

	static GameObject[] Cameras()
	{
		// Main_Camera is index 0 and Top_Camera index 1 in the array the scripts get.
		GameObject[] cameras = { Make("Main_Camera"), Make("Top_Camera") };
		foreach (GameObject camera in cameras)
			camera.AddComponent<Camera>();
		return cameras;
	}

	static GameObject Painted(string name, int materials)
	{
		GameObject painted = Make(name);
		// One material per slot, named after the object and its index, with no texture set.
		painted.AddComponent<Renderer>().materials = Enumerable.Range(0, materials).Select(i => new Material { name = name + " material " + i }).ToArray();
		return painted;
	}

	static Texture[] Textures()
	{
		return Enumerable.Range(0, 6).Select(i => new Texture { name = "ExcavatorTextures[" + i + "]" }).ToArray();
	}
}
