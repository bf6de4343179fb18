// Stand-in for the Android plug-in pack's GooglePlayManager and GooglePlayConnection: the leaderboards keep the best
// score per board id and are printed when shown; connect() marks the player connected.
using System;
using System.Collections.Generic;

public class GooglePlayManager : SA_Singleton<GooglePlayManager> {
	public Dictionary<string, int> scores = new Dictionary<string, int>();

	public void submitScoreById(string leaderboardId, int score) {
		int best;
		if (!scores.TryGetValue(leaderboardId, out best) || score > best) scores[leaderboardId] = score;
	}

	public void ShowLeaderBoardsUI() {
		foreach (string id in scores.Keys) ShowLeaderBoardById(id);
	}

	public void ShowLeaderBoardById(string leaderboardId) {
		int best;
		Console.WriteLine("Leaderboard " + leaderboardId + ": " + (scores.TryGetValue(leaderboardId, out best) ? best.ToString() : "no score"));
	}
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection> {
	public bool IsConnected { get; private set; }

	public void connect() {
		IsConnected = true;
		Console.WriteLine("Google Play: connected");
	}
}
