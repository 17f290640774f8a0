/*
 * Gathers this object's children at start, then every eight seconds hides them all and shows a
 * random few.
 */
using UnityEngine;
using System.Collections.Generic;

public class Eye : MonoBehaviour
{
	// Use this for initialization
    int index;
    int indexcounteye;
    public List<GameObject> EyeSum = new List<GameObject>();

	void Start ()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            EyeSum.Add(transform.GetChild(i).gameObject);
        }
        InvokeRepeating("SetEye", 0f, 8f);
    }
    public void SetEye()
    {
        for (int i = 0; i < EyeSum.Count; i++)
        {
            if (EyeSum[i].activeInHierarchy)
            {
                EyeSum[i].SetActive(false);
            }
        }
        // Integer Random.Range excludes 5, giving 0 to 4 picks; repeated picks leave fewer
        // children shown.
        indexcounteye = Random.Range(0, 5);
        for (int i = 0; i < indexcounteye; i++)
        {
            index = Random.Range(0, EyeSum.Count);
            EyeSum[index].SetActive(true);
        }
    }
}
