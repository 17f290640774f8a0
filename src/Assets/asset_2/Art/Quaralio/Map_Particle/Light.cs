using UnityEngine;

public class Light : MonoBehaviour
{
	// Update is called once per frame
	void Update ()
    {
        transform.Rotate(new Vector3(0, 0, -1)  * 40 * Time.deltaTime);
	}
}
