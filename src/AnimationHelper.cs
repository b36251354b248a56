using UnityEngine;
using System.Collections;

/// <summary>
/// Makes the clips of panels, the score label, doors and fading barrier parts, and swaps panels by
/// their UIPanel alpha.
/// </summary>
public class AnimationHelper {

	/// <summary>
	/// The panel grows from 0.8 past full size and settles at 1 in 0.3 s.
	/// </summary>
	public AnimationClip getPanelAnimation() {
		return getScaleClip("panel_animation", new Keyframe(0f, 0.8f), new Keyframe(0.2f, 1.05f), new Keyframe(0.3f, 1f));
	}

	/// <summary>
	/// The "+100" pops up to the ShowScore label's font size of 20, stays, and shrinks away in 1 s.
	/// </summary>
	public AnimationClip getLabelAnimation() {
		return getScaleClip("show_score", new Keyframe(0f, 0f), new Keyframe(0.15f, 30f), new Keyframe(0.3f, 20f), new Keyframe(0.8f, 20f), new Keyframe(1f, 0f));
	}

	/// <summary>
	/// The door rises 120 units from where it stands in 1 s; played backwards it closes.
	/// </summary>
	public AnimationClip getDoorAnimation(Vector3 position) {
		AnimationClip clip = new AnimationClip();
		clip.name = "door_animation";
		clip.SetCurve("", typeof(Transform), "localPosition.y", new AnimationCurve(new Keyframe(0f, position.y), new Keyframe(1f, position.y + 120f)));
		return clip;
	}

	/// <summary>
	/// Each named material property fades from 1 to 0 over 4 s.
	/// </summary>
	public AnimationClip getMaterialAlphaAnimation(string[] properties) {
		AnimationClip clip = new AnimationClip();
		clip.name = "alpha_anim";
		foreach (string property in properties)
			clip.SetCurve("", typeof(Material), property, new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(4f, 0f)));
		return clip;
	}

	private AnimationClip getScaleClip(string name, params Keyframe[] keys) {
		AnimationClip clip = new AnimationClip();
		clip.name = name;
		clip.SetCurve("", typeof(Transform), "localScale.x", new AnimationCurve(keys));
		clip.SetCurve("", typeof(Transform), "localScale.y", new AnimationCurve(keys));
		return clip;
	}

	/// <summary>
	/// Hides panel from and shows panel to, playing the shown panel's clip.
	/// </summary>
	public void ReplacePanel(string from, string to) {
		GameObject.Find(from).GetComponent<UIPanel>().alpha = 0f;
		GameObject panel = GameObject.Find(to);
		panel.GetComponent<UIPanel>().alpha = 1f;
		panel.animation.Play();
	}

	public IEnumerator ReplacePanelWithDelay(string from, string to, float delay) {
		yield return new WaitForSeconds(delay);
		ReplacePanel(from, to);
	}

	/// <summary>
	/// The first shown panel of the scene, or null when none is shown.
	/// </summary>
	public string getActivePanelName() {
		foreach (UIPanel panel in Resources.FindObjectsOfTypeAll(typeof(UIPanel)))
			if (panel.gameObject.activeInHierarchy && panel.alpha > 0f)
				return panel.name;
		return null;
	}
}
