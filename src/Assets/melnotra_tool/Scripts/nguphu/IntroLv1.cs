/*
 * When a collider tagged bum, bum2, bumboom or bum3 enters this 2D trigger, the object calls
 * ManagerEmnemy.Instance.Level1() and deactivates itself.
 */
using UnityEngine;

public class IntroLv1 : MonoBehaviour
{

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "bum" || other.gameObject.tag == "bum2" || other.gameObject.tag == "bumboom" || other.gameObject.tag == "bum3")
        {
            ManagerEmnemy.Instance.Level1();
            if (gameObject.activeInHierarchy)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
