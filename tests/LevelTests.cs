/*
 * Plays the level scenes through the GameTest helpers and checks what the player meets: counters,
 * bombs, bonuses, timer, winning, losing, pausing, cameras and sound. Each test loads a scene
 * index, advances simulated time with Engine.Wait or Engine.Step, then reads labels, PlayerPrefs,
 * the log and the Heard sound record. Preferences such as immortal_enabled, Sound or a paid
 * purchase are written before the Load or Tap that should see them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The level's jobs, from the start's level layout.</summary>
public class LevelTests : GameTest
{
	/// <summary>
	/// Counts every loaded GameObject with exactly this name, inactive ones included, so clones
	/// made earlier in a test add to later totals.
	/// </summary>
	static int Count(string name) { return Resources.FindObjectsOfTypeAll(typeof(GameObject)).Count(o => o.name == name); }

	/// <summary>
	/// Moves the player onto the Finish-tagged object and runs one frame so the level reacts before
	/// the caller asserts on the panels.
	/// </summary>
	static void Win()
	{
		Player.transform.position = GameObject.FindGameObjectWithTag("Finish").transform.position;
		Engine.Step();
	}

	[Fact]
	public void NewGameLoadsLevelOneWithItsCounters()
	{
		Load(0);
		Tap("PlayButton");
		Tap("NewGameButton");
		Assert.True(Shown("LoadingPanel"));
		Assert.Equal("Level 1", Text("LevelLabel"));
		// The load is timed: at 2.5 s scene 0 is still current with part of the progress line
		// drawn, and by 4.5 s scene 1 is loaded.
		Engine.Wait(2.5f);
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(GameObject.Find("FilledProgressLine").GetComponent<UITexture>().width > 0);
		Engine.Wait(2);
		Assert.Equal(1, Application.loadedLevel);
		Engine.Wait(1.1f);
		Assert.Equal("0", Text("ScoreCounter"));
		Assert.Equal("15", Text("BombCounter"));
		Assert.Equal("8", Text("SuperBombCounter"));
		Assert.Equal("10", Text("EnemyCounter"));
		Assert.Equal("1", Text("LevelLabel"));
		// The pause button carries the level clock, so the 1:5 prefix accepts any reading from
		// 1:50 to 1:59.
		Assert.StartsWith("1:5", Text("PauseButton"));
		Assert.True(Heard(SoundPlayer.SoundType.Music));
	}

	[Fact]
	public void JoystickWalksThePlayerAndTheCameraFollows()
	{
		Load(1);
		Vector3 start = Player.transform.position, camera = Camera.main.transform.position;
		Walk(40, 0, 1);
		Vector3 moved = Player.transform.position;
		// One second of a rightward drag moves the player 110 to 130 along x, the camera's x
		// follows to one decimal, and nothing moves once Walk returns.
		Assert.InRange(moved.x - start.x, 110, 130);
		Assert.Equal(start.z, moved.z, 1);
		Assert.Equal(moved.x - start.x, Camera.main.transform.position.x - camera.x, 1);
		Engine.Wait(0.5f);
		Assert.Equal(moved, Player.transform.position);
		Walk(0, -40, 0.5f);
		Assert.InRange(moved.z - Player.transform.position.z, 50, 70);

		// A joystick placed off its parent's origin is held within its radius of where it was placed.
		Engine.LoadLevel(1);
		GameObject.Find("Joystick").transform.localPosition = new Vector3(50, 0, 0);
		Engine.Step();
		VirtualControls joystick = GameObject.Find("Joystick").GetComponent<VirtualControls>();
		UICamera.Drag("Joystick", new Vector2(200, 0));
		// Drags of 200 and -400 read exactly +1 and -1, so the output is clamped on both sides
		// despite the 50-unit offset.
		Assert.Equal(1, joystick.position.x, 3);
		UICamera.Drag("Joystick", new Vector2(-400, 0));
		Assert.Equal(-1, joystick.position.x, 3);
		UICamera.Release();
	}

	[Fact]
	public void BombsCountDownOnTheButtonAndFallBackToTheOtherKind()
	{
		PlayerPrefs.SetInt("immortal_enabled", 1);
		Load(1);
		GameUI ui = Gameplay.ui;
		Engine.Wait(0.5f);
		Tap("BombButton");
		Engine.Wait(0.3f);
		// One tap spends a plain bomb, 15 to 14, and the label counts the fuse 3, 2, 1 before
		// blanking as the first Explode clone appears.
		Assert.Equal(14, ui.bomb_counter.GetValue());
		Assert.Equal("3", Text("CounterLabel"));
		Engine.Wait(1);
		Assert.Equal("2", Text("CounterLabel"));
		Engine.Wait(1);
		Assert.Equal("1", Text("CounterLabel"));
		Engine.Wait(1);
		Assert.Equal("", Text("CounterLabel"));
		Assert.Equal(1, Count("Explode(Clone)"));

		Tap("BombButton");
		// Two quick taps spend a super bomb instead, 8 to 7.
		Tap("BombButton");
		Engine.Wait(0.3f);
		Assert.Equal(7, ui.superbomb_counter.GetValue());
		Assert.Equal(14, ui.bomb_counter.GetValue());

		// With plain bombs at zero, a single tap falls back to a super bomb, 7 to 6.
		ui.bomb_counter.SetValue(0);
		Tap("BombButton");
		Engine.Wait(0.3f);
		Assert.Equal(6, ui.superbomb_counter.GetValue());

		ui.superbomb_counter.SetValue(0);
		ui.bomb_counter.SetValue(1);
		// Joystick button 3 drops a plain bomb and button 0 a super bomb, each emptying its
		// counter on the same frame.
		Engine.PressKey("joystick button 3");
		Assert.Equal(0, ui.bomb_counter.GetValue());
		ui.superbomb_counter.SetValue(1);
		Engine.PressKey("joystick button 0");
		Assert.Equal(0, ui.superbomb_counter.GetValue());

		// With both counters empty these presses add nothing: 2 Explode clones (first tap, button
		// 3) and 3 SuperExplode clones (double tap, fallback, button 0).
		Engine.PressKey("joystick button 0");
		Tap("BombButton");
		Engine.Wait(4);
		Assert.Equal(0, Count("Objects/Bomb(Clone)") + Count("Objects/SuperBomb(Clone)"));
		Assert.Equal(2, Count("Explode(Clone)"));
		Assert.Equal(3, Count("SuperExplode(Clone)"));
	}

	[Fact]
	public void BonusesAddBombsSuperBombsOrTimeWhenWalkedOver()
	{
		Load(1);
		GamePlay gameplay = Gameplay;
		// Sixty drops at one spot give the random draw enough chances to yield all three bonus
		// types.
		for (int i = 0; i < 60; i++) gameplay.ShowBonus(new Vector3(220, 30, 100));
		Bonus[] bonuses = Resources.FindObjectsOfTypeAll(typeof(Bonus)).Cast<Bonus>().ToArray();
		int bombs = bonuses.Count(b => b.type == Bonus.BonusType.BombBonus);
		int super_bombs = bonuses.Count(b => b.type == Bonus.BonusType.SuperBombBonus);
		int times = bonuses.Count(b => b.type == Bonus.BonusType.TimeBonus);
		Assert.True(bombs > 0 && super_bombs > 0 && times > 0);
		float time = gameplay.ui.timer.GetLevelTime();
		Walk(40, 0, 1);
		// Each bomb bonus adds 3, each super bomb bonus 1 and each time bonus 60 s; five bomb
		// bonuses would give 15 + 15 = 30.
		Assert.Equal(15 + 3 * bombs, gameplay.ui.bomb_counter.GetValue());
		Assert.Equal(8 + super_bombs, gameplay.ui.superbomb_counter.GetValue());
		// The -2 to 0 window lets the clock tick down during the second of walking.
		Assert.InRange(gameplay.ui.timer.GetLevelTime() - time - 60 * times, -2, 0);
		Assert.Empty(Resources.FindObjectsOfTypeAll(typeof(Bonus)));
		Assert.True(Heard(SoundPlayer.SoundType.GetBonus));
	}

	[Fact]
	public void TimerTurnsRedForItsLastTenSecondsAndEndsTheRoundAtZero()
	{
		Load(1);
		// From 12 s, after 2.5 s the label reads 0:10 and is not yet red; one second later it is
		// red with the warning sound.
		Gameplay.ui.timer.SetLevelTime(12);
		Engine.Wait(2.5f);
		Assert.Equal("0:10", Text("PauseButton"));
		Assert.NotEqual(Color.red, GameObject.Find("PauseButton").GetComponentInChildren<UILabel>().color);
		Engine.Wait(1);
		Assert.Equal(Color.red, GameObject.Find("PauseButton").GetComponentInChildren<UILabel>().color);
		Assert.True(Heard(SoundPlayer.SoundType.EndTime));
		Assert.False(Gameplay.isLose);
		// Reaching zero sets the loss; the lose panel shows one frame later and the warning sound
		// has stopped.
		Engine.Wait(6);
		Assert.True(Gameplay.isLose);
		Engine.Step();
		Assert.True(Shown("LosePanel"));
		Assert.False(Heard(SoundPlayer.SoundType.EndTime));
	}

	[Fact]
	public void ReachingTheExitWinsAndCarriesTheSurplusToTheNextLevel()
	{
		// A connected state makes the win log its score submission, asserted below.
		GooglePlayConnection.state = GPConnectionState.STATE_CONNECTED;
		Load(1);
		GameUI ui = Gameplay.ui;
		ui.score_counter.SetValue(300);
		ui.bomb_counter.SetValue(20);
		ui.superbomb_counter.SetValue(6);
		ui.timer.SetLevelTime(150);
		Win();
		Assert.True(Shown("WinPanel"));
		Assert.False(Shown("GamePanel"));
		// The surplus is stored: 20 bombs leave 5, 6 super bombs leave 0, and 150 s leave 30.
		Assert.Equal(1, PlayerPrefs.GetInt("ClearedLevels"));
		Assert.Equal(300, PlayerPrefs.GetInt("Highscore"));
		Assert.Equal(5, PlayerPrefs.GetInt("totalbombs"));
		Assert.Equal(0, PlayerPrefs.GetInt("totalsuperbombs"));
		Assert.Equal(30, PlayerPrefs.GetInt("totaltime"));
		Assert.Contains("Play Games: score 300 to YOUR_LEADERBOARD_ID", log.ToString());
		Assert.True(Heard(SoundPlayer.SoundType.Win));
		Assert.False(Heard(SoundPlayer.SoundType.Music));
		Assert.All(GameObject.FindGameObjectsWithTag("Enemy"), e => Assert.False(e.GetComponent<EnemyAI>().enabled));
		Engine.PressKey("Escape");
		Assert.False(Shown("PausePanel"));

		Tap("NextLevelButton");
		Assert.Contains(GameObject.Find("LoadingPanel").GetComponentsInChildren<UILabel>(), l => l.text == "Level 2");
		Engine.Wait(5);
		Assert.Equal(2, Application.loadedLevel);
		// Level 2 keeps the score and starts with 20 bombs, 8 super bombs and 145 to 150 s.
		Assert.Equal(300, Gameplay.ui.score_counter.GetValue());
		Assert.Equal(20, Gameplay.ui.bomb_counter.GetValue());
		Assert.Equal(8, Gameplay.ui.superbomb_counter.GetValue());
		Assert.InRange(Gameplay.ui.timer.GetLevelTime(), 145, 150);
	}

	[Fact]
	public void DemoEndsAtLevelThreeUntilPaidAndTheLastLevelStartsANewGame()
	{
		// Level 3 ends the demo; an unpaid unlock only logs and keeps its button, a paid one leads
		// on to scene 4.
		Load(3);
		Win();
		Assert.Equal("Demo Version Complete", Text("DemoCompleteLabel"));
		Tap("UnlockButton");
		Engine.Step();
		Assert.Contains("purchase fullversion not paid", log.ToString());
		Assert.NotNull(GameObject.Find("UnlockButton"));

		AndroidInAppPurchaseManager.instance.SetPaid("fullversion", true);
		Tap("UnlockButton");
		Engine.Step();
		Assert.Equal("You Win", Text("YouWinLabel"));
		Assert.Equal("Next Level", Text("NextLevelButton"));
		Tap("NextLevelButton");
		Engine.Wait(5);
		Assert.Equal(4, Application.loadedLevel);

		// Winning level 25 offers a new game, which loads scene 1 and resets ClearedLevels to 0.
		Load(25);
		Win();
		Assert.Equal("Game Completed", Text("CompleteGameLabel"));
		Tap("NewGameButton");
		Engine.Wait(5);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(0, PlayerPrefs.GetInt("ClearedLevels"));
	}

	[Fact]
	public void LosingShowsTheLosePanelAfterItsDelayThenPlayAgainOrExit()
	{
		Load(1);
		// Music stops at once, but the lose panel and sound wait for the 2 s delay: absent at 1.9
		// s, present at 2.1 s.
		Gameplay.SetGameOver(2f);
		Engine.Wait(1.9f);
		Assert.True(Shown("GamePanel"));
		Assert.False(Shown("LosePanel"));
		Assert.False(Heard(SoundPlayer.SoundType.Music));
		Engine.Wait(0.2f);
		Assert.True(Shown("LosePanel"));
		Assert.True(Heard(SoundPlayer.SoundType.Lose));

		GamePlay lost = Gameplay;
		Tap("RestartButton");
		// Two frames let the restart reload the level, so Gameplay becomes a new, active instance.
		Engine.Step(2);
		Assert.NotSame(lost, Gameplay);
		Assert.True(Gameplay.isGameActive());

		Gameplay.SetGameOver(0f);
		Engine.Step(2);
		Tap("ExitButton");
		Assert.True(Shown("LoadingPanel"));
		Engine.Wait(5);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void DemoAsksForAnInterstitialAboutOneLossInTwo()
	{
		for (int i = 0; i < 20; i++)
		{
			Load(1);
			Gameplay.SetGameOver(0f);
			Engine.Step();
		}
		// Each loss may log an interstitial request; 5 to 15 out of 20 accepts a random choice
		// near one in two.
		int ads = log.ToString().Split('\n').Count(l => l.StartsWith("AdMob: interstitial ad"));
		Assert.InRange(ads, 5, 15);
	}

	[Fact]
	public void PauseStopsTimeUntilResumedAndRestartsOrExitsFromThePausePanel()
	{
		Load(1);
		Tap("PauseButton");
		Assert.False(Shown("GamePanel"));
		Assert.True(Shown("PausePanel"));
		// Pausing sets timeScale to 0, so a second of waiting leaves Time.time unchanged.
		Assert.Equal(0, Time.timeScale);
		Assert.False(Heard(SoundPlayer.SoundType.Music));
		float time = Time.time;
		Engine.Wait(1);
		Assert.Equal(time, Time.time);
		Tap("ResumeButton");
		Assert.True(Shown("GamePanel"));
		Assert.False(Shown("PausePanel"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(Heard(SoundPlayer.SoundType.Music));

		Engine.PressKey("Escape");
		Assert.True(Gameplay.isPaused);
		Engine.PressKey("Escape");
		Assert.False(Gameplay.isPaused);

		Engine.PressKey("Escape");
		GamePlay paused = Gameplay;
		Tap("RestartButton");
		Engine.Step(2);
		Assert.NotSame(paused, Gameplay);
		Assert.Equal(1, Time.timeScale);

		Tap("PauseButton");
		Tap("ExitButton");
		// Exiting from a pause restores timeScale at once, before the menu scene loads.
		Assert.Equal(1, Time.timeScale);
		Engine.Wait(5);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void CameraButtonSwitchesCamerasAndTheActiveOneFollows()
	{
		Load(1);
		Tap("CameraButton");
		// One frame lets the switch take effect before Camera.main is read.
		Engine.Step();
		Assert.Equal("Camera2", Camera.main.name);
		Assert.Equal("2", Text("CameraLabel"));
		Walk(40, 0, 0.5f);
		Assert.Equal(Player.transform.position.x, Camera.main.transform.position.x, 1);
		Tap("CameraButton");
		Assert.Equal("Camera1", Camera.main.name);
		Assert.Equal("1", Text("CameraLabel"));
	}

	[Fact]
	public void SoundPreferenceSilencesTheLevel()
	{
		PlayerPrefs.SetInt("Sound", 0);
		Load(1);
		// With Sound at 0 before loading, every AudioSource on MAIN is muted; setting 1 and
		// reloading brings the music back.
		Assert.All(GameObject.Find("MAIN").GetComponents<AudioSource>(), s => Assert.Equal(0, s.volume));
		Assert.False(Heard(SoundPlayer.SoundType.Music));
		PlayerPrefs.SetInt("Sound", 1);
		Load(1);
		Assert.True(Heard(SoundPlayer.SoundType.Music));
	}
}
