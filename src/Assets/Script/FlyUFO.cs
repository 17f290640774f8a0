/*
 * Moves a sprite between randomly chosen waypoints and, when a weapon hits it, awards one random
 * item from a pool built at start. Start collects the child objects of each item group whose
 * PlayerPrefs flag equals 1 into Sum, then GetTarget picks a waypoint. Update walks toward it at
 * speed units per second and picks another on arrival. Any trigger contact deactivates the object.
 * For the weapon tags it first raises a PlayerPrefs count, notifies ManagerItem and drops the
 * chosen item where it was hit.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlyUFO : MonoBehaviour {
    public Transform BoomTrsSum;
    public Transform FireTrsSum;
    public Transform TulanhTrsSum;
    public Transform Gun2TrsSum;
    public Transform Gun3TrsSum;
    public List<GameObject> Sum = new List<GameObject>();
    public List<GameObject> SumPointUFO = new List<GameObject>();
    bool startmove;
    public float speed = 20;
    float step;
    /// <summary>
    /// GetTarget and Update overwrite this Transform's position, so the object assigned here is
    /// itself moved around the scene.
    /// </summary>
    public Transform target;
    /// <summary>
    /// Set once an item has been awarded, which blocks a second award until OnEnable clears it.
    /// </summary>
    bool iseam;
    int indexitem;

	// Use this for initialization
	void OnEnable () {
        gameObject.GetComponent<SpriteRenderer>().enabled = true;
        iseam = false;
        startmove = true;
	}

    void Start()
    {
        // A missing PlayerPrefs key reads as 0, so that group's children stay out of Sum. Start
        // runs once per object, so a group unlocked later is not added.
        if (PlayerPrefs.GetInt("boom") == 1)
        {
            for (int i = 0; i < BoomTrsSum.childCount; i++)
            {
                Sum.Add(BoomTrsSum.GetChild(i).gameObject);
            }
        }
        if (PlayerPrefs.GetInt("fire") == 1)
        {
            for (int i = 0; i < FireTrsSum.childCount; i++)
            {
                Sum.Add(FireTrsSum.GetChild(i).gameObject);
            }
        }
        if (PlayerPrefs.GetInt("gun2") == 1)
        {
            for (int i = 0; i < Gun2TrsSum.childCount; i++)
            {
                Sum.Add(Gun2TrsSum.GetChild(i).gameObject);
            }

        }
        if (PlayerPrefs.GetInt("tulanh") == 1)
        {
            for (int i = 0; i < TulanhTrsSum.childCount; i++)
            {
                Sum.Add(TulanhTrsSum.GetChild(i).gameObject);
            }

        }
        if (PlayerPrefs.GetInt("gun3") == 1)
        {
            for (int i = 0; i < Gun3TrsSum.childCount; i++)
            {
                Sum.Add(Gun3TrsSum.GetChild(i).gameObject);
            }

        }
        GetTarget();
    }
	
	// Update is called once per frame
	void Update () {
	   if(startmove)
        {
            step = speed * Time.deltaTime;

            // At game end the target is pinned to SumPointUFO[10] every frame. SumPointUFO
            // therefore needs at least eleven entries.
            if(ManagerEmnemy.Instance.isEndGame)
            {
                target.position = SumPointUFO[10].transform.position;
            }

            transform.position = Vector3.MoveTowards(transform.position, target.position, step);

            // MoveTowards returns the exact target once the remaining distance is within step, so
            // this equality marks arrival.
            if (transform.position == target.position )
            {
                GetTarget();
            }
        }
	}
    public void GetTarget()
    {
        // The integer Random.Range excludes its upper bound, so the last entry is never drawn
        // here. With 11 points, only indices 0 to 9 can come up.
        int indexrd =  Random.Range(0, SumPointUFO.Count-1);
        target.position = SumPointUFO[indexrd].transform.position;
        startmove = true;
        
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        // Only these five tags can award an item, but the deactivation at the end runs for every
        // trigger contact.
        if (other.gameObject.tag == "bum" || other.gameObject.tag == "bum2" || other.gameObject.tag == "bum3" || other.gameObject.tag == "bumboom" || other.gameObject.tag == "bumfire")
        {
            
                if (!iseam && Sum.Count > 0)
                {
                    iseam = true;
                    startmove = false;

                    // Each entry of Sum is equally likely, and the tag of the picked object
                    // decides which count goes up.
                    indexitem = Random.Range(0, Sum.Count);
                    if (Sum[indexitem].gameObject.tag == "itemboom")
                    {
                        PlayerPrefs.SetInt("countboom", PlayerPrefs.GetInt("countboom") + 1);
                        PlayerPrefs.Save();
                        ManagerItem.Instance.SetItemBoom();
                    }
                    else if (Sum[indexitem].gameObject.tag == "itemfire")
                    {
                        PlayerPrefs.SetInt("countfire", PlayerPrefs.GetInt("countfire") + 1);
                        PlayerPrefs.Save();
                        ManagerItem.Instance.SetItemFire();
                    }

                    else if (Sum[indexitem].gameObject.tag == "itemgun2")
                    {
                        // gun2 grants 32 and gun3 below grants 28, while the other items add 1.
                        PlayerPrefs.SetInt("countgun2", PlayerPrefs.GetInt("countgun2")  + 32);
                        PlayerPrefs.Save();
                        ManagerItem.Instance.SetItemGun2();
                    }

                    else if (Sum[indexitem].gameObject.tag == "itemtulanh")
                    {
                        PlayerPrefs.SetInt("counttulanh", PlayerPrefs.GetInt("counttulanh") +  1);
                        PlayerPrefs.Save();
                        ManagerItem.Instance.SetItemTulanh();
                    }

                    else if (Sum[indexitem].gameObject.tag == "itemgun3")
                    {
                        PlayerPrefs.SetInt("countgun3", PlayerPrefs.GetInt("countgun3") + 28);
                        PlayerPrefs.Save();
                        ManagerItem.Instance.SetItemGun3();
                    }

                    // The item appears where this object was struck, just before it deactivates.
                    Sum[indexitem].gameObject.transform.position = transform.position;

                    Sum[indexitem].gameObject.SetActive(true);
                }
            
        }
        gameObject.SetActive(false);
        
    }
}
