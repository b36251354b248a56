/*
 * Runs level 1 and checks collisions and timing: explosion reach and barrier debris, the electric
 * barrier, the door, enemy chasing, A* pathfinding with results handed back on the test's thread,
 * and a viewport camera rect. Tests place the player or enemies by setting transform positions,
 * then let simulated time run with Engine.Wait or Engine.Step before checking state, sounds and
 * the log.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>What the engine does between the level's scripts: raycasts, triggers, particle hits, animation.</summary>
public class PhysicsTests : GameTest
{
	/// <summary>
	/// Waits half a second, taps the bomb button and waits 0.3 s; the player is not moved, so he
	/// stays at the drop point.
	/// </summary>
	static void DropBombThenLeave()
	{
		Engine.Wait(0.5f);
		Tap("BombButton");
		Engine.Wait(0.3f);
	}

	[Fact]
	public void ExplosionKillsEnemiesAndBreaksBarriersInReachAndThePlayerUnlessImmortal()
	{
		PlayerPrefs.SetInt("immortal_enabled", 1);
		Load(1);
		GameObject barrier = GameObject.FindGameObjectWithTag("Barrier");
		GameObject enemy = GameObject.FindGameObjectsWithTag("Enemy")[0];
		Vector3 spawn = enemy.GetComponent<EnemyAI>().spawnPosition;
		DropBombThenLeave();
		Engine.Wait(2.8f);
		// Moving the enemy beside the bomb just before the fuse ends puts it in reach; 0.2 s later
		// it is dead, worth 100, and the enemy count drops from 10 to 9.
		enemy.transform.position = new Vector3(140, 17.2f, 100);
		Engine.Wait(0.2f);
		Assert.False(enemy.GetComponent<EnemyAI>().enabled);
		Assert.Equal(100, Gameplay.ui.score_counter.GetValue());
		Assert.Equal(9, Gameplay.ui.enemy_counter.GetValue());
		Assert.Equal("+100", Text("ShowScore"));
		Assert.True(GameObject.Find("ShowScore").GetComponent<Animation>().isPlaying);
		Assert.False(Gameplay.isLose);

		// The barrier is replaced by four detached, animated parts, all destroyed within 4 s.
		Assert.False(barrier.activeInHierarchy);
		GameObject[] parts = Resources.FindObjectsOfTypeAll(typeof(GameObject)).Cast<GameObject>().Where(g => g.name.StartsWith("BarrierPart")).ToArray();
		Assert.Equal(4, parts.Length);
		Assert.All(parts, p => Assert.True(p.activeInHierarchy && p.GetComponent<Animation>().isPlaying && p.transform.parent == null));
		Engine.Wait(4);
		Assert.All(parts, p => Assert.True(p == null));

		// The killed enemy returns 22 s later within 10 units of its spawn.
		Engine.Wait(22);
		Assert.True(enemy.GetComponent<EnemyAI>().enabled);
		Assert.True(XZDistance(enemy.transform.position, spawn) < 10);

		PlayerPrefs.SetInt("immortal_enabled", 0);
		Load(1);
		// Without immortality the player, still at the drop point, dies in the blast.
		DropBombThenLeave();
		Engine.Wait(3);
		Assert.True(Gameplay.isLose);
		Assert.True(Heard(SoundPlayer.SoundType.PlayerDeath));
	}

	[Fact]
	public void ElectricBarrierShocksAPlayerInItUnlessImmortal()
	{
		Load(1);
		GameObject electric = GameObject.FindGameObjectWithTag("ElectricBarrier");
		Player.transform.position = new Vector3(100, 0, 330);
		// Within three frames inside the barrier he is sparked and the round lost; sparks stop
		// after a second with the death sound, the panel follows a second later, and the barrier
		// switches off after one more.
		Engine.Step(3);
		Assert.True(electric.collider.enabled);
		Assert.True(Gameplay.isLose);
		Assert.True(Player.GetComponentInChildren<ParticleSystem>().enableEmission);
		Assert.True(Heard(SoundPlayer.SoundType.PlayerSpark));
		Engine.Wait(1);
		Assert.False(Player.GetComponentInChildren<ParticleSystem>().enableEmission);
		Assert.True(Heard(SoundPlayer.SoundType.PlayerDeath));
		Assert.False(Shown("LosePanel"));
		Engine.Wait(1);
		Assert.True(Shown("LosePanel"));
		Engine.Wait(1);
		Assert.False(electric.collider.enabled);

		PlayerPrefs.SetInt("immortal_enabled", 1);
		Load(1);
		Player.transform.position = new Vector3(100, 0, 330);
		Engine.Step(3);
		// Immortal, the barrier stays on and only buzzes.
		Assert.True(GameObject.FindGameObjectWithTag("ElectricBarrier").collider.enabled);
		Assert.True(Heard(SoundPlayer.SoundType.Electricity));
		Assert.False(Gameplay.isLose);
	}

	[Fact]
	public void DoorOpensWhenThePlayerComesNearAndClosesWhenHeLeaves()
	{
		Load(1);
		Transform door = GameObject.FindGameObjectWithTag("Door").transform;
		Player.transform.position = new Vector3(500, 0, 440);
		Engine.Wait(0.5f);
		// Half a second after arrival the door is rising, at 170 by 1.2 s; 1.2 s after he leaves
		// it is back at 50.
		Assert.InRange(door.position.y, 60, 160);
		Engine.Wait(0.7f);
		Assert.Equal(170, door.position.y, 1);
		Player.transform.position = new Vector3(500, 0, 300);
		Engine.Wait(1.2f);
		Assert.Equal(50, door.position.y, 1);
	}

	[Fact]
	public void EnemyThatSeesThePlayerRunsAtHimAndItsAttackEndsTheRound()
	{
		Load(1);
		Player.transform.position = new Vector3(500, 0, 700);
		GameObject enemy = GameObject.FindGameObjectsWithTag("Enemy")[0];
		float distance = XZDistance(enemy.transform.position, Player.transform.position);
		Engine.Wait(2);
		// The enemy closes 100 to 170 units in 2 s, ends the round within 60 units by 6 s, and the
		// panel follows 2.1 s later.
		Assert.InRange(distance - XZDistance(enemy.transform.position, Player.transform.position), 100, 170);
		Assert.False(Gameplay.isLose);
		Engine.Wait(4);
		Assert.True(Gameplay.isLose);
		Assert.True(XZDistance(enemy.transform.position, Player.transform.position) < 60);
		Engine.Wait(2.1f);
		Assert.True(Shown("LosePanel"));
	}

	[Fact]
	public void PathfinderLeadsAroundAWallAndAnAdvancedEnemyWalksItToThePlayer()
	{
		Load(1);
		GameObject wall = new GameObject("Wall");
		wall.transform.position = new Vector3(300, 50, 300);
		// The box is 20 wide in x and 300 long in z, centred at (300, 300), so it blocks z 150 to
		// 450 at x 300.
		wall.transform.localScale = new Vector3(20, 100, 300);
		wall.AddComponent<BoxCollider>();
		AStarPathfinder pathfinder = GameObject.Find("MAIN").AddComponent<AStarPathfinder>();
		Player.transform.position = new Vector3(-500, 0, -500);
		pathfinder.GenerateNodeMatrix(GameObject.Find("Field"), 20, new[] { "Walkable" });
		Assert.False(pathfinder.GetCell(pathfinder.GetGridPosition(new Vector3(300, 0, 300))).walkable);
		Assert.True(pathfinder.GetCell(pathfinder.GetGridPosition(new Vector3(200, 0, 300))).walkable);

		List<Vector3> path = null;
		int thread = 0;
		// The callback records its thread; the loop sleeps and steps up to 500 times so a
		// background search can finish and be delivered through Engine.Step.
		pathfinder.FindPath(new Vector3(200, 0, 300), new Vector3(400, 0, 300), p => { path = p.ToList(); thread = Thread.CurrentThread.ManagedThreadId; });
		for (int i = 0; i < 500 && path == null; i++)
		{
			Thread.Sleep(5);
			Engine.Step();
		}
		Assert.Equal(Thread.CurrentThread.ManagedThreadId, thread);
		Assert.Equal(new Vector3(400, 0, 300), path.Last());
		// The path must go round an end of the wall, and every point but the last lies on a
		// walkable cell.
		Assert.Contains(path, p => p.z < 150 || p.z > 450);
		Assert.All(path.Take(path.Count - 1), p => Assert.True(pathfinder.GetCell(pathfinder.GetGridPosition(p)).walkable));

		Player.transform.position = new Vector3(200, 0, 100);
		GameObject enemy = Object.Instantiate(Resources.Load("Characters/Enemy1", typeof(GameObject)), new Vector3(200, 17.4f, 400), Quaternion.identity) as GameObject;
		enemy.AddComponent<AdvancedEnemyAI>().SetAIParameters(60, 1, 400, 360);
		float distance = XZDistance(enemy.transform.position, Player.transform.position);
		for (int i = 0; i < 150; i++)
		{
			Thread.Sleep(2);
			Engine.Step();
		}
		// The enemy must close at least 100 units in 150 steps.
		Assert.True(XZDistance(enemy.transform.position, Player.transform.position) < distance - 100);

		// At its path's end the enemy waits for a new path (with Loom off, none arrives) instead of
		// walking the old one again.
		GameObject.Find("Loom").SetActive(false);
		Player.transform.position = new Vector3(100, 0, 100);
		Engine.Wait(3);
		// It stays within 15 units of the player's old position.
		Assert.True(XZDistance(enemy.transform.position, new Vector3(200, 0, 100)) < 15);

		// With no waypoint near, a wandering enemy stands.
		foreach (GameObject waypoint in GameObject.FindGameObjectsWithTag("Waypoint")) Object.Destroy(waypoint);
		Engine.Step();
		GameObject far = Object.Instantiate(Resources.Load("Characters/Enemy1", typeof(GameObject)), new Vector3(900, 17.4f, 900), Quaternion.identity) as GameObject;
		far.AddComponent<AdvancedEnemyAI>().SetAIParameters(60, 1, 400, 360);
		Engine.Step(5);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ViewportTakesItsCameraRectFromTwoCorners()
	{
		Load(1);
		Camera source = new GameObject("Source").AddComponent<Camera>();
		source.orthographicSize = 360;
		UIViewport viewport = new GameObject("Viewport").AddComponent<UIViewport>();
		viewport.sourceCamera = source;
		viewport.topLeft = new GameObject("TopLeft").transform;
		viewport.topLeft.position = new Vector3(-512, 72, 10);
		viewport.bottomRight = new GameObject("BottomRight").transform;
		viewport.bottomRight.position = new Vector3(0, -216, 10);
		viewport.fullSize = 2;
		Engine.Step();
		// Size 360 spans 720 vertically: y = (-216 + 360) / 720 = 0.2, height = 288 / 720 = 0.4; x
		// matches a 1280-wide view, (-512 + 640) / 1280 = 0.1.
		Rect rect = viewport.camera.rect;
		Assert.Equal(0.1f, rect.x, 3);
		Assert.Equal(0.2f, rect.y, 3);
		Assert.Equal(0.4f, rect.width, 3);
		Assert.Equal(0.4f, rect.height, 3);
		// 0.8 equals the rect height 0.4 times fullSize 2.
		Assert.Equal(0.8f, viewport.camera.orthographicSize, 3);
	}
}
