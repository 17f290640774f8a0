/*
 * Sends the stored best score to a Google Play leaderboard, optionally opening its screen, or
 * starts connecting when not yet connected.
 */
using UnityEngine;
using SA.Common.Pattern;

public class LeaderboardAndroid : MonoBehaviour {

	public string idLeaderboard;

	// Use this for initialization
	void Start () {
		Show_LeaderBoard_SignIn(false);
	}

	public void Show_LeaderBoard_SignIn(bool show){
		if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			GooglePlayManager.Instance.SubmitScoreById( idLeaderboard, PlayerPrefs.GetInt("scoreMax") );
			if(show){
				GooglePlayManager.Instance.ShowLeaderBoardsUI();
			}
		} else {
			// Nothing is submitted on this path; a later call must resubmit.
			GooglePlayConnection.Instance.Connect();
		}
	}
}
