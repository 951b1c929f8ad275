using UnityEngine;
using UnityEngine.SceneManagement;

public class levelManager : MonoBehaviour {
	// The level being played, taken from the active scene when this wakes.
	public static string levelNamePointer;
	void Awake () {
		levelNamePointer = SceneManager.GetActiveScene().name;
	}
}
