/*
 * Keeps the last awoken instance and forwards a leaderboard request to LeaderboardAndroid.
 */
using UnityEngine;

public class LeaderboardController : MonoBehaviour {

	public static LeaderboardController Instance;
	public LeaderboardAndroid leaderboardAndroid;

	void Awake () {
		Instance = this;
	}

	public void ShowLeaderboar () {
		leaderboardAndroid.Show_LeaderBoard_SignIn (true);
	}
}
