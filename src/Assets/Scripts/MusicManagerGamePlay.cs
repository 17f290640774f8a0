/*
 * Plays button clicks by cycling through three sources in the order 0, 1, 2, 0. It checks the
 * sound flag on MusicManager.Instance, so a MusicManager must already have run Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicManagerGamePlay : MonoBehaviour
{
    public AudioSource  button0, button1, button2;
    int indexButton;

    public void Button()
    {
        if (!MusicManager.Instance.isSoundSetting) return;
        switch (indexButton)
        {
            case 0:
                button0.Play();
                break;
            case 1:
                button1.Play();
                break;
            case 2:
                button2.Play();
                break;
        }
        indexButton++;
        if (indexButton > 2)
        {
            indexButton = 0;
        }
    }

}
