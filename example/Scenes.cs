using System;
using UnityEngine;

/// <summary>
/// The engine's part of the game: the menu scene (index 0), one level layout for indexes 1 to 25, and
/// the prefabs whose content the scripts need. All art is blank.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.AddScene(Menu);
		for (int i = 1; i <= 25; i++) Engine.AddScene(Level);
		Engine.AddPrefab("Characters/Bomberman", Bomberman);
		for (int i = 1; i <= 9; i++)
		{
			string name = "Enemy" + i;
			Engine.AddPrefab("Characters/" + name, () => Enemy(name));
		}
		Engine.AddPrefab("Objects/Explode", () => Explode("Explode", 60));
		Engine.AddPrefab("Objects/SuperExplode", () => Explode("SuperExplode", 120));
		Engine.AddPrefab("Interface/FontContainer", () =>
		{
			GameObject font = Tagged("FontContainer", "Font", Vector3.zero);
			font.AddComponent<UIFont>();
			return font;
		});
	}

	static void Menu()
	{
		GameObject main = new GameObject("MAIN");
		main.AddComponent<MainMenu>();
		main.AddComponent<AnOtherFeaturesPreview>();
		main.AddComponent<NotoficationsExample>();
	}

	/// <summary>
	/// A 1000 x 1000 floor from the origin along x and z, closed by four walls and split at z = 500 by
	/// a wall whose gap holds the Door. The start, the Barrier and the ElectricBarrier are in the south
	/// half; the Respawn points and the Finish are in the north half, out of sight while the door is shut.
	/// </summary>
	static void Level()
	{
		new GameObject("MAIN").AddComponent<GamePlay>();
		// The UI hangs below the floor, out of the level's rays.
		GameObject ui = new GameObject("UIRoot");
		ui.transform.position = new Vector3(0, -1000, 0);
		ui.AddComponent<GameUI>();
		Camera("Camera1", new Vector3(100, 500, -200), 55);
		Camera("Camera2", new Vector3(100, 700, 100), 90);
		Box("Field", new Vector3(500, -5, 500), new Vector3(1000, 10, 1000)).layer = LayerMask.NameToLayer("Walkable");
		Box("LeftBorder", new Vector3(-10, 50, 500), new Vector3(20, 100, 1040));
		Box("RightBorder", new Vector3(1010, 50, 500), new Vector3(20, 100, 1040));
		Box("BottomBorder", new Vector3(500, 50, -10), new Vector3(1040, 100, 20));
		Box("TopBorder", new Vector3(500, 50, 1010), new Vector3(1040, 100, 20));
		Box("WestWall", new Vector3(220, 50, 500), new Vector3(440, 100, 20));
		Box("EastWall", new Vector3(780, 50, 500), new Vector3(440, 100, 20));
		Box("Door", new Vector3(500, 50, 500), new Vector3(120, 100, 20)).tag = "Door";

		Tagged("StartPoint", "StartPoint", new Vector3(100, 0, 100));
		Tagged("Finish", "Finish", new Vector3(900, 0, 900));
		Tagged("Respawn1", "Respawn", new Vector3(200, 0, 850));
		Tagged("Respawn2", "Respawn", new Vector3(800, 0, 850));
		foreach (Vector3 p in new[] { new Vector3(300, 0, 300), new Vector3(700, 0, 300), new Vector3(300, 0, 700), new Vector3(700, 0, 700) })
			Tagged("Waypoint", "Waypoint", p);

		GameObject barrier = Box("Barrier", new Vector3(100, 20, 160), new Vector3(40, 40, 40));
		barrier.tag = "Barrier";
		for (int i = 0; i < 4; i++)
		{
			GameObject part = new GameObject("BarrierPart" + i);
			part.AddComponent<Renderer>();
			part.transform.parent = barrier.transform;
			part.transform.localPosition = new Vector3(i % 2 - 0.5f, 0, i / 2 - 0.5f) * 0.5f;
			part.transform.localScale = new Vector3(0.5f, 1, 0.5f);
		}

		GameObject electric = Box("ElectricBarrier", new Vector3(100, 50, 350), new Vector3(60, 100, 60));
		electric.tag = "ElectricBarrier";
		electric.collider.isTrigger = true;
		electric.collider.enabled = false;
		electric.AddComponent<ParticleSystem>().enableEmission = false;
		electric.AddComponent<ParticleEmitter>().emit = false;
	}

	static void Camera(string name, Vector3 position, float pitch)
	{
		GameObject camera = Tagged(name, "MainCamera", position);
		camera.transform.rotation = Quaternion.Euler(pitch, 0, 0);
		camera.AddComponent<Camera>().orthographicSize = 300;
	}

	static GameObject Box(string name, Vector3 position, Vector3 size)
	{
		GameObject box = new GameObject(name);
		box.transform.position = position;
		box.transform.localScale = size;
		box.AddComponent<Renderer>();
		box.AddComponent<BoxCollider>();
		return box;
	}

	static GameObject Tagged(string name, string tag, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = position;
		return go;
	}

	static void AddClips(GameObject go, params string[] names)
	{
		Animation animation = go.AddComponent<Animation>();
		foreach (string name in names)
		{
			AnimationClip clip = new AnimationClip();
			clip.name = name;
			animation.AddClip(clip, name);
		}
	}

	/// <summary>
	/// Scaled by 100, so the controller GamePlay adds spans heights 0 to 64 and the enemies' ray at
	/// height 37 meets it.
	/// </summary>
	static GameObject Bomberman()
	{
		GameObject player = Tagged("Bomberman", "Player", Vector3.zero);
		player.transform.localScale = Vector3.one * 100;
		AddClips(player, "Idle", "Walk", "Jump", "Death", "Shock");
		player.AddComponent<Controller>();
		GameObject spark = new GameObject("Spark");
		spark.transform.parent = player.transform;
		spark.AddComponent<ParticleSystem>().enableEmission = false;
		return player;
	}

	static GameObject Enemy(string name)
	{
		GameObject enemy = Tagged(name, "Enemy", Vector3.zero);
		enemy.transform.localScale = Vector3.one * 40;
		AddClips(enemy, "Walk", "Run", "Attack1", "Death");
		GameObject body = new GameObject("Body");
		body.transform.parent = enemy.transform;
		body.AddComponent<Renderer>();
		GameObject blood = new GameObject("Blood");
		blood.transform.parent = enemy.transform;
		AddClips(blood, "Splash");
		blood.AddComponent<Blood>();
		return enemy;
	}

	/// <summary>
	/// The particles reach startSpeed * startLifetime from the bomb.
	/// </summary>
	static GameObject Explode(string name, float reach)
	{
		GameObject explode = new GameObject(name);
		ParticleSystem particles = explode.AddComponent<ParticleSystem>();
		particles.startSpeed = reach;
		particles.startLifetime = 1;
		explode.AddComponent<Explosion>();
		return explode;
	}
}
