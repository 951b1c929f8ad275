/*
 * Connects to Google Play at start, passes leaderboard and achievement requests to the plugin's
 * singleton manager, and checks each physics step until connected, then submits the saved "score"
 * once.
 */
using UnityEngine;


public class googlePlayServices : MonoBehaviour {

	const string LEADERBOARD_NAME = "High Scores";
	const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
	/// <summary>
	/// Set as soon as a stored score is seen while connected, so later steps skip submission even
	/// if the score changes.
	/// </summary>
	bool submitScore;

   // Use this for initialization
   void Start () {
		DontDestroyOnLoad(this);
		SA_Singleton<GooglePlayConnection>.Instance.Connect ();
   }

	//leaderboard stuff

	public void showLeaderBoard() {
		SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById (LEADERBOARD_ID);
	}

	//achievements

	public void showAchievementsUI() {
		SA_Singleton<GooglePlayManager>.Instance.ShowAchievementsUI ();
	}

	public void unlockAchievement(string achievementName) {
		SA_Singleton<GooglePlayManager>.Instance.UnlockAchievement (achievementName);
	}

	// only submit a score once per play
	void FixedUpdate() {
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED && submitScore == false)
		{
			if (PlayerPrefs.HasKey ("score") == true) 
			{
				submitScore = true;
				// A zero or negative score still sets the flag but is never sent.
				if (PlayerPrefs.GetInt ("score") > 0) 
				{
					SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById (LEADERBOARD_ID, PlayerPrefs.GetInt ("score"));
				}
			}
		}
   }
}
