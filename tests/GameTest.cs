using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh engine with the start's scenes and prefabs, keeps what the stand-ins
/// print, and fails if a script threw.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Console.SetOut(log);
		Engine.Reset(null);
		Scenes.Register();
		PlayerPrefs.SetInt("Sound", 1);
		GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
	}

	public void Dispose()
	{
		Console.SetOut(console);
		foreach (string sku in new[] { "fullversion", "bombtime", "immortal" })
			AndroidInAppPurchaseManager.instance.SetPaid(sku, false);
		Assert.Empty(Engine.errors);
	}

	protected static void Load(int level)
	{
		Engine.LoadLevel(level);
		Engine.Step();
	}

	protected static GamePlay Gameplay { get { return GameObject.Find("MAIN").GetComponent<GamePlay>(); } }
	protected static GameObject Player { get { return Gameplay.player; } }

	protected static void Tap(string name) { Assert.True(UICamera.Tap(name), "no " + name + " to tap"); }

	/// <summary>A label's text, or a text button's.</summary>
	protected static string Text(string name) { return GameObject.Find(name).GetComponentInChildren<UILabel>().text; }

	protected static bool Shown(string panel) { return GameObject.Find(panel).GetComponent<UIPanel>().alpha > 0; }

	protected static bool Heard(SoundPlayer.SoundType sound)
	{
		foreach (AudioSource source in GameObject.Find("MAIN").GetComponents<AudioSource>())
			if (source.clip.name == "Sounds/" + sound) return source.isPlaying && source.volume > 0 && AudioListener.volume > 0;
		return false;
	}

	/// <summary>Holds the joystick dragged by (dx, dy) pixels for that long, then lets go.</summary>
	protected static void Walk(float dx, float dy, float seconds)
	{
		Assert.True(UICamera.Drag("Joystick", new Vector2(dx, dy)));
		Engine.Wait(seconds);
		UICamera.Release();
		Engine.Step();
	}

	protected static float XZDistance(Vector3 a, Vector3 b) { return VectorHelper.getDistance(VectorHelper.getVectorXZ(a), VectorHelper.getVectorXZ(b)); }
}
