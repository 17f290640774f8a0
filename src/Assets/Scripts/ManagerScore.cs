/*
 * Drives the level's score display and end-of-level flow. Update ticks scoreCount up by one toward
 * scoreTarget, ramps the end-screen total toward TotalTargetScore, and runs the continue
 * countdown. WinGame and OverGame both go through CoinCompleteGame, which stops input, may unlock
 * the next level and credits coins worth twice scoreTarget, plus 100 on a first clear.
 * RewardCoinDouble credits the same amount again, and OkContinue spends 800 coins to resume play.
 */
using UnityEngine;
using UnityEngine.UI;
using SA.Common.Models;
using SA.Common.Pattern;
using UnityEngine.SceneManagement;


public class ManagerScore : MonoBehaviour {
	public static ManagerScore Instance;

	public int scoreTarget;
	public int scoreCount;

	public Text scoreText;

	public float timercount;
	public float timerdelay;

	public GameObject canvasLoader;
	public GameObject igLoader;

	/// <summary>
	/// Makes sure the complete value 2 is set only the first time the total is reached on a new
	/// level; later arrivals set 3.
	/// </summary>
	bool isCountOne = false;
	/// <summary>
	/// Set by CoinCompleteGame to freeze the in-play score ramp.
	/// </summary>
	bool isLockCount = false;

	public bool isStartCount = false;

	public bool isnotplus = false;

	public GameObject PanelWinGame;
	
	public Text Earned;
	public int EarnedScore;
	public float timerdelayEndgame;
	public Text Total;
	public int TotalScore;
	public int TotalTargetScore;

	public Animator animCanvas;

	bool isload = false;
	bool isNewCompleteLevel = false;
	bool iswin = false;
	bool isReward = false;
	
	public bool ispause = false;
	
	public GameObject PanelContinue;
	/// <summary>
	/// Seconds left in the continue prompt; Update counts it down while it is above zero.
	/// </summary>
	private float CountContinue = 0;
	public Text TextContinue;

	public Text sumRemainting;

	float timedelaycontinue = 1;
	float timercountcontinue;

	void Awake(){
		Instance = this;
	}

	// Use this for initialization
	void Start () {
		
		AndroidGoogleAnalytics.instance.SendView("Home Screen" + PlayerPrefs.GetInt("openlevel").ToString());
		SetStartSettingSound ();
	}
	
	public void SetStartSettingSound(){
		// Value 0 sets the sound flag, 1 clears it, and any other value leaves it as it is.
		if(PlayerPrefs.GetInt("soundsetting") == 0){
			MusicManager.Instance.isSoundSetting = true;
		}
		else if(PlayerPrefs.GetInt("soundsetting") == 1){
			MusicManager.Instance.isSoundSetting = false;
		}
	}

	// Update is called once per frame
	void Update () {

		// Both ramps in Update share timercount, each resetting it when its own delay passes.
		if(scoreCount < scoreTarget && !isLockCount){
			timercount += Time.deltaTime;
			
			if(timercount > timerdelay) {
				
				timercount = 0;
				scoreCount += 1;
				scoreText.text = scoreCount.ToString();
			}
		}

		if(TotalScore < TotalTargetScore && isStartCount){
			timercount += Time.deltaTime;
			
			if(timercount > timerdelayEndgame) {
				
				timercount = 0;
				
				// Steps by 20, 10 or 5 only while the result stays strictly below the target, then
				// by 1, so it lands exactly on it; for example, from 0 toward 47: 20, 40, 45, 46,
				// 47.
				if(TotalScore + 20 < TotalTargetScore){
					TotalScore+=20;
				}
				else if(TotalScore + 10 < TotalTargetScore){
					TotalScore+=10;
				}
				else if(TotalScore + 5 < TotalTargetScore){
					TotalScore+=5;
				}
				else{
					TotalScore+=1;
				}

				Total.text = TotalScore.ToString();

				// Checked only on the tick that reaches the target. Later arrivals happen when
				// SetNewComplete or RewardCoinDouble raises TotalTargetScore.
				if(TotalScore == TotalTargetScore && isload){

					if(isNewCompleteLevel){
						if(!isCountOne){
							animCanvas.SetInteger("complete", 2);
							isCountOne = true;
						}
						else{
							animCanvas.SetInteger("complete", 3);
						}
					}
					else{
						animCanvas.SetInteger("complete", 1);
					}
				}


			}
		}
		
		if(CountContinue >0){
			timercountcontinue += Time.deltaTime;
			
			if(timercountcontinue > timedelaycontinue) {
				
				timercountcontinue = 0;
				
				CountContinue--;

				// With CountContinue set to 4, this fires after four one-second ticks and ends the
				// game 1.1 seconds later.
				if(CountContinue == 0){
					animCanvas.SetTrigger("continueam");
					Invoke("OverGame", 1.1f);
				}
				
				TextContinue.text = CountContinue.ToString();
				
			}
		}
		
		
	}

