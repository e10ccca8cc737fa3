/*
 * Runs the game scripts from the console instead of an engine window. Main hands Scenes.Build to
 * Engine as the scene builder, asks for scene 0 and steps one frame so that scene is built and its
 * scripts start. It then reads standard input line by line until it ends. Each line is split on
 * spaces and handed to Do, which changes shared state, steps frames, or acts on the object named
 * by the second word. Show and State print what one object and the shared game state hold.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for the scripts. It loads scene 0, then takes one command a
/// line from standard input until it ends; what the scripts log is printed as they log it.
/// </summary>
public static class Host
{
	/// <summary>
	/// Game seconds per frame; Wait, the load and key commands, and the tests all step by it.
	/// </summary>
	public const float Frame = 0.02f;

	public static void Main()
	{
		// Set before the first load, because LoadLevel only records the index, and the scene is
		// built by Engine calling this builder when the next frame begins.
		Engine.SceneBuilder = Scenes.Build;
		Application.LoadLevel(0);
		// Builds scene 0 at the start of this frame and runs Start and then Update of its scripts
		// in the same frame.
		Engine.Step(Frame);
		string line;
		while ((line = Console.ReadLine()) != null)
			Do(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
	}

	/// <summary>Runs frames of 0.02 s of game time for that long.</summary>
	public static void Wait(float seconds)
	{
		// Rounds to whole frames: 149.5 s gives 7475 frames and 3.1 s gives 155, while a time
		// under half a frame, or a negative one, runs none.
		for (int i = (int)Math.Round(seconds / Frame); i > 0; i--)
			Engine.Step(Frame);
	}

	static void Do(string[] words)
	{
		if (words.Length == 0)
			return;
		string command = words[0];
		// Looked up for every command, preferring an active object of that name, so the commands
		// below can also act on an inactive one.
		GameObject named = words.Length > 1 ? Engine.Named(words[1]) : null;
		// The chain is tried in order: first the commands that need no object, then an unknown
		// word, then a missing object. So send, move, trigger and show run only when the second
		// word named an object. Send passes an optional fourth word as an int, and trigger sends
		// OnTriggerEnter to each component of the active Player with the named object's collider.
		if (command == "load")
		{
			// The step right after the request is what builds the new scene, since Engine swaps
			// scenes only as a frame begins or ends.
			Application.LoadLevel(int.Parse(words[1]));
			Engine.Step(Frame);
		}
		else if (command == "level")
			GameManager.Instance.currentLevel = int.Parse(words[1]);
		else if (command == "mode")
			GameManager.Instance.selectedMode = int.Parse(words[1]);
		else if (command == "wait")
			Wait(Number(words[1]));
		else if (command == "key")
		{
			// The key counts as held only during the frame stepped next, since Step clears the
			// held keys at its end.
			Engine.HoldKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
			Engine.Step(Frame);
		}
		else if (command == "tilt")
			Input.acceleration = new Vector3(Number(words[1]), 0, 0);
		else if (command == "state")
			State();
		else if (!new[] { "send", "move", "trigger", "show" }.Contains(command))
			Console.WriteLine("unknown command: " + command);
		else if (named == null)
			Console.WriteLine("no object named " + (words.Length > 1 ? words[1] : "(none given)"));
		else if (command == "send")
			named.SendMessage(words[2], words.Length > 3 ? (object)int.Parse(words[3]) : null);
		else if (command == "move")
			named.transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
		else if (command == "trigger")
			GameObject.Find("Player").SendMessage("OnTriggerEnter", named.collider);
		else
			Show(named);
	}

	static float Number(string word)
	{
		// Invariant culture, so 0.5 parses the same whatever the machine's locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static void Show(GameObject shown)
	{
		Transform at = shown.transform;
		Console.WriteLine(shown.name + ": " + (shown.activeInHierarchy ? "active" : "inactive") + ", position " + at.position
			+ ", angles " + at.localEulerAngles + ", scale " + at.localScale + ", tag " + shown.tag);
		// Each component gets one line. A Behaviour starts from enabled or disabled, and
		// AudioSource and tk2dTextMesh add to that. Renderer, Collider and Rigidbody replace the
		// text, and the Transform is left out because its values are already on the first line.
		foreach (Component part in shown.GetComponents<Component>())
		{
			string holds = part is Behaviour ? (((Behaviour)part).enabled ? "enabled" : "disabled") : "";
			if (part is AudioSource)
				holds += ((AudioSource)part).isPlaying ? ", playing" : ", stopped";
			if (part is tk2dTextMesh)
				holds += ", text \"" + ((tk2dTextMesh)part).text + "\"";
			// A material with no _MainTex texture shows as none, as each material built by
			// Scenes.Painted does until a script sets one.
			if (part is Renderer)
				holds = "textures " + string.Join(", ", ((Renderer)part).materials.Select(m => m.GetTexture("_MainTex") == null ? "none" : m.GetTexture("_MainTex").name));
			if (part is Collider)
				holds = "size " + ((Collider)part).size;
			if (part is Rigidbody)
				holds = "velocity " + ((Rigidbody)part).velocity + (((Rigidbody)part).isKinematic ? ", kinematic" : "");
			if (!(part is Transform))
				Console.WriteLine("  " + part.GetType().Name + ": " + holds);
		}
	}

	static void State()
	{
		// Lists GameManager's public fields by reflection, so a field added there is printed with
		// no change here; the private static instance is not among them.
		Console.WriteLine("GameManager: " + string.Join(", ", typeof(GameManager).GetFields().Select(f => f.Name + " " + f.GetValue(GameManager.Instance))));
		// Saved lists each PlayerPrefs key with its int value, in the dictionary's order.
		Console.WriteLine("timeScale " + Time.timeScale + ", audio " + (AudioListener.pause ? "paused" : "on") + ", scene " + Application.loadedLevel
			+ ", saved " + string.Join(", ", Engine.Prefs.Select(p => p.Key + " " + p.Value)));
	}
}
