/*
 * Runs the in-game HUD: the pause menu, the sound toggle and the end-of-game buttons. Each frame,
 * Update slides the pause holder in or out from shouldDisplay and starts touchManager.
 * touchManager raycasts a released tap or click and acts on the name of the object it hits. Update
 * also mirrors soundEnable into the button texture and AudioListener.pause. Pausing slows time to
 * 0.001 and mutes the listener, and unpausing restores both. The sound choice is stored in
 * PlayerPrefs under soundEnabled.
 */
using UnityEngine;
using System.Collections;

public partial class hudManagaer : MonoBehaviour
{	
	private bool shouldDisplay;
	/// <summary>
	/// True while the menu was shown in the last mainMenu call. The toggle code uses it so a second
	/// press hides a visible menu.
	/// </summary>
	private bool shouldStop;
	public Texture2D[] soundBtnTextures;
	public static bool soundEnable = true;
	public GameObject pausePlane, soundButton, pauseHolder;
	
	enum Page {
		PLAY,
		PAUSE,
		
	}
	private Page currentPage;
	
	private RaycastHit hitInfo;
	private Ray ray;
	private GameObject objectHit;

	
	void Awake (){
		shouldDisplay = false;
		shouldStop = false;
		// Time scale carries across scene loads, so a reload from the pause menu would otherwise
		// keep the game slowed.
		Time.timeScale = 1;
		pausePlane.SetActive (false);
		AudioListener.volume = 1f;
		// A missing key reads as 1, so sound is on until the player turns it off.
		if(PlayerPrefs.GetInt("soundEnabled", 1) == 1){
			soundEnable = true; 
			musicPlayer.globalSoundPlayFlag = true;
		}
		else if(PlayerPrefs.GetInt("soundEnabled") == 0){
			soundEnable = false;
			musicPlayer.globalSoundPlayFlag = false;
		}
	}
	
	void Start () {
		float _deviceWidth = Screen.width;
		float _deviceHeight = Screen.height;
		
		// Examples: 16:9 (about 1.778) gives x = 8.88 + 0.108 × 3.4 ≈ 9.25, and 1.5 gives 8.88 −
		// 0.17 × 3 = 8.37. Ratios below 1.5 or above 1.78 keep the scene's position.
		float _deviceRatio = _deviceWidth/_deviceHeight;
		
		if(_deviceRatio <= 1.67f && _deviceRatio > 1.6f)
			this.transform.localPosition = new Vector3(8.88f, this.transform.localPosition.y, this.transform.localPosition.z);
		else if(_deviceRatio > 1.67f && _deviceRatio <= 1.78f)
			this.transform.localPosition = new Vector3(8.88f + (_deviceRatio-1.67f)*3.4f, this.transform.localPosition.y, this.transform.localPosition.z);
		else if(_deviceRatio >= 1.5f && _deviceRatio <= 1.6f)
			this.transform.localPosition = new Vector3(8.88f - (1.67f-_deviceRatio)*3f, this.transform.localPosition.y, this.transform.localPosition.z);
			
	}
	
	void Update () {
		
		mainMenu();
		// Started every frame, but it ends at once unless a tap or click was released this frame.
		StartCoroutine(touchManager());
		
		if(soundEnable)soundButton.GetComponent<Renderer>().material.mainTexture = soundBtnTextures[0];
		else soundButton.GetComponent<Renderer>().material.mainTexture = soundBtnTextures[1];
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			
			switch(currentPage)
			{
			case Page.PLAY : PauseGame(); break;
			case Page.PAUSE : UnPauseGame(); break;
			default : currentPage = Page.PLAY; break;
			}
			shouldDisplay = true;
			// mainMenu ran earlier in this frame, so shouldStop tells whether the menu is already
			// up; if it is, the press hides it.
			if(shouldDisplay && shouldStop) 
			{
				shouldDisplay = false;
			}
		}
		
