using UnityEngine;

public class RotaBoom : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Spins counterclockwise at 400 degrees per second, independent of frame rate.
        transform.Rotate(0, 0, Time.deltaTime * 400);
    }
}
