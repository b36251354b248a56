/*
 * Breaks a barrier into physics debris. Every transform in its hierarchy, the root included, is
 * detached and given a collider, a rigidbody with random drag and mass, a push outward from the
 * root and a material alpha clip, then destroyed after 4 seconds. Destruct starts the coroutine.
 */
using UnityEngine;
using System.Collections;

public class BarrierDestruction : MonoBehaviour {

	private float force = 1000;
	private float radius = 80;

	IEnumerator Destruction(){
		Transform[] parts_transform = GetComponentsInChildren<Transform> ();
		AnimationHelper anim_helper = new AnimationHelper ();

		if (parts_transform.Length > 0) {

			foreach (Transform t in parts_transform) {

				GameObject part = t.gameObject;

				// Detaching comes first so that deactivating the root later does not also hide the
				// flying parts.
				t.parent = null;
				part.layer = LayerMask.NameToLayer ("BarrierBox");
				part.AddComponent ("BoxCollider");
				part.AddComponent ("Rigidbody");

				part.rigidbody.drag = Random.Range (0.5f, 2f);
				part.rigidbody.angularDrag = Random.Range (1f, 2f);
				part.rigidbody.mass = Random.Range (0.2f, 2f);
				part.rigidbody.AddExplosionForce (force, transform.position, radius);

				Animation alpha_anim = part.AddComponent<Animation> ();
				alpha_anim.AddClip (anim_helper.getMaterialAlphaAnimation(new string[]{"_Color.a", "_OutlineColor.a"}), "alpha_anim");
				alpha_anim.Play ("alpha_anim");

				Destroy (part, 4f);
			}
			gameObject.SetActive(false);
			yield return new WaitForSeconds(0.5f);
			Destroy(gameObject);
		}
	}

	public void Destruct(){
		StartCoroutine (Destruction ());
	}

}
