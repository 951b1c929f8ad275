using UnityEngine;

public class Odometer : MonoBehaviour {
	int value;
	// Adds the amount to the level's money and shows it on this object's label.
	public void IncrementJump (int amount) {
		value += amount;
		GetComponent<UILabel>().text = value.ToString();
	}
	public int getValue () {
		return value;
	}
}
