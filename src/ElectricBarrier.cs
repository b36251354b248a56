/*
 * Makes an electric barrier pulse while the player is within 100 units on the XZ plane. Each
 * ThunderAttack turns on sound, particles and the trigger collider for 2 seconds, then waits 5
 * more before another can start, a 7-second cycle. Touching the live collider starts
 * PlayerShocked, which ends the game through GamePlay.SetGameOver with a 2-second delay. It then
 * plays the shock animation with the player's sparks on for 1 second, then the death animation.
 * The immortal_enabled preference set to 1 skips the shock.
 */
using UnityEngine;
using System.Collections;

public class ElectricBarrier : MonoBehaviour {

	private GamePlay gameplay;
	private float danger_distance = 100f;
	private float hit_distance = 15f;
	private Vector3 player_pos;
	private Vector3 barrier_pos;
	private bool isAttacking;
	/// <summary>
	/// Set once and never cleared here, so a barrier shocks the player at most once.
	/// </summary>
	private bool isShocked;

	void Start () {
		gameplay = GameObject.Find ("MAIN").GetComponent<GamePlay> ();
	}

	void Update () {
		player_pos = VectorHelper.getVectorXZ (gameplay.player.transform.position);
		barrier_pos = VectorHelper.getVectorXZ (transform.position);
		if (VectorHelper.getDistance (player_pos, barrier_pos) <= danger_distance && !isAttacking) {
			StartCoroutine ("ThunderAttack");
		}
	}

	void OnTriggerEnter (Collider other) {
		if(PlayerPrefs.GetInt("immortal_enabled",0)!=1 && other.gameObject.tag == gameplay.player.tag && !isShocked) {
			StartCoroutine(PlayerShocked());
			isShocked = true;
		}
	}

	void OnTriggerStay (Collider other) {
		// Same guard as OnTriggerEnter; whichever callback fires first sets isShocked, so only one
		// coroutine starts.
		if(PlayerPrefs.GetInt("immortal_enabled",0)!=1 && other.gameObject.tag == gameplay.player.tag && !isShocked) {
			StartCoroutine(PlayerShocked());
			isShocked = true;
		}
	}
	
	IEnumerator ThunderAttack() {
		isAttacking = true;
		gameplay.sound_player.Play (SoundPlayer.SoundType.Electricity);
		gameObject.particleSystem.enableEmission = true;
		gameObject.particleEmitter.renderer.enabled = true;
		gameObject.particleEmitter.emit = true;
		gameObject.collider.enabled = true;
		gameplay.player.transform.position = gameplay.player.transform.position+new Vector3(0, 0, 0);
		yield return new WaitForSeconds (2f);
		gameplay.sound_player.Stop (SoundPlayer.SoundType.Electricity);
		gameObject.particleSystem.enableEmission = false;
		gameObject.particleEmitter.renderer.enabled = false;
		gameObject.particleEmitter.emit = false;
		gameObject.collider.enabled = false;
		yield return new WaitForSeconds (5f);
		isAttacking = false;
	}
	
	IEnumerator PlayerShocked() {
		gameplay.SetGameOver (2f);
		
		gameplay.player.GetComponent<Animation> ().Play ("Shock");
		gameplay.sound_player.Play (SoundPlayer.SoundType.PlayerSpark);
		SetSparksEnabled (true);
		
		yield return new WaitForSeconds (1f);
		gameplay.player.GetComponent<Animation> ().Play ("Death");
		gameplay.sound_player.Play (SoundPlayer.SoundType.PlayerDeath);
		SetSparksEnabled (false);
	}
	
	private void SetSparksEnabled(bool isEnabled) {
		foreach (ParticleSystem particle in gameplay.player.GetComponentsInChildren<ParticleSystem>()) {
			particle.enableEmission = isEnabled;
		}
	}
}
