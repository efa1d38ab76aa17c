/*
 * Main-menu controller that resets time and volume, keeps the screen awake, quits on Escape, opens
 * store pages, and loads the menu scene after a tap sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public partial class quitmenu : MonoBehaviour {


	public AudioClip menuTapSfx;
	private GameObject objectTapped;


	/// <summary>
	/// Restoring timeScale to 1 lets the 0.5 s WaitForSeconds in loadLevel, which uses scaled time,
	/// finish even if an earlier scene left time stopped. It also forces the soundEnabled
	/// preference to 1 on every load.
	/// </summary>
	void Awake() {
	
		Time.timeScale = 1;
		AudioListener.volume = 1;

		objectTapped = null;
		PlayerPrefs.SetInt ("soundEnabled",1);

	}
	 

	void Start () {
	
		Screen.sleepTimeout = SleepTimeout.NeverSleep;	// prevent the device from going to sleep
	}
	
	void Update () {

		// GetKey is true on every frame the key is held, not just the first.
		if (Input.GetKey (KeyCode.Escape)) { Application.Quit(); }
	
	}


	public void Quit () {

		Application.Quit();
	}

	public void NoButton() {

		StartCoroutine( loadLevel ( "menu" ) );
	}

	public void RateUs() {

		Application.OpenURL("https://play.google.com/store/apps/details?id=com.mivinix.creative.terror.attacks.world.war.III");

	}

	public void Ad1() {

		Application.OpenURL("https://play.google.com/store/apps/details?id=com.mivinix.creative.terror.attacks.world.war.III");

	}

	public void Ad2() {

		Application.OpenURL("https://play.google.com/store/apps/details?id=com.mivinix.creative.hundred.years.war");

	}

	public void Ad3() {

		Application.OpenURL("https://play.google.com/store/apps/details?id=com.mivinix.creative.zombie.waves.attacks.world.war.III");

	}

	public void Ad4() {

		Application.OpenURL("https://play.google.com/store/apps/details?id=com.mivinix_creative.sniper.rabbit.hunting");

	}


	IEnumerator loadLevel ( string _level ) {

		playSfx ( menuTapSfx );
		yield return new WaitForSeconds ( 0.5f );		// continue only after 0.5s

		SceneManager.LoadScene( _level );
	}



	/// <summary>
	/// Playback starts only when nothing is already playing; the clip is assigned either way.
	/// </summary>
	void playSfx ( AudioClip _sfx ) {													// play sound effect
		GetComponent<AudioSource>().clip = _sfx;

		if ( !GetComponent<AudioSource>().isPlaying ) {
			GetComponent<AudioSource>().Play ();
		}
	}
			

}
