/*
 * Holds a public Transform and a list of GameObjects, both settable from the Inspector.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SapXep : MonoBehaviour
{
    public Transform Bullet2;
    public List<GameObject> Bullet = new List<GameObject>();

    public void SapXepBullet()
    {
    }
}