	public void SetNewComplete(){

		// isnotplus guards the 100-coin bonus so it is added to the target only once.
		if(isnotplus)
			return;

		TotalTargetScore += 100;
		if(!isReward){
			scoreText.text = (scoreTarget*2 + 100).ToString();
		}
		isnotplus = true;
	}

	void CoinCompleteGame(){
		isLockCount = true;
		Shot.instance.isstoptouche = true;
		Shot.instance.ischeckMouse = true;
		Shot.instance.isTouchEnter = false;

		string scenename = SceneManager.GetActiveScene().name;
		// Takes the scene name from its sixth character on as the level number, so a name like
		// "Level12" gives 12; int.Parse throws if that part is not an integer.
		scenename = scenename.Substring(5);

		// Only a win on a level above the stored openlevel raises it and counts as a new clear.
		if(PlayerPrefs.GetInt("openlevel") < int.Parse(scenename) && iswin){
			PlayerPrefs.SetInt("openlevel", int.Parse(scenename));
			isNewCompleteLevel = true;
		}

		if(!isReward){
			scoreText.text =  (scoreTarget*2).ToString();
		}

		Earned.text = (scoreTarget*2).ToString();
		if(scoreTarget*2 > PlayerPrefs.GetInt("scoreMax")){
			PlayerPrefs.SetInt("scoreMax", scoreTarget*2);
		}
		TotalTargetScore = scoreTarget*2;

		// A new clear credits 100 coins more than it shows in Earned.
		if(isNewCompleteLevel){
			PlayerPrefs.SetInt("coinsum", PlayerPrefs.GetInt("coinsum") + scoreTarget*2 + 100);
			PlayerPrefs.Save();
		}
		else{
			PlayerPrefs.SetInt("coinsum", PlayerPrefs.GetInt("coinsum") + scoreTarget*2);
			PlayerPrefs.Save();
		}

		isload = true;
	}
	
	public void WinGame(){
		animCanvas.SetTrigger("win");
		MusicManager.Instance.Victory();
		MusicManager.Instance.isSoundSetting = false;

		iswin = true;
		CoinCompleteGame();
		UIManaer.Instance.GetButtonReward();
	}


	public void RewardCoinDouble(){
		UIManaer.Instance.RewardWatchAdsDis();
		PlayerPrefs.SetInt("coinsum", PlayerPrefs.GetInt("coinsum") + scoreTarget*2);
		PlayerPrefs.Save();
		
		UIManaer.Instance.FlyTextGamePlay (new Vector3(Total.transform.position.x + 1f, Total.transform.position.y, Total.transform.position.z), scoreTarget*2);
		isReward = true;
		
		if(isNewCompleteLevel){
			// The target becomes twice the earned amount, plus 100 on a new clear.
			TotalTargetScore = scoreTarget*2 + scoreTarget*2 + 100;
			scoreText.text =  (scoreTarget*2 + scoreTarget*2 + 100).ToString();
		}
		else{
			TotalTargetScore = scoreTarget*2 + scoreTarget*2;
			scoreText.text =  (scoreTarget*2 + scoreTarget*2).ToString();
		}
		
	}
	
	public void PauseGame(){
		ispause = true;
		animCanvas.SetBool("pause", true);
		// A time scale of zero also halts the Time.deltaTime ramps in Update.
		Time.timeScale = 0;
	}
	
	public void ContinueGamePlay(){
		ispause = false;
		animCanvas.SetBool("pause", false);

		if(Time.timeScale != 1){
			Time.timeScale = 1;
		}

	}
	
	public void ContinueGame(){
		
		sumRemainting.text = "(" + PlayerPrefs.GetInt("coinsum").ToString() + " )";
		
		animCanvas.SetTrigger("continue");
		CountContinue = 4;
		
	}
	
	public void OverGame(){
		TotalScore = 0;
		animCanvas.SetTrigger("gameover");
		MusicManager.Instance.GameOver();
		MusicManager.Instance.isSoundSetting = false;
		iswin = false;
		CoinCompleteGame();
		
	}

	public void OkContinue(){
		// Resuming costs 800 coins: it refills health, restarts the gun animation and hands
		// control back to the enemy manager. Without enough coins, the rip screen follows 1.1
		// seconds later.
		if(PlayerPrefs.GetInt("coinsum") >= 800){
			CountContinue = 0;
			ManagerHeath.instance.FullHeath();
			Shot.instance.GunAnimationTrue(4);
			PlayerPrefs.SetInt("coinsum", PlayerPrefs.GetInt("coinsum") - 800);
			PlayerPrefs.Save();
			
			animCanvas.SetTrigger("continueam");
			ManagerHeath.instance.iscallcontinue = false;

			ManagerEmnemy.Instance.ContinueGameEmnemy();
		}
		else{
			CountContinue = 0;
			animCanvas.SetTrigger("continueam");
			Invoke("Rip", 1.1f);
			
			
		}
		
	}
	
	public void OKRip(){
		animCanvas.SetTrigger("ripam");
		Invoke("OverGame", 1.1f);
	}
	
	public void Rip(){
		animCanvas.SetTrigger("rip");
	}
	
}
