/*
 * Drives the main menu. On wake it resets the time scale, volume and the soundEnabled preference,
 * and it keeps the screen awake. The buttons and the Escape key each start a coroutine. The
 * coroutine sets nowLoading.canFade, waits half a second, then loads a scene by name. Escape also
 * calls ReklamScript.InsterstitialGoster first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;



public partial class menuManager : MonoBehaviour 
{
    public AudioClip menuTapSfx;
    private GameObject objectTapped;

    void Awake() 
    {
        // WaitForSeconds uses scaled time, so a time scale left at zero would stop the load delay
        // from ever ending.
        Time.timeScale = 1;
        AudioListener.volume = 1;
        objectTapped                    = null;
        // Written on every menu load, so sound is turned back on each time.
        PlayerPrefs.SetInt("soundEnabled", 1);
    }

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Update() 
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            ReklamScript.InsterstitialGoster();
            StartCoroutine(quitLevel("quit"));
        }
    }

    public void BackToQuit()
    {
        StartCoroutine(loadLevel("quit"));
    }

    public void StartLevels()
    {
        StartCoroutine(loadLevel("levels"));
    }

    IEnumerator loadLevel (string _level)
    {
        nowLoading.canFade = true;
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene(_level);
    }

    IEnumerator quitLevel (string _level)
    {
        nowLoading.canFade = true;
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene(_level);
    }
}
