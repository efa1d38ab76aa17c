/*
 * Runs the end-of-battle panel. Start parks it off screen. Once the static isActiveToSlideIn is
 * set, or W is pressed, animateWinPlane fades the panel in, fills the statistics texts from
 * gameManager's counters and computes money and experience; when saving, it adds these and the
 * battle totals to PlayerPrefs. Meanwhile Update keeps the scan line sweeping and starts
 * tapManager each frame until a button tap sets loadTapFlag. tapManager raycasts releases against
 * objects named __nextLevel, __reloadLevel or __backToMenu, starts the nowLoading fade and loads a
 * scene after 1.5 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

public partial class winPlane : MonoBehaviour {
	/// <summary>
	/// Start resets this to false, so each scene load begins with the panel hidden until it is set
	/// again.
	/// </summary>
	public static bool isActiveToSlideIn;
	private bool slideFlag, saveFlag;
	public AudioClip tapOpen;
	public bool loadTapFlag;
	public string campaignMenuToLoad = "levelSelection-c#";
	private int experienceGained;
	private float moneyCollected;
	public Texture2D[] rankTextures;
	private RaycastHit hitInfo ;
	private Ray ray;
	private bool animateOnce;
	public AudioClip boomFx;
	public GameObject holder, xpBar, goldBadge, scanLine, nextButton, reloadButton, rankIcon, particleFx;
	public GameObject battleDuration, unitDestroyedText, unitLostText, baseConqueredText, baseLostText, successfullRetreatText;
	public GameObject winLoseText, experienceGainedText, moneyCollectedText, experienceIntText, currentRankText;

	/// <summary>
	/// Moves the plane, holder and gold badge out of view, deactivates the holder and XP bar trees,
	/// and disables the collider so the panel cannot be hit until animateWinPlane enables it.
	/// </summary>
	void Start () {
		isActiveToSlideIn = false;
		slideFlag = true;
		loadTapFlag = false ;
		transform.position = new Vector3(-25, 5f, 0);
		holder.transform.localPosition = new Vector3(holder.transform.localPosition.x, -1000f, holder.transform.localPosition.z);
		holder.SetActive(false);
		xpBar.SetActive(false);
		activateAllChildrens(holder, false);
		activateAllChildrens(xpBar, false);
		GetComponent<BoxCollider>().enabled = false;
		experienceGained = 0;
		moneyCollected = 0;
		saveFlag = true;
		goldBadge.SetActive(false);
		goldBadge.transform.localPosition = new Vector3(goldBadge.transform.localPosition.x, 1000f, goldBadge.transform.localPosition.z);
		goldBadge.transform.eulerAngles = new Vector3(goldBadge.transform.eulerAngles.x, -45, goldBadge.transform.eulerAngles.z);
		// The badge starts yawed to -45 and flattened to 0.001 in y; animateGoldBadge later
		// changes only its x and z scale and its yaw.
		goldBadge.transform.localScale = new Vector3(0.7f, 0.001f, 0.7f);
	}
	
	void Update () {
		// animateWinPlane clears slideFlag before its first yield, so this starts it only once per
		// reveal; the argument is 1, which saves progress, while saveFlag is true.
		if(isActiveToSlideIn && slideFlag){
			if(saveFlag){
				StartCoroutine( animateWinPlane(1));
			}else{
				StartCoroutine( animateWinPlane(0));
			}
		}
		// A fresh tapManager run starts every frame until a recognised button sets loadTapFlag;
		// runs that find no matching tap end in the same frame.
		if (!loadTapFlag) {
				StartCoroutine(tapManager());
		}
		if (isActiveToSlideIn) {
						moveScanLine ();
				}
                // Pressing W opens the panel with saving even when isActiveToSlideIn is false, as
                // long as the panel has not already opened.
                if (Input.GetKeyDown(KeyCode.W) && slideFlag)
                {
                    StartCoroutine(animateWinPlane(1));
                }
	}

	IEnumerator tapManager(){
		// A touch release takes priority over a mouse release in the same frame; the ray runs from
		// the main camera through that screen point.
		if ((Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Ended) || Input.GetMouseButtonUp(0)) {
						if (Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Ended) {
								ray = Camera.main.ScreenPointToRay (Input.touches[0].position);
						} else if (Input.GetMouseButtonUp(0))
						{
								ray = Camera.main.ScreenPointToRay (Input.mousePosition);
						}
						// Matching is by the hit object's name only, so any collider with one of
						// these names acts as the button.
						if(Physics.Raycast(ray, out hitInfo)){
								GameObject tappedObject = hitInfo.transform.gameObject;
				                string objectToCheck = tappedObject.name;
				                if(objectToCheck != null){
				                        switch(objectToCheck){
				                                case "__nextLevel":
				                                        // loadTapFlag is set before the wait, so Update
				                                        // starts no new tapManager runs and a second tap
				                                        // cannot queue another load while this one is
				                                        // pending.
				                                        loadTapFlag = true;
				                                        tappedObject.transform.localScale = new Vector3(3.75f, 0.001f, 1.55f);
				                                        nowLoading.canFade = true;
				                                        playSfx(tapOpen);
				                                        // The 1.5 second wait covers nowLoading's
				                                        // half-second fade and the tap sound before
				                                        // InsterstitialGoster is called and the scene is
				                                        // loaded.
				                                        yield return new WaitForSeconds(1.5f);
                                                        ReklamScript.InsterstitialGoster();
				                                        Application.LoadLevel(campaignMenuToLoad);
				                                        break;
				                                case "__reloadLevel":
				                                        loadTapFlag = true;
				                                        tappedObject.transform.localScale = new Vector3(3.75f, 0.001f, 1.55f);
				                                        nowLoading.canFade = true;
				                                        playSfx(tapOpen);
				                                        yield return new WaitForSeconds(1.5f);
                                                        ReklamScript.InsterstitialGoster();
				                                        // Reloads the current scene by name, while the other
				                                        // two buttons both load campaignMenuToLoad.
				                                        Application.LoadLevel( Application.loadedLevelName );
				                                        break;
				                                case "__backToMenu":
				                                        loadTapFlag = true;
				                                        tappedObject.transform.localScale = new Vector3(3.75f, 0.001f, 1.55f);
				                                        nowLoading.canFade = true;
				                                        playSfx(tapOpen);
				                                        yield return new WaitForSeconds(1.5f);
                                                        ReklamScript.InsterstitialGoster();
				                                        Application.LoadLevel(campaignMenuToLoad);
				                                        break;
				                        }
				                }
						} 
				}
	}
	/// <summary>
	/// If a clip is already playing, the new clip is assigned but Play is not called, so it does
	/// not start on this call.
	/// </summary>
	private void playSfx(AudioClip _sfx){
				GetComponent<AudioSource>().clip = _sfx;
				if(!GetComponent<AudioSource>().isPlaying){
					GetComponent<AudioSource>().Play();
				}			
			}

	private void moveScanLine(){
				scanLine.transform.localPosition+= new Vector3(0, 0 , 0.15f * Time.deltaTime);
				if(scanLine.transform.localPosition.z > 0.7f){
						scanLine.transform.localPosition = new Vector3(scanLine.transform.localPosition.x, scanLine.transform.localPosition.y, -0.7f);
				}
		}

	/// <summary>
	/// Fades the plane in over about 1.1 seconds, with alpha rising 0.9 per second, then shows the
	/// results; only _saveProgress 1 runs the record, unlock and PlayerPrefs steps.
	/// </summary>
	IEnumerator animateWinPlane(int _saveProgress){
		slideFlag = false;
		// GameIsFinished is set at once, before the fade, so xpBarScaler's half-second wait counts
		// from the start of this animation.
		gameManager.GameIsFinished = true;
		transform.position = new Vector3(0, 5f, 0);
		GetComponent<Renderer>().material.color = new Color(GetComponent<Renderer>().material.color.r, GetComponent<Renderer>().material.color.g, GetComponent<Renderer>().material.color.b, 0);
		GetComponent<BoxCollider>().enabled = true;
		float i = 0;
		while(i < 1f){
			i+= Time.deltaTime * 0.9f;
			GetComponent<Renderer>().material.color = new Color(GetComponent<Renderer>().material.color.r, GetComponent<Renderer>().material.color.g, GetComponent<Renderer>().material.color.b, i);
			yield return 0;
		}
		// The loop only exits with i at 1 or more, so this block always runs; it first pins alpha
		// to exactly 1, dropping the last frame's overshoot.
		if(i>=1){
			GetComponent<Renderer>().material.color = new Color(GetComponent<Renderer>().material.color.r, GetComponent<Renderer>().material.color.g, GetComponent<Renderer>().material.color.b, 1);
			holder.transform.localPosition = new Vector3(holder.transform.localPosition.x, 1000f, holder.transform.localPosition.z);
			holder.SetActive(true);
			xpBar.SetActive(true);
			activateAllChildrens(holder, true);
			activateAllChildrens(xpBar, true);
			// The finish time is rounded up to whole seconds and shown as minutes and seconds:
			// 125.2 becomes 126 and reads 02 : 06.
			float sureliSavasZamani = Mathf.CeilToInt(gameManager.gameFinishTime);
			string sureliSavasDakika = string.Format("{0:00} : {1:00}", Mathf.FloorToInt(sureliSavasZamani / 60), sureliSavasZamani % 60);
			battleDuration.GetComponent<TextMesh>().text = sureliSavasDakika;
			unitDestroyedText.GetComponent<TextMesh>().text = gameManager.unitDestroyed.ToString();
			unitLostText.GetComponent<TextMesh>().text = gameManager.unitLost.ToString();
			baseConqueredText.GetComponent<TextMesh>().text = gameManager.baseCaptured.ToString();
			baseLostText.GetComponent<TextMesh>().text = gameManager.baseLost.ToString();
			successfullRetreatText.GetComponent<TextMesh>().text = gameManager.successfullRetreat.ToString();
			// For 10 units destroyed, 4 lost, 2 bases captured, 1 base lost and no retreats, the
			// base money is 11 - 4 + 60 - 15 = 52.
			moneyCollected = (gameManager.unitDestroyed * 1.1f) + (gameManager.unitLost * -1) + (gameManager.baseCaptured * 30) + (gameManager.baseLost * -15) + (gameManager.successfullRetreat * 18);
			// Only the exact string WIN counts as a win; any other value takes the defeat branch.
			if(gameManager.winOrLose == "WIN"){
				winLoseText.GetComponent<TextMesh>().text = "You Win" ;
				// With a base of 52, a win within 60 seconds gives 52 * 2 + 220 = 324, up to 150
				// seconds gives 52 * 1.3 + 100 = 167.6, and longer gives 54.6; the integer
				// Random.Range excludes its maximum, so experience here is 600 to 799.
				if(sureliSavasZamani <= 60) {
					experienceGained = Random.Range(600, 800);
					moneyCollected *= 2;
					moneyCollected += 220;
				} else if(sureliSavasZamani > 60 && sureliSavasZamani <= 150) {
					experienceGained = Random.Range(300, 600);
					moneyCollected *= 1.3f;
					moneyCollected += 100;
				} else if(sureliSavasZamani > 150) {
					experienceGained = Random.Range(100, 250);
					moneyCollected *= 1.05f;
				}
				// These clamps run before the record and gold bonuses, so those bonuses can still
				// lift the final amount above 1200; a capped value lands between 1126 and 1195.
				if(moneyCollected < 0) { moneyCollected = Random.Range(10, 70); }
				if(moneyCollected > 1200){ moneyCollected = 1200 - Random.Range(5, 75); }
				if(_saveProgress == 1){
						// Campaign 1 is the default; the check for Two comes last, so a scene name
						// containing both One and Two gives 2.
						int currentCampaignID = 1;
						if(Application.loadedLevelName.IndexOf("One") >= 0){
							currentCampaignID = 1;
							print("currentCampaignID is: " + currentCampaignID);	}
						if(Application.loadedLevelName.IndexOf("Two") >= 0){
							currentCampaignID = 2;
							print("currentCampaignID is: " + currentCampaignID);	}
						// The record key uses the level number from convertToInt; GetFloat returns
						// 0 for a missing key, and the next test treats 0 as no record, so a first
						// clear always counts as a new best time.
						float fetchLocalTime = PlayerPrefs.GetFloat("userRecord_Level_"+convertToInt(Application.loadedLevelName)+"_Campaign_"+currentCampaignID);
						if(fetchLocalTime == 0 || sureliSavasZamani < fetchLocalTime){
							PlayerPrefs.SetFloat("userRecord_Level_"+convertToInt(Application.loadedLevelName)+"_Campaign_"+currentCampaignID, sureliSavasZamani);
							moneyCollected += Random.Range(100, 200);
							experienceGained += Random.Range(50, 200);
						}
						// Matching or beating the stored gold time, read as an integer, adds a
						// second bonus and plays the badge animation.
						if(sureliSavasZamani <= PlayerPrefs.GetInt("tmpLevelGoldTime")){
						    moneyCollected += Random.Range(200, 400);
						    experienceGained += Random.Range(150, 300);
							// animateGoldBadge takes the x and z of this plane's own local scale
							// as the badge's starting width and depth.
							StartCoroutine(animateGoldBadge(transform.localPosition, transform.eulerAngles.y, transform.localScale));
						}
						experienceGainedText.GetComponent<TextMesh>().text =  experienceGained.ToString();
						moneyCollectedText.GetComponent<TextMesh>().text = moneyCollected.ToString() ;
						// Unlocks the next level when this one is at or beyond the stored
						// progress, capped at 10: clearing level 3 with progress 3 stores 4,
						// clearing level 10 stores 10, and replaying level 2 with progress 5
						// changes nothing.
						if(PlayerPrefs.GetInt("playerLevelForCampaign_"+currentCampaignID) <= convertToInt(Application.loadedLevelName)){
							int _level = convertToInt(Application.loadedLevelName) + 1;
							if(_level > 10){ _level = 10; }
							PlayerPrefs.SetInt ("playerLevelForCampaign_"+currentCampaignID, _level);
						}
				}
			} else {
				winLoseText.GetComponent<TextMesh>().text = "You Have Been Defeated !!" ;
				nextButton.SetActive(false);
				// With the next button hidden, the reload button moves to a fixed local position.
				reloadButton.transform.localPosition = new Vector3(6.145f, 0, -4.35f);
				moneyCollected = 0;
				experienceGained = Random.Range(10, 100);
				experienceGainedText.GetComponent<TextMesh>().text =  experienceGained.ToString();
				moneyCollectedText.GetComponent<TextMesh>().text = moneyCollected.ToString() ;
			}
			// Runs after both wins and defeats, so a defeat also adds its experience and battle
			// counters to the saved totals.
			if(_saveProgress == 1){
			// The displayed total is computed before userExperience is updated below, so it equals
			// the value that gets saved.
			experienceIntText.GetComponent<TextMesh>().text = (PlayerPrefs.GetInt("userExperience") + experienceGained).ToString() ;
			// currentRank and rankIndex are read only after updateRankState receives the new
			// total; rankIndex must be a valid index into rankTextures.
			rankManager.updateRankState(experienceGained + PlayerPrefs.GetInt("userExperience"));
			currentRankText.GetComponent<TextMesh>().text = PlayerPrefs.GetString("currentRank");
			rankIcon.GetComponent<Renderer>().material.mainTexture = rankTextures[PlayerPrefs.GetInt("rankIndex")]; 
			// Money is truncated to an integer when saved, so 167.6 adds 167.
			PlayerPrefs.SetInt("userMoney", PlayerPrefs.GetInt("userMoney") + (int)moneyCollected);
			PlayerPrefs.SetInt("userExperience", experienceGained + PlayerPrefs.GetInt("userExperience") );
			PlayerPrefs.SetFloat("totalGameplayTime", PlayerPrefs.GetFloat("totalGameplayTime") + sureliSavasZamani ) ;
			PlayerPrefs.SetInt("totalUnitDestroyed", PlayerPrefs.GetInt("totalUnitDestroyed") + gameManager.unitDestroyed ) ;
			PlayerPrefs.SetInt("totalUnitLost", PlayerPrefs.GetInt("totalUnitLost") + gameManager.unitLost ) ;
			PlayerPrefs.SetInt("totalCapturedBase", PlayerPrefs.GetInt("totalCapturedBase") + gameManager.baseCaptured ) ;
			PlayerPrefs.SetInt("totalLostBase", PlayerPrefs.GetInt("totalLostBase") + gameManager.baseLost ) ;
			PlayerPrefs.SetInt("totalRetreat", PlayerPrefs.GetInt("totalRetreat") + gameManager.successfullRetreat ) ;
			}
		}
	}

	/// <summary>
	/// GetComponentsInChildren with true includes inactive objects and the parent's own transform,
	/// so the parent is switched too.
	/// </summary>
	private void activateAllChildrens(GameObject _Parent, bool _Status) {
			Transform[] children = _Parent.GetComponentsInChildren<Transform>(true);
			foreach(Transform child in children) { child.gameObject.SetActive(_Status);	}
			}

	/// <summary>
	/// Keeps only the digits of the name and parses them together, so level12 gives 12 and a_1_2
	/// also gives 12; a name with no digits maps to 1.
	/// </summary>
	private int convertToInt(string stringContainingNumber)
	{
		string number = Regex.Replace(stringContainingNumber, "[^0-9]", string.Empty);
		if(string.IsNullOrEmpty(number)){	number = "1";}
		return System.Convert.ToInt32(number);
	}

	/// <summary>
	/// Over about 0.8 seconds, at 1.25 per second, the badge's x and z scale ease toward 0.2 and
	/// 0.4 and its yaw eases from 330 to 180.
	/// </summary>
	private IEnumerator animateGoldBadge(Vector3 _pos, float _rot, Vector3 _scale){
		goldBadge.SetActive(true);
		float i = 0;
		while (i < 1f) {
			i += Time.deltaTime * 1.25f;
			goldBadge.transform.localScale = new Vector3(Mathf.SmoothStep(_scale.x, 0.2f,  i), goldBadge.transform.localScale.y, Mathf.SmoothStep(_scale.z, 0.4f,  i));
			goldBadge.transform.eulerAngles = new Vector3(goldBadge.transform.eulerAngles.x, Mathf.SmoothStep(330f, 180f,  i), goldBadge.transform.eulerAngles.z);
			// Once yaw reaches 200 or below, the boom sound plays and particleFx spawns at the
			// badge; animateOnce limits this to a single burst rather than one per frame.
			if(goldBadge.transform.eulerAngles.y <= 200f && animateOnce == false){
				playSfx(boomFx);
				Instantiate(particleFx, goldBadge.transform.position, transform.rotation);
				animateOnce = true;
			}
			yield return 0;
		}
	}
}
