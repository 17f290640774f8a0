/*
 * Every 25 seconds, starting 10 seconds after Start, respawns the first child at PoStart unless it
 * is already active.
 */
using UnityEngine;
public class SetUFO : MonoBehaviour {
    public Transform PoStart;
	// Use this for initialization
	void Start () {
        InvokeRepeating("Set", 10, 25);
	}
    public void Set()
    {
        if (!transform.GetChild(0).gameObject.activeInHierarchy)
        {
            transform.GetChild(0).gameObject.transform.position = PoStart.position;
            transform.GetChild(0).gameObject.SetActive(true);
            // After each spawn, this object turns itself off once ManagerEmnemy reports the game
            // has ended.
            if (ManagerEmnemy.Instance.isEndGame)
            {
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
            }

        }
    }
}
