/*
 * Keeps pools of prebuilt effect objects, one pool per enemy kind plus one for PhuThuy, and shows
 * one of them at a given spot on request. Awake publishes the component through Instance, then
 * Start fills each list with the children of its matching Transform. SetEx and SetPhuThuy pick the
 * first pooled object that is not active in the hierarchy, move it and switch it on. Nothing here
 * switches objects off, so an object is reused only after something else deactivates it, and when
 * every object in a pool is active the request is dropped. Calls made before this Start has run
 * see only what the lists held in the Inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExplosionEmnemy : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can reach it from their own Start. If several instances
    /// exist, whichever wakes last is the one kept here.
    /// </summary>
    public static ExplosionEmnemy Instance;
    /// <summary>
    /// Parent whose direct children form pool 1. Each TrasExEmnemyN pairs with the list
    /// ExTrasExEmnemyN below it, and only direct children are collected, not grandchildren.
    /// </summary>
    public Transform TrasExEmnemy1;
    /// <summary>
    /// Filled in Start. Entries added in the Inspector are kept and the children are appended after
    /// them, so an object listed both ways appears twice.
    /// </summary>
    public List<GameObject> ExTrasExEmnemy1 = new List<GameObject>();
    public Transform TrasExEmnemy2;
    public List<GameObject> ExTrasExEmnemy2 = new List<GameObject>();
    public Transform TrasExEmnemy3;
    public List<GameObject> ExTrasExEmnemy3 = new List<GameObject>();
    public Transform TrasExEmnemy4;
    public List<GameObject> ExTrasExEmnemy4 = new List<GameObject>();
    public Transform TrasExEmnemy5;
    public List<GameObject> ExTrasExEmnemy5 = new List<GameObject>();
    public Transform TrasExEmnemy6;
    public List<GameObject> ExTrasExEmnemy6 = new List<GameObject>();
    public Transform TrasExEmnemy7;
    public List<GameObject> ExTrasExEmnemy7 = new List<GameObject>();
    public Transform TrasExEmnemy8;
    public List<GameObject> ExTrasExEmnemy8 = new List<GameObject>();
    public Transform TrasExEmnemy9;
    public List<GameObject> ExTrasExEmnemy9 = new List<GameObject>();
    public Transform TrasExEmnemy10;
    public List<GameObject> ExTrasExEmnemy10 = new List<GameObject>();
    public Transform TrasExEmnemy11;
    public List<GameObject> ExTrasExEmnemy11 = new List<GameObject>();
    public Transform TrasExEmnemy12;
    public List<GameObject> ExTrasExEmnemy12 = new List<GameObject>();
    public Transform TrasExEmnemy13;
    public List<GameObject> ExTrasExEmnemy13 = new List<GameObject>();
    public Transform TrasExEmnemy14;
    public List<GameObject> ExTrasExEmnemy14 = new List<GameObject>();
    /// <summary>
    /// There are no pools 15 to 17. SetEx sends those indices to pool 14.
    /// </summary>
    public Transform TrasExEmnemy18;
    public List<GameObject> ExTrasExEmnemy18 = new List<GameObject>();
    /// <summary>
    /// Separate pool that only SetPhuThuy reaches. No SetEx index selects it.
    /// </summary>
    public Transform TrasExPhuThuy;
    public List<GameObject> ExTrasExPhuThuy = new List<GameObject>();

    void Awake()
    {
        Instance = this;
    }
	// Use this for initialization
	void Start () 
    {
        // Each loop copies the direct children in sibling order, so the first inactive child is
        // the one SetEx reuses first. Every Transform field must be assigned, or the loop throws a
        // NullReferenceException and the pools after it stay unfilled. A parent with no children
        // leaves its list empty, and SetEx for that index then does nothing.
        for (int i = 0; i < TrasExEmnemy1.childCount; i++)
        {
            ExTrasExEmnemy1.Add(TrasExEmnemy1.GetChild(i).gameObject);
        }
        for (int i = 0; i < TrasExEmnemy2.childCount; i++)
        {
            ExTrasExEmnemy2.Add(TrasExEmnemy2.GetChild(i).gameObject);
        }
        for (int i = 0; i < TrasExEmnemy3.childCount; i++)
        {
            ExTrasExEmnemy3.Add(TrasExEmnemy3.GetChild(i).gameObject);
        }
        for (int i = 0; i < TrasExEmnemy4.childCount; i++)
        {
            ExTrasExEmnemy4.Add(TrasExEmnemy4.GetChild(i).gameObject);
        }
        for (int i = 0; i < TrasExEmnemy5.childCount; i++)
        {
            ExTrasExEmnemy5.Add(TrasExEmnemy5.GetChild(i).gameObject);
        }
        for (int i = 0; i < TrasExEmnemy6.childCount; i++)
        {
            ExTrasExEmnemy6.Add(TrasExEmnemy6.GetChild(i).gameObject);
        }
        for (int i = 0; i < TrasExEmnemy7.childCount; i++)
        {
            ExTrasExEmnemy7.Add(TrasExEmnemy7.GetChild(i).gameObject);
        }
        for (int i = 0; i < TrasExEmnemy8.childCount; i++)
        {
            ExTrasExEmnemy8.Add(TrasExEmnemy8.GetChild(i).gameObject);
        }
        for (int i = 0; i < TrasExEmnemy9.childCount; i++)
        {
            ExTrasExEmnemy9.Add(TrasExEmnemy9.GetChild(i).gameObject);
        }
        for (int i = 0; i < TrasExEmnemy10.childCount; i++)
        {
            ExTrasExEmnemy10.Add(TrasExEmnemy10.GetChild(i).gameObject);
        }
        for (int i = 0; i < TrasExEmnemy11.childCount; i++)
        {
            ExTrasExEmnemy11.Add(TrasExEmnemy11.GetChild(i).gameObject);
        }
        for (int i = 0; i < TrasExEmnemy12.childCount; i++)
        {
            ExTrasExEmnemy12.Add(TrasExEmnemy12.GetChild(i).gameObject);
        }
        for (int i = 0; i < TrasExEmnemy13.childCount; i++)
        {
            ExTrasExEmnemy13.Add(TrasExEmnemy13.GetChild(i).gameObject);
        }
        for (int i = 0; i < TrasExEmnemy14.childCount; i++)
        {
            ExTrasExEmnemy14.Add(TrasExEmnemy14.GetChild(i).gameObject);
        }
        for (int i = 0; i < TrasExEmnemy18.childCount; i++)
        {
            ExTrasExEmnemy18.Add(TrasExEmnemy18.GetChild(i).gameObject);
        }
        for (int i = 0; i < TrasExPhuThuy.childCount; i++)
        {
            ExTrasExPhuThuy.Add(TrasExPhuThuy.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// Shows one effect from the pool chosen by index at world position Po. Example: index 3 with
    /// pool 3 holding children A, B and C, where A is active. A is skipped, B is moved to Po and
    /// enabled, and C is untouched. Indices 1 to 18 have pools, with 15, 16 and 17 sharing pool 14.
    /// An index of 0, a negative index or one above 18 falls to default and does nothing.
    /// </summary>
    public void SetEx(int index, Vector3 Po)
    {
        switch (index)
        {
            case 1:
                for (int i = 0; i < ExTrasExEmnemy1.Count; i++)
                {
                    // Free means not active in the hierarchy. If the pool parent itself is
                    // inactive, every child counts as free, and the first one is picked on every
                    // call.
                    if (!ExTrasExEmnemy1[i].activeInHierarchy)
                    {
                        // The position is set before SetActive(true) because enabling runs the
                        // object's OnEnable and any play-on-awake particle system at once. They
                        // should start at Po, not where the object last was.
                        ExTrasExEmnemy1[i].transform.position = Po;
                        ExTrasExEmnemy1[i].SetActive(true);
                        // This break leaves only the for loop, so at most one object is used per
                        // call. The break after the loop leaves the switch.
                        break;
                    }
                }
                break;
            case 2 :
                for (int i = 0; i < ExTrasExEmnemy2.Count; i++)
                {
                    if (!ExTrasExEmnemy2[i].activeInHierarchy)
                    {
                        ExTrasExEmnemy2[i].transform.position = Po;
                        ExTrasExEmnemy2[i].SetActive(true);
                        break;
                    }
                }
                break;
            case 3 :
                for (int i = 0; i < ExTrasExEmnemy3.Count; i++)
                {
                    if (!ExTrasExEmnemy3[i].activeInHierarchy)
                    {
                        ExTrasExEmnemy3[i].transform.position = Po;
                        ExTrasExEmnemy3[i].SetActive(true);
                        break;
                    }
                }
                break;
            case 4 :
                for (int i = 0; i < ExTrasExEmnemy4.Count; i++)
                {
                    if (!ExTrasExEmnemy4[i].activeInHierarchy)
                    {
                        ExTrasExEmnemy4[i].transform.position = Po;
                        ExTrasExEmnemy4[i].SetActive(true);
                        break;
                    }
                }
                break;
            case 5:
                for (int i = 0; i < ExTrasExEmnemy5.Count; i++)
                {
                    if (!ExTrasExEmnemy5[i].activeInHierarchy)
                    {
                        ExTrasExEmnemy5[i].transform.position = Po;
                        ExTrasExEmnemy5[i].SetActive(true);
                        break;
                    }
                }
                break;
            case 6:
                for (int i = 0; i < ExTrasExEmnemy6.Count; i++)
                {
                    if (!ExTrasExEmnemy6[i].activeInHierarchy)
                    {
                        ExTrasExEmnemy6[i].transform.position = Po;
                        ExTrasExEmnemy6[i].SetActive(true);
                        break;
                    }
                }
                break;
            case 7:
                for (int i = 0; i < ExTrasExEmnemy7.Count; i++)
                {
                    if (!ExTrasExEmnemy7[i].activeInHierarchy)
                    {
                        ExTrasExEmnemy7[i].transform.position = Po;
                        ExTrasExEmnemy7[i].SetActive(true);
                        break;
                    }
                }
                break;
            case 8:
                for (int i = 0; i < ExTrasExEmnemy8.Count; i++)
                {
                    if (!ExTrasExEmnemy8[i].activeInHierarchy)
                    {
                        ExTrasExEmnemy8[i].transform.position = Po;
                        ExTrasExEmnemy8[i].SetActive(true);
                        break;
                    }
                }
                break;
            case 9:
                for (int i = 0; i < ExTrasExEmnemy9.Count; i++)
                {
                    if (!ExTrasExEmnemy9[i].activeInHierarchy)
                    {
                        ExTrasExEmnemy9[i].transform.position = Po;
                        ExTrasExEmnemy9[i].SetActive(true);
                        break;
                    }
                }
                break;
            case 10:
                for (int i = 0; i < ExTrasExEmnemy10.Count; i++)
                {
                    if (!ExTrasExEmnemy10[i].activeInHierarchy)
                    {
                        ExTrasExEmnemy10[i].transform.position = Po;
                        ExTrasExEmnemy10[i].SetActive(true);
                        break;
                    }
                }
                break;
            case 11:
                for (int i = 0; i < ExTrasExEmnemy11.Count; i++)
                {
                    if (!ExTrasExEmnemy11[i].activeInHierarchy)
                    {
                        ExTrasExEmnemy11[i].transform.position = Po;
                        ExTrasExEmnemy11[i].SetActive(true);
                        break;
                    }
                }
                break;
            case 12:
                for (int i = 0; i < ExTrasExEmnemy12.Count; i++)
                {
                    if (!ExTrasExEmnemy12[i].activeInHierarchy)
                    {
                        ExTrasExEmnemy12[i].transform.position = Po;
                        ExTrasExEmnemy12[i].SetActive(true);
                        break;
                    }
                }
                break;
            case 13:
                for (int i = 0; i < ExTrasExEmnemy13.Count; i++)
                {
                    if (!ExTrasExEmnemy13[i].activeInHierarchy)
                    {
                        ExTrasExEmnemy13[i].transform.position = Po;
                        ExTrasExEmnemy13[i].SetActive(true);
                        break;
                    }
                }
                break;
            case 14:
                for (int i = 0; i < ExTrasExEmnemy14.Count; i++)
                {
                    if (!ExTrasExEmnemy14[i].activeInHierarchy)
                    {
                        ExTrasExEmnemy14[i].transform.position = Po;
                        ExTrasExEmnemy14[i].SetActive(true);
                        break;
                    }
                }
                break;
            // Cases 15, 16 and 17 repeat case 14 and draw from ExTrasExEmnemy14.
            case 15:
                for (int i = 0; i < ExTrasExEmnemy14.Count; i++)
                {
                    if (!ExTrasExEmnemy14[i].activeInHierarchy)
                    {
                        ExTrasExEmnemy14[i].transform.position = Po;
                        ExTrasExEmnemy14[i].SetActive(true);
                        break;
                    }
                }
                break;
            case 16:
                for (int i = 0; i < ExTrasExEmnemy14.Count; i++)
                {
                    if (!ExTrasExEmnemy14[i].activeInHierarchy)
                    {
                        ExTrasExEmnemy14[i].transform.position = Po;
                        ExTrasExEmnemy14[i].SetActive(true);
                        break;
                    }
                }
                break;
            case 17:
                for (int i = 0; i < ExTrasExEmnemy14.Count; i++)
                {
                    if (!ExTrasExEmnemy14[i].activeInHierarchy)
                    {
                        ExTrasExEmnemy14[i].transform.position = Po;
                        ExTrasExEmnemy14[i].SetActive(true);
                        break;
                    }
                }
                break;
            // Index 18 uses its own pool, ExTrasExEmnemy18.
            case 18:
                for (int i = 0; i < ExTrasExEmnemy18.Count; i++)
                {
                    if (!ExTrasExEmnemy18[i].activeInHierarchy)
                    {
                        ExTrasExEmnemy18[i].transform.position = Po;
                        ExTrasExEmnemy18[i].SetActive(true);
                        break;
                    }
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Runs the same first-free search as SetEx over the PhuThuy pool. It moves the first inactive
    /// object to Po and enables it, or does nothing if all are active or the list is empty.
    /// </summary>
    public void SetPhuThuy(Vector3 Po)
    {
        for (int i = 0; i < ExTrasExPhuThuy.Count; i++)
        {
            if (!ExTrasExPhuThuy[i].activeInHierarchy)
            {
                ExTrasExPhuThuy[i].transform.position = Po;
                ExTrasExPhuThuy[i].SetActive(true);
                break;
            }
        }
    }
}
