/*
 * Throws Boom (item 1), Fire (2) or Tulanh (any other) from PointThrow to a point over flightTime
 * seconds, then shows that item's effect there and plays the explosion sound. Instance holds the
 * last awoken one.
 */
using System.Collections;
using UnityEngine;

public class ThrowSimulation : MonoBehaviour
{
    public static ThrowSimulation Instance;
    public Transform PointThrow;
    public Transform Boom, Fire, Tulanh;
    public GameObject ExBoom, ExFire, ExTulanh;
    public float flightTime = 0.6f;
    public float height = 2f;

    void Awake()
    {
        Instance = this;
    }

    public void Call(Vector3 target, int item)
    {
        StartCoroutine(SimulateProjectile(target, item));
    }

    IEnumerator SimulateProjectile(Vector3 target, int item)
    {
        Transform projectile = item == 1 ? Boom : item == 2 ? Fire : Tulanh;
        GameObject ex = item == 1 ? ExBoom : item == 2 ? ExFire : ExTulanh;
        Vector3 start = PointThrow.position;
        projectile.gameObject.SetActive(true);
        float elapse = 0;
        while (elapse < flightTime)
        {
            elapse += Time.deltaTime;
            float t = Mathf.Clamp01(elapse / flightTime);
            // The path is a straight line plus 4·height·t(1−t), which is zero at both ends and
            // height units up at t = 0.5.
            projectile.position = start + (target - start) * t + Vector3.up * height * 4 * t * (1 - t);
            yield return null;
        }
        projectile.gameObject.SetActive(false);
        // Hiding the effect first makes one that is already shown run its disable and enable again
        // at the new point.
        ex.SetActive(false);
        ex.transform.position = target;
        ex.SetActive(true);
        MusicManager.Instance.ExplosionItem();
    }
}
