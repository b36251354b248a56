/*
 * Stores an integer and mirrors it into the label on the same object; GetValue clamps negatives to
 * 0, while the label shows the raw value.
 */
using UnityEngine;

public class GameCounter : MonoBehaviour {
	private UILabel counter_label;
	private int value;

    private void Awake () {
		counter_label = gameObject.GetComponent<UILabel>();
	}
	public void SetValue(int value){
		this.value = value;
		counter_label.text = this.value.ToString();
	}
	public int GetValue(){
		return value > 0 ? value : 0;
	}
}
