/*
 * Drives one level. Awake spawns the player and enemies, attaches behaviour components to tagged
 * scene objects and sets up sound and ads. Start fills the UI counters from saved preferences.
 * Update handles a loss flagged by SetGameOver and the player reaching the exit. Bomb, super bomb
 * and time stock above the bases of 15, 8 and 120 is saved on a win and added back at the next
 * level's start, so surplus carries over between levels. ShowBonus and RespawnEnemy are public
 * entry points for spawning a pickup and bringing an enemy back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GamePlay : MonoBehaviour {

	public GameObject player;
	private GameObject exit;
	private GameObject camera1;
	private GameObject camera2;

	public bool isPaused;
	public bool isWin;
	public bool isLose;

	public AnimationHelper animation_helper;
	public GameUI ui;
	public SoundPlayer sound_player;
	string InterstitialUnitId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID"; 

	private bool isCoroutineStarted;
	private float delay = 2f;

	void Awake () {
		if (!PlayerPrefs.HasKey ("Highscore")) {
			PlayerPrefs.SetInt ("Highscore", 0);
		}
		// Level index 1 starts a new run, so the saved score and cleared-level count are reset.
		if (Application.loadedLevel == 1) {
			PlayerPrefs.SetInt ("Score", 0);
			PlayerPrefs.SetInt ("ClearedLevels", 0);
		}
			
		animation_helper = new AnimationHelper ();
		
		player = Instantiate (Resources.Load ("Characters/Bomberman", typeof(GameObject)), GameObject.FindGameObjectWithTag("StartPoint").transform.position, Quaternion.identity) as GameObject;
		exit = GameObject.FindGameObjectWithTag ("Finish");
		CharacterController player_controller = player.AddComponent<CharacterController> ();
		player.AddComponent<BombMaker> ();
		
		player_controller.center = new Vector3 (0, 0.31f, 0);
		player_controller.radius = 0.13f;
		player_controller.height = 0.67f;
		
		camera1 = GameObject.Find ("Camera1");
		camera1.AddComponent<CameraView> ();
		
		camera2 = GameObject.Find ("Camera2");
		camera2.AddComponent<CameraView> ();
		camera2.SetActive (false);
		
		foreach (GameObject barrier in GameObject.FindGameObjectsWithTag ("Barrier")) {
			barrier.AddComponent<BarrierDestruction>();
		}

		foreach (GameObject ebarrier in GameObject.FindGameObjectsWithTag ("ElectricBarrier")) {
			ebarrier.AddComponent<ElectricBarrier>();
		}

		foreach (GameObject door in GameObject.FindGameObjectsWithTag ("Door")) {
			door.AddComponent<DoorListener>();
		}

		foreach (GameObject respawn in GameObject.FindGameObjectsWithTag ("Respawn")) {
			// The int overload excludes 10, so one of the prefabs Enemy1 to Enemy9 is picked.
			int randomIndex = Random.Range(1, 10);
			GameObject enemy = Instantiate (Resources.Load ("Characters/Enemy"+randomIndex.ToString(), typeof(GameObject)), respawn.transform.position, Quaternion.identity) as GameObject;
			SimpleEnemyAI ai = enemy.AddComponent<SimpleEnemyAI> ();
			ai.spawnPosition = respawn.transform.position;
			// Tracing level 3: mult is 6, the first range gives 53 to 55 (upper bound excluded)
			// and the third value is 106; mult/20 is integer division, so the float range stays
			// 0.5 to 1 until mult reaches 20 at level 10, where it becomes 1.5 to 2.
			int mult = Application.loadedLevel*2;
			ai.SetAIParameters(Random.Range(50+(mult/2), 50+mult),
			                   Random.Range(0.5f+mult/20, 1f+mult/20),
			                  100+mult,
			                   360);
		}

		sound_player = new SoundPlayer (this);
		sound_player.InitSounds (true);

		if (PlayerPrefs.GetInt ("fullversion", 0) != 1) {
			if (Singletone<AndroidAdMobController>.instance.IsInited) {
				if(!Singletone<AndroidAdMobController>.instance.InterstisialUnitId.Equals(InterstitialUnitId))
					Singletone<AndroidAdMobController>.instance.SetInterstisialsUnitID(InterstitialUnitId);
			} else {
				Singletone<AndroidAdMobController>.instance.Init(InterstitialUnitId);
			}
		}
	}
	
	void Start () {

		//Load GUI
		ui = GameObject.Find ("UIRoot").GetComponent<GameUI> ();
		//Set values
		ui.score_counter.SetValue (PlayerPrefs.GetInt ("Score"));
		// Example: winning a level with 20 bombs saves totalbombs as 5, so the next level starts
		// with 20.
		ui.bomb_counter.SetValue (15 + PlayerPrefs.GetInt ("totalbombs", 0));
		ui.superbomb_counter.SetValue (8 + PlayerPrefs.GetInt ("totalsuperbombs", 0));
		ui.enemy_counter.SetValue (9 + Application.loadedLevel);
		ui.timer.SetLevelTime (120 + PlayerPrefs.GetInt ("totaltime", 0));

		ui.show_score.AddComponent<Animation>().AddClip (animation_helper.getLabelAnimation (), "show_score");
		AudioListener.volume = 1.0f;
	
	}
	
	void Update () {
		//Game Over
		if (isLose && !isCoroutineStarted) {
			// The panel swap and the lose sound both wait delay seconds, as set by SetGameOver;
			// isCoroutineStarted keeps this block from running again.
			StartCoroutine (animation_helper.ReplacePanelWithDelay ("GamePanel", "LosePanel", delay));
			// The int Random.Range in ShowInterstitial excludes max, so the free version shows an
			// interstitial about one time in two and the full version about one time in three.
			if(PlayerPrefs.GetInt("fullversion",0)!=1)
				ShowInterstitial(3);
			else ShowInterstitial(4);
			isCoroutineStarted = true;
			sound_player.Stop (SoundPlayer.SoundType.Music);
			sound_player.Play (SoundPlayer.SoundType.Lose, delay, true);
		}
		//Yay! Exit was found!
		if (ExitFound () && !isWin&&!isLose) {
			// Setting isWin at once, together with the isLose check, keeps this block to a single
			// run and stops a lost game from also winning.
			isWin = true;
			//Save all data
			PlayerPrefs.SetInt ("ClearedLevels", Application.loadedLevel);
			PlayerPrefs.SetInt ("Score", ui.score_counter.GetValue ());
			if (ui.bomb_counter.GetValue() > 15) {
				PlayerPrefs.SetInt ("totalbombs", ui.bomb_counter.GetValue () - 15);
			} else {
				PlayerPrefs.SetInt ("totalbombs", 0);
			}
			if (ui.superbomb_counter.GetValue () > 8) {
				PlayerPrefs.SetInt ("totalsuperbombs", ui.superbomb_counter.GetValue () - 8);
			} else {
				PlayerPrefs.SetInt ("totalsuperbombs", 0);
			}
			if (ui.timer.GetLevelTime()>120) {
				PlayerPrefs.SetInt ("totaltime", (int)ui.timer.GetLevelTime() - 120);
			} else {
				PlayerPrefs.SetInt ("totaltime", 0);
			}
			
			// Score was saved just above, so the stored value is this level's final score.
			if (PlayerPrefs.GetInt ("Score") > PlayerPrefs.GetInt ("Highscore", 0)) {
				PlayerPrefs.SetInt ("Highscore", PlayerPrefs.GetInt ("Score"));
				
				if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
					Singletone<GooglePlayManager>.instance.submitScoreById("YOUR_LEADERBOARD_ID", PlayerPrefs.GetInt("Score"));
				}
			}
			sound_player.Stop(SoundPlayer.SoundType.Music);
			sound_player.Play(SoundPlayer.SoundType.Win,true);
			animation_helper.ReplacePanel ("GamePanel", "WinPanel");
			// Each enemy plays its death clip and its AI component is disabled, so it no longer
			// updates.
			foreach (GameObject enemy in GameObject.FindGameObjectsWithTag ("Enemy")) {
				enemy.GetComponent<Animation> ().Play ("Death");
				enemy.GetComponent<EnemyAI> ().enabled = false;
			}
		}
	}
	
	private void ShowInterstitial(int max){
			// r is 1 in one of max-1 equally likely outcomes.
			int r = Random.Range (1, max);
			if(r==1) {
				Singletone<AndroidAdMobController>.instance.StartInterstitialAd();
			}	
	}
	
	public bool isGameActive(){
		if (isPaused||isWin||isLose) {
			return false;
		} else {
			return true;
		}
	}
	
	/// <summary>
	/// Only raises the flag; the next Update does the loss handling, using afterSeconds as the
	/// delay.
	/// </summary>
	public void SetGameOver(float afterSeconds){
		delay = afterSeconds;
		isLose = true;
	}
	
	public void ShowBonus(Vector3 position){
		// The index ranges over -5 to 4, ten values, so a bonus appears 3 times in 10, each kind 1
		// time in 10; the index also picks the prefab Bonus1 to Bonus3.
		int index = Random.Range(-5, 5);
		if (1 <= index && index <= 3) {
			GameObject bonus = Instantiate (Resources.Load ("Objects/Bonus" + index.ToString(), typeof(GameObject)), position, Quaternion.identity) as GameObject;
			Bonus bonus_script = bonus.AddComponent<Bonus> ();
			bonus_script.gameplay = this;
			switch (index) {
				case 1:
				bonus_script.type = Bonus.BonusType.BombBonus;
				break;

				case 2:
				bonus_script.type = Bonus.BonusType.SuperBombBonus;
				break;

				case 3:
				bonus_script.type = Bonus.BonusType.TimeBonus;
				break;		
			}
		}
	}
	
	private bool ExitFound(){
		// The player counts as at the exit within 50 units on the XZ plane.
		if (VectorHelper.getDistance (VectorHelper.getVectorXZ (player.transform.position), VectorHelper.getVectorXZ (exit.transform.position)) <= 50f) {
			return true;
		} else {
			return false;
		}
	}
	
	public void RespawnEnemy(GameObject enemy){
		StartCoroutine (RespawnAfter (enemy, 20f));
	}
	
	IEnumerator RespawnAfter(GameObject enemy, float afterSeconds) {
		// The enemy stays visible for 6 seconds, is then hidden, and comes back afterSeconds
		// later, 20 when started from RespawnEnemy, 26 seconds in total.
		yield return new WaitForSeconds(6f);
		
		foreach (Renderer r in enemy.GetComponentsInChildren<Renderer>()) {
			r.enabled = false;
		}
		yield return new WaitForSeconds(afterSeconds);
		
		// If the level has ended or is paused at that moment, the enemy stays hidden and is not
		// reset.
		if (isGameActive ()) {
			foreach (Renderer r in enemy.GetComponentsInChildren<Renderer>()) {
				r.enabled = true;
			}
			
			Vector3 pos = enemy.GetComponent<EnemyAI> ().spawnPosition;
			
			GameObject hole = Instantiate (Resources.Load ("Objects/Respawn", typeof(GameObject)), pos, Quaternion.identity) as GameObject;
			enemy.transform.position = enemy.GetComponent<EnemyAI> ().spawnPosition;
			// Zero scale makes the Blood child invisible again.
			enemy.GetComponentInChildren<Blood> ().transform.localScale = new Vector3 (0f, 0f, 0f);
			enemy.GetComponent<EnemyAI> ().enabled = true;
			enemy.GetComponent<EnemyAI> ().Reset ();
			
			if (VectorHelper.getDistance (VectorHelper.getVectorXZ (enemy.transform.position), VectorHelper.getVectorXZ (player.transform.position)) <= 100) {
				sound_player.Play (SoundPlayer.SoundType.EnemyRespawn);
			}
			
		}
	}
}
