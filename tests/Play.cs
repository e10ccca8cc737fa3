using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in and GameManager are shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scenes for a test, from a fresh run, as the start command does.</summary>
static class Play
{
	static StringWriter log = new StringWriter();

	/// <summary>Scene n, with the level and mode the main menu would choose, after its first frame.</summary>
	public static void Scene(int scene, int level = 1, int mode = 1)
	{
		Engine.Reset();
		Engine.SceneBuilder = Scenes.Build;
		GameManager fresh = new GameManager();
		foreach (FieldInfo field in typeof(GameManager).GetFields())
			field.SetValue(Game, field.GetValue(fresh));
		Game.currentLevel = level;
		Game.selectedMode = mode;
		Console.SetOut(log = new StringWriter());
		Application.LoadLevel(scene);
		Engine.Step(Host.Frame);
	}

	public static GameManager Game { get { return GameManager.Instance; } }

	/// <summary>What was printed since the last call.</summary>
	public static string Log()
	{
		string printed = log.ToString();
		log.GetStringBuilder().Clear();
		return printed;
	}

	public static void Send(string name, string method, object value = null)
	{
		Engine.Named(name).SendMessage(method, value);
	}

	public static GameObject Named(string name)
	{
		return Engine.Named(name);
	}

	public static bool Shown(string name)
	{
		return Engine.Named(name).activeInHierarchy;
	}

	public static Vector3 At(string name)
	{
		return Engine.Named(name).transform.localPosition;
	}

	/// <summary>The name of the texture on that material of the object, or null.</summary>
	public static string Texture(string painted, int material)
	{
		Texture texture = Engine.Named(painted).renderer.materials[material].GetTexture("_MainTex");
		return texture == null ? null : texture.name;
	}

	public static bool CameraOn(string camera)
	{
		return Engine.Named(camera).camera.enabled;
	}

	public static bool Playing(string sound)
	{
		return Engine.Named(sound).audio.isPlaying;
	}
}
