/*
 * Drives one enemy: it walks toward a target point, takes damage from weapon hits, and on death
 * adds CoinIndex to the score, reports to ManagerEmnemy and deactivates. Its number, cut from the
 * object name by GetIndexEmnemy, selects the row sources, coin flying, the boss flag and the
 * explosion type. The tag adds behaviour: khien periodically stops behind a shield that blocks bum
 * hits, while sung keeps picking points from five rows and firing pooled bullets. Fire deals
 * damage over time, and itemtulanh freezes the enemy for a set time. Health lives in dameGoblin
 * and is mirrored by the HouseHeath fill.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class GoblinControler : MonoBehaviour {
    public List<GameObject> SumPointSpawnStart = new List<GameObject>();
    public List<GameObject> TrsN1Sum = new List<GameObject>();
    public List<GameObject> TrsN2Sum = new List<GameObject>();
    public List<GameObject> TrsN3Sum = new List<GameObject>();
    public List<GameObject> TrsN4Sum = new List<GameObject>();
    public List<GameObject> TrsN5Sum = new List<GameObject>();

    public List<GameObject> TrsBulletSum = new List<GameObject>();
    public List<GameObject> TrsBulletTargetSum = new List<GameObject>();

    public Transform TrsN1;
    public Transform TrsN2;
    public Transform TrsN3;
    public Transform TrsN4;
    public Transform TrsN5;
    public Transform TrsBullet;
    public Transform TrsBulletTarget;

    public Vector3 target;
    public bool startmove;
    public float speed;
    /// <summary>
    /// Starting speed saved in Start. SetSpeedStart restores it, for example after SetMu has
    /// changed speed.
    /// </summary>
    float speedSave;

    Animator anim;

    Animator animBar;

    public Image HouseHeath;

    public GameObject ManagerOnj;

    public Text flyTextEmnemy;

    /// <summary>
    /// Row 1 to 5, set by SetTarget. SetSung picks its destination from the matching TrsN list.
    /// </summary>
    int indexhangsung;
    /// <summary>
    /// Counts SetSung calls from 0 to 3 for enemies numbered other than 12 and 13, so those enemies
    /// fire once every four calls.
    /// </summary>
    int index14to18;
    bool isgun;
    bool isfire;
    bool istulanh;
    float timecount;

    /// <summary>
    /// Seconds between fire damage ticks.
    /// </summary>
    float timedelay = 0.4f;

    public float dameGoblin = 100;

    /// <summary>
    /// Starting health, used to scale every bar change into a fraction of the full bar.
    /// </summary>
    float damestart;

    float dist;
    float dameindex;

    public GameObject MuObj;
    /// <summary>
    /// Limits SetMu to a single activation.
    /// </summary>
    bool ismu;

    public int CoinIndex;

    public GameObject FireSprite;
    public GameObject SnowPartical;

    public GameObject Water;

    /// <summary>
    /// Set by DieEmnemy. Blocks further hits and fire ticks so death is handled only once.
    /// </summary>
    bool isdie;

    /// <summary>
    /// Enemy number as text, parsed with int.Parse wherever it is compared, so it must hold digits.
    /// </summary>
    string StrIndex;

    public void SetSpeedStart()
    {
        speed = speedSave;
    }
	// Use this for initialization
	void Start () {
        
        // The prefab must keep this child order: child 0 holds the body Animator, child 1 the bar
        // Animator, and child 1 of that the coin Text.
        anim = transform.GetChild(0).gameObject.GetComponent<Animator>();
        animBar = transform.GetChild(1).gameObject.GetComponent<Animator>();

        flyTextEmnemy = transform.GetChild(1).transform.GetChild(1).GetComponent<Text>();

        damestart = dameGoblin;
        speedSave = speed;

        if (flyTextEmnemy != null)
        {
            flyTextEmnemy.text = CoinIndex.ToString();
        }
        // StrIndex must be set before the checks below parse it.
        GetIndexEmnemy();
        // Under child 1 of this parent, indices 0 to 4 hold the rows for enemies 12 and 13, and 6
        // to 10 the rows for 14 to 18. Index 5 holds the bullet targets both share, and the
        // parent's child 3 holds the bullet pool.
        ManagerOnj = ManagerEmnemy.Instance.BanSungObj.transform.parent.gameObject;

        // Any other number keeps the TrsN references set in the Inspector.
        if (int.Parse(StrIndex) == 14 || int.Parse(StrIndex) == 15 || int.Parse(StrIndex) == 16 || int.Parse(StrIndex) == 17 || int.Parse(StrIndex) == 18)
        {
            TrsN1 = ManagerOnj.transform.GetChild(1).transform.GetChild(6).transform;
            TrsN2 = ManagerOnj.transform.GetChild(1).transform.GetChild(7).transform;
            TrsN3 = ManagerOnj.transform.GetChild(1).transform.GetChild(8).transform;
            TrsN4 = ManagerOnj.transform.GetChild(1).transform.GetChild(9).transform;
            TrsN5 = ManagerOnj.transform.GetChild(1).transform.GetChild(10).transform;
            TrsBulletTarget = ManagerOnj.transform.GetChild(1).transform.GetChild(5).transform;
            TrsBullet = ManagerOnj.transform.GetChild(3).transform;
        }
        else if (int.Parse(StrIndex) == 12 || int.Parse(StrIndex) == 13)
        {
            TrsN1 = ManagerOnj.transform.GetChild(1).transform.GetChild(0).transform;
            TrsN2 = ManagerOnj.transform.GetChild(1).transform.GetChild(1).transform;
            TrsN3 = ManagerOnj.transform.GetChild(1).transform.GetChild(2).transform;
            TrsN4 = ManagerOnj.transform.GetChild(1).transform.GetChild(3).transform;
            TrsN5 = ManagerOnj.transform.GetChild(1).transform.GetChild(4).transform;
            TrsBulletTarget = ManagerOnj.transform.GetChild(1).transform.GetChild(5).transform;
            TrsBullet = ManagerOnj.transform.GetChild(3).transform;
        }

        // Only sung enemies copy each row's children into lists, since only SetSung and
        // SetBulletSung read them.
        if (gameObject.tag == "sung")
        {
            for(int i = 0; i < TrsN1.childCount; i++)
            {
                TrsN1Sum.Add(TrsN1.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < TrsN2.childCount; i++)
            {
                TrsN2Sum.Add(TrsN2.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < TrsN3.childCount; i++)
            {
                TrsN3Sum.Add(TrsN3.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < TrsN4.childCount; i++)
            {
                TrsN4Sum.Add(TrsN4.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < TrsN5.childCount; i++)
            {
                TrsN5Sum.Add(TrsN5.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < TrsBullet.childCount; i++)
            {
                TrsBulletSum.Add(TrsBullet.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < TrsBulletTarget.childCount; i++)
            {
                TrsBulletTargetSum.Add(TrsBulletTarget.transform.GetChild(i).gameObject);
            }

        }

        if (gameObject.tag == "khien")
        {
            // The first shield comes after 5 seconds and then every 8. The sung routine starts at
            // once and repeats every 5 seconds.
            InvokeRepeating("SetKhien", 5, 8);
        }
        if (gameObject.tag == "sung")
        {
            InvokeRepeating("SetSung", 0, 5);
        }
    }
    /// <summary>
    /// Stops the repeating calls. Start runs only once per object, so they are not scheduled again
    /// if the same object is re-enabled.
    /// </summary>
    void OnDisable()
    {
        CancelInvoke("SetKhien");
        CancelInvoke("SetSung");
    }
    /// <summary>
    /// Skipped while frozen. Otherwise it halts movement, plays the shield trigger, and SetDisKhien
    /// resumes movement 3 seconds later.
    /// </summary>
    void SetKhien()
    {
        if(istulanh)
        {
            return;
        }
        startmove = false;
        anim.SetTrigger("khien");
        Invoke("SetDisKhien", 3);
    }
    void SetSung()
    {
        if (istulanh)
        {
            return;
        }
        // The integer Random.Range gives 0 to 4, so every TrsN list needs at least five entries.
        int rd = Random.Range(0, 5);
        switch (indexhangsung)
        {
            case 1:

                target = new Vector3(TrsN1Sum[rd].transform.position.x, TrsN1Sum[rd].transform.position.y, transform.position.z);

                break;

            case 2:

                target = new Vector3(TrsN2Sum[rd].transform.position.x, TrsN2Sum[rd].transform.position.y, transform.position.z);

                break;

            case 3:

                target = new Vector3(TrsN3Sum[rd].transform.position.x, TrsN3Sum[rd].transform.position.y, transform.position.z);

                break;
            case 4:

                target = new Vector3(TrsN4Sum[rd].transform.position.x, TrsN4Sum[rd].transform.position.y, transform.position.z);

                break;
            case 5:

                target = new Vector3(TrsN5Sum[rd].transform.position.x, TrsN5Sum[rd].transform.position.y, transform.position.z);

                break;
            // An indexhangsung outside 1 to 5, including the initial 0, keeps the previous target.
            default:

                break;
        }

        // The first call only sets isgun, so the call made at time 0 by InvokeRepeating moves the
        // enemy without shooting.
        if(isgun)
        {
            if (int.Parse(StrIndex) == 12 || int.Parse(StrIndex) == 13)
            {
                anim.SetTrigger("attack");

                SetBulletSung();
            }
            else
            {
                // index14to18 runs 0, 1, 2, 3 and wraps to 0, and a shot fires only when it is 3,
                // so one call in four shoots.
                if (index14to18 == 3)
                {
                    anim.SetTrigger("attack");

                    SetBulletSung();

                }

                index14to18++;

                if (index14to18 > 3)
                {
                    index14to18 = 0;
                }
            }
        }
        else if(!isgun)
        {
            isgun = true;
        }
        
    }
    void SetBulletSung()
    {
        // Uses the first inactive bullet in the pool. If all are active, nothing is fired this
        // time.
        for(int i = 0; i < TrsBulletSum.Count; i++)
        {
            if(!TrsBulletSum[i].gameObject.activeInHierarchy)
            {
                // Bullets start at child 6 and fly through GunSung.SetMove to a random entry of
                // TrsBulletTargetSum.
                TrsBulletSum[i].gameObject.transform.position = transform.GetChild(6).position;

                TrsBulletSum[i].gameObject.SetActive(true);

                int index = Random.Range(0, TrsBulletTargetSum.Count);

                TrsBulletSum[i].gameObject.GetComponent<GunSung>().SetMove(TrsBulletTargetSum[index].transform.position);

                break;
            }
        }
    }
    
    /// <summary>
    /// Does nothing while frozen. In that case SetIsTulanhStop restores movement and animation.
    /// </summary>
    void SetDisKhien()
    {
        if (istulanh)
        {
            return;
        }
        startmove = true;
        // Chooses attack if the enemy already stands on its target, otherwise move.
        if(transform.position == target)
        {
            anim.SetTrigger("attack");
        }
        else
        {
            anim.SetTrigger("move");
        }
    }
    /// <summary>
    /// Called from SetP.SetMoveSungBan to return the body animation to move.
    /// </summary>
    public void SetSungMove()
    {
        anim.SetTrigger("move");
    }
	// Update is called once per frame
	void Update () {
        // Movement runs only while startmove is set; shield, freeze, death and arrival at the
        // target clear it.
        if (startmove)
        {
            float step = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, target, step);
            // MoveTowards lands exactly on target when within step, so equality marks arrival.
            // Sung enemies pick a new point instead of stopping.
            if (transform.position == target)
            {
                if (gameObject.tag != "sung")
                {
                    anim.SetTrigger("attack");
                    startmove = false;
                }
                else
                {
                    SetSung();
                }

            }
        }
        // Every timedelay seconds fire removes 3 health and 3/damestart of the bar, for example
        // 0.03 when damestart is 100. Death is checked at the start of a tick and needs health
        // below 0, not below 1 as for direct hits.
        if (isfire && !isdie)
        {
            timecount += Time.deltaTime;
            if(timecount > timedelay)
            {
                if (dameGoblin < 0)
                {
                    isfire = false;
                    animBar.SetTrigger("flycoin");
                    startmove = false;
                    // Death order shared with the hit branches: score, boss flag for enemy 11,
                    // CompleteAttack, explosion by number, then DieEmnemy. This fire path flies no
                    // coins.
                    ManagerScore.Instance.scoreTarget += CoinIndex;
                    if (int.Parse(StrIndex) == 11)
                    {
                        ManagerEmnemy.Instance.isdieboss = true;
                    }
                    ManagerEmnemy.Instance.CompleteAttack(gameObject);
                    SetExEmnemy();
                    DieEmnemy();
                }
                else
                {
                    timecount = 0;
                    dameGoblin = dameGoblin - 3;
                    HouseHeath.fillAmount = HouseHeath.fillAmount - 3 / damestart;
                    animBar.SetTrigger("bar");
                }
            }
        }
        
	}
    /// <summary>
    /// Acts once, the first time health is below 100 and MuObj is set. An emnemy4 also sets speed
    /// to 0.8 and raises its animation speed by 1. Only bum hits call this.
    /// </summary>
    void SetMu()
    {
        if(MuObj != null)
        {
            
            
            if (!ismu)
            {
                if (dameGoblin < 100)
                {
                    if (gameObject.tag == "emnemy4")
                    {
                        speed = 0.8f;
                        anim.speed++;
                    }
                    ismu = true;
                    MuObj.gameObject.GetComponent<Mu>().SetMu();
                }
            }
            
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        // A dying enemy ignores all further contacts during the half second before it deactivates.
        if (isdie)
        {
            return;
        }
        if(other.gameObject.tag == "bum")
        {
            if (gameObject.tag == "khien")
            {
                // A khien enemy in the bat khien animator state ignores bum hits entirely. Other
                // weapons are not blocked.
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("bat khien"))
                {
                    return;
                }
            }
            dameindex = ManagerItem.Instance.dameShotgun;
          

            // Distance is measured from child 3 with z flattened to 0. Below 0.5 deals full
            // damage, below 1 sixty percent, and farther nothing. Example: dameShotgun 20 at
            // distance 0.7 removes 12 health and 12/damestart of the bar.
            dist = Vector3.Distance(other.gameObject.transform.position, new Vector3(transform.GetChild(3).gameObject.transform.position.x, transform.GetChild(3).gameObject.transform.position.y, 0));

            if (dist < 0.5f)
            {
                dameGoblin -= dameindex;
                HouseHeath.fillAmount = HouseHeath.fillAmount - (dameindex / damestart);
                if (dameGoblin < 1)
                {
                    animBar.SetTrigger("flycoin");
                    ManagerScore.Instance.scoreTarget += CoinIndex;
                    startmove = false;
                    // Coins fly only for enemy numbers below 14.
                    if (int.Parse(StrIndex) < 14)
                    {
                        ManagerItem.Instance.CoinFlyEmnemy(transform.position);
                    }
                    if (int.Parse(StrIndex) == 11)
                    {
                        ManagerEmnemy.Instance.isdieboss = true;
                    }
                    ManagerEmnemy.Instance.CompleteAttack(gameObject);
                    SetExEmnemy();
                    DieEmnemy();
                }
                else
                {
                    animBar.SetTrigger("bar");
                }
            }
            else if (dist < 1f)
            {
                dameGoblin -= 0.6f * dameindex;
                HouseHeath.fillAmount = HouseHeath.fillAmount - (0.6f * dameindex / damestart);
                if (dameGoblin < 1)
                {
                    animBar.SetTrigger("flycoin");
                    ManagerScore.Instance.scoreTarget += CoinIndex;
                    startmove = false;
                    if (int.Parse(StrIndex) < 14)
                    {
                        ManagerItem.Instance.CoinFlyEmnemy(transform.position);
                    }
                    if (int.Parse(StrIndex) == 11)
                    {
                        ManagerEmnemy.Instance.isdieboss = true;
                    }
                    ManagerEmnemy.Instance.CompleteAttack(gameObject);
                    SetExEmnemy();
                    DieEmnemy();
                }
                else
                {
                    animBar.SetTrigger("bar");
                }
            }
            SetMu();

        }
        // Uzi hits here, and M16 hits below, deal full damage with no distance check.
        if (other.gameObject.tag == "bum2")
        {
            
            dameindex = ManagerItem.Instance.dameUzi;
            dameGoblin -= dameindex;
            HouseHeath.fillAmount = HouseHeath.fillAmount - (dameindex / damestart);
            if (dameGoblin < 1)
            {
                
                startmove = false;
                if (int.Parse(StrIndex) < 14)
                {
                    ManagerItem.Instance.CoinFlyEmnemy(transform.position);
                }
                if (int.Parse(StrIndex) == 11)
                {
                    ManagerEmnemy.Instance.isdieboss = true;
                }
                ManagerScore.Instance.scoreTarget += CoinIndex;
                ManagerEmnemy.Instance.CompleteAttack(gameObject);
                SetExEmnemy();
                DieEmnemy();
            }
            else
            {
                animBar.SetTrigger("bar");
            }

        }
        if (other.gameObject.tag == "bum3")
        {
            dameindex = ManagerItem.Instance.dameM16;
            dameGoblin -= dameindex;
            HouseHeath.fillAmount = HouseHeath.fillAmount - (dameindex / damestart);

            

            if (dameGoblin < 1)
            {
                startmove = false;
                if (int.Parse(StrIndex) < 14)
                {
                    ManagerItem.Instance.CoinFlyEmnemy(transform.position);
                }
                if (int.Parse(StrIndex) == 11)
                {
                    ManagerEmnemy.Instance.isdieboss = true;
                }
                ManagerScore.Instance.scoreTarget += CoinIndex;
                ManagerEmnemy.Instance.CompleteAttack(gameObject);
                SetExEmnemy();
                DieEmnemy();
            }
            else
            {
                animBar.SetTrigger("bar");
            }

        }
        // Deals full damage within 0.4 of child 3 and sixty percent anywhere else. No coin flies
        // on this death path.
        if (other.gameObject.tag == "bumboom")
        {
            dist = Vector3.Distance(other.gameObject.transform.position, new Vector3(transform.GetChild(3).gameObject.transform.position.x, transform.GetChild(3).gameObject.transform.position.y, 0));

            dameindex = ManagerItem.Instance.dameBoom;
            if (dist < 0.4f)
            {
                dameGoblin -= dameindex;
                HouseHeath.fillAmount = HouseHeath.fillAmount - (dameindex / damestart);
                if (dameGoblin < 1)
                {
                    startmove = false;
                    if (int.Parse(StrIndex) == 11)
                    {
                        ManagerEmnemy.Instance.isdieboss = true;
                    }
                    ManagerScore.Instance.scoreTarget += CoinIndex;
                    ManagerEmnemy.Instance.CompleteAttack(gameObject);
                    SetExEmnemy();
                    DieEmnemy();
                }
                else
                {
                    animBar.SetTrigger("bar");
                }
            }
            else
            {
                dameGoblin -= 0.6f * dameindex;
                HouseHeath.fillAmount = HouseHeath.fillAmount - (0.6f * dameindex / damestart);
                if (dameGoblin < 1)
                {
                    startmove = false;
                    if (int.Parse(StrIndex) == 11)
                    {
                        ManagerEmnemy.Instance.isdieboss = true;
                    }
                    ManagerScore.Instance.scoreTarget += CoinIndex;
                    ManagerEmnemy.Instance.CompleteAttack(gameObject);
                    SetExEmnemy();
                    DieEmnemy();
                }
                else
                {
                    animBar.SetTrigger("bar");
                }
            }

        }
        // Starts the burn handled in Update, with dameFire used as its length in seconds. Each hit
        // schedules its own SetIsFireStop, and the earliest pending one ends the burn.
        if (other.gameObject.tag == "bumfire")
        {
            dameindex = ManagerItem.Instance.dameFire;
            isfire = true;
            FireSprite.SetActive(true);
            Invoke("SetIsFireStop", dameindex);
        }
        // Freezes the enemy for dameTulanh seconds. While istulanh is set, the shield and sung
        // routines return early and movement stays off.
        if(other.gameObject.tag == "itemtulanh")
        {
            dameindex = ManagerItem.Instance.dameTulanh;
            Water.SetActive(false);

            startmove = false;
            istulanh = true;
            anim.SetTrigger("tulanh");
            SnowPartical.SetActive(true);
            Invoke("SetIsTulanhStop", dameindex);
        }
    }
    public void SetIsFireStop()
    {
        isfire = false;
        FireSprite.SetActive(false);
    }
    /// <summary>
    /// Picks the animation by whether the enemy stands on its target, then resumes movement and
    /// restores the effects hidden by the freeze.
    /// </summary>
    public void SetIsTulanhStop()
    {
        if(transform.position == target)
        {
            anim.SetTrigger("attack");
        }
        else
        {
            anim.SetTrigger("move");
        }
        istulanh = false;
        startmove = true;
        SnowPartical.SetActive(false);
        Water.SetActive(true);
    }
    /// <summary>
    /// Sets the row SetSung will use, the destination, and starts moving.
    /// </summary>
    public void SetTarget(Vector3 poend, int hangsung)
    {
        indexhangsung = hangsung;
        target = poend;
        startmove = true;
    }
    public void SetStart(Vector3 postart)
    {
        transform.position = postart;
    }
    /// <summary>
    /// Hides child 0 at once and marks death. The whole object deactivates half a second later.
    /// </summary>
    void DieEmnemy()
    {
        isdie = true;
        transform.GetChild(0).gameObject.SetActive(false);
        Invoke("SetDisObj", 0.5f);
    }
    void SetDisObj()
    {
        
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Removes the enemy without score, coins, explosion or a CompleteAttack report.
    /// </summary>
    public void DeathEmnemy()
    {
        startmove = false;
        DieEmnemy();
    }
    /// <summary>
    /// Recomputes StrIndex from the current name, then spawns the explosion for this enemy number
    /// at child 3.
    /// </summary>
    void SetExEmnemy()
    {
        GetIndexEmnemy();
        ExplosionEmnemy.Instance.SetEx(int.Parse(StrIndex), transform.GetChild(3).transform.position);
    }
    /// <summary>
    /// Keeps the name up to the first space, then drops the first six characters when 7 or 8
    /// remain. Example: xxxxxx12 (Clone) becomes xxxxxx12, then 12. Names of other lengths are kept
    /// whole.
    /// </summary>
    void GetIndexEmnemy()
    {
        StrIndex = gameObject.name;
        for (int i = 0; i < StrIndex.Length; i++)
        {
            if (StrIndex[i] == ' ')
            {
                StrIndex = StrIndex.Substring(0, i);
                break;
            }
        }
        if (StrIndex.Length == 7)
        {
            StrIndex = StrIndex.Substring(6);
        }
        if (StrIndex.Length == 8)
        {
            StrIndex = StrIndex.Substring(6);
        }
    }
    /// <summary>
    /// Called from SetP.ExPhuThuy. Reports the enemy to ManagerEmnemy and removes it with no score
    /// or explosion.
    /// </summary>
    public void PhuThuy()
    {
        startmove = false;
        ManagerEmnemy.Instance.CompleteAttack(gameObject);
        DieEmnemy();
    }
    public void bossContinue()
    {
        // Acts only while stopped, so repeated calls do not retrigger the move animation.
        if(!startmove)
        {
            Debug.Log("ghjj");
            startmove = true;
            anim.SetTrigger("move");
        }
    }
}