		// Runs after any pause: with sound on, this unpauses the listener even while paused, but
		// the volume stays at 0.
		if(soundEnable)AudioListener.pause = false;
		else AudioListener.pause = true;
	}
	
	void mainMenu (){
		if(shouldDisplay == true)
		{
			// The holder sits at y = 4 when shown and y = −5 when hidden.
			pauseHolder.transform.localPosition = new Vector3(pauseHolder.transform.localPosition.x, -0.5f+4.5f, pauseHolder.transform.localPosition.z);
			shouldStop = true;
		}
		else
		{
			pauseHolder.transform.localPosition = new Vector3(pauseHolder.transform.localPosition.x, -0.5f-4.5f, pauseHolder.transform.localPosition.z);
			shouldStop = false;
		}	
	}
	
	
	
	IEnumerator touchManager () 
	{
		// Touch is checked before the mouse, and only a touch whose first contact has ended
		// counts.
		if(Input.touches.Length >0 && Input.touches[0].phase == TouchPhase.Ended)
		{
			ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
		}
		else if(Input.GetMouseButtonUp(0)) 
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		}
		else yield break;
		
		if(Physics.Raycast(ray, out hitInfo)) 
		{
			objectHit = hitInfo.transform.gameObject;
			
			// Actions are matched by object name, so renaming a HUD object silently disables its
			// button.
			switch(objectHit.name)
			{
			case "_replay" : 
				{
					touchRecolor(hitInfo.transform.gameObject);
					// Lets the red tint render before the scene changes. While paused at scale
					// 0.001, this wait lasts about 0.2 real seconds.
					yield return new WaitForSeconds(0.0002f);
					ReklamScript.InsterstitialGoster();
					Application.LoadLevel(Application.loadedLevelName); 
				} 
				break;
				
			case "winReply" : 
				{
					touchRecolor(hitInfo.transform.gameObject);
					yield return new WaitForSeconds(0.0002f);
					ReklamScript.InsterstitialGoster();
					Application.LoadLevel(Application.loadedLevelName); 
				} 
				break;
			case "_sound" : {					
			
				// Flips both sound flags and saves the choice, so Awake restores it on the next
				// scene load.
				if(soundEnable == true) {soundEnable = false; musicPlayer.globalSoundPlayFlag = false; PlayerPrefs.SetInt("soundEnabled", 0);}
				else if(soundEnable == false) {soundEnable = true; musicPlayer.globalSoundPlayFlag = true; PlayerPrefs.SetInt("soundEnabled", 1);}
				
				break;
				
			}
			
			case "_menu" :  
			{
					touchRecolor(hitInfo.transform.gameObject);
					yield return new WaitForSeconds(0.0002f);
					ReklamScript.InsterstitialGoster();
					Application.LoadLevel("menu-c#"); 
				} 
				break;
				
			case "_back" :  
			{
					touchRecolor(hitInfo.transform.gameObject);
					yield return new WaitForSeconds(0.0002f);
					ReklamScript.InsterstitialGoster();
					// Loads whichever scene name is stored under previousLevel.
					Application.LoadLevel(PlayerPrefs.GetString("previousLevel"));
				} break;
				
			case "_resume" : 
				{
					// Toggles the pause exactly as Escape does in Update.
					switch(currentPage)
					{
						case Page.PLAY : PauseGame(); break;
						case Page.PAUSE : UnPauseGame(); break;
						default : currentPage = Page.PLAY; break;
					}
					shouldDisplay = true;
					if(shouldDisplay && shouldStop) 
					{
						shouldDisplay = false;
					}					
				} 
				break;
				
			case "winMenu" :  
			{
					touchRecolor(hitInfo.transform.gameObject);
					yield return new WaitForSeconds(0.0002f);
					ReklamScript.InsterstitialGoster();
					Application.LoadLevel("menu-c#"); 
				}
				break;
				
			case "pauseBtn" :  
			{
					switch(currentPage)
					{
					case Page.PLAY : PauseGame(); break;
					case Page.PAUSE : UnPauseGame(); break;
					default : currentPage = Page.PLAY; break;
					}
					shouldDisplay = true;
					if(shouldDisplay && shouldStop) 
					{
						shouldDisplay = false;
					}
				} 
				break;
				
			}
		}
	}
	
	void PauseGame ()
	{
    	// Kept above zero so scaled waits still advance, as with the 0.0002-second waits before
    	// scene loads.
    	Time.timeScale = 0.001f;
    	AudioListener.pause = true;
    	AudioListener.volume = 0f;
    	pausePlane.SetActive(true);
    
		ReklamScript.InsterstitialGoster();
		
    	currentPage = Page.PAUSE;
    
	}

	void UnPauseGame()
	{
    	Time.timeScale = 1;
    	AudioListener.pause = false;
    	AudioListener.volume = 1f;
    	pausePlane.SetActive(false);
  		currentPage = Page.PLAY;
	}
	
	void LateUpdate (){
		if(gameManager.GameIsFinished == true){
			// Runs after Update, so once the game ends the HUD is pinned to this position every
			// frame.
			this.transform.localPosition = new Vector3(8.88f, 0, 5.14f);
		}
	}
	
	void playSfx(AudioClip _sfx){
		AudioSource sfxSource = GetComponent<AudioSource>();
		// Makes this source ignore AudioListener.volume, which pausing sets to 0.
		sfxSource.ignoreListenerVolume = true;
		GetComponent<AudioSource>().PlayOneShot(_sfx);
	}
	
	void touchRecolor(GameObject _obj){
		// Turns the pressed button red as feedback before the following scene load.
		_obj.GetComponent<Renderer>().material.color = new Color(1f, 0f, 0f, 1f);
	}
}
