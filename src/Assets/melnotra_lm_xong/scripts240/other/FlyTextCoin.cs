/*
 * Each time the object is enabled, it floats upward at 3 units per second for half a second, about
 * 1.5 units, then deactivates itself.
 */
using UnityEngine;

public class FlyTextCoin : MonoBehaviour
{
    bool ismove;
    void OnEnable()
    {
        ismove = true;
        Invoke("SetDis", 0.5f);
    }
	void Update ()
    {
        if (ismove)
        {
            transform.Translate(0, 3 * Time.deltaTime, 0);
        }
    }
    void SetDis()
    {
        ismove = false;
        gameObject.SetActive(false);
    }
}
