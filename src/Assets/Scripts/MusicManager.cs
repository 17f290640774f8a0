/*
 * Stores the music, sound and vibration settings in PlayerPrefs and keeps a UI marker object and a
 * bool flag in sync with each of them. It also plays every sound effect. Awake publishes the
 * instance, and Start stores 0 for any missing key before it applies the flags and starts the
 * background track. A stored value of 0 means the setting is on: the flag is true and the marker
 * is hidden. A value of 1 means it is off and the marker is shown. The effect methods return early
 * when sound is off, and several of them cycle through pools of AudioSources with per-pool
 * indices, so each play uses a different source instead of restarting the one just used.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last instance to awake is the one kept. MusicManagerGamePlay,
    /// SetDis and SetDisEm read isSoundSetting through it.
    /// </summary>
    public static MusicManager Instance;

    /// <summary>
    /// Visible while music is off (stored 1) and hidden while it is on (stored 0); the toggle
    /// methods read its visibility to decide which way to switch.
    /// </summary>
    public GameObject xMusic;

    public GameObject xSound;
    public GameObject xVibrate;


    /// <summary>
    /// True means the setting is on. Only the SetStartSetting methods change these flags, and a
    /// stored value other than 0 or 1 leaves a flag as it was.
    /// </summary>
    public bool isMusicSetting, isSoundSetting, isVibrateSetting;

    public AudioSource background;

    public AudioSource shotGun_Shot0, shotGun_Shot1, shotGun_Shot2, shotGun_Shot3, shotGun_Shot4;
    /// <summary>
    /// Round-robin index into shotGun_Shot0..4, always kept in the range 0 to 4.
    /// </summary>
    int indexshot_shot;

    public AudioSource shotGun_Reload0, shotGun_Reload1, shotGun_Reload2, shotGun_Reload3, shotGun_Reload4;
    int indexshot_reload;

    public AudioSource m16_Reload0;
    /// <summary>
    /// Shared by M16_Shot and Uzi_Shot, so switching weapons continues the same cycle: after
    /// M16_Shot plays m16_shot2, the next Uzi_Shot plays uzi_shot3.
    /// </summary>
    int indexm16uzi_shot;
    public AudioSource m16_shot0, m16_shot1, m16_shot2, m16_shot3, m16_shot4;

    public AudioSource uzi_Reload0;
    public AudioSource uzi_shot0, uzi_shot1, uzi_shot2, uzi_shot3, uzi_shot4;
    public AudioSource explosionItem;

    public AudioSource startLevel;
    public AudioSource victory;
    public AudioSource gameOver;

    public AudioSource button0, button1, button2;
    /// <summary>
    /// Cycles 0, 1, 2 over button0..2.
    /// </summary>
    int indexButton;

    public AudioSource buttonUpgrade0, buttonUpgrade1, buttonUpgrade2, buttonUpgrade3, buttonUpgrade4, buttonUpgrade5, buttonUpgrade6;
    /// <summary>
    /// Cycles 0 to 6 over buttonUpgrade0..6.
    /// </summary>
    int indexButtonUpgrade;

    public GameObject canvasSetting;
    /// <summary>
    /// Awake runs before any Start in the same scene load, so other scripts can use Instance from
    /// their own Start.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        // A missing key defaults to 0, which means on. Each default is saved at once.
        if (!PlayerPrefs.HasKey("musicsetting"))
        {
            PlayerPrefs.SetInt("musicsetting", 0);
            PlayerPrefs.Save();
        }

        if (!PlayerPrefs.HasKey("soundsetting"))
        {
            PlayerPrefs.SetInt("soundsetting", 0);
            PlayerPrefs.Save();
        }

        if (!PlayerPrefs.HasKey("vibratesetting"))
        {
            PlayerPrefs.SetInt("vibratesetting", 0);
            PlayerPrefs.Save();
        }

        // The flags have to be set before Background runs, because Background decides to play or
        // stop by reading isMusicSetting.
        SetStartSettingMusic();
        SetStartSettingSound();
        SetStartSettingVibrate();

        Background();

    }

    public void SetStartSettingMusic()
    {
        // Stored 0 turns music on and hides the marker; stored 1 turns it off and shows the
        // marker.
        if (PlayerPrefs.GetInt("musicsetting") == 0)
        {
            if (xMusic.activeInHierarchy == true)
            {
                xMusic.SetActive(false);
            }
            isMusicSetting = true;
        }
        else if (PlayerPrefs.GetInt("musicsetting") == 1)
        {
            if (xMusic.activeInHierarchy == false)
            {
                xMusic.SetActive(true);
            }
            isMusicSetting = false;
        }
    }

    public void SetStartSettingSound()
    {
        if (PlayerPrefs.GetInt("soundsetting") == 0)
        {
            if (xSound.activeInHierarchy == true)
            {
                xSound.SetActive(false);
            }
            isSoundSetting = true;
        }
        else if (PlayerPrefs.GetInt("soundsetting") == 1)
        {
            if (xSound.activeInHierarchy == false)
            {
                xSound.SetActive(true);
            }
            isSoundSetting = false;
        }
    }

    public void SetStartSettingVibrate()
    {
        if (PlayerPrefs.GetInt("vibratesetting") == 0)
        {
            if (xVibrate.activeInHierarchy == true)
            {
                xVibrate.SetActive(false);
            }
            isVibrateSetting = true;
        }
        else if (PlayerPrefs.GetInt("vibratesetting") == 1)
        {
            if (xVibrate.activeInHierarchy == false)
            {
                xVibrate.SetActive(true);
            }
            isVibrateSetting = false;
        }
    }

    /// <summary>
    /// A hidden marker means music is on, so this branch stores 1 and turns it off. Background is
    /// called after the flag is refreshed so that playback follows the new value.
    /// </summary>
    public void MusicSetting()
    {
        if (xMusic.activeInHierarchy == false)
        {
            PlayerPrefs.SetInt("musicsetting", 1);
            PlayerPrefs.Save();
            SetStartSettingMusic();
            Background();
            xMusic.SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("musicsetting", 0);
            PlayerPrefs.Save();
            SetStartSettingMusic();
            Background();
            xMusic.SetActive(false);
        }
    }

    /// <summary>
    /// Works like MusicSetting but touches no audio; the sound effect methods check isSoundSetting
    /// each time they are called.
    /// </summary>
    public void SoundSetting()
    {
        if (xSound.activeInHierarchy == false)
        {
            PlayerPrefs.SetInt("soundsetting", 1);
            PlayerPrefs.Save();
            SetStartSettingSound();
            xSound.SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("soundsetting", 0);
            PlayerPrefs.Save();
            SetStartSettingSound();
            xSound.SetActive(false);
        }
    }

    /// <summary>
    /// The direction is chosen from the marker's visibility, the same way as in MusicSetting.
    /// </summary>
    public void VibrateSetting()
    {
        if (xVibrate.activeInHierarchy == false)
        {
            PlayerPrefs.SetInt("vibratesetting", 1);
            PlayerPrefs.Save();
            SetStartSettingVibrate();
            xVibrate.SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("vibratesetting", 0);
            PlayerPrefs.Save();
            SetStartSettingVibrate();
            // The device vibrates only in the branch that switches vibration back on (stored 0).
            Handheld.Vibrate();
            xVibrate.SetActive(false);
        }
    }

    /// <summary>
    /// The track is started only if it is not already playing, so reapplying the on state does not
    /// restart it. It is stopped whenever music is off.
    /// </summary>
    public void Background()
    {
        if (isMusicSetting)
        {
            if (!background.isPlaying)
            {
                background.Play();
            }
        }
        else
        {
            background.Stop();
        }
    }



    public void ShotGun_Shot()
    {
        // Returning here happens before the index moves, so the cycle picks up where it stopped
        // once sound is turned back on.
        if (!isSoundSetting) return;
        switch (indexshot_shot)
        {
            case 0:
                shotGun_Shot0.Play();
                break;
            case 1:
                shotGun_Shot1.Play();
                break;
            case 2:
                shotGun_Shot2.Play();
                break;
            case 3:
                shotGun_Shot3.Play();
                break;
            case 4:
                shotGun_Shot4.Play();
                break;
        }
        // Wraps after the last source: when index 4 plays, the index goes to 5 and is reset to 0.
        indexshot_shot++;
        if (indexshot_shot > 4)
        {
            indexshot_shot = 0;
        }
    }

    /// <summary>
    /// Uses the same five-source round robin as ShotGun_Shot, with its own index.
    /// </summary>
    public void ShotGun_Reload()
    {
        if (!isSoundSetting) return;
        switch (indexshot_reload)
        {
            case 0:
                shotGun_Reload0.Play();
                break;
            case 1:
                shotGun_Reload1.Play();
                break;
            case 2:
                shotGun_Reload2.Play();
                break;
            case 3:
                shotGun_Reload3.Play();
                break;
            case 4:
                shotGun_Reload4.Play();
                break;
        }
        indexshot_reload++;
        if (indexshot_reload > 4)
        {
            indexshot_reload = 0;
        }
    }

    /// <summary>
    /// A single source, so a second call while it is still playing restarts the clip.
    /// </summary>
    public void M16_Reload()
    {
        if (!isSoundSetting) return;
        m16_Reload0.Play();
    }

    public void M16_Shot()
    {
        if (!isSoundSetting) return;
        switch (indexm16uzi_shot)
        {
            case 0:
                m16_shot0.Play();
                break;
            case 1:
                m16_shot1.Play();
                break;
            case 2:
                m16_shot2.Play();
                break;
            case 3:
                m16_shot3.Play();
                break;
            case 4:
                m16_shot4.Play();
                break;
        }
        indexm16uzi_shot++;
        if (indexm16uzi_shot > 4)
        {
            indexm16uzi_shot = 0;
        }
    }

    public void Uzi_Reload()
    {
        if (!isSoundSetting) return;
        uzi_Reload0.Play();
    }

    /// <summary>
    /// Reads and advances the index shared with M16_Shot.
    /// </summary>
    public void Uzi_Shot()
    {
        if (!isSoundSetting) return;
        switch (indexm16uzi_shot)
        {
            case 0:
                uzi_shot0.Play();
                break;
            case 1:
                uzi_shot1.Play();
                break;
            case 2:
                uzi_shot2.Play();
                break;
            case 3:
                uzi_shot3.Play();
                break;
            case 4:
                uzi_shot4.Play();
                break;
        }
        indexm16uzi_shot++;
        if (indexm16uzi_shot > 4)
        {
            indexm16uzi_shot = 0;
        }
    }

    /// <summary>
    /// ExplosionItem, StartLevel, Victory and GameOver each play a single source and check only the
    /// sound flag.
    /// </summary>
    public void ExplosionItem()
    {
        if (!isSoundSetting) return;
        explosionItem.Play();
    }

    public void StartLevel()
    {
        if (!isSoundSetting) return;
        startLevel.Play();
    }

    public void Victory()
    {
        if (!isSoundSetting) return;
        victory.Play();
    }

    public void GameOver()
    {
        if (!isSoundSetting) return;
        gameOver.Play();
    }

    public void Button()
    {
        if (!isSoundSetting) return;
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
        // For example, after button2 plays, the index becomes 3 and resets to 0.
        if (indexButton > 2)
        {
            indexButton = 0;
        }
    }

    public void ButtonUpgrade()
    {
        if (!isSoundSetting) return;
        switch (indexButtonUpgrade)
        {
            case 0:
                buttonUpgrade0.Play();
                break;
            case 1:
                buttonUpgrade1.Play();
                break;
            case 2:
                buttonUpgrade2.Play();
                break;
            case 3:
                buttonUpgrade3.Play();
                break;
            case 4:
                buttonUpgrade4.Play();
                break;
            case 5:
                buttonUpgrade5.Play();
                break;
            case 6:
                buttonUpgrade6.Play();
                break;
        }
        indexButtonUpgrade++;
        // Seven sources, so the cycle length is 7 rather than 5.
        if (indexButtonUpgrade > 6)
        {
            indexButtonUpgrade = 0;
        }
    }

    /// <summary>
    /// Only shows the settings canvas; this class never hides it again.
    /// </summary>
    public void CanvasSetting()
    {
        canvasSetting.SetActive(true);
    }

}
