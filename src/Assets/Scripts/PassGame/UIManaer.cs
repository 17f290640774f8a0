/*
 * Runs the gameplay scene's on-screen interface: a pool of floating score texts, buttons that
 * reload, advance or leave the level, and a loading panel whose bar fills while the next scene
 * loads. Every navigation path ends in OpenLevel, which starts a coroutine that hides the particle
 * objects, shows the loader, waits one second and then loads asynchronously. Start must run before
 * the other calls, since it sets the static Instance, fills the text pool from flyText's children
 * and takes the loader panel and fill image from ManagerScore.Instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class UIManaer : MonoBehaviour
{
	public static UIManaer Instance;
	public GameObject PanelWO;
	public GameObject MusicManagerObj;
	public GameObject BuyAmmoObj;
	[HideInInspector]
	public List<GameObject> FlyText = new List<GameObject>();
	public Transform flyText;
	public List<GameObject> ParticalDomSang = new List<GameObject>();
	public GameObject targetCoin;
	public int indexAdsBack;

	//load scene
	public GameObject PanelLoader;
	public Image Igslider;
	private AsyncOperation operation;
	private float progress;
	public GameObject buttonWatchAds;
	public GameObject rewardWatchAds;

	/// <summary>
	/// Reuses the first inactive pooled text by moving it to po, writing index as its text and
	/// activating it; if every text is already active, nothing is shown.
	/// </summary>
	public void FlyTextGamePlay(Vector3 po, int index)
	{
		for (int i = 0; i < FlyText.Count; i++)
		{
			if (!FlyText[i].activeInHierarchy)
			{
				FlyText[i].gameObject.transform.position = po;
				FlyText[i].gameObject.GetComponent<Text>().text = index.ToString();
				FlyText[i].gameObject.SetActive(true);
				break;
			}
		}
	}

	void Start()
	{
		Instance = this;
		for (int i = 0; i < flyText.childCount; i++)
		{
			FlyText.Add(flyText.GetChild(i).gameObject);
		}
		PanelLoader = ManagerScore.Instance.canvasLoader;
		Igslider = ManagerScore.Instance.igLoader.GetComponent<Image>();
		MusicManagerObj = GameObject.FindGameObjectWithTag("musicmanager");
	}

	#region UI
	public void Setting()
	{
		MusicManagerObj.GetComponent<MusicManager>().CanvasSetting();
	}
	public void ReloadSence()
	{
		// Time scale carries over between scenes in Unity, so it is reset to 1 before loading.
		if (Time.timeScale != 1)
			Time.timeScale = 1;
		OpenLevel(SceneManager.GetActiveScene().name);
	}
	public void NextSence()
	{
		string levelName = SceneManager.GetActiveScene().name;
		// Drops the first five characters and adds one to the number, so "level7" gives "7" and
		// then "level8".
		levelName = levelName.Substring(5);
		levelName = "level" + (int.Parse(levelName) + 1).ToString();
		OpenLevel(levelName);
	}
	public void BackStartGame()
	{

		// The three Back methods differ only in the value given to indexChoosePanel before loading
		// StartGame: 0, 2 or 1.
		UIStartGame.indexChoosePanel = 0;
		if (Time.timeScale != 1)
			Time.timeScale = 1;
		OpenLevel("StartGame");
	}
	public void BackShopGame()
	{
		UIStartGame.indexChoosePanel = 2;
		if (Time.timeScale != 1)
			Time.timeScale = 1;
		OpenLevel("StartGame");
	}
	public void BackMenuGame()
	{
		UIStartGame.indexChoosePanel = 1;
		if (Time.timeScale != 1)
			Time.timeScale = 1;
		OpenLevel("StartGame");
	}

	public void SetNewCompleteLevel()
    {
		ManagerScore.Instance.SetNewComplete();
	}
	public void SetStartCount()
	{
		AdmodADS.instance.ShowFullBaner();
		ManagerScore.Instance.isStartCount = true;
	}

	public void OpenLevel(string level)
	{
		StartCoroutine(LoaderAsynchronously(level));
	}
	IEnumerator LoaderAsynchronously(string level)
	{
		for(int i = 0 ;i< ParticalDomSang.Count;i++)
        {
            if(ParticalDomSang[i].gameObject.activeInHierarchy)
            {
				ParticalDomSang[i].gameObject.SetActive(false);
            }
        }
		PanelLoader.SetActive(true);
		yield return new WaitForSeconds(1);
		operation = SceneManager.LoadSceneAsync(level);

		while (!operation.isDone)
		{
			// Unity's async progress stops at 0.9 until the scene activates, so dividing by 0.9
			// maps it to 0 through 1; for example, 0.45 gives a half-filled bar.
			progress = Mathf.Clamp01(operation.progress / .9f);
			Igslider.fillAmount = progress;
			yield return null;
		}

	}
	public void PauseGamePlay()
	{
		ManagerScore.Instance.PauseGame();
		Android_Unity_Ads.ChaPing_Id = 1000;
		Android_Unity_Ads.ChaPingShow();
	}
	public void GetButtonReward()
    {
		// The button is shown only when the reward video reports it is loaded; otherwise the
		// button's state is left unchanged.
		if (AdmodADS.instance.rewardBasedVideo.IsLoaded())
		{
			buttonWatchAds.SetActive(true);
		}
	}
	public void ButtonWatchAdsDis()
	{
		// The button is hidden before the video plays, so only a later GetButtonReward call shows
		// it again.
		buttonWatchAds.SetActive(false);
		AdmodADS.instance.rewardBasedVideo.Show();
	}
	public void RewardWatchAdsDis()
    {
		rewardWatchAds.SetActive(false);
    }
	public void RewardedCoinVideo()
    {
		rewardWatchAds.SetActive(true);
    }
	public void DoubleCoin()
	{
		ManagerScore.Instance.RewardCoinDouble();
	}
	#endregion
}
