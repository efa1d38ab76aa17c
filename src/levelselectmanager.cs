/*
 * Runs the level-select screen. A level button stores the chosen level in PlayerPrefs, hides the
 * level slider and loads the game scene asynchronously while a loading bar shows progress. Escape
 * plays a tap sound, sets the fade flag and returns to the menu scene after half a second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;


public partial class levelselectmanager : MonoBehaviour {
	public AudioClip menuTapSfx;
	public Slider LoadingBar;
	public Text progressText;
	public GameObject LevelSlider;
	private GameObject objectTapped;

	// Use this for initialization
	void Awake () {

		// Restores normal speed and full volume, whatever an earlier scene set.
		Time.timeScale = 1;
		AudioListener.volume = 1;

		objectTapped = null;


		// Sound is switched on each time this screen opens.
		PlayerPrefs.SetInt ("soundEnabled", 1);

		LevelSlider.SetActive (true);
		LoadingBar.gameObject.SetActive (false);

	}


	void Start(){




		Screen.sleepTimeout = SleepTimeout.NeverSleep;

	}

	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			StartCoroutine(quitLevel ("menu"));
		}
	}

	public void StarGame(string currentLevel){

		LevelSlider.SetActive (false);
		LoadingBar.gameObject.SetActive (true);



		// The load below names only GameScene, so the chosen level is passed on through this
		// PlayerPrefs key.
		PlayerPrefs.SetString("WW3CurrentLevel", currentLevel);
		StartCoroutine(loadLevel("GameScene") );

	}

	public void home( ){
		SceneManager.LoadScene("menu");
	}

	IEnumerator loadLevel(string _level)
	{
		playSfx(menuTapSfx);
		AsyncOperation operation = SceneManager.LoadSceneAsync (_level);
		while (!operation.isDone) {
			// Async loading reports progress up to 0.9 until the scene activates, so the value is
			// divided by 0.9 to fill the bar; 0.45 shows as 50%.
			float process = Mathf.Clamp01(operation.progress/0.9f); 
			LoadingBar.value = process;
			progressText.text = process * 100f + "%";
			yield return null;
		}
	}

	IEnumerator quitLevel(string _level)
	{

		playSfx(menuTapSfx);
		nowLoading.canFade=true;
		yield return new  WaitForSeconds(0.5f);
		SceneManager.LoadScene (_level);
	}

	private void playSfx(AudioClip _sfx)
	{
		GetComponent<AudioSource> ().clip = _sfx;
		if(!GetComponent<AudioSource>().isPlaying)
		{
			GetComponent<AudioSource> ().Play ();
		}
	}

}
