/*
 * Loads a scene in the background at Start and shows its progress on a slider, driven by two
 * static fields. With indexTypeLoad 0, the ad calls run and levelLoading is treated as a level
 * number gated by the saved "openlevel" value. With 1, levelLoading is used directly as the scene
 * name. Any other value loads nothing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    public static string levelLoading;
    public static int indexTypeLoad;
    AsyncOperation operation;
    float progress;
    public Slider Igslider;

    public void OpenLevel()
    {
        Android_Unity_Ads.ChaPing_Id = 1002;
        Android_Unity_Ads.ChaPingShow();
        // levelLoading must be plain digits here, or int.Parse throws. Example: a saved openlevel
        // of 3 allows "4" (3 + 1 >= 4) and loads scene "level4", while "5" fails the check and
        // nothing loads.
        if ((PlayerPrefs.GetInt("openlevel") + 1) >= int.Parse(levelLoading))
        {
            levelLoading = "level" + levelLoading;
            StartCoroutine(LoaderAsynchronously(levelLoading));
        }

    }
    public void OpenScence()
    {
        StartCoroutine(LoaderAsynchronously(levelLoading));
    }
    void Start()
    {
        LoadNewSence();
    }
    public void LoadNewSence()
    {
        if (indexTypeLoad == 0)
        {
            OpenLevel();
        }
        else if (indexTypeLoad == 1)
        {
            OpenScence();
        }
    }
    private IEnumerator LoaderAsynchronously(string level)
    {
        operation = SceneManager.LoadSceneAsync(levelLoading);
        while (!operation.isDone)
        {
            // LoadSceneAsync reports progress only up to 0.9 before activation, so dividing by 0.9
            // fills the bar. A progress of 0.45 shows as 0.5.
            progress = Mathf.Clamp01(operation.progress / .9f);
            Igslider.value = progress;
            yield return null;      
        }

    }

}
