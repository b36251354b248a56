/*
 * Drops bombs at the player's position, takes one from the matching UI stock counter, and explodes
 * each bomb after a three-second countdown shown on the bomb button. ShowBomb spawns a bomb,
 * appends it to activated_bombs and starts one CountDown for it. Each CountDown ends by calling
 * Explode, which always takes the entry at index 0. Every countdown lasts the same three seconds
 * and bombs are appended in drop order, so index 0 is the bomb whose countdown finishes first. The
 * button texture and label color follow the type of the next bomb due to explode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BombMaker : MonoBehaviour {

	private GamePlay gameplay;
	/// <summary>
	/// Pending bombs in drop order; index 0 is the next to explode.
	/// </summary>
	private List<GameObject> activated_bombs = new List<GameObject>();

	public void ShowBomb (GamePlay gameplay, Bomb.BombType type) {
		this.gameplay = gameplay;
		GameObject bomb = null;
		// The requested type is used while it has stock; otherwise it falls back to the other
		// type. With both counters at 0, nothing is dropped.
		if (gameplay.ui.bomb_counter.GetValue() > 0 && type == Bomb.BombType.SimpleBomb) {
			bomb = Instantiate (Resources.Load ("Objects/Bomb", typeof(GameObject)), 
			                    transform.position, 
			                    Quaternion.Euler(100f, 100f, 100f)) as GameObject;
			bomb.AddComponent<Bomb>().type = type;
			gameplay.ui.bomb_counter.SetValue(gameplay.ui.bomb_counter.GetValue()-1);
		} else if(gameplay.ui.superbomb_counter.GetValue() > 0 && type==Bomb.BombType.SuperBomb) {
			bomb = Instantiate (Resources.Load ("Objects/SuperBomb", typeof(GameObject)), 
			                    transform.position, 
			                    Quaternion.Euler(100f, 100f, 100f)) as GameObject;
			bomb.AddComponent<Bomb>().type = type;
			gameplay.ui.superbomb_counter.SetValue(gameplay.ui.superbomb_counter.GetValue()-1);
		} else if(gameplay.ui.bomb_counter.GetValue() > 0) {
			bomb = Instantiate (Resources.Load ("Objects/Bomb", typeof(GameObject)), 
			                    transform.position, 
			                    Quaternion.Euler(100f, 100f, 100f)) as GameObject;
			bomb.AddComponent<Bomb>().type = Bomb.BombType.SimpleBomb;
			gameplay.ui.bomb_counter.SetValue(gameplay.ui.bomb_counter.GetValue()-1);
		} else if(gameplay.ui.superbomb_counter.GetValue() > 0) {
			bomb = Instantiate (Resources.Load ("Objects/SuperBomb", typeof(GameObject)), 
			                    transform.position, 
			                    Quaternion.Euler(100f, 100f, 100f)) as GameObject;
			bomb.AddComponent<Bomb>().type = Bomb.BombType.SuperBomb;
			gameplay.ui.superbomb_counter.SetValue(gameplay.ui.superbomb_counter.GetValue()-1);
		}
		// Null here only when no branch matched, that is when both counters are 0 or less, so no
		// sound or countdown starts.
		if (bomb == null)
			return;
		activated_bombs.Add (bomb);
		gameplay.sound_player.Play (SoundPlayer.SoundType.DropBomb);
		// The sparkler keeps running while any bomb is pending; Explode stops it only when the
		// last one goes off.
		gameplay.sound_player.Play (SoundPlayer.SoundType.Sparkler, 0.01f);
		StartCoroutine (CountDown ());
	}
	
	private void ChangeEnemyColliders (float r) {
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")) {
			enemy.GetComponent<CharacterController>().radius = r;
		}
	}
	
	IEnumerator CountDown() {
		UITexture bomb_button_texture = GameObject.Find ("BombButton").GetComponent<UIButton> ().tweenTarget.GetComponent<UITexture> ();
		UILabel counter_label = GameObject.Find ("BombButton").GetComponentInChildren<UILabel> ();
		
		// One depth above the button texture keeps the digits drawn over it.
		counter_label.depth = bomb_button_texture.depth + 1;
		// Only a bomb that is the sole pending one restyles the button; a bomb dropped while
		// another counts down leaves the current style in place.
		if (activated_bombs.Count == 1) {
			if (activated_bombs [0].GetComponent<Bomb> ().type == Bomb.BombType.SimpleBomb) {
				bomb_button_texture.mainTexture = Resources.Load ("Interface/GameInterface/ButtonBomb002") as Texture;
				counter_label.GetComponent<UIWidget> ().color = new Color32 (255, 180, 0, 255);
			} else {
				bomb_button_texture.mainTexture = Resources.Load ("Interface/GameInterface/ButtonBomb003") as Texture;
				counter_label.GetComponent<UIWidget> ().color = new Color32 (148, 51, 197, 255);
			}
		} 
		// Every running countdown writes to this one label, so a later bomb's digits overwrite an
		// earlier one's.
		counter_label.text = "3";
		yield return new WaitForSeconds (1f);
		counter_label.text = "2";
		yield return new WaitForSeconds (1f);
		counter_label.text = "1";
		yield return new WaitForSeconds (1f);
		counter_label.text = string.Empty;
		// Count is 1 when the bomb about to explode is the last pending one, so the default
		// texture returns; otherwise the button takes the style of the bomb at index 1, which
		// explodes next.
		if (activated_bombs.Count == 1) {
			bomb_button_texture.mainTexture = Resources.Load ("Interface/GameInterface/ButtonBomb001") as Texture;
		} else {
			if (activated_bombs [1].GetComponent<Bomb> ().type == Bomb.BombType.SimpleBomb) {
				bomb_button_texture.mainTexture = Resources.Load ("Interface/GameInterface/ButtonBomb002") as Texture;
				counter_label.GetComponent<UIWidget> ().color = new Color32 (255, 180, 0, 255);
			} else {
				bomb_button_texture.mainTexture = Resources.Load ("Interface/GameInterface/ButtonBomb003") as Texture;
				counter_label.GetComponent<UIWidget> ().color = new Color32 (148, 51, 197, 255);
			}
		}
		Explode ();
	}

	void SetButtonStyle(){

	}
	
	void HideBomb(GameObject bomb){
		foreach (Renderer r in bomb.GetComponentsInChildren<Renderer>()) {
			r.enabled = false;
		}
	}
	
	void Explode(){

		// Other pending bombs still need the sparkler sound, so it stops only with the last one.
		if (activated_bombs.Count == 1) {
			gameplay.sound_player.Stop (SoundPlayer.SoundType.Sparkler);
		}
		// Renderers are switched off at once; the Destroy below removes the object only at the end
		// of the frame.
		HideBomb (activated_bombs[0]);
		
		if (activated_bombs [0].GetComponent<Bomb> ().type == Bomb.BombType.SimpleBomb) {
			Instantiate (Resources.Load ("Objects/Explode", typeof(GameObject)), 
			             activated_bombs [0].transform.position, 
			             Quaternion.Euler(90f, 0f, 0f));
			
		} else {
			Instantiate (Resources.Load ("Objects/SuperExplode", typeof(GameObject)), 
			             activated_bombs [0].transform.position, 
			             Quaternion.Euler(90f, 0f, 0f));
		}
		gameplay.sound_player.Play (SoundPlayer.SoundType.Explosion);
		Destroy (activated_bombs [0]);
		// Remove finds the first match, which is index 0, so the next pending bomb moves to the
		// front.
		activated_bombs.Remove (activated_bombs [0]);
	}
}
