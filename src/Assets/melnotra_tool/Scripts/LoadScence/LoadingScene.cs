using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Linq;

public class LoadingScene : MonoBehaviour
{

    [Header("Loading Visuals")]
    public Text loadingText;
    public Image fadeOverlay;        // should be a black image with the alpha at 0.

    [Header("Loading Settings")]
    public LoadSceneMode loadSceneMode;
    public ThreadPriority loadThreadPriority;

    [Header("Timing Settings")]
    public float waitOnLoadEnd = 0.25f;        // The amount of time to wait after the scene has loaded before continuing. Longer allows player to read the new story.
    public float fadeDuration = 0.25f;          // The amount of time it takes for the fade in and out to complete.

    /// <summary>
    /// Static so the name set by LoadScene survives the switch into the loading scene.
    /// </summary>
    public static string sceneToLoad = "Start";               // The name of the scene to load.
    /// <summary>
    /// Must match the name of the scene that holds this component.
    /// </summary>
    static string loadingSceneName = "Loading";        // The name of the scene with this script in it, displaying the loading visuals.

    [Header("Other")]
    AsyncOperation operation;                   // The AsyncOperation that allows us to wait for the scene to finish loading and allow scene activation.
    Scene currentScene;                         // A reference to the Scene that is currently active.
    public Slider IgSlider;
    string[] _descriptions = new string[]
    {
        "完成水平解锁新炮和英雄。",
        "学会炮之间切换。",
        "重复完成的关卡。",
        "使用所有你在战斗。",
        "不要浪费弹药.",
        "升级, 升级, 升级."
    };

    // Opens the loading scene, which then loads the given level.
    public static void LoadScene(string levelName)
    {
        // Set the background priority when loading.
        Application.backgroundLoadingPriority = ThreadPriority.Low;

        // Set necessary data that needs to be available during the loading scene.
        sceneToLoad = levelName;

        // Load the scene that displays the loading visuals.
        SceneManager.LoadScene(loadingSceneName);
    }

    /// <summary>
    /// sceneToLoad starts as "Start", so opening this scene directly loads that scene.
    /// </summary>
    void Start()
    {
        // If the name of the level to load hasn't been set then we can't do anything.
        if (string.IsNullOrEmpty(sceneToLoad))
            return;

        // Store a reference to the currently active scene for when we unload it.
        currentScene = SceneManager.GetActiveScene();

        // Start loading the new level.
        StartCoroutine(LoadAsync(sceneToLoad));
    }

    /// <summary>
    /// The additive branch at the end unloads the scene that was active at Start, which is this
    /// loading scene; the Single branch releases the held activation.
    /// </summary>
    IEnumerator LoadAsync(string levelName)
    {
        // Show loading visuals.
        ShowLoadingVisuals();

        // Wait until the end of the frame so the loading visuals are definitely displayed.
        yield return null;

        // Begin the AsyncOperation and store a reference to it for the isDone property.
        StartOperation(levelName);

        // Store the progress of the operation so we only respond to changes.
        float lastProgress = 0f;

        // While the level is still loading then wait until next frame and continue.
        while (!DoneLoading())
        {
            yield return null;
            if (!Mathf.Approximately(operation.progress, lastProgress))
            {
                lastProgress = operation.progress;
                // In Single mode the slider tops out near 0.9, because progress stops there until
                // activation.
                IgSlider.value = lastProgress; 
            }
        }
        // Show any necessary completion visuals.
        ShowCompletionVisuals();

        // Wait until the level has loaded and we want to display it (story to be read).
        yield return new WaitForSeconds(waitOnLoadEnd);

        // Wait until the level has finished loading and we want to display it.
        yield return new WaitForSeconds(fadeDuration);

        // If the new scene has been loaded additively then we need to unload the loading scene when it is done.
        if (loadSceneMode == LoadSceneMode.Additive)
            SceneManager.UnloadScene(currentScene.name);
        else
            operation.allowSceneActivation = true;
    }


    /// <summary>
    /// In Single mode, activation is held back so the loading visuals stay up through the
    /// end-of-load waits.
    /// </summary>
    void StartOperation(string levelName)
    {
        // Set the priority of the background thread.
        Application.backgroundLoadingPriority = loadThreadPriority;

        // Set the loadingOperation depending on whether we're loading the next scene additively or replacing all.
        operation = SceneManager.LoadSceneAsync(levelName, loadSceneMode);

        // The operation should not activate the scene when ready.
        if (loadSceneMode == LoadSceneMode.Single)
            operation.allowSceneActivation = false;
    }


    /// <summary>
    /// With activation held back, a Single load stops at progress 0.9 and isDone stays false, so
    /// 0.9 counts as done. Additive loads activate on their own and finish with isDone.
    /// </summary>
    bool DoneLoading()
    {
        // A complicated looking return statement where we return whether this task is done but in different ways depending on the loadSceneMode.
        return ((loadSceneMode == LoadSceneMode.Additive && operation.isDone) ||
                (loadSceneMode == LoadSceneMode.Single && operation.progress >= 0.9f));
    }

    void ShowLoadingVisuals()
    {
        // Integer Range excludes the upper bound, so every description can be picked and none is
        // out of range.
        loadingText.text = _descriptions[Random.Range(0, _descriptions.Length)];
    }

    void ShowCompletionVisuals()
    {
        // Update the visuals to show that the level has finished loading.
        loadingText.text = string.Empty;
    }
}
