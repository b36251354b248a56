/*
 * A pickup that, once the player comes within 20 units on the XZ plane, adds 3 bombs, 1 super bomb
 * or 60 to the level time, depending on its type. It then plays the bonus sound and destroys
 * itself. GamePlay.ShowBonus sets gameplay and type after spawning it.
 */
using UnityEngine;

public class Bonus : MonoBehaviour {

	public enum BonusType {BombBonus, SuperBombBonus, TimeBonus};
	public GamePlay gameplay;
	public BonusType type;
	private float minDistance = 20f;

	// Update is called once per frame
	void Update () {
		if (VectorHelper.getDistance (VectorHelper.getVectorXZ (gameplay.player.transform.position), VectorHelper.getVectorXZ (transform.position)) <= minDistance) {
			switch (type) {
				case BonusType.BombBonus:
				gameplay.ui.bomb_counter.SetValue(gameplay.ui.bomb_counter.GetValue() + 3);
				break;

				case BonusType.SuperBombBonus:
				gameplay.ui.superbomb_counter.SetValue(gameplay.ui.superbomb_counter.GetValue() + 1);
				break;

				case BonusType.TimeBonus:
				gameplay.ui.timer.SetLevelTime((int)gameplay.ui.timer.GetLevelTime() + 60);
				break;
			}
			gameplay.sound_player.Play(SoundPlayer.SoundType.GetBonus);
			Destroy (gameObject);
		}
	}
}
