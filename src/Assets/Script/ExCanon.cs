/*
 * Tag-driven return of a shot effect: 0.8 seconds after being enabled, the object adds itself to
 * one of the Shot.instance lists chosen by its tag, then deactivates.
 */
using UnityEngine;

public class ExCanon : MonoBehaviour {

    void OnEnable()
    {
        Invoke("SetEx", 0.8f);
    }
    void SetEx()
    {
        if(gameObject.tag == "bum")
        {
            Shot.instance.ExDameCanon.Add(gameObject);
        }
        else if(gameObject.tag == "bum2")
        {
            Shot.instance.ExDameCanon2.Add(gameObject);
        }
        else if (gameObject.tag == "bum3")
        {
            Shot.instance.ExDameCanon3.Add(gameObject);
        }
        // This chain is separate from the one above, so an object whose tag matches neither chain
        // is still deactivated without being added anywhere.
        if (gameObject.tag == "ex1")
        {
            Shot.instance.ExPlosionCanon.Add(gameObject);
        }
        else if (gameObject.tag == "ex2")
        {
            Shot.instance.ExPlosionCanon2.Add(gameObject);
        }
        else if (gameObject.tag == "ex3")
        {
            Shot.instance.ExPlosionCanon3.Add(gameObject);
        }

        gameObject.SetActive(false);
    }
}
