/*
 * Each time the object is enabled, it plays ExMusic if one is assigned and sound is on, then
 * deactivates itself one second later.
 */
using UnityEngine;

public class SetDis : MonoBehaviour
{
    public AudioSource ExMusic;

    private void OnEnable()
    {
        Invoke("SetDisObj", 1f);
        if (ExMusic != null && MusicManager.Instance.isSoundSetting)
        {
            ExMusic.Play();
        }

    }

    void SetDisObj()
    {
        gameObject.SetActive(false);
    }
}
