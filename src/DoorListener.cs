/*
 * Opens a door by playing a generated clip forward when the player or any enemy comes within 70
 * units of its center on the XZ plane. Once nobody is near, it closes the door by playing the same
 * clip backward. Both branches wait until the clip has stopped, so a door never reverses
 * mid-motion.
 */
using UnityEngine;

public class DoorListener : MonoBehaviour {

	private const float min_distance = 70f;

	private GamePlay gameplay;
	/// <summary>
	/// Filled in Start, which runs after GamePlay.Awake has spawned the enemies; a destroyed enemy
	/// compares equal to null, hence the skip in isAnyCharacterNearTheDoor.
	/// </summary>
	private GameObject[] enemies;
	private Animation door_animation;
	private bool doorIsOpened;
	private Vector3 door_center;

	void Start () {
		AnimationHelper anim_helper = new AnimationHelper ();
		door_animation = gameObject.AddComponent<Animation> ();
		Vector3 position = gameObject.transform.localPosition;
		door_animation.AddClip (anim_helper.getDoorAnimation(position), "door_animation");
		gameplay = GameObject.Find("MAIN").GetComponent<GamePlay>();
		enemies = GameObject.FindGameObjectsWithTag("Enemy");
		// World-space center taken before the door moves, so the detection point stays fixed while
		// the door opens.
		door_center = gameObject.renderer.bounds.center;
	}

	void Update () {
		//Looking for any character near the door
		if (isAnyCharacterNearTheDoor()) {
			if (!door_animation.isPlaying && !doorIsOpened) {
				//Open
				door_animation["door_animation"].time = 0f;
				door_animation["door_animation"].speed = 1f;
				door_animation.Play ("door_animation");
				// Sounds play only for doors that some camera can see.
				if(renderer.isVisible) {
					gameplay.sound_player.Stop(SoundPlayer.SoundType.CloseDoor);
					gameplay.sound_player.Play(SoundPlayer.SoundType.OpenDoor);
				}
				doorIsOpened = true;
			}
		} else if (!door_animation.isPlaying && doorIsOpened) {
			//Close
			door_animation["door_animation"].time = door_animation["door_animation"].length;
			door_animation["door_animation"].speed = -1f;
			door_animation.Play ("door_animation");
			if(renderer.isVisible) {
				gameplay.sound_player.Stop(SoundPlayer.SoundType.OpenDoor);
				gameplay.sound_player.Play(SoundPlayer.SoundType.CloseDoor);
			}
			doorIsOpened = false;
		}
	}

	private bool isAnyCharacterNearTheDoor() {
		if (VectorHelper.getDistance (VectorHelper.getVectorXZ (gameplay.player.transform.position), VectorHelper.getVectorXZ (door_center)) <= min_distance) {
			return true;
		}
		foreach(GameObject enemy in enemies) {
			if (enemy == null) {
				continue;
			}
			if (VectorHelper.getDistance (VectorHelper.getVectorXZ (enemy.transform.position), VectorHelper.getVectorXZ (door_center)) <= min_distance) {
				return true;
			}
		}
		return false;
	}
}
