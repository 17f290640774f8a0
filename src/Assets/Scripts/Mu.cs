/*
 * After SetMu is called, the object gets a Rigidbody2D if it lacks one, fires the Animator trigger
 * "mu", is launched at velocity (4, 5), and then turns -50 degrees per second about z every frame;
 * SetDis only deactivates it.
 */
using UnityEngine;

public class Mu : MonoBehaviour
{
    private bool rotate=false;

    // Update is called once per frame
    void Update()
    {
        if (rotate)
        {
            transform.Rotate(new Vector3(0, 0, 1) * -50 * Time.deltaTime);
        }
    }

    public void SetMu()
    {
        rotate = true;
        if (gameObject.GetComponent<Rigidbody2D>() == null)
        {
            gameObject.AddComponent<Rigidbody2D>();
        }
        gameObject.GetComponent<Animator>().SetTrigger("mu");
        gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(4, 5);
    }

    public void SetDis()
    {
        gameObject.SetActive(false);
    }

}
