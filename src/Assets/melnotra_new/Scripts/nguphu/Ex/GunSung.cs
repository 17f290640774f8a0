/*
 * Moves this object toward the point given to SetMove. On arrival it turns on a pooled explosion
 * there, hides itself and passes 0.02 to ManagerHeath.instance.AttackHouseHeath. The pool is the
 * direct children of TrasGunSung, gathered in Start, and Start does not run again when the object
 * is re-enabled, so the pool is built only once.
 */
using UnityEngine;
using System.Collections.Generic;

public class GunSung : MonoBehaviour
{
    public Transform TrasGunSung;
	// Use this for initialization
    public List<GameObject> SumTrasGunSung = new List<GameObject>();
    public Vector3 pointTarget;
    public float speed;
    bool ismove;
	void Start ()
    {
        for (int i = 0; i < TrasGunSung.childCount; i++)
        {
            SumTrasGunSung.Add(TrasGunSung.GetChild(i).gameObject);
        }
    }
	
	void Update ()
    {
        if (ismove)
        {
            transform.position = Vector3.MoveTowards(transform.position, pointTarget, speed * Time.deltaTime);
            // MoveTowards never overshoots, so the position lands exactly on pointTarget. With
            // speed 0 the object never arrives and the explosion never fires.
            if (transform.position == pointTarget)
            {
                ismove = false;
                // ismove is cleared first so the explosion fires only once per SetMove.
                ExPlosion(transform.position);
            }
        }
        
	}
    public void SetMove(Vector3 Poend)
    {
        pointTarget = Poend;
        ismove = true;
    }
    void ExPlosion(Vector3 Po)
    { 
        for (int i = 0; i < SumTrasGunSung.Count; i++)
        {
            if (!SumTrasGunSung[i].activeInHierarchy)
            {
                SumTrasGunSung[i].gameObject.transform.position = Po;
                SumTrasGunSung[i].gameObject.SetActive(true);
                break;
            }
        }
        // If every explosion is active, none is shown, but this object still hides and the health
        // call still runs.
        gameObject.SetActive(false);
        ManagerHeath.instance.AttackHouseHeath(0.02f);
    }
}
