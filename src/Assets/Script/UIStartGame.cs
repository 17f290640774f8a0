/*
 * Runs the main menu of the game: it switches between the start, level-select, shop and settings
 * panels, loads a level scene asynchronously behind a progress bar, and moves the level-select
 * ScrollRect in fixed steps. It also runs a shop whose coin balance, unlocked levels, ammo counts,
 * upgrade tiers and weapon unlocks all live in PlayerPrefs keys. Start writes missing keys with
 * default values, fills the button and icon lists from child transforms, and opens the panel
 * chosen by indexChoosePanel; the purchase handlers rely on those lists being filled first. Prices
 * are stored in the UI Text labels and parsed back at purchase time. After each purchase,
 * SetCoinSum redraws every price label and enabled/disabled button pair.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// A single MonoBehaviour that holds the menu, scrolling and shop logic, mostly wired to UI buttons
/// by inspector references.
/// </summary>
public class UIStartGame : MonoBehaviour {
	/// <summary>
	/// Both labels show the "coinsum" value; SetCoinSum updates them only when CoinSum is assigned.
	/// </summary>
	public Text CoinSum, CoinSumMenu;
	/// <summary>
	/// Containers whose children fill the tier icon lists and the pooled fly-text list in Start.
	/// </summary>
	public Transform TrasIGShotgun, TrasIgUzi, TrasIgM16, TrasIgBoom, TrasIgFire, TrasIgTulanh, FlyTextButton;
	public GameObject MenuGameObj, StartGameObj, ShopGameObj, SettingGameObj, PanelLoader, PanelObj, PanelObjText;
	/// <summary>
	/// Static, so the value is kept when this scene loads again. Start opens the start panel for 0,
	/// the level menu for 1 and the shop for 2; any other value leaves the panels as they are in
	/// the scene.
	/// </summary>
	public static int indexChoosePanel = 0;
	/// <summary>
	/// The name of the scene last requested by OpenLevel or OpenLevelIntro.
	/// </summary>
	string level;
	/// <summary>
	/// Assigned in Start, so it is null before this component has started.
	/// </summary>
	public static UIStartGame ins;
	#region
	/// <summary>
	/// Loads the level whose number is the button label's text, but only when it is at most one
	/// past "openlevel". Example: with openlevel 3, label "4" passes because 3+1 &gt;= 4 and loads
	/// "level4"; label "5" does nothing. A non-numeric label makes int.Parse throw.
	/// </summary>
	public void OpenLevel (Text textIndexLevel) {
		MusicManager.Instance.StartLevel ();
		level = textIndexLevel.text;
		// The music call above runs even when the level is still locked and nothing loads.
		if (PlayerPrefs.GetInt ("openlevel") + 1 >= int.Parse (level)) {
			level = "level" + level;
			StartCoroutine (LoaderAsynchronously (level));
		}
	}

	/// <summary>
	/// Loads the named scene with no unlock check; the caller passes the full scene name.
	/// </summary>
	public void OpenLevelIntro (string textIndexLevel) {
		MusicManager.Instance.StartLevel ();
		level = textIndexLevel;
		StartCoroutine (LoaderAsynchronously (level));
	}

	/// <summary>
	/// A filled Image used as the loading bar; its fillAmount follows the load progress.
	/// </summary>
	public Image Igslider;
	AsyncOperation operation;
	/// <summary>
	/// Normalised load progress from 0 to 1.
	/// </summary>
	float progress;
	[HideInInspector]
	int current;
	/// <summary>
	/// A delay accumulator shared by all four scroll animations in Update.
	/// </summary>
	float timer;
	/// <summary>
	/// Hides any active ParticalDomSang objects and shows the loader panel, then waits one second
	/// before it starts the load. It then updates the bar once per frame until the operation
	/// reports done.
	/// </summary>
	IEnumerator LoaderAsynchronously (string level) {
		for (int a = 0; a < ParticalDomSang.Count; a++) {
			if (ParticalDomSang[a].gameObject.activeInHierarchy) {
				ParticalDomSang[a].gameObject.SetActive (false);
			}
		}
		PanelLoader.SetActive (true);
		// A WaitForSeconds delay scales with Time.timeScale, so a timeScale of zero would hold the
		// loader here.
		yield return new WaitForSeconds (1f);
		// The scene name must be in the build settings, or Unity cannot load it.
		operation = SceneManager.LoadSceneAsync (level);
		while (!operation.isDone) {

			// Calculates the progress
			progress = Mathf.Clamp01 (operation.progress / .9f);
			// AsyncOperation.progress holds at 0.9 until scene activation, so dividing by 0.9 maps
			// that point to a full bar. Example: a raw 0.45 gives a fill of 0.5.
			Igslider.fillAmount = progress;
			yield return null;
		}
	}

	#endregion
	#region
	/// <summary>
	/// Shows the start panel and hides the other three. The null check allows for SettingGameObj
	/// not yet being set, since Start sets it from MusicManager.
	/// </summary>
	public void StartGame () {
		if (!StartGameObj.activeInHierarchy) {
			StartGameObj.SetActive (true);
		}
		if (MenuGameObj.activeInHierarchy) {
			MenuGameObj.SetActive (false);
		}
		if (ShopGameObj.activeInHierarchy) {
			ShopGameObj.SetActive (false);
		}
		if (SettingGameObj != null && SettingGameObj.activeInHierarchy) {
			SettingGameObj.SetActive (false);
		}
	}

	/// <summary>
	/// Shows the level-select menu after the ad call and scrolls it close to the highest unlocked
	/// level.
	/// </summary>
	public void MenuGame () {
		// The id is set on the static field before ChaPingShow is called, so the show call can
		// read it.
		Android_Unity_Ads.ChaPing_Id = 1000;
		Android_Unity_Ads.ChaPingShow ();
		if (StartGameObj.activeInHierarchy) {
			StartGameObj.SetActive (false);
		}
		if (!MenuGameObj.activeInHierarchy) {
			MenuGameObj.SetActive (true);
			// The scroll position is only set when the menu was hidden, so reopening an already
			// visible menu keeps the user's scroll. Examples: openlevel 12 gives 0.033*12+0.053 =
			// 0.449; 7 takes the second branch, 0.231-0.053 = 0.178; 3 gives 0.099; 30 gives 0.99.
			// A missing key reads as 0, which gives 0.
			if (PlayerPrefs.GetInt ("openlevel") >= 10 && PlayerPrefs.GetInt ("openlevel") < 25) {
				myScrollRect.horizontalNormalizedPosition = 0.033f * PlayerPrefs.GetInt ("openlevel") + 0.053f;
			} else if (PlayerPrefs.GetInt ("openlevel") > 5 && PlayerPrefs.GetInt ("openlevel") < 25) {
				myScrollRect.horizontalNormalizedPosition = 0.033f * PlayerPrefs.GetInt ("openlevel") - 0.053f;
			} else {
				myScrollRect.horizontalNormalizedPosition = 0.033f * PlayerPrefs.GetInt ("openlevel");
			}
		}
		if (ShopGameObj.activeInHierarchy) {
			ShopGameObj.SetActive (false);
		}
		if (SettingGameObj != null && SettingGameObj.activeInHierarchy) {
			SettingGameObj.SetActive (false);
		}
	}

	/// <summary>
	/// Shows the shop panel, hides the others, then calls the ad with id 1001.
	/// </summary>
	public void ShopGame () {
		if (StartGameObj.activeInHierarchy) {
			StartGameObj.SetActive (false);
		}
		if (MenuGameObj.activeInHierarchy) {
			MenuGameObj.SetActive (false);
		}
		if (!ShopGameObj.activeInHierarchy) {
			ShopGameObj.SetActive (true);
		}
		if (SettingGameObj != null && SettingGameObj.activeInHierarchy) {
			SettingGameObj.SetActive (false);
		}
		Android_Unity_Ads.ChaPing_Id = 1001;
		Android_Unity_Ads.ChaPingShow ();
	}

	/// <summary>
	/// Opens settings over the current panel without hiding anything, then calls the ad with id
	/// 1001.
	/// </summary>
	public void SettingGame () {
		SettingGameObj.SetActive (true);
		Android_Unity_Ads.ChaPing_Id = 1001;
		Android_Unity_Ads.ChaPingShow ();
	}
	#endregion

	#region
	/// <summary>
	/// Level button rows. Start joins their children in this order into SumButtonLevel, so the
	/// order of the children sets each level's number.
	/// </summary>
	public Transform TrasIGLevel1, TrasIGLevel2, TrasIGLevel3, TrasIGLevel4, TrasIGLevel5;
	public ScrollRect myScrollRect;
	/// <summary>
	/// Set by the step methods and cleared by Update when the step's target is reached.
	/// </summary>
	bool isscroll, isscrolldown;
	/// <summary>
	/// Target scroll positions for a one-stop step right and left.
	/// </summary>
	float indexnext, indexdown;
	/// <summary>
	/// Sets the target to the next stop strictly above the current position, rounded to two
	/// decimals. The stops are 0.09, 0.25, 0.5, 0.65, 0.85 and 1. Example: at 0.30 the target is
	/// 0.5; at exactly 0.25 it is also 0.5, because the test is strict. At 1 or above no branch
	/// matches, so the target stays at the current value and Update clears the flag on the next
	/// frame.
	/// </summary>
	public void UpMenu () {
		// The position is rounded to hundredths because Update moves it in steps of 0.01 and
		// compares it to these stops.
		indexnext = Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f;
		if (Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f < 0.09) {
			indexnext = 0.09f;
		} else if (Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f < 0.25) {
			indexnext = 0.25f;
		} else if (Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f < 0.5) {
			indexnext = 0.5f;
		} else if (Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f < 0.65) {
			indexnext = 0.65f;
		} else if (Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f < 0.85) {
			indexnext = 0.85f;
		} else if (Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f < 1f) {
			indexnext = 1f;
		}

		isscroll = true;
	}

	/// <summary>
	/// Works like UpMenu but to the left, and uses &lt;= so a position sitting on a stop goes one
	/// stop lower. Example: 0.25 gives 0.09, 0.30 gives 0.25, and anything at or below 0.09 gives
	/// 0.
	/// </summary>
	public void DownMenu () {
		indexdown = Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f;
		if (Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f <= 0.09) {
			indexdown = 0f;
		} else if (Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f <= 0.25) {
			indexdown = 0.09f;
		} else if (Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f <= 0.5) {
			indexdown = 0.25f;
		} else if (Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f <= 0.65) {
			indexdown = 0.5f;
		} else if (Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f <= 0.85) {
			indexdown = 0.65f;
		} else if (Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f <= 1f) {
			indexdown = 0.85f;
		}
		isscrolldown = true;
	}

	/// <summary>
	/// The same flags and targets as above, for the larger stops 0.34, 0.73 and 1.
	/// </summary>
	bool isscrollupfaster, isscrolldownfaster;
	float indexnextupfaster, indexdownfaster;
	/// <summary>
	/// Example: from 0.20 the target is 0.34; from 0.34 it is 0.73, because the test is strict.
	/// </summary>
	public void UpFasterMenu () {
		indexnextupfaster = Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f;
		if (Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f < 0.34f) {
			indexnextupfaster = 0.34f;
		}
		else if (Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f < 0.73f) {
			indexnextupfaster = 0.73f;
		}
		else if (Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f < 1f) {
			indexnextupfaster = 1f;
		}
		isscrollupfaster = true;
	}

	/// <summary>
	/// Example: from 0.73 the target is 0.34, since 0.73 &lt;= 0.73; from 0.20 it is 0.
	/// </summary>
	public void DownFasterMenu () {
		indexdownfaster = Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f;
		if (Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f <= 0.34f) {
			indexdownfaster = 0f;
		}
		else if (Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f <= 0.73f) {
			indexdownfaster = 0.34f;
		}

		else if (Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f <= 1f) {
			indexdownfaster = 0.73f;
		}

		isscrolldownfaster = true;
	}

	/// <summary>
	/// Each step moves the position by 0.01 once the shared timer passes 0.02 seconds. A move from
	/// 0.25 to 0.5 therefore takes 25 steps, about half a second at a high frame rate.
	/// </summary>
	float timerDelay = 0.02f;
	int indexscroll = 10;
	/// <summary>
	/// Runs up to four step animations in turn. Each one moves the ScrollRect by 0.01 toward its
	/// target while its flag is set, and clears the flag once the rounded position has reached the
	/// target. All four share one timer, so two animations running at once share the same delay.
	/// </summary>
	private void Update () {
		// 40->0.09   75->0.25  116-> 0.5  151-> 0.65  186-> 0.85 221->1
		if (Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f < indexnext && isscroll) {
			timer += Time.deltaTime;
			if (timer > timerDelay) {
				timer = 0;
				// The value is rounded to hundredths after each move, so float error cannot step
				// past a stop such as 0.25 and keep the loop running.
				myScrollRect.horizontalNormalizedPosition = Mathf.Round ((myScrollRect.horizontalNormalizedPosition + 0.01f) * 100f) / 100f;
			}
			// Also stops the animation once the position passes the right end.
			if (Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f > 1f || indexnext > 1f) {
				isscroll = false;
			}
		} else if (isscroll) {
			isscroll = false;
		}
		// The mirror of the block above: it moves left while the position is above indexdown.
		if (Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f > indexdown && isscrolldown) {
			timer += Time.deltaTime;
			if (timer > timerDelay) {
				timer = 0;
				myScrollRect.horizontalNormalizedPosition = Mathf.Round ((myScrollRect.horizontalNormalizedPosition - 0.01f) * 100f) / 100f;
			}
			if (Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f < 0f || indexdown < 0f) {
				isscrolldown = false;
			}
		} else if (isscrolldown) {
			isscrolldown = false;
		}
		// The same leftward movement as above, toward the larger stops.
		if (Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f > indexdownfaster && isscrolldownfaster) {
			timer += Time.deltaTime;
			if (timer > timerDelay) {
				timer = 0;
				myScrollRect.horizontalNormalizedPosition = Mathf.Round ((myScrollRect.horizontalNormalizedPosition - 0.01f) * 100f) / 100f;
			}
			if (Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f < 0f || indexdownfaster < 0f) {
				isscrolldownfaster = false;
			}
		} else if (isscrolldownfaster) {
			isscrolldownfaster = false;
		}
		// The rightward movement toward the larger stops.
		if (Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f < indexnextupfaster && isscrollupfaster) {
			timer += Time.deltaTime;
			if (timer > timerDelay) {
				timer = 0;
				myScrollRect.horizontalNormalizedPosition = Mathf.Round ((myScrollRect.horizontalNormalizedPosition + 0.01f) * 100f) / 100f;
			}
			if (Mathf.Round (myScrollRect.horizontalNormalizedPosition * 100f) / 100f > 1f || indexnextupfaster > 1f) {
				isscrolldownfaster = false;
			}
		} else if (isscrollupfaster) {
			isscrollupfaster = false;
		}
	}
	#endregion
	/// <summary>
	/// Tier icons for each weapon. For a weapon at upgrade level n, the first n icons are switched
	/// on.
	/// </summary>
	public List<GameObject> IgShotgun = new List<GameObject> ();
	public List<GameObject> IgUzi = new List<GameObject> ();
	public List<GameObject> IgM16 = new List<GameObject> ();
	public List<GameObject> IgBoom = new List<GameObject> ();
	public List<GameObject> IgFire = new List<GameObject> ();
	public List<GameObject> IgTulanh = new List<GameObject> ();
	/// <summary>
	/// A pool of floating price texts reused in turn by FlyText.
	/// </summary>
	public List<GameObject> SumFlyText = new List<GameObject> ();

	/// <summary>
	/// Objects that LoaderAsynchronously hides before it shows the loading panel.
	/// </summary>
	public List<GameObject> ParticalDomSang = new List<GameObject> ();
	/// <summary>
	/// Start sets the menu up from saved state. Its order matters: SettingGameObj is taken from
	/// MusicManager before a panel is chosen, the lists are filled before any Set* method indexes
	/// them, and every key is created before SetCoinSum reads it.
	/// </summary>
	private void Start () {
		ins = this;

		// On the first run "intro" is created as 0, so the intro object is shown and the animator
		// gets the "intro" trigger. Intro() later sets it to 1.
		if (!PlayerPrefs.HasKey ("intro")) {
			PlayerPrefs.SetInt ("intro", 0);
			PlayerPrefs.Save ();
		}
		if (PlayerPrefs.GetInt ("intro") == 0) {
			objIntro.SetActive (true);
			animCanvas.SetTrigger ("intro");
		} else {
			if (objIntro.activeInHierarchy) {
				objIntro.SetActive (false);
			}
		}
		if (!PlayerPrefs.HasKey ("coinsum")) {
			PlayerPrefs.SetInt ("coinsum", 0);
			PlayerPrefs.Save ();
		}
		MusicManager.Instance.SetStartSettingSound ();
		// The settings panel comes from MusicManager and not from the inspector, so the value set
		// in the inspector is replaced here.
		SettingGameObj = MusicManager.Instance.canvasSetting;
		// MenuGame may read "openlevel" before the default below is written; a missing key reads
		// as 0 either way.
		if (indexChoosePanel == 0) {
			StartGame ();
		} else if (indexChoosePanel == 1) {
			MenuGame ();
		} else if (indexChoosePanel == 2) {
			ShopGame ();
		}

		if (!PlayerPrefs.HasKey ("openlevel")) {
			PlayerPrefs.SetInt ("openlevel", 0);
			PlayerPrefs.Save ();
		}

		// The five rows are joined in order, so the first child of row 1 is level 1. Row sizes
		// decide where each later level starts.
		for (int a = 0; a < TrasIGLevel1.childCount; a++) {
			SumButtonLevel.Add (TrasIGLevel1.GetChild (a).gameObject);
		}
		for (int a = 0; a < TrasIGLevel2.childCount; a++) {
			SumButtonLevel.Add (TrasIGLevel2.GetChild (a).gameObject);
		}
		for (int a = 0; a < TrasIGLevel3.childCount; a++) {
			SumButtonLevel.Add (TrasIGLevel3.GetChild (a).gameObject);
		}
		for (int a = 0; a < TrasIGLevel4.childCount; a++) {
			SumButtonLevel.Add (TrasIGLevel4.GetChild (a).gameObject);
		}
		for (int a = 0; a < TrasIGLevel5.childCount; a++) {
			SumButtonLevel.Add (TrasIGLevel5.GetChild (a).gameObject);
		}
		// Child 3 of each button is its number label, set to the button's index plus 1.
		for (int a = 0; a < SumButtonLevel.Count; a++) {
			SumButtonLevel[a].transform.GetChild (3).gameObject.GetComponent<Text> ().text = (a + 1) + "";
		}
		// Levels 1 to openlevel+1 have their child 2 hidden; the button at index openlevel gets
		// child 0 shown. Example: with openlevel 4, buttons 1 to 5 have child 2 hidden and button
		// 5 shows child 0. This needs at least openlevel+1 buttons.
		if (PlayerPrefs.GetInt ("openlevel") < 30) {
			for (int a = 0; a < PlayerPrefs.GetInt ("openlevel") + 1; a++) {
				SumButtonLevel[a].gameObject.transform.GetChild (2).gameObject.SetActive (false);
			}
			SumButtonLevel[PlayerPrefs.GetInt ("openlevel")].gameObject.transform.GetChild (0).gameObject.SetActive (true);
		} else if (PlayerPrefs.GetInt ("openlevel") >= 30) { //sum level
			for (int a = 0; a < SumButtonLevel.Count; a++) {
				SumButtonLevel[a].gameObject.transform.GetChild (2).gameObject.SetActive (false);
			}
		}

		// Children are added in order, and FlyText cycles through them in that order.
		for (int a = 0; a < FlyTextButton.childCount; a++) {
			SumFlyText.Add (FlyTextButton.GetChild (a).gameObject);
		}
		// The loops start at child 1, so child 0 of each container is not in the list and
		// IgShotgun[0] is the container's second child.
		for (int a = 1; a < TrasIGShotgun.childCount; a++) {
			IgShotgun.Add (TrasIGShotgun.GetChild (a).gameObject);
		}
		for (int a = 1; a < TrasIgUzi.childCount; a++) {
			IgUzi.Add (TrasIgUzi.GetChild (a).gameObject);
		}
		for (int a = 1; a < TrasIgM16.childCount; a++) {
			IgM16.Add (TrasIgM16.GetChild (a).gameObject);
		}
		for (int a = 1; a < TrasIgBoom.childCount; a++) {
			IgBoom.Add (TrasIgBoom.GetChild (a).gameObject);
		}
		for (int a = 1; a < TrasIgFire.childCount; a++) {
			IgFire.Add (TrasIgFire.GetChild (a).gameObject);
		}
		for (int a = 1; a < TrasIgTulanh.childCount; a++) {
			IgTulanh.Add (TrasIgTulanh.GetChild (a).gameObject);
		}
		if (!PlayerPrefs.HasKey ("countbigclip")) {
			PlayerPrefs.SetInt ("countbigclip", 0);
			PlayerPrefs.Save ();
		}
		if (!PlayerPrefs.HasKey ("uziunlock")) {
			PlayerPrefs.SetInt ("uziunlock", 0);
			PlayerPrefs.Save ();
		}
		// An unlock overlay is hidden when either this screen's unlock key or the "gun2" key is 1.
		if (PlayerPrefs.GetInt ("uziunlock") == 1 || PlayerPrefs.GetInt ("gun2") == 1) {
			UziUnlocknow.SetActive (false);
		}
		if (!PlayerPrefs.HasKey ("m16unlock")) {
			PlayerPrefs.SetInt ("m16unlock", 0);
			PlayerPrefs.Save ();
		}
		if (PlayerPrefs.GetInt ("m16unlock") == 1 || PlayerPrefs.GetInt ("gun3") == 1) {
			M16Unlocknow.SetActive (false);
		}
		if (!PlayerPrefs.HasKey ("boomunlock")) {
			PlayerPrefs.SetInt ("boomunlock", 0);
			PlayerPrefs.Save ();
		}
		if (PlayerPrefs.GetInt ("boomunlock") == 1 || PlayerPrefs.GetInt ("boom") == 1) {
			BoomUnlocknow.SetActive (false);
		}
		if (!PlayerPrefs.HasKey ("fireunlock")) {
			PlayerPrefs.SetInt ("fireunlock", 0);
			PlayerPrefs.Save ();
		}
		if (PlayerPrefs.GetInt ("fireunlock") == 1 || PlayerPrefs.GetInt ("fire") == 1) {
			FireUnlocknow.SetActive (false);
		}
		if (!PlayerPrefs.HasKey ("tulanhunlock")) {
			PlayerPrefs.SetInt ("tulanhunlock", 0);
			PlayerPrefs.Save ();
		}
		if (PlayerPrefs.GetInt ("tulanhunlock") == 1 || PlayerPrefs.GetInt ("tulanh") == 1) {
			TulanhUnlocknow.SetActive (false);
		}
		// The ammo counters start at 0. The buy methods raise them; Set*Ammo displays them.
		if (!PlayerPrefs.HasKey ("countgun2")) {
			PlayerPrefs.SetInt ("countgun2", 0);
			PlayerPrefs.Save ();
		}
		if (!PlayerPrefs.HasKey ("countgun3")) {
			PlayerPrefs.SetInt ("countgun3", 0);
			PlayerPrefs.Save ();
		}
		if (!PlayerPrefs.HasKey ("countfire")) {
			PlayerPrefs.SetInt ("countfire", 0);
			PlayerPrefs.Save ();
		}
		if (!PlayerPrefs.HasKey ("countboom")) {
			PlayerPrefs.SetInt ("countboom", 0);
			PlayerPrefs.Save ();
		}
		if (!PlayerPrefs.HasKey ("counttulanh")) {
			PlayerPrefs.SetInt ("counttulanh", 0);
			PlayerPrefs.Save ();
		}
		// Runs before the upgrade keys are created; a missing key reads as 0, which is the same as
		// the default written below.
		SetCoinSum ();
		if (!PlayerPrefs.HasKey ("upgradeshotgun")) {
			PlayerPrefs.SetInt ("upgradeshotgun", 0);
			PlayerPrefs.Save ();
		}
		if (!PlayerPrefs.HasKey ("upgradeuzi")) {
			PlayerPrefs.SetInt ("upgradeuzi", 0);
			PlayerPrefs.Save ();
		}
		if (!PlayerPrefs.HasKey ("upgradem16")) {
			PlayerPrefs.SetInt ("upgradem16", 0);
			PlayerPrefs.Save ();
		}
		if (!PlayerPrefs.HasKey ("upgradeboom")) {
			PlayerPrefs.SetInt ("upgradeboom", 0);
			PlayerPrefs.Save ();
		}
		if (!PlayerPrefs.HasKey ("upgradefire")) {
			PlayerPrefs.SetInt ("upgradefire", 0);
			PlayerPrefs.Save ();
		}
		if (!PlayerPrefs.HasKey ("upgradetulanh")) {
			PlayerPrefs.SetInt ("upgradetulanh", 0);
			PlayerPrefs.Save ();
		}

		// Opens the weapons tab. It does nothing if WeaponsObj is already active.
		StoreWeapons ();
	}
	/// <summary>
	/// Redraws both coin labels, then refreshes every price label and every enabled/disabled button
	/// pair from the current PlayerPrefs. Each purchase calls this after saving, so all buttons
	/// reflect the new balance, not just the one pressed.
	/// </summary>
	public void SetCoinSum () {
		if (CoinSum) {
			CoinSum.text = PlayerPrefs.GetInt ("coinsum") + "";
			CoinSumMenu.text = PlayerPrefs.GetInt ("coinsum") + "";
		}
		// Each Set* call writes its price text before SetXanhXam parses it, so the label already
		// shows the tier's price when it is compared with the balance.
		SetMaxBigClip ();
		ShotgunUpgrade ();
		SetUziAmmo ();
		SetUziUpgrade ();
		SetM16Ammo ();
		SetM16Upgrade ();
		SetBoomAmmo ();
		SetBoomUpgrade ();
		SetFireAmmo ();
		SetFireUpgrade ();
		SetTulanhAmmo ();
		SetTulanhUpgrade ();
	}
	public GameObject WeaponsObj, ExplosionObj;
	/// <summary>
	/// Shows the weapons tab, hides explosions, swaps the Xanh/Xam tab pairs and redraws the
	/// prices. It does nothing if the tab is already active.
	/// </summary>
	public void StoreWeapons () {
		if (!WeaponsObj.activeInHierarchy) {
			WeaponsObj.SetActive (true);
			ExplosionObj.SetActive (false);
			SetCoinSum ();
			XanhWeapons.SetActive (true);
			XamWeapons.SetActive (false);
			XanhExplosion.SetActive (false);
			XamExplosion.SetActive (true);
		}
	}
	/// <summary>
	/// The explosion-tab counterpart of StoreWeapons, with every toggle reversed.
	/// </summary>
	public void StoreExplosion () {
		if (!ExplosionObj.activeInHierarchy) {
			WeaponsObj.SetActive (false);
			ExplosionObj.SetActive (true);
			SetCoinSum ();
			XanhWeapons.SetActive (false);
			XamWeapons.SetActive (true);
			XanhExplosion.SetActive (true);
			XamExplosion.SetActive (false);
		}
	}

	/// <summary>
	/// Paired objects for each tab and each shop button. In every pair shown, exactly one object is
	/// active at a time.
	/// </summary>
	public GameObject XanhWeapons, XamWeapons, XanhExplosion, XamExplosion;
	public Text BigClipText, BigClipCoin, ShotUpgradeCoin;
	public GameObject XanhShotGunClip, XamShotGunClip, XanhShotGunUpgrade, XamShotGunUpgrade;

	/// <summary>
	/// Buys the next clip size for the price on BigClipCoin, up to 6 purchases. The count check
	/// comes first, and &amp;&amp; stops before int.Parse could reach the "MAX" label. Example:
	/// with count 2 the price is 1000; with 1500 coins the buy leaves 500 coins and count 3.
	/// </summary>
	public void BigClip () {
		if (PlayerPrefs.GetInt ("countbigclip") < 6 &&  PlayerPrefs.GetInt ("coinsum") >= int.Parse (BigClipCoin.text.ToString ())) {
			FlyText (BigClipCoin);
			PlayerPrefs.SetInt ("coinsum", PlayerPrefs.GetInt ("coinsum") - int.Parse (BigClipCoin.text.ToString ()));
			PlayerPrefs.SetInt ("countbigclip", PlayerPrefs.GetInt ("countbigclip") + 1);
			PlayerPrefs.Save ();
			SetMaxBigClip ();
			SetCoinSum ();
		}
	}

	/// <summary>
	/// Maps the purchase count to the next price and to the clip size shown. Count 0 has no case,
	/// so both labels keep the values set in the scene.
	/// </summary>
	void SetMaxBigClip () {
		if (PlayerPrefs.GetInt ("countbigclip") == 1) {
			BigClipCoin.text = "800";
			BigClipText.text = "7";
		} else if (PlayerPrefs.GetInt ("countbigclip") == 2) {
			BigClipCoin.text = "1000";
			BigClipText.text = "8";
		} else if (PlayerPrefs.GetInt ("countbigclip") == 3) {
			BigClipCoin.text = "1000";
			BigClipText.text = "9";
		} else if (PlayerPrefs.GetInt ("countbigclip") == 4) {
			BigClipCoin.text = "2000";
			BigClipText.text = "10";
		} else if (PlayerPrefs.GetInt ("countbigclip") == 5) {
			BigClipCoin.text = "3000";
			BigClipText.text = "11";
		} else if (PlayerPrefs.GetInt ("countbigclip") == 6) {
			BigClipCoin.text = "MAX";
			BigClipText.text = "12";
		}
		// Below 6 the button follows the balance; at 6 the "MAX" label is not parsed and the
		// button is held in its Xam state.
		if (PlayerPrefs.GetInt ("countbigclip") < 6) {
			SetXanhXam (int.Parse (BigClipCoin.text.ToString ()), XanhShotGunClip, XamShotGunClip);
		} else {
			if (!XamShotGunClip.activeInHierarchy) {
				XanhShotGunClip.gameObject.SetActive (false);
				XamShotGunClip.gameObject.SetActive (true);
			}
		}
	}
	/// <summary>
	/// Buys one shotgun upgrade tier, up to 5 tiers, priced from ShotUpgradeCoin. It deducts the
	/// price, saves, then redraws.
	/// </summary>
	public void UpgradeDame () {
		if (PlayerPrefs.GetInt ("upgradeshotgun") < 5 && PlayerPrefs.GetInt ("coinsum") >= int.Parse (ShotUpgradeCoin.text.ToString ())) {
			FlyText (ShotUpgradeCoin);
			PlayerPrefs.SetInt ("coinsum", PlayerPrefs.GetInt ("coinsum") - int.Parse (ShotUpgradeCoin.text.ToString ()));
			PlayerPrefs.SetInt ("upgradeshotgun", PlayerPrefs.GetInt ("upgradeshotgun") + 1);
			PlayerPrefs.Save ();
			ShotgunUpgrade ();
			SetCoinSum ();
		}
	}
	/// <summary>
	/// Shows Xanh when the price is at most the coin balance, and Xam otherwise. The two tests
	/// cover every case, so exactly one object is active. Example: price 800 with 800 coins shows
	/// Xanh; with 799 coins it shows Xam.
	/// </summary>
	public void SetXanhXam (int coinbutton, GameObject Xanh, GameObject Xam) {
		if (coinbutton <= PlayerPrefs.GetInt ("coinsum")) {
			if (!Xanh.activeInHierarchy) {
				Xanh.SetActive (true);
			}
			if (Xam.activeInHierarchy) {
				Xam.SetActive (false);
			}
		}
		if (coinbutton > PlayerPrefs.GetInt ("coinsum")) {
			if (Xanh.activeInHierarchy) {
				Xanh.SetActive (false);
			}
			if (!Xam.activeInHierarchy) {
				Xam.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Tier n sets the price of the next tier and switches on the first n IgShotgun icons;
	/// IgShotgun needs at least 5 entries. The prices run 1200, 3000, 6000 and 10000, then "MAX" at
	/// tier 5. At tier 0 no icon is touched and the scene-set price stays.
	/// </summary>
	void ShotgunUpgrade () {
		if (PlayerPrefs.GetInt ("upgradeshotgun") == 1) {
			ShotUpgradeCoin.text = "1200";
			if (!IgShotgun[0].activeInHierarchy) {
				IgShotgun[0].gameObject.SetActive (true);
			}
		} else if (PlayerPrefs.GetInt ("upgradeshotgun") == 2) {
			ShotUpgradeCoin.text = "3000";
			for (int a = 0; a < 2; a++) {
				if (!IgShotgun[a].activeInHierarchy) {
					IgShotgun[a].gameObject.SetActive (true);
				}
			}
		} else if (PlayerPrefs.GetInt ("upgradeshotgun") == 3) {
			ShotUpgradeCoin.text = "6000";
			for (int a = 0; a < 3; a++) {
				if (!IgShotgun[a].activeInHierarchy) {
					IgShotgun[a].gameObject.SetActive (true);
				}
			}
		} else if (PlayerPrefs.GetInt ("upgradeshotgun") == 4) {
			ShotUpgradeCoin.text = "10000";
			for (int a = 0; a < 4; a++) {
				if (!IgShotgun[a].activeInHierarchy) {
					IgShotgun[a].gameObject.SetActive (true);
				}
			}
		} else if (PlayerPrefs.GetInt ("upgradeshotgun") == 5) {
			ShotUpgradeCoin.text = "MAX";
			for (int a = 0; a < 5; a++) {
				if (!IgShotgun[a].activeInHierarchy) {
					IgShotgun[a].gameObject.SetActive (true);
				}
			}
		}
		// The tier check keeps "MAX" from reaching int.Parse.
		if (PlayerPrefs.GetInt ("upgradeshotgun") < 5) {
			SetXanhXam (int.Parse (ShotUpgradeCoin.text.ToString ()), XanhShotGunUpgrade, XamShotGunUpgrade);
		} else {
			if (!XamShotGunUpgrade.activeInHierarchy) {
				XanhShotGunUpgrade.gameObject.SetActive (false);
				XamShotGunUpgrade.gameObject.SetActive (true);
			}
		}
	}

	public Text uziAmmoText, uziAmmoCoin, uziUpgrade;
	public GameObject XanhUziAmmom, XamUziAmmo, XanhUziUpgrade, XamUziUpgrade;
	/// <summary>
	/// Adds 32 Uzi rounds per purchase, up to a total of 480. Example: at 448 the count becomes
	/// 480; at 464 the buy is refused, because 496 &gt; 480.
	/// </summary>
	public void BuyAmmoUzi () {
		if (PlayerPrefs.GetInt ("countgun2") <= 480 && (PlayerPrefs.GetInt ("countgun2") + 32) <= 480 && PlayerPrefs.GetInt ("coinsum") >= int.Parse (uziAmmoCoin.text.ToString ())) {
			FlyText (uziAmmoCoin);
			PlayerPrefs.SetInt ("coinsum", PlayerPrefs.GetInt ("coinsum") - int.Parse (uziAmmoCoin.text.ToString ()));
			PlayerPrefs.SetInt ("countgun2", PlayerPrefs.GetInt ("countgun2") + 32);
			PlayerPrefs.Save ();
			SetUziAmmo ();
			SetCoinSum ();
		}

	}

	/// <summary>
	/// Shows the current Uzi count and sets the buy button from the fixed price on uziAmmoCoin.
	/// </summary>
	void SetUziAmmo () {
		uziAmmoText.text = PlayerPrefs.GetInt ("countgun2") + "";
		SetXanhXam (int.Parse (uziAmmoCoin.text.ToString ()), XanhUziAmmom, XamUziAmmo);
	}

	/// <summary>
	/// Buys one Uzi upgrade tier, up to 5 tiers, priced from uziUpgrade.
	/// </summary>
	public void UziUpgrade () {
		if (PlayerPrefs.GetInt ("upgradeuzi") < 5 && PlayerPrefs.GetInt ("coinsum") >= int.Parse (uziUpgrade.text.ToString ())) {
			FlyText (uziUpgrade);
			PlayerPrefs.SetInt ("coinsum", PlayerPrefs.GetInt ("coinsum") - int.Parse (uziUpgrade.text.ToString ()));
			PlayerPrefs.SetInt ("upgradeuzi", PlayerPrefs.GetInt ("upgradeuzi") + 1);
			PlayerPrefs.Save ();
			SetUziUpgrade ();
			SetCoinSum ();
		}
	}

	/// <summary>
	/// The same tier mapping as ShotgunUpgrade, with prices 5000, 10000, 15000 and 18000, then
	/// "MAX" at tier 5.
	/// </summary>
	void SetUziUpgrade () {
		if (PlayerPrefs.GetInt ("upgradeuzi") == 1) {
			uziUpgrade.text = "5000";
			if (!IgUzi[0].activeInHierarchy) {
				IgUzi[0].gameObject.SetActive (true);
			}
		} else if (PlayerPrefs.GetInt ("upgradeuzi") == 2) {
			uziUpgrade.text = "10000";
			for (int a = 0; a < 2; a++) {
				if (!IgUzi[a].activeInHierarchy) {
					IgUzi[a].gameObject.SetActive (true);
				}
			}
		} else if (PlayerPrefs.GetInt ("upgradeuzi") == 3) {
			uziUpgrade.text = "15000";
			for (int a = 0; a < 3; a++) {
				if (!IgUzi[a].activeInHierarchy) {
					IgUzi[a].gameObject.SetActive (true);
				}
			}
		} else if (PlayerPrefs.GetInt ("upgradeuzi") == 4) {
			uziUpgrade.text = "18000";
			for (int a = 0; a < 4; a++) {
				if (!IgUzi[a].activeInHierarchy) {
					IgUzi[a].gameObject.SetActive (true);
				}
			}
		} else if (PlayerPrefs.GetInt ("upgradeuzi") == 5) {
			uziUpgrade.text = "MAX";
			for (int a = 0; a < 5; a++) {
				if (!IgUzi[a].activeInHierarchy) {
					IgUzi[a].gameObject.SetActive (true);
				}
			}
		}
		if (PlayerPrefs.GetInt ("upgradeuzi") < 5) {
			SetXanhXam (int.Parse (uziUpgrade.text.ToString ()), XanhUziUpgrade, XamUziUpgrade);
		} else {
			if (!XamUziUpgrade.activeInHierarchy) {
				XanhUziUpgrade.gameObject.SetActive (false);
				XamUziUpgrade.gameObject.SetActive (true);
			}
		}
	}
	public Text m16AmmoText, m16AmmoCoin, m16Upgrade;
	public GameObject XanhM16Ammom, XamM16Ammo, XanhM16Upgrade, XamM16Upgrade;
	/// <summary>
	/// Adds 28 M16 rounds per purchase, up to a total of 420. Example: 392 becomes 420, and 400 is
	/// refused because 428 &gt; 420.
	/// </summary>
	public void BuyAmmoM16 () {
		if (PlayerPrefs.GetInt ("countgun3") <= 420 && (PlayerPrefs.GetInt ("countgun3") + 28) <= 420 && PlayerPrefs.GetInt ("coinsum") >= int.Parse (m16AmmoCoin.text.ToString ())) {
			FlyText (m16AmmoCoin);
			PlayerPrefs.SetInt ("coinsum", PlayerPrefs.GetInt ("coinsum") - int.Parse (m16AmmoCoin.text.ToString ()));
			PlayerPrefs.SetInt ("countgun3", PlayerPrefs.GetInt ("countgun3") + 28);
			PlayerPrefs.Save ();
			SetM16Ammo ();
			SetCoinSum ();
		}
	}

	/// <summary>
	/// Shows the current M16 count and sets the buy button from m16AmmoCoin's price.
	/// </summary>
	void SetM16Ammo () {
		m16AmmoText.text = PlayerPrefs.GetInt ("countgun3") + "";
		SetXanhXam (int.Parse (m16AmmoCoin.text.ToString ()), XanhM16Ammom, XamM16Ammo);
	}

	/// <summary>
	/// Buys one M16 upgrade tier, up to 5 tiers, priced from m16Upgrade.
	/// </summary>
	public void M16Upgrade () {
		if (PlayerPrefs.GetInt ("upgradem16") < 5 && PlayerPrefs.GetInt ("coinsum") >= int.Parse (m16Upgrade.text.ToString ())) {
			FlyText (m16Upgrade);
			PlayerPrefs.SetInt ("coinsum", PlayerPrefs.GetInt ("coinsum") - int.Parse (m16Upgrade.text.ToString ()));
			PlayerPrefs.SetInt ("upgradem16", PlayerPrefs.GetInt ("upgradem16") + 1);
			PlayerPrefs.Save ();
			SetM16Upgrade ();
			SetCoinSum ();
		}
	}

	/// <summary>
	/// Prices run 5500, 11000, 15500 and 18500, then "MAX" at tier 5, switching on the first n
	/// IgM16 icons.
	/// </summary>
	void SetM16Upgrade () {
		if (PlayerPrefs.GetInt ("upgradem16") == 1) {
			m16Upgrade.text = "5500";
			if (!IgM16[0].activeInHierarchy) {
				IgM16[0].gameObject.SetActive (true);
			}
		} else if (PlayerPrefs.GetInt ("upgradem16") == 2) {
			m16Upgrade.text = "11000";
			for (int a = 0; a < 2; a++) {
				if (!IgM16[a].activeInHierarchy) {
					IgM16[a].gameObject.SetActive (true);
				}
			}
		} else if (PlayerPrefs.GetInt ("upgradem16") == 3) {
			m16Upgrade.text = "15500";
			for (int a = 0; a < 3; a++) {
				if (!IgM16[a].activeInHierarchy) {
					IgM16[a].gameObject.SetActive (true);
				}
			}
		} else if (PlayerPrefs.GetInt ("upgradem16") == 4) {
			m16Upgrade.text = "18500";
			for (int a = 0; a < 4; a++) {
				if (!IgM16[a].activeInHierarchy) {
					IgM16[a].gameObject.SetActive (true);
				}
			}
		} else if (PlayerPrefs.GetInt ("upgradem16") == 5) {
			m16Upgrade.text = "MAX";
			for (int a = 0; a < 5; a++) {
				if (!IgM16[a].activeInHierarchy) {
					IgM16[a].gameObject.SetActive (true);
				}
			}
		}
		if (PlayerPrefs.GetInt ("upgradem16") < 5) {
			SetXanhXam (int.Parse (m16Upgrade.text.ToString ()), XanhM16Upgrade, XamM16Upgrade);
		} else {
			if (!XamM16Upgrade.activeInHierarchy) {
				XanhM16Upgrade.gameObject.SetActive (false);
				XamM16Upgrade.gameObject.SetActive (true);
			}
		}
	}

	public Text boomAmmoText, boomAmmoCoin, boomUpgrade;
	public GameObject XanhBoomAmmom, XamBoomAmmo, XanhBoomUpgrade, XamBoomUpgrade;
	/// <summary>
	/// Adds one boom per purchase while the count is below 20, so the most it can reach is 20.
	/// </summary>
	public void BuyAmmoBoom () {
		if (PlayerPrefs.GetInt ("countboom") < 20 && PlayerPrefs.GetInt ("coinsum") >= int.Parse (boomAmmoCoin.text.ToString ())) {
			FlyText (boomAmmoCoin);
			PlayerPrefs.SetInt ("coinsum", PlayerPrefs.GetInt ("coinsum") - int.Parse (boomAmmoCoin.text.ToString ()));
			PlayerPrefs.SetInt ("countboom", PlayerPrefs.GetInt ("countboom") + 1);
			PlayerPrefs.Save ();
			SetBoomAmmo ();
			SetCoinSum ();
		}
	}

	void SetBoomAmmo () {
		boomAmmoText.text = PlayerPrefs.GetInt ("countboom") + "";
		SetXanhXam (int.Parse (boomAmmoCoin.text.ToString ()), XanhBoomAmmom, XamBoomAmmo);
	}

	/// <summary>
	/// The boom has only 4 tiers, so the cap and the "MAX" tier are both 4.
	/// </summary>
	public void BoomUpgrade () {
		if (PlayerPrefs.GetInt ("upgradeboom") < 4 && PlayerPrefs.GetInt ("coinsum") >= int.Parse (boomUpgrade.text.ToString ())) {
			FlyText (boomUpgrade);
			PlayerPrefs.SetInt ("coinsum", PlayerPrefs.GetInt ("coinsum") - int.Parse (boomUpgrade.text.ToString ()));
			PlayerPrefs.SetInt ("upgradeboom", PlayerPrefs.GetInt ("upgradeboom") + 1);
			PlayerPrefs.Save ();
			SetBoomUpgrade ();
			SetCoinSum ();
		}
	}

	/// <summary>
	/// Prices run 1500, 4500 and 5500, then "MAX" at tier 4; IgBoom needs at least 4 entries.
	/// </summary>
	void SetBoomUpgrade () {
		if (PlayerPrefs.GetInt ("upgradeboom") == 1) {
			boomUpgrade.text = "1500";
			if (!IgBoom[0].activeInHierarchy) {
				IgBoom[0].gameObject.SetActive (true);
			}
		} else if (PlayerPrefs.GetInt ("upgradeboom") == 2) {
			boomUpgrade.text = "4500";
			for (int a = 0; a < 2; a++) {
				if (!IgBoom[a].activeInHierarchy) {
					IgBoom[a].gameObject.SetActive (true);
				}
			}
		} else if (PlayerPrefs.GetInt ("upgradeboom") == 3) {
			boomUpgrade.text = "5500";
			for (int a = 0; a < 3; a++) {
				if (!IgBoom[a].activeInHierarchy) {
					IgBoom[a].gameObject.SetActive (true);
				}
			}
		} else if (PlayerPrefs.GetInt ("upgradeboom") == 4) {
			boomUpgrade.text = "MAX";
			for (int a = 0; a < 4; a++) {
				if (!IgBoom[a].activeInHierarchy) {
					IgBoom[a].gameObject.SetActive (true);
				}
			}
		}
		if (PlayerPrefs.GetInt ("upgradeboom") < 4) {
			SetXanhXam (int.Parse (boomUpgrade.text.ToString ()), XanhBoomUpgrade, XamBoomUpgrade);
		} else {
			if (!XamBoomUpgrade.activeInHierarchy) {
				XanhBoomUpgrade.gameObject.SetActive (false);
				XamBoomUpgrade.gameObject.SetActive (true);
			}
		}
	}
	public Text fireAmmoText, fireAmmoCoin, fireUpgrade;
	public GameObject XanhFireAmmom, XamFireAmmo, XanhFireUpgrade, XamFireUpgrade;
	/// <summary>
	/// Adds one fire item per purchase, up to 20.
	/// </summary>
	public void BuyAmmoFire () {
		if (PlayerPrefs.GetInt ("countfire") < 20 && PlayerPrefs.GetInt ("coinsum") >= int.Parse (fireAmmoCoin.text.ToString ())) {
			FlyText (fireAmmoCoin);
			PlayerPrefs.SetInt ("coinsum", PlayerPrefs.GetInt ("coinsum") - int.Parse (fireAmmoCoin.text.ToString ()));
			PlayerPrefs.SetInt ("countfire", PlayerPrefs.GetInt ("countfire") + 1);
			PlayerPrefs.Save ();
			SetFireAmmo ();
			SetCoinSum ();
		}
	}

	void SetFireAmmo () {
		fireAmmoText.text = PlayerPrefs.GetInt ("countfire") + "";
		SetXanhXam (int.Parse (fireAmmoCoin.text.ToString ()), XanhFireAmmom, XamFireAmmo);
	}

	/// <summary>
	/// Buys one fire upgrade tier, up to 4 tiers.
	/// </summary>
	public void FireUpgrade () {
		if (PlayerPrefs.GetInt ("upgradefire") < 4 && PlayerPrefs.GetInt ("coinsum") >= int.Parse (fireUpgrade.text.ToString ())) {
			FlyText (fireUpgrade);
			PlayerPrefs.SetInt ("coinsum", PlayerPrefs.GetInt ("coinsum") - int.Parse (fireUpgrade.text.ToString ()));
			PlayerPrefs.SetInt ("upgradefire", PlayerPrefs.GetInt ("upgradefire") + 1);
			PlayerPrefs.Save ();
			SetFireUpgrade ();
			SetCoinSum ();
		}
	}

	/// <summary>
	/// Prices run 2000, 5000 and 6000, then "MAX" at tier 4, switching on the first n IgFire icons.
	/// </summary>
	void SetFireUpgrade () {
		if (PlayerPrefs.GetInt ("upgradefire") == 1) {
			fireUpgrade.text = "2000";
			if (!IgFire[0].activeInHierarchy) {
				IgFire[0].gameObject.SetActive (true);
			}
		} else if (PlayerPrefs.GetInt ("upgradefire") == 2) {
			fireUpgrade.text = "5000";
			for (int a = 0; a < 2; a++) {
				if (!IgFire[a].activeInHierarchy) {
					IgFire[a].gameObject.SetActive (true);
				}
			}
		} else if (PlayerPrefs.GetInt ("upgradefire") == 3) {
			fireUpgrade.text = "6000";
			for (int a = 0; a < 3; a++) {
				if (!IgFire[a].activeInHierarchy) {
					IgFire[a].gameObject.SetActive (true);
				}
			}
		} else if (PlayerPrefs.GetInt ("upgradefire") == 4) {
			fireUpgrade.text = "MAX";
			for (int a = 0; a < 4; a++) {
				if (!IgFire[a].activeInHierarchy) {
					IgFire[a].gameObject.SetActive (true);
				}
			}
		}
		if (PlayerPrefs.GetInt ("upgradefire") < 4) {
			SetXanhXam (int.Parse (fireUpgrade.text.ToString ()), XanhFireUpgrade, XamFireUpgrade);
		} else {
			if (!XamFireUpgrade.activeInHierarchy) {
				XanhFireUpgrade.gameObject.SetActive (false);
				XamFireUpgrade.gameObject.SetActive (true);
			}
		}
	}
	public Text tulanhAmmoText, tulanhAmmoCoin, tulanhUpgrade;
	public GameObject XanhTulanhAmmom, XamTulanhAmmo, XanhTulanhUpgrade, XamTulanhUpgrade;
	/// <summary>
	/// Adds one Tulanh item per purchase, up to 20.
	/// </summary>
	public void BuyAmmoTulanh () {
		if (PlayerPrefs.GetInt ("counttulanh") < 20 && PlayerPrefs.GetInt ("coinsum") >= int.Parse (tulanhAmmoCoin.text.ToString ())) {
			FlyText (tulanhAmmoCoin);
			PlayerPrefs.SetInt ("coinsum", PlayerPrefs.GetInt ("coinsum") - int.Parse (tulanhAmmoCoin.text.ToString ()));
			PlayerPrefs.SetInt ("counttulanh", PlayerPrefs.GetInt ("counttulanh") + 1);
			PlayerPrefs.Save ();
			SetTulanhAmmo ();
			SetCoinSum ();
		}
	}

	void SetTulanhAmmo () {
		tulanhAmmoText.text = PlayerPrefs.GetInt ("counttulanh") + "";
		SetXanhXam (int.Parse (tulanhAmmoCoin.text.ToString ()), XanhTulanhAmmom, XamTulanhAmmo);
	}

	/// <summary>
	/// Buys one Tulanh upgrade tier, up to 4 tiers.
	/// </summary>
	public void TulanhUpgrade () {
		if (PlayerPrefs.GetInt ("upgradetulanh") < 4 && PlayerPrefs.GetInt ("coinsum") >= int.Parse (tulanhUpgrade.text.ToString ())) {
			FlyText (tulanhUpgrade);
			PlayerPrefs.SetInt ("coinsum", PlayerPrefs.GetInt ("coinsum") - int.Parse (tulanhUpgrade.text.ToString ()));
			PlayerPrefs.SetInt ("upgradetulanh", PlayerPrefs.GetInt ("upgradetulanh") + 1);
			PlayerPrefs.Save ();
			SetTulanhUpgrade ();
			SetCoinSum ();
		}
	}

	/// <summary>
	/// Prices run 3000, 5500 and 6500, then "MAX" at tier 4, switching on the first n IgTulanh
	/// icons.
	/// </summary>
	void SetTulanhUpgrade () {
		if (PlayerPrefs.GetInt ("upgradetulanh") == 1) {
			tulanhUpgrade.text = "3000";
			if (!IgTulanh[0].activeInHierarchy) {
				IgTulanh[0].gameObject.SetActive (true);
			}
		} else if (PlayerPrefs.GetInt ("upgradetulanh") == 2) {
			tulanhUpgrade.text = "5500";
			for (int a = 0; a < 2; a++) {
				if (!IgTulanh[a].activeInHierarchy) {
					IgTulanh[a].gameObject.SetActive (true);
				}
			}
		} else if (PlayerPrefs.GetInt ("upgradetulanh") == 3) {
			tulanhUpgrade.text = "6500";
			for (int a = 0; a < 3; a++) {
				if (!IgTulanh[a].activeInHierarchy) {
					IgTulanh[a].gameObject.SetActive (true);
				}
			}
		} else if (PlayerPrefs.GetInt ("upgradetulanh") == 4) {
			tulanhUpgrade.text = "MAX";
			for (int a = 0; a < 4; a++) {
				if (!IgTulanh[a].activeInHierarchy) {
					IgTulanh[a].gameObject.SetActive (true);
				}
			}
		}
		if (PlayerPrefs.GetInt ("upgradetulanh") < 4) {
			SetXanhXam (int.Parse (tulanhUpgrade.text.ToString ()), XanhTulanhUpgrade, XamTulanhUpgrade);
		} else {
			if (!XamTulanhUpgrade.activeInHierarchy) {
				XanhTulanhUpgrade.gameObject.SetActive (false);
				XamTulanhUpgrade.gameObject.SetActive (true);
			}
		}
	}
	/// <summary>
	/// Overlays over locked weapons; they are hidden once the weapon is unlocked, here or in Start.
	/// </summary>
	public GameObject UziUnlocknow, M16Unlocknow, BoomUnlocknow, FireUnlocknow, TulanhUnlocknow;
	public Text UziUnlocText, M16UnlocText, BoomUnlocText, FireUnlocText, TulanhUnlocText;
	/// <summary>
	/// Spends the price on UziUnlocText, sets "uziunlock" to 1 and hides the overlay. Unlike the
	/// other purchases it shows no fly text. Example: 5000 coins and a price of 3000 leave 2000.
	/// </summary>
	public void UziUnlock () {
		if (PlayerPrefs.GetInt ("coinsum") >= int.Parse (UziUnlocText.text.ToString ())) {
			PlayerPrefs.SetInt ("coinsum", PlayerPrefs.GetInt ("coinsum") - int.Parse (UziUnlocText.text.ToString ()));
			// SetCoinSum runs before the flag is saved; it redraws only coins, prices and buttons,
			// not the unlock overlays, so this order leaves the displayed state the same.
			SetCoinSum ();
			PlayerPrefs.SetInt ("uziunlock", 1); //shotgun-uzi-m16-boom-fire-tulanh
			PlayerPrefs.Save ();
			UziUnlocknow.SetActive (false);
		}
	}
	public void M16Unlock () {
		if (PlayerPrefs.GetInt ("coinsum") >= int.Parse (M16UnlocText.text.ToString ())) {
			PlayerPrefs.SetInt ("coinsum", PlayerPrefs.GetInt ("coinsum") - int.Parse (M16UnlocText.text.ToString ()));
			SetCoinSum ();
			PlayerPrefs.SetInt ("m16unlock", 1);
			PlayerPrefs.Save ();
			M16Unlocknow.SetActive (false);
		}
	}
	public void BoomUnlock () {
		if (PlayerPrefs.GetInt ("coinsum") >= int.Parse (BoomUnlocText.text.ToString ())) {
			PlayerPrefs.SetInt ("coinsum", PlayerPrefs.GetInt ("coinsum") - int.Parse (BoomUnlocText.text.ToString ()));
			SetCoinSum ();
			PlayerPrefs.SetInt ("boomunlock", 1);
			PlayerPrefs.Save ();
			BoomUnlocknow.SetActive (false);
		}
	}
	public void FireUnlock () {
		if (PlayerPrefs.GetInt ("coinsum") >= int.Parse (FireUnlocText.text.ToString ())) {
			PlayerPrefs.SetInt ("coinsum", PlayerPrefs.GetInt ("coinsum") - int.Parse (FireUnlocText.text.ToString ()));
			SetCoinSum ();
			PlayerPrefs.SetInt ("fireunlock", 1);
			PlayerPrefs.Save ();
			FireUnlocknow.SetActive (false);
		}
	}
	public void TulanhUnlock () {
		if (PlayerPrefs.GetInt ("coinsum") >= int.Parse (TulanhUnlocText.text.ToString ())) {
			PlayerPrefs.SetInt ("coinsum", PlayerPrefs.GetInt ("coinsum") - int.Parse (TulanhUnlocText.text.ToString ()));
			SetCoinSum ();
			PlayerPrefs.SetInt ("tulanhunlock", 1);
			PlayerPrefs.Save ();
			TulanhUnlocknow.SetActive (false);
		}
	}

	int indexbuy;
	/// <summary>
	/// Shows the next pooled text as a minus sign plus the price, at the pointer's world position,
	/// then moves the index on and wraps it. Example: with 3 pooled texts the indexes go 0, 1, 2,
	/// 0. An empty pool would make the first access fail.
	/// </summary>
	public void FlyText (Text textButton) {
		SumFlyText[indexbuy].gameObject.GetComponent<Text> ().text = "-" + textButton.text;
		// x and y come from the mouse converted with Camera.main, and z from the button, so the
		// text sits in the button's depth plane.
		SumFlyText[indexbuy].gameObject.transform.position = new Vector3 (Camera.main.ScreenToWorldPoint (Input.mousePosition).x, Camera.main.ScreenToWorldPoint (Input.mousePosition).y, textButton.gameObject.transform.position.z);
		SumFlyText[indexbuy].gameObject.SetActive (true);
		indexbuy++;
		if (indexbuy == SumFlyText.Count) {
			indexbuy = 0;
		}
	}

	//Facebook
	public void ShareFacebook () {
		// Passes the request to the FBAPI singleton, which must already exist.
		Facebook.Unity.Example.FBAPI.instance.OnClickShare ();
	}
	/// <summary>
	/// Also handled by the FBAPI singleton.
	/// </summary>
	public void RateApp () {
		Facebook.Unity.Example.FBAPI.instance.Ratting ();
	}

	//BXH
	public void LeaderBroad () {
		// Handled by the LeaderboardController singleton.
		LeaderboardController.Instance.ShowLeaderboar ();
	}

	/// <summary>
	/// Filled by Start from the five level rows; its index plus 1 is the level number.
	/// </summary>
	public List<GameObject> SumButtonLevel = new List<GameObject> ();
	/// <summary>
	/// Marks the intro as seen, so later Start calls hide objIntro, then loads "level1" with no
	/// unlock check.
	/// </summary>
	public void Intro () {
		PlayerPrefs.SetInt ("intro", 1);
		PlayerPrefs.Save ();
		OpenLevelIntro ("level1");
	}
	/// <summary>
	/// Shown with the animator's "intro" trigger on the first run, and hidden once "intro" is 1.
	/// </summary>
	public GameObject objIntro;
	public Animator animCanvas;
}
