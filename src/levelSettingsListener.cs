/*
 * Turns each wave event that the level's settings report into a named NotificationCenter post: a
 * wave's start and end keep their names, and a win or a loss goes out as GameWinCondition or
 * GameLoseCondition.
 */
using DarkTonic.CoreGameKit;

// Tells the level's scripts what the waves do, as notifications.
public class levelSettingsListener : LevelSettingsListener {
	public override void WaveStarted () {
		NotificationCenter.DefaultCenter.PostNotification(this, "WaveStarted");
	}
	public override void WaveEnded () {
		NotificationCenter.DefaultCenter.PostNotification(this, "WaveEnded");
	}
	public override void Win () {
		NotificationCenter.DefaultCenter.PostNotification(this, "GameWinCondition");
	}
	public override void GameOver () {
		NotificationCenter.DefaultCenter.PostNotification(this, "GameLoseCondition");
	}
}
