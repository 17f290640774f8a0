/*
 * Shows a smoothed frame rate in a text label every updateInterval seconds, and offers a reload of
 * the active scene that also restores normal time scale.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FPS : MonoBehaviour
{
	// Use this for initialization
    public float updateInterval = 0.5f;
    float deltaTime;
    public Text SHOW;
    private float timeleft;
	void Start ()
    {
        timeleft = updateInterval;
	}
	
	// Update is called once per frame
	void Update ()
    {
        timeleft -= Time.deltaTime;
        // Moves the average 10% toward each frame's time, so at steady 0.02s frames it nears 0.02
        // and shows 50.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        if (timeleft <= 0f)
        {
            float fps = 1.0f / deltaTime;
            fps = Mathf.Round(fps);
            SHOW.text = "FPS : " + fps.ToString();
            timeleft = updateInterval;
        }
	}
    public void ReLoadPlay()
    {
        int levelIndex = SceneManager.GetActiveScene().buildIndex;
        SceneManager.LoadScene(levelIndex,LoadSceneMode.Single);
        Time.timeScale = 1;
    }
    
}
