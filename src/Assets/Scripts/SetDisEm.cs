/*
 * Each time the object is enabled, it deactivates itself after 4 seconds when tagged "phuthuy" or
 * after 2 seconds otherwise. It plays ExMusic if one is assigned and sound is on.
 */
using UnityEngine;

public class SetDisEm : MonoBehaviour
{
    public AudioSource ExMusic;
    private void OnEnable()
    {
        if (transform.tag == "phuthuy")
        {
            Invoke("SetDisObj", 4f);
        }
        else
        {
            Invoke("SetDisObj", 2f);
        }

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
