using UnityEngine;
using DarkTonic.CoreGameKit;

public class UIGameTime : MonoBehaviour {
	public bool showRemaining;
	public int timeLimit = 60;
	float startTime;
	void Start () {
		startTime = Time.time;
	}
	// Whole seconds played, or with showRemaining the seconds left, until the game is over.
	void Update () {
		if (LevelSettings.IsGameOver) return;
		int played = (int)(Time.time - startTime);
		GetComponent<UILabel>().text = (showRemaining ? System.Math.Max(0, timeLimit - played) : played) + " s.";
	}
}
