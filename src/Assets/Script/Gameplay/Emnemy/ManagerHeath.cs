/*
 * Drives a house health bar image and an enemy progress marker, with a static instance set in
 * Awake so other scripts can reach it. SetHeath spreads the marker's distance to PointEmnemy over
 * a count. While ismove is set, Update slides the marker toward PointStart offset by Xdistamce,
 * faster once the game has ended. Update also refills the bar in 0.01 steps after FullHeath or
 * HeathItem is called, and AttackHouseHeath drains it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManagerHeath : MonoBehaviour {

    public static ManagerHeath instance;
    public Image HouseHeath;
    public Transform HeathEmnemy;
    public Transform PointStart;
    public Transform PointEmnemy;
    public float speed;
    public float distance;
    float count;
    public float Xdistamce;
    public float XdistamceStart;
    public bool ismove;
    float step;
    public bool iscallcontinue;
    float timerdelay=0.01f;
    float timercount;
    bool isfullheath;
    bool isHeathItem;
    float heathCurrent;
    void Awake()
    {
        instance = this;
    }

    public void SetHeath(int indexSpawnEmnemy)
    {
        distance = Vector3.Distance(HeathEmnemy.localPosition, PointEmnemy.localPosition);
        count = indexSpawnEmnemy;
        // Float division, so distance 10 over 5 enemies gives 2; a count of 0 yields infinity.
        XdistamceStart  = distance / count;
        Xdistamce = 0;
    }
    // Update is called once per frame
    void Update ()
    {
        if (ismove)
        {
            if (!ManagerEmnemy.Instance.isEndGame)
            {
                step = speed * Time.deltaTime;
            }
            else
            {
                step = (speed + 20) * Time.deltaTime;
            }
            // Movement stops once the marker's x reaches or passes PointEmnemy.
            if (HeathEmnemy.localPosition.x > PointEmnemy.localPosition.x)
            {
                HeathEmnemy.localPosition = Vector3.MoveTowards(HeathEmnemy.localPosition, new Vector3(PointStart.localPosition.x - Xdistamce, PointStart.localPosition.y, PointStart.localPosition.z), step);
            }
        }
        if (HouseHeath.fillAmount < 1 && isfullheath)
        {
            timercount += Time.deltaTime;
            // Both refill branches share timercount, so each adds 0.01 per elapsed 0.01 seconds.
            if (timercount > timerdelay)
            {
                timercount = 0;
                HouseHeath.fillAmount += 0.01f;
                if (HouseHeath.fillAmount>=0.99)
                {
                    isfullheath = false;
                }
            }
        }
        if (HouseHeath.fillAmount < 1 && isHeathItem)
        {
            timercount += Time.deltaTime;
            if (timercount > timerdelay)
            {
                timercount = 0;
                HouseHeath.fillAmount += 0.01f;
                // An item restores 0.2 above the fill captured in HeathItem, e.g. 0.5 stops at
                // 0.7.
                if (HouseHeath.fillAmount >= heathCurrent + 0.2f)
                {
                    isHeathItem = false;
                }
                if (HouseHeath.fillAmount >= 0.99f)
                {
                    isHeathItem = false;
                }
            }
        }
    }
    public void AttackHouseHeath(float index)
    {
        // Damage is ignored once fill is at or below 0.01; Unity clamps fillAmount to 0..1.
        if(HouseHeath.fillAmount > 0.01f)
        {
            HouseHeath.fillAmount -= index;
            // iscallcontinue makes the continue flow fire once; this class never clears it.
            if(HouseHeath.fillAmount<0.02f && !iscallcontinue)
            {
                iscallcontinue = true;
                Shot.instance.GunAnimationTrue(3);
                ManagerScore.Instance.ContinueGame();
            }
        }
    }
    public void FullHeath()
    {
        isfullheath = true;
    }
    public void HeathItem()
    {
        isHeathItem = true;
        heathCurrent = HouseHeath.fillAmount;
    }
}
