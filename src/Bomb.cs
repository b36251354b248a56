/*
 * Marks a spawned bomb with its kind, which BombMaker reads later.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {
	public enum BombType {SimpleBomb, SuperBomb};

	public BombType type;
}
