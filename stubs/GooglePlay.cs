// Plain stand-in of the Google Play Games plug-in, a sign-in service: it signs in at once and
// prints what the service is asked.
using System;

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public class SA_Singleton<T> where T : new() {
	static T instance;
	public static T Instance { get { if (instance == null) instance = new T(); return instance; } }
}

public class GooglePlayConnection {
	public static GPConnectionState State = GPConnectionState.STATE_DISCONNECTED;
	public void Connect () { State = GPConnectionState.STATE_CONNECTED; }
}

public class GooglePlayManager {
	public void ShowLeaderBoardById (string id) { Console.WriteLine("Google Play: show leaderboard " + id); }
	public void ShowAchievementsUI () { Console.WriteLine("Google Play: show achievements"); }
	public void UnlockAchievement (string name) { Console.WriteLine("Google Play: unlock achievement " + name); }
	public void UnlockAchievementById (string id) { Console.WriteLine("Google Play: unlock achievement " + id); }
	public void SubmitScoreById (string id, long score) { Console.WriteLine("Google Play: submit score " + score + " to " + id); }
}
