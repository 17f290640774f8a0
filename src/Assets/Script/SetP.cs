/*
 * Relays calls from a child object to its parent enemy and plays sounds. It deactivates the
 * parent, damages the house through ManagerHeath, toggles EXCoin, and forwards to the parent's
 * GoblinControler.
 */
using UnityEngine;

public class SetP : MonoBehaviour
{
    public float dameAttackHouse;
    public GameObject EXCoin;
    public AudioSource attack, move;

    bool isattacksound;
    int indexMoveRandom;
    int indexMoveSound;
    public void Set()
    {
        transform.parent.gameObject.SetActive(false);
    }
    public void Attack()
    {
        ManagerHeath.instance.AttackHouseHeath(dameAttackHouse);

    }
    public void SetEXCoin()
    {
        if(!EXCoin.activeInHierarchy)
        {
            EXCoin.SetActive(true);
        }
    }
    public void SetEXCoinDis()
    {
        if (EXCoin.activeInHierarchy)
        {
            EXCoin.SetActive(false);
        }
    }
    public void ExPhuThuy()
    {
        transform.parent.gameObject.GetComponent<GoblinControler>().PhuThuy();
        // The effect appears at the parent's child 6, the same point the sung bullets start from.
        ExplosionEmnemy.Instance.SetPhuThuy(transform.parent.GetChild(6).transform.position);
    }
    public void SetMoveSungBan()
    {
        transform.parent.gameObject.GetComponent<GoblinControler>().SetSungMove();
    }

    public void AttackSound()
    {
        if (!MusicManager.Instance.isSoundSetting)
        {
            return;
        }
        // The first call only arms the flag, so every later call plays the attack sound.
        if (isattacksound)
        {
            attack.Play();
        }
        if (!isattacksound)
        {
            isattacksound = true;
        }
    }

    void Start()
    {
        attack.volume = 0.5f;
        move.volume = 0.3f;

        // indexMoveRandom is 2 or 3 because the upper bound is excluded. MoveSound's counter
        // cycles 0 to 3, so one call in four plays the move sound.
        indexMoveRandom = Random.Range(2, 4);
    }
    public void MoveSound()
    {
        if (!MusicManager.Instance.isSoundSetting)
        {
            return;
        }
        if (indexMoveSound == indexMoveRandom)
        {
            move.Play();
        }
        indexMoveSound++;
        if (indexMoveSound > 3)
        {
            indexMoveSound = 0;
        }
    }
}
