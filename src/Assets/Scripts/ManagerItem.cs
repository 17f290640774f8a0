/*
 * Keeps item and weapon stock counts in PlayerPrefs and mirrors them in on-screen Text labels,
 * sets damage values from stored upgrade levels, and spawns pooled pickups at enemy positions.
 * Start publishes Instance, reads the upgrade keys into the damage fields, makes sure the
 * owned-flags exist, shows icons for owned items and fills the labels through the SetItem methods.
 * SetCountUpUFO adds stock to the stored counts, and Update then climbs each label toward the new
 * count. SetCountDownUFO makes Update drain the counts one per tick for a few ticks and then zero
 * them. Both animations run on the shared timecountUFO timer.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ManagerItem : MonoBehaviour {

	public static ManagerItem Instance;

	public GameObject imageBoom;
	public Text countBoom;
	
	public GameObject imageFire;
	public Text countFire;

	public GameObject imageTulanh;
	public Text countTulanh;

	public GameObject imageGun1;
	public GameObject imageGun2;
	public Text countGun2;
	
	public GameObject imageGun3;
	public Text countGun3;

	public GameObject Bantay;
	
	/// <summary>
	/// Holds the last roll of CoinFlyEmnemy, from 0 to 99.
	/// </summary>
	private int indexCoinFlyEmnemy;


	/// <summary>
	/// Elapsed time since the last animation tick; both the count-up and count-down branches of
	/// Update add to it and reset it.
	/// </summary>
	private float timecountUFO;
	
	public int ufoboom;
	public int ufofire;
	public int ufotulanh;
	public int ufogun2;
	public int ufogun3;
	/// <summary>
	/// While true, Update drains the stored counts; cleared once DownEndTime reaches zero.
	/// </summary>
	private bool isufocount;
	/// <summary>
	/// While true, Update climbs the labels toward the stored counts; cleared once no displayed
	/// value is below its stored count.
	/// </summary>
	private bool isufoUP;

	/// <summary>
	/// Values currently shown in the labels during the count-up; they start at the counts from
	/// before SetCountUpUFO added stock.
	/// </summary>
	public int ufoboomcr;
	public int ufofirecr;
	public int ufotulanhcr;
	public int ufogun2cr;
	public int ufogun3cr;
	
	public float dameShotgun = 50;
	public float dameUzi = 30;
	public float dameM16 = 30;

	public float dameBoom = 80;
	public float dameFire = 10;
	public float dameTulanh = 10;
	
	public List<GameObject> coinFly = new List<GameObject>();
	public List<GameObject> heathFly = new List<GameObject>();

	/// <summary>
	/// Seconds between animation ticks for both the count-up and the count-down.
	/// </summary>
	float delaytimerUFO = 0.04f;
	/// <summary>
	/// Ticks left in a count-down; with 5, four ticks subtract one each, the fifth ends the phase,
	/// and the next frame zeroes everything and puts this back to 5.
	/// </summary>
	int DownEndTime = 5;
	int UpEndTime = 5;
	
	/// <summary>
	/// Stores "bantay" as 1 and shows the Bantay object; BantayIntroDis stores 2 and hides it, and
	/// Start writes 0 when the key is missing.
	/// </summary>
	public void BantayIntro(){

		PlayerPrefs.SetInt ("bantay", 1);
		PlayerPrefs.Save ();

		Bantay.SetActive (true);
		
	}
	
	public void BantayIntroDis(){

		PlayerPrefs.SetInt ("bantay", 2);
		PlayerPrefs.Save ();

		Bantay.SetActive (false);
		
	}
	
	/// <summary>
	/// Rolls 0 to 99: below 8 (8%) a coin appears, 8 to 12 (5%) a health pickup appears, but only
	/// while the house health bar is under 40%. Each pool hands out its first inactive object at
	/// the given x and y, keeping that object's own z; if every object is active, nothing appears.
	/// </summary>
	public void CoinFlyEmnemy(Vector3 po){
		indexCoinFlyEmnemy = Random.Range(0, 100);

		if(indexCoinFlyEmnemy < 8){
			for(int i = 0; i < coinFly.Count; i++){
				if(!coinFly[i].activeInHierarchy){
					coinFly[i].transform.position = new Vector3(po.x, po.y, coinFly[i].transform.position.z);
					coinFly[i].SetActive(true);
					break;
				}
			}
		}
		else if(indexCoinFlyEmnemy < 13){
			if(ManagerHeath.instance.HouseHeath.fillAmount < 0.4f){
				for(int i = 0; i < heathFly.Count; i++){
					if(!heathFly[i].activeInHierarchy){
						heathFly[i].transform.position = new Vector3(po.x, po.y, heathFly[i].transform.position.z);
						heathFly[i].SetActive(true);
						break;
					}
				}
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		// Start overwrites the field initializers, so Uzi and M16 start at 40 here, not 30.
		Instance = this;

		dameShotgun = 50;
		dameUzi = 40;
		dameM16 = 40;

		dameBoom = 80;
		dameFire = 10;
		dameTulanh = 10;

		if(!PlayerPrefs.HasKey("bantay")){
			PlayerPrefs.SetInt("bantay", 0);
			PlayerPrefs.Save();
		}

		// An unlock flag set to 1 also marks the matching item as owned, so its icon is shown
		// below.
		if(PlayerPrefs.GetInt("uziunlock") == 1 && PlayerPrefs.GetInt("gun2") != 1){
			PlayerPrefs.SetInt("gun2", 1);
		}

		if(PlayerPrefs.GetInt("m16unlock") == 1 && PlayerPrefs.GetInt("gun3") != 1){
			PlayerPrefs.SetInt("gun3", 1);
		}

		if(PlayerPrefs.GetInt("boomunlock") == 1 && PlayerPrefs.GetInt("boom") != 1){
			PlayerPrefs.SetInt("boom", 1);
		}

		if(PlayerPrefs.GetInt("fireunlock") == 1 && PlayerPrefs.GetInt("fire") != 1){
			PlayerPrefs.SetInt("fire", 1);
		}

		if(PlayerPrefs.GetInt("tulanhunlock") == 1 && PlayerPrefs.GetInt("tulanh") != 1){
			PlayerPrefs.SetInt("tulanh", 1);
		}

		//item boom
		if(PlayerPrefs.GetInt("upgradeboom") == 1){
			dameBoom = 80;
		}
		else if(PlayerPrefs.GetInt("upgradeboom") == 2){
			dameBoom = 130;
		}
		else if(PlayerPrefs.GetInt("upgradeboom") == 3){
			dameBoom = 150;
		}
		else if(PlayerPrefs.GetInt("upgradeboom")>= 4){
			dameBoom = 200;
		}

		//item fire
		if(PlayerPrefs.GetInt("upgradefire") == 1){
			dameFire = 12;
		}
		else if(PlayerPrefs.GetInt("upgradefire") == 2){
			dameFire = 14;
		}
		else if(PlayerPrefs.GetInt("upgradefire") == 3){
			dameFire = 16;
		}
		else if(PlayerPrefs.GetInt("upgradefire")>= 4){
			dameFire = 18;
		}

		//item tulanh
		if(PlayerPrefs.GetInt("upgradetulanh") == 1){
			dameTulanh = 10;
		}
		else if(PlayerPrefs.GetInt("upgradetulanh") == 2){
			dameTulanh = 15;
		}
		else if(PlayerPrefs.GetInt("upgradetulanh") == 3){
			dameTulanh = 18;
		}
		else if(PlayerPrefs.GetInt("upgradetulanh") >= 4){
			dameTulanh = 20;
		}

		if(PlayerPrefs.GetInt("upgradeshotgun") == 1){
			dameShotgun = 65;
		}
		else if(PlayerPrefs.GetInt("upgradeshotgun") == 2){
			dameShotgun = 70;
		}
		else if(PlayerPrefs.GetInt("upgradeshotgun") == 3){
			dameShotgun = 75;
		}
		else if(PlayerPrefs.GetInt("upgradeshotgun") >= 4){
			dameShotgun = 80;
		}

		if(PlayerPrefs.GetInt("upgradeuzi") == 1){
			dameUzi = 45;
		}
		else if(PlayerPrefs.GetInt("upgradeuzi") == 2){
			dameUzi = 47;
		}
		else if(PlayerPrefs.GetInt("upgradeuzi") == 3){
			dameUzi = 49;
		}
		else if(PlayerPrefs.GetInt("upgradeuzi") >= 4){
			dameUzi = 50;
		}

		if(PlayerPrefs.GetInt("upgradem16") == 1){
			dameM16 = 45;
		}
		else if(PlayerPrefs.GetInt("upgradem16") == 2){
			dameM16 = 47;
		}
		else if(PlayerPrefs.GetInt("upgradem16") == 3){
			dameM16 = 49;
		}
		else if(PlayerPrefs.GetInt("upgradem16") >= 4){
			dameM16 = 50;
		}



		if(!PlayerPrefs.HasKey("tulanh")){
			PlayerPrefs.SetInt("tulanh", 0);
			PlayerPrefs.Save();
		}

		if(PlayerPrefs.GetInt("tulanh") == 1){
			imageTulanh.SetActive(true);
		}
		else{
			imageTulanh.SetActive(false);
		}

		if(!PlayerPrefs.HasKey("gun3")){
			PlayerPrefs.SetInt("gun3", 0);
			PlayerPrefs.Save();
		}

		// Owning gun3 or gun2 also shows imageGun1.
		if(PlayerPrefs.GetInt("gun3") == 1){
			if(!imageGun3.activeInHierarchy){
				imageGun3.SetActive(true);
			}
			if(!imageGun1.activeInHierarchy){
				imageGun1.SetActive(true);
			}
			
		}
		else{
			imageGun3.SetActive(false);
		}

		if(!PlayerPrefs.HasKey("gun2")){
			PlayerPrefs.SetInt("gun2", 0);
			PlayerPrefs.Save();
		}
		
		if(PlayerPrefs.GetInt("gun2") == 1){
			imageGun2.SetActive(true);
			imageGun1.SetActive(true);
		}
		else{
			imageGun2.SetActive(false);
		}

		if(!PlayerPrefs.HasKey("fire")){
			PlayerPrefs.SetInt("fire", 0);
			PlayerPrefs.Save();
		}

		if(PlayerPrefs.GetInt("fire") == 1){
			imageFire.SetActive(true);
		}
		else{
			imageFire.SetActive(false);
		}

		if(!PlayerPrefs.HasKey("boom")){
			PlayerPrefs.SetInt("boom", 0);
			PlayerPrefs.Save();
		}

		if(PlayerPrefs.GetInt("boom") == 1){
			imageBoom.SetActive(true);
		}
		else{
			imageBoom.SetActive(false);
		}

		// Fills every count label from the stored counts once the icons are set.
		SetItemBoom ();
		SetItemFire ();
		SetItemTulanh ();
		SetItemGun2 ();
		SetItemGun3 ();
		
	}
	
	public void SetItemBoom(){
		countBoom.text = PlayerPrefs.GetInt("countboom").ToString();
	}

	public void SetItemTulanh(){
		countTulanh.text = PlayerPrefs.GetInt("counttulanh").ToString();
	}

	public void SetItemFire(){
		countFire.text = PlayerPrefs.GetInt("countfire").ToString();
	}

	public void SetItemGun2(){
		countGun2.text = PlayerPrefs.GetInt("countgun2").ToString();
	}
	
	public void SetItemGun3(){
		countGun3.text = PlayerPrefs.GetInt("countgun3").ToString();
	}

	/// <summary>
	/// Loads the stored counts into the ufo fields and starts the count-down that Update runs.
	/// </summary>
	public void SetCountDownUFO(){
		ufoboom = PlayerPrefs.GetInt("countboom");
		ufofire = PlayerPrefs.GetInt("countfire");
		ufotulanh = PlayerPrefs.GetInt("counttulanh");
		ufogun3 = PlayerPrefs.GetInt("countgun3");
		ufogun2 = PlayerPrefs.GetInt("countgun2");

		isufocount = true;
	}

	/// <summary>
	/// Adds the stored counts to the ufo fields and saves the sums as the new counts. The cr fields
	/// keep the old counts, so Update can animate the labels from old to new.
	/// </summary>
	public void SetCountUpUFO(){
		ufoboom = ufoboom +  PlayerPrefs.GetInt("countboom");
		ufofire = ufofire +  PlayerPrefs.GetInt("countfire");
		ufotulanh = ufotulanh + PlayerPrefs.GetInt("counttulanh");
		ufogun3 = ufogun3 + PlayerPrefs.GetInt("countgun3");
		ufogun2 = ufogun2 +  PlayerPrefs.GetInt("countgun2");

		ufoboomcr = PlayerPrefs.GetInt("countboom");
		ufofirecr = PlayerPrefs.GetInt("countfire");
		ufotulanhcr = PlayerPrefs.GetInt("counttulanh");
		ufogun3cr = PlayerPrefs.GetInt("countgun3");
		ufogun2cr = PlayerPrefs.GetInt("countgun2");

		PlayerPrefs.SetInt("countboom", ufoboom);
		PlayerPrefs.SetInt("countfire", ufofire);
		PlayerPrefs.SetInt("counttulanh", ufotulanh);
		PlayerPrefs.SetInt("countgun2", ufogun2);
		PlayerPrefs.SetInt("countgun3", ufogun3);

		isufoUP = true;
	}
	
	// Update is called once per frame
	void Update () {

		if(isufoUP){
			timecountUFO += Time.deltaTime;
			
			if(timecountUFO > delaytimerUFO) {

				timecountUFO = 0;
				// Keeps stepping while any displayed value is below its stored count; once none
				// is, the count-up ends.
				if(ufoboomcr < PlayerPrefs.GetInt("countboom") || ufofirecr < PlayerPrefs.GetInt("countfire") || ufogun2cr < PlayerPrefs.GetInt("countgun2") || ufogun3cr < PlayerPrefs.GetInt("countgun3") || ufotulanhcr < PlayerPrefs.GetInt("counttulanh")){

					if(ufoboomcr <= PlayerPrefs.GetInt("countboom")){
						// Steps by the largest of 5, 3 or 1 that does not pass the stored count;
						// for example, from 0 toward 12 the label shows 5, 10, 11, 12.
						if(ufoboomcr + 5 <= PlayerPrefs.GetInt("countboom")){
							ufoboomcr += 5;
						}
						else if(ufoboomcr + 3 <= PlayerPrefs.GetInt("countboom")){
							ufoboomcr += 3;
						}
						else if(ufoboomcr + 1 <= PlayerPrefs.GetInt("countboom")){
							ufoboomcr += 1;
						}
						countBoom.text = ufoboomcr.ToString();
					}

					if(ufofirecr <= PlayerPrefs.GetInt("countfire")){
						if(ufofirecr + 5 <= PlayerPrefs.GetInt("countfire")){
							ufofirecr += 5;
						}
						else if(ufofirecr + 3 <= PlayerPrefs.GetInt("countfire")){
							ufofirecr += 3;
						}
						else if(ufofirecr + 1 <= PlayerPrefs.GetInt("countfire")){
							ufofirecr += 1;
						}
						countFire.text = ufofirecr.ToString();
					}

					if(ufogun2cr <= PlayerPrefs.GetInt("countgun2")){
						if(ufogun2cr + 5 <= PlayerPrefs.GetInt("countgun2")){
							ufogun2cr += 5;
						}
						else if(ufogun2cr + 3 <= PlayerPrefs.GetInt("countgun2")){
							ufogun2cr += 3;
						}
						else if(ufogun2cr + 1 <= PlayerPrefs.GetInt("countgun2")){
							ufogun2cr += 1;
						}
						countGun2.text = ufogun2cr.ToString();
					}

					// Unlike the three checks above, this one and the tulanh check use strict
					// less-than, so their labels are not rewritten once they reach the stored
					// count.
					if(ufogun3cr < PlayerPrefs.GetInt("countgun3")){
						if(ufogun3cr + 5 <= PlayerPrefs.GetInt("countgun3")){
							ufogun3cr += 5;
						}
						else if(ufogun3cr + 3 <= PlayerPrefs.GetInt("countgun3")){
							ufogun3cr += 3;
						}
						else if(ufogun3cr + 1 <= PlayerPrefs.GetInt("countgun3")){
							ufogun3cr += 1;
						}
						countGun3.text = ufogun3cr.ToString();
					}

					if(ufotulanhcr < PlayerPrefs.GetInt("counttulanh")){
						if(ufotulanhcr + 5 <= PlayerPrefs.GetInt("counttulanh")){
							ufotulanhcr += 5;
						}
						else if(ufotulanhcr + 3 <= PlayerPrefs.GetInt("counttulanh")){
							ufotulanhcr += 3;
						}
						else if(ufotulanhcr + 1 <= PlayerPrefs.GetInt("counttulanh")){
							ufotulanhcr += 1;
						}
						countTulanh.text = ufotulanhcr.ToString();
					}

					PlayerPrefs.Save();
				}
				else if(isufoUP){

					isufoUP = false;
				}

			}
		}

		if(isufocount){
			timecountUFO += Time.deltaTime;
			
			if(timecountUFO > delaytimerUFO) {
				// DownEndTime is reduced before the check, so the tick that brings it to zero
				// stops the phase without subtracting.
				DownEndTime--;
				if(DownEndTime <= 0){
					isufocount = false;
				}

				timecountUFO = 0;
				if(isufocount){
					// Each count drops by one per tick but never below zero, and each change is
					// saved and shown right away.
					if(PlayerPrefs.GetInt("countboom") > 0){
						PlayerPrefs.SetInt("countboom", PlayerPrefs.GetInt("countboom") - 1);
						PlayerPrefs.Save();
						countBoom.text = PlayerPrefs.GetInt("countboom").ToString();
					}

					if(PlayerPrefs.GetInt("countfire")>0){
						PlayerPrefs.SetInt("countfire", PlayerPrefs.GetInt("countfire") - 1);
						PlayerPrefs.Save();
						countFire.text = PlayerPrefs.GetInt("countfire").ToString();
					}

					if(PlayerPrefs.GetInt("countgun2") >0){
						PlayerPrefs.SetInt("countgun2", PlayerPrefs.GetInt("countgun2") - 1);
						PlayerPrefs.Save();
						countGun2.text = PlayerPrefs.GetInt("countgun2").ToString();
					}

					if(PlayerPrefs.GetInt("countgun3") >0){
						PlayerPrefs.SetInt("countgun3", PlayerPrefs.GetInt("countgun3") - 1);
						PlayerPrefs.Save();
						countGun3.text = PlayerPrefs.GetInt("countgun3").ToString();
					}

					if(PlayerPrefs.GetInt("counttulanh")>0){
						PlayerPrefs.SetInt("counttulanh", PlayerPrefs.GetInt("counttulanh") - 1);
						PlayerPrefs.Save();
						countTulanh.text = PlayerPrefs.GetInt("counttulanh").ToString();
					}
				}
				else if(isufocount){
					isufocount = false;
				}

			}
		}
		else if( DownEndTime <= 0){

			DownEndTime =5;
			if(PlayerPrefs.GetInt("countboom") > 0){
				PlayerPrefs.SetInt("countboom", 0);
				PlayerPrefs.Save();
				countBoom.text = PlayerPrefs.GetInt("countboom").ToString();
			}
			
			if(PlayerPrefs.GetInt("countfire")>0){
				PlayerPrefs.SetInt("countfire", 0);
				PlayerPrefs.Save();
				countFire.text = PlayerPrefs.GetInt("countfire").ToString();
			}
			
			if(PlayerPrefs.GetInt("countgun2") >0){
				PlayerPrefs.SetInt("countgun2", 0);
				PlayerPrefs.Save();
				countGun2.text = PlayerPrefs.GetInt("countgun2").ToString();
			}
			
			if(PlayerPrefs.GetInt("countgun3") >0){
				PlayerPrefs.SetInt("countgun3", 0);
				PlayerPrefs.Save();
				countGun3.text = PlayerPrefs.GetInt("countgun3").ToString();
			}

			if(PlayerPrefs.GetInt("counttulanh")>0){
				PlayerPrefs.SetInt("counttulanh", 0);
				PlayerPrefs.Save();
				countTulanh.text = PlayerPrefs.GetInt("counttulanh").ToString();
			}
		}
	}
}
