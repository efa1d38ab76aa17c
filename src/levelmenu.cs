/*
 * Handles pause and scene navigation for a level. Escape freezes time and shows the pause menu,
 * gameContinue undoes both, and the other methods load scenes by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class levelmenu : MonoBehaviour {


	private int leveltoload;
	private string leveltoRELOAD;
	public GameObject pausemenu;


	void Start() {
		


	}

	void Update() {

		// The timeScale test stops a second Escape press from running this again while the game is
		// paused.
		if (Time.timeScale != 0 && Input.GetKeyDown (KeyCode.Escape)) {
			Time.timeScale = 0;
			ReklamScript.InsterstitialGoster ();
			pausemenu.SetActive (true);

		}

	}

	public void home(){
		SceneManager.LoadScene ("menu");


	}
		
	public void replay(){
		SceneManager.LoadScene ("GameScene");


	}


	public void nextlevel(){
		SceneManager.LoadScene ("levels");


	}


	public void gameContinue(){
		Time.timeScale = 1;
		pausemenu.SetActive (false);


	}



}
