/*
 * Runs the enemy waves of a level scene. Start reads the level number from the scene name and
 * treats each child of TrasSumEmnemy as one wave. When a matching PlayerPrefs flag is set it drops
 * the SumDemoItem waves, then flattens every wave member into one queue. It then either releases
 * the first wave or waits. SpawnEmnemy releases each wave through RandomPoint, and CompleteAttack
 * and ContinueGameEmnemy call back into it. Once no waves remain it schedules WinGame on
 * ManagerScore.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ManagerEmnemy : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest instance, so other scripts can reach the manager without a
    /// reference.
    /// </summary>
    public static ManagerEmnemy Instance;
    public List<GameObject> SumGoblin = new List<GameObject>();
    public List<GameObject> PointRandom = new List<GameObject>();
    /// <summary>
    /// Spawn points taken by the current wave. SpawnEmnemy returns them all to PointRandom before
    /// the next wave, so points are unique within one wave only.
    /// </summary>
    public List<GameObject> Pointed = new List<GameObject>();
    public List<GameObject> PointTarget = new List<GameObject>();
    /// <summary>
    /// One entry per wave, in the child order of TrasSumEmnemy; indexup walks through it.
    /// </summary>
    public List<GameObject> SumEmnemy = new List<GameObject>();
    /// <summary>
    /// Every wave member, flattened in the same order as SumEmnemy, so the first childCount entries
    /// belong to the wave at indexup. RandomPoint consumes it from index 0.
    /// </summary>
    public List<GameObject> SumEmnemyChanger = new List<GameObject>();
    /// <summary>
    /// Members currently released. CompleteAttack removes them and starts the next wave once the
    /// list is empty.
    /// </summary>
    public List<GameObject> SumEmnemyAttack = new List<GameObject>();
    public List<GameObject> SumDemoItem = new List<GameObject>();
    string StrRow;
    string StrOrder;
    public Transform TrasSumEmnemy;
    string nameLv;
    public GameObject Iglv1Tap;
    public GameObject Iglv1Arrow;
    public GameObject BanSungObj;
    Vector3 poStartBoss;
    /// <summary>
    /// Taps left in the level 1 tutorial; see Level1.
    /// </summary>
    int countObj = 3;
    public int indexup;
    /// <summary>
    /// Waves still to release; Start resets it to the wave count after removals.
    /// </summary>
    public int indexcountspawn = 1;

    /// <summary>
    /// Guards the win path so WinGame is scheduled once.
    /// </summary>
    public bool isEndGame;
    public GameObject boss;
    public bool isdieboss;

    void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {

        nameLv = SceneManager.GetActiveScene().name;
        // Drops the first five characters of the scene name. Every level check below calls
        // int.Parse on what remains.
        nameLv = nameLv.Substring(5);
        // SetBoss runs 40 seconds after Start, whatever the wave progress.
        Invoke("SetBoss", 40);
        for (int i = 0; i < TrasSumEmnemy.childCount; i++)
        {
            SumEmnemy.Add(TrasSumEmnemy.GetChild(i).gameObject);
        }
        if (Iglv1Tap.activeInHierarchy)
        {
            Iglv1Tap.SetActive(false);
        }
        if (Iglv1Arrow.activeInHierarchy)
        {
            Iglv1Arrow.SetActive(false);
        }
        // Each branch pairs a PlayerPrefs flag with one level. When the flag is 1, the SumDemoItem
        // groups leave the wave list before counting. Only the first matching branch runs.
        if (PlayerPrefs.GetInt("boom") == 1 && int.Parse(nameLv) == 1)
        {
            for (int i = 0; i < SumDemoItem.Count; i++)
            {
                SumEmnemy.Remove(SumDemoItem[i].gameObject);
                indexcountspawn = SumEmnemy.Count;
            }
        }
        else if (PlayerPrefs.GetInt("fire") == 1 && int.Parse(nameLv) == 3)
        {
            for (int i = 0; i < SumDemoItem.Count; i++)
            {
                SumEmnemy.Remove(SumDemoItem[i].gameObject);
                indexcountspawn = SumEmnemy.Count;
            }
        }
        else if (PlayerPrefs.GetInt("gun2") == 1 && int.Parse(nameLv) == 6)
        {
            for (int i = 0; i < SumDemoItem.Count; i++)
            {
                SumEmnemy.Remove(SumDemoItem[i].gameObject);
                indexcountspawn = SumEmnemy.Count;
            }
        }
        else if (PlayerPrefs.GetInt("tulanh") == 1 && int.Parse(nameLv) == 7)
        {
            for (int i = 0; i < SumDemoItem.Count; i++)
            {
                SumEmnemy.Remove(SumDemoItem[i].gameObject);
                indexcountspawn = SumEmnemy.Count;
            }
        }
        else if (PlayerPrefs.GetInt("gun3") == 1 && int.Parse(nameLv) == 13)
        {
            for (int i = 0; i < SumDemoItem.Count; i++)
            {
                SumEmnemy.Remove(SumDemoItem[i].gameObject);
                indexcountspawn = SumEmnemy.Count;
            }
        }
        else
        {
            indexcountspawn = SumEmnemy.Count;
        }
        ManagerHeath.instance.SetHeath(indexcountspawn);
        // Runs after the removals above, so removed groups never enter the queue.
        AddEmnemy();
        // Level 1 waits for three Level1 calls. The listed levels set the touch stop and release
        // nothing here. Every other level releases its first wave at once.
        if (int.Parse(nameLv) == 1)
        {
            if (!Iglv1Tap.activeInHierarchy)
            {
                Iglv1Tap.SetActive(true);
            }
            if (!Iglv1Arrow.activeInHierarchy)
            {
                Iglv1Arrow.SetActive(true);
            }
        }
        else if (int.Parse(nameLv) == 5 || int.Parse(nameLv) == 10 || int.Parse(nameLv) == 15 || int.Parse(nameLv) == 23 || int.Parse(nameLv) == 28)
        {
            Shot.instance.isstoptouche = true;
        }
        else
        {
            SpawnEmnemy();
            ManagerHeath.instance.ismove = true;
        }
        if (boss != null)
        {
            poStartBoss = boss.transform.position;
        }
    }
    public void Level1()
    {
        // Counts down from 3. The first call hides the arrow, the second changes nothing visible,
        // and the third hides the tap hint and releases the first wave.
        countObj--;
        if (countObj == 2)
        {
            if (Iglv1Arrow.activeInHierarchy)
            {
                Iglv1Arrow.SetActive(false);
            }
        }
        if (countObj == 0)
        {
            if (Iglv1Tap.activeInHierarchy)
            {
                Iglv1Tap.SetActive(false);
            }
            SpawnEmnemy();
            ManagerHeath.instance.ismove = true;
        }
    }
    void AddEmnemy()
    {
        for (int i = 0; i < SumEmnemy.Count; i++)
        {
            foreach (Transform child in SumEmnemy[i].gameObject.transform)
            {
                SumEmnemyChanger.Add(child.gameObject);
            }
        }
    }
    void SetBoss()
    {
        if (boss != null)
        {
            boss.SetActive(true);
            // Targets the fourth PointTarget but passes 3 as the row value. In RandomPoint the row
            // value is the index plus one.
            boss.GetComponent<GoblinControler>().SetTarget(PointTarget[3].gameObject.transform.position, 3);
        }
    }
    public void SpawnEmnemy()
    {
        if (Pointed.Count > 0)
        {
            // The count is saved first because Pointed shrinks inside the loop; each pass moves
            // the current head to PointRandom.
            int countRemove = Pointed.Count;
            for (int i = 0; i < countRemove; i++)
            {
                PointRandom.Add(Pointed[0].gameObject);
                Pointed.Remove(Pointed[0].gameObject);
            }
        }
        if (indexcountspawn > 0)
        {
            // Xdistamce gains XdistamceStart once per released wave; after three waves it has
            // gained three times XdistamceStart.
            ManagerHeath.instance.Xdistamce += ManagerHeath.instance.XdistamceStart;
            indexcountspawn -= 1;
            // The wave's childCount tells RandomPoint how many entries to take from the head of
            // SumEmnemyChanger.
            RandomPoint(SumEmnemy[indexup].transform.childCount);
            indexup += 1;
        }
        else
        {
            // No waves are left. On level 18 the win also needs isdieboss; other levels win
            // straight away, and WinGame runs two seconds later through Invoke.
            if (int.Parse(nameLv) != 18)
            {
                if (!isEndGame)
                {
                    isEndGame = true;
                    if (int.Parse(nameLv) == 5 || int.Parse(nameLv) == 10 || int.Parse(nameLv) == 15 || int.Parse(nameLv) == 23 || int.Parse(nameLv) == 28)
                    {
                        ManagerItem.Instance.SetCountUpUFO();
                    }
                    ManagerScore.Instance.Invoke("WinGame", 2f);
                }
            }
            else
            {
                if (!isEndGame && isdieboss)
                {
                    isEndGame = true;
                    if (int.Parse(nameLv) == 5 || int.Parse(nameLv) == 10 || int.Parse(nameLv) == 15 || int.Parse(nameLv) == 23 || int.Parse(nameLv) == 28)
                    {
                        ManagerItem.Instance.SetCountUpUFO();
                    }
                    ManagerScore.Instance.Invoke("WinGame", 2f);
                }
            }
        }
    }
    void RandomPoint(int indexsum)
    {
        for (int i = 0; i < indexsum; i++)
        {
            // Members tagged "gift" skip placement and targeting and are only activated where they
            // stand.
            if (SumEmnemyChanger[0].gameObject.tag != "gift")
            {
                // Random.Range with ints excludes the upper bound, so indexrd is a valid index.
                // Moving the point to Pointed keeps later members of this wave off it.
                int indexrd = Random.Range(0, PointRandom.Count);
                Pointed.Add(PointRandom[indexrd]);
                PointRandom.Remove(PointRandom[indexrd]);
                {
                    // Point names carry the row and order as the characters at positions 1 and 2.
                    // For a name like "P34", StrRow becomes "3" and StrOrder becomes "4".
                    StrRow = Pointed[Pointed.Count - 1].gameObject.name.Substring(1, 2);
                    StrOrder = StrRow.Substring(1);
                    StrRow = StrRow.Remove(1);
                    SumEmnemyChanger[0].gameObject.transform.position = Pointed[Pointed.Count - 1].gameObject.transform.position;
                    // Depth is -(row + order/10 + 0.2), so row 3, order 4 gives z = -3.6. Rows
                    // outside 1 to 5 match no case, and the member keeps the point's z and
                    // receives no target.
                    switch (int.Parse(StrRow))
                    {
                        case 1:
                            int indexOrder = int.Parse(StrOrder);
                            SumEmnemyChanger[0].gameObject.transform.position = new Vector3(SumEmnemyChanger[0].gameObject.transform.position.x, SumEmnemyChanger[0].gameObject.transform.position.y, -(1 + (indexOrder / 10f) + 0.2f));
                            break;
                        case 2:
                            int indexOrder1 = int.Parse(StrOrder);
                            SumEmnemyChanger[0].gameObject.transform.position = new Vector3(SumEmnemyChanger[0].gameObject.transform.position.x, SumEmnemyChanger[0].gameObject.transform.position.y, -(2 + (indexOrder1 / 10f) + 0.2f));
                            break;
                        case 3:
                            int indexOrder2 = int.Parse(StrOrder);
                            SumEmnemyChanger[0].gameObject.transform.position = new Vector3(SumEmnemyChanger[0].gameObject.transform.position.x, SumEmnemyChanger[0].gameObject.transform.position.y, -(3 + (indexOrder2 / 10f) + 0.2f));
                            break;
                        case 4:
                            int indexOrder3 = int.Parse(StrOrder);
                            SumEmnemyChanger[0].gameObject.transform.position = new Vector3(SumEmnemyChanger[0].gameObject.transform.position.x, SumEmnemyChanger[0].gameObject.transform.position.y, -(4 + (indexOrder3 / 10f) + 0.2f));
                            break;
                        case 5:
                            int indexOrder4 = int.Parse(StrOrder);
                            SumEmnemyChanger[0].gameObject.transform.position = new Vector3(SumEmnemyChanger[0].gameObject.transform.position.x, SumEmnemyChanger[0].gameObject.transform.position.y, -(5 + (indexOrder4 / 10f) + 0.2f));
                            break;
                    }
                    switch (int.Parse(StrRow))
                    {
                        case 1:
                            // The row selects PointTarget[row - 1] and is also passed on. For
                            // example, row 2 targets PointTarget[1] with 2.
                            SumEmnemyChanger[0].gameObject.GetComponent<GoblinControler>().SetTarget(PointTarget[int.Parse(StrRow) - 1].gameObject.transform.position, int.Parse(StrRow));
                            break;
                        case 2:
                            SumEmnemyChanger[0].gameObject.GetComponent<GoblinControler>().SetTarget(PointTarget[int.Parse(StrRow) - 1].gameObject.transform.position, int.Parse(StrRow));
                            break;
                        case 3:
                            SumEmnemyChanger[0].gameObject.GetComponent<GoblinControler>().SetTarget(PointTarget[int.Parse(StrRow) - 1].gameObject.transform.position, int.Parse(StrRow));
                            break;
                        case 4:
                            SumEmnemyChanger[0].gameObject.GetComponent<GoblinControler>().SetTarget(PointTarget[int.Parse(StrRow) - 1].gameObject.transform.position, int.Parse(StrRow));
                            break;
                        case 5:
                            SumEmnemyChanger[0].gameObject.GetComponent<GoblinControler>().SetTarget(PointTarget[int.Parse(StrRow) - 1].gameObject.transform.position, int.Parse(StrRow));
                            break;
                    }
                }
            }
            // Runs for gifts too. The head is activated, recorded as attacking and dropped from
            // the queue, so the next pass handles the following member.
            SumEmnemyChanger[0].gameObject.SetActive(true);
            SumEmnemyAttack.Add(SumEmnemyChanger[0].gameObject);
            SumEmnemyChanger.Remove(SumEmnemyChanger[0].gameObject);
        }
    }
    public void CompleteAttack(GameObject obj)
    {
        // Objects that are not listed are skipped, but the empty check still runs. A call made
        // while no member is active therefore releases another wave.
        if (SumEmnemyAttack.Contains(obj))
        {
            SumEmnemyAttack.Remove(obj);
        }
        if (SumEmnemyAttack.Count == 0)
        {
            SpawnEmnemy();
        }
    }
    public void ContinueGameEmnemy()
    {
        int CountObjectAttack = SumEmnemyAttack.Count;
        for (int i = 0; i < CountObjectAttack; i++)
        {
            // Every active member gets DeathEmnemy before the list is cleared. The next wave is
            // then released instead of the current one being replayed.
            SumEmnemyAttack[i].gameObject.GetComponent<GoblinControler>().DeathEmnemy();
        }
        SumEmnemyAttack.Clear();
        SpawnEmnemy();
        if (boss != null)
        {
            boss.GetComponent<GoblinControler>().bossContinue();
            // Restores the position captured at the end of Start.
            boss.transform.position = poStartBoss;
        }
    }
}
