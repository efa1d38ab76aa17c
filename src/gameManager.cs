/*
 * Tracks the match state for the level. Once per checkPeriod seconds it sorts every tagged base
 * and troop by side into static lists. It declares a win when no enemy or outlander base or troop
 * is left, and a loss when the player has none. It also shows an elapsed-time clock that freezes
 * at the finish time. Awake must run first to reset the statics and to collect the bases once, and
 * playtime is added to a PlayerPrefs total at most every ten seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class gameManager : MonoBehaviour {
	
	/// <summary>
	/// GameIsFinished stops the status checks here and also stops tap handling in
	/// globalTouchManager.
	/// </summary>
	public static bool GameIsFinished, enemyLost, outlanderLost, isCampaign;
	private bool canMonitor;
	public static string winOrLose;
	public GameObject GUIClockText;
	/// <summary>
	/// Collected once in Awake, so monitorGameStatus never counts bases that appear later.
	/// </summary>
	private GameObject[] basesInTheScene;

	/// <summary>
	/// Seconds between status checks; activateRecheck waits this long before allowing the next one.
	/// </summary>
	public float checkPeriod = 1;

	public static float gameFinishTime;


	public static int unitLost;
	public static int unitDestroyed;
	public static int baseCaptured;
	public static int baseLost;
	public static int bonusUsed;
	public static int successfullRetreat;

	private float _restSeconds;
	private float roundedRestSeconds;
	private float displaySeconds;
	private float displayMinutes;
	private string finalTimeOut;


	private float totalGameTimePassed;
	private float lastSaveTime;
	private bool save=true;


	public static List<GameObject> totalEnemyBase = new List<GameObject>();
	public static List<GameObject> totalOutlanderBase = new List<GameObject>();
	public static List<GameObject> totalPlayerBase = new List<GameObject>();

	public static List<GameObject> enemyTroopsInMove = new List<GameObject>();
	public static List<GameObject> outlanderTroopsInMove = new List<GameObject>();
	public static List<GameObject> playerTroopsInMove = new List<GameObject>();

	// Use this for initialization
	void Awake () {
		
		GameIsFinished = false;
		canMonitor = true;
		winOrLose ="LOSE";
		enemyLost = false;
		outlanderLost = false;
		isCampaign = true;

		gameFinishTime=0;

		
		unitLost = 0;
		unitDestroyed = 0;
		baseCaptured = 0;
		baseLost = 0;
		bonusUsed = 0;
		successfullRetreat = 0;

		//Need to reset all static lists since system is saving data between restart game process!!! 
		totalEnemyBase.Clear();
		totalOutlanderBase.Clear();
		totalPlayerBase.Clear();
		enemyTroopsInMove.Clear();
		outlanderTroopsInMove.Clear();
		playerTroopsInMove.Clear();

		//total number od bases in the scene
		basesInTheScene = GameObject.FindGameObjectsWithTag("Base");


	}
	
	// Update is called once per frame
	void Update () {

		// canMonitor gates the check: it is cleared here and set again by activateRecheck after
		// checkPeriod, so with checkPeriod 1 the sort runs about once a second rather than every
		// frame.
		if (!GameIsFinished ) {
			if (canMonitor){
				canMonitor = false;
				StartCoroutine(activateRecheck() );
				monitorGameStatus();
			}
		}

		//the game clock
		runGameClock ();
 
 		// Started every frame, but keepTimeTrack writes only while its save flag is set, so there
 		// is at most one write per ten seconds.
 		StartCoroutine(keepTimeTrack() );

	}

	void monitorGameStatus(){

		// The lists are rebuilt from scratch on each check; a base or troop whose side matches
		// none of the tested values is left out of every list.
		totalEnemyBase.Clear();
		totalOutlanderBase.Clear();
		totalPlayerBase.Clear();
		enemyTroopsInMove.Clear();
		outlanderTroopsInMove.Clear();
		playerTroopsInMove.Clear();

		for(int i = 0; i < basesInTheScene.Length; i++) {
			if(basesInTheScene[i].GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured) {
				totalPlayerBase.Add(basesInTheScene[i]);
			}
			else
			if(basesInTheScene[i].GetComponent<baseManager>().baseAlliance == baseManager.baseSide.enemy) {
				totalEnemyBase.Add(basesInTheScene[i]);
			}
			else
			if(basesInTheScene[i].GetComponent<baseManager>().baseAlliance == baseManager.baseSide.outlander) {						
				totalOutlanderBase.Add(basesInTheScene[i]);
			}
		}


		GameObject[] troopsAvaibles=GameObject.FindGameObjectsWithTag("Troop");

		foreach (GameObject t in troopsAvaibles) {
			if(t.GetComponent<troopMover>().troopAlliance == troopMover.troopSide.player) {
				playerTroopsInMove.Add(t);
			}
			else
			if(t.GetComponent<troopMover>().troopAlliance == troopMover.troopSide.enemy) {
				enemyTroopsInMove.Add(t);
			}
			else
			if(t.GetComponent<troopMover>().troopAlliance == troopMover.troopSide.outlander) {
				outlanderTroopsInMove.Add(t);
			}
		}



		// A win needs both rival sides gone, so it is tested before the player's loss. When only
		// one rival is gone, enemyLost or outlanderLost is set, and the outlander test runs only
		// while the enemy still has something.
		if (totalEnemyBase.Count <1 && enemyTroopsInMove.Count<1 && totalOutlanderBase.Count <1  && outlanderTroopsInMove.Count<1 ) {
			GameIsFinished=true;
			// Freezes the clock, because runGameClock shows this time once GameIsFinished is set.
			gameFinishTime=Time.timeSinceLevelLoad;
			winOrLose="WIN";
			winPlane.isActiveToSlideIn=true;


		}else{
			if (totalPlayerBase.Count <1 && playerTroopsInMove.Count<1 ) {
				GameIsFinished=true;
				gameFinishTime=Time.timeSinceLevelLoad;
				winOrLose="LOSE";
				winPlane.isActiveToSlideIn=true;
			}else{
				if (totalEnemyBase.Count <1 && enemyTroopsInMove.Count<1  ) {
					enemyLost=true;
				}else{
					if (totalOutlanderBase.Count <1 && outlanderTroopsInMove.Count<1  ) {
						outlanderLost=true;
					}
				}
			}
		}

	}
	void OnGUI(){
	}

	void runGameClock (){
			if (! GameIsFinished ) {
				_restSeconds = Time.timeSinceLevelLoad;
			}else{
				_restSeconds=gameFinishTime;
		}
			// Example: 125.2 seconds rounds up to 126, which gives 2 minutes and 6 seconds, shown
			// as 02 : 06.
			roundedRestSeconds = Mathf.CeilToInt(_restSeconds);
			displaySeconds = roundedRestSeconds % 60;
			displayMinutes = Mathf.Floor(roundedRestSeconds / 60);
			finalTimeOut=string.Format("{0:00} : {1:00}", displayMinutes, displaySeconds);
			GUIClockText.GetComponent<TextMesh> ().text = finalTimeOut;
	}
	
	private IEnumerator activateRecheck() 
	{
		yield return new WaitForSeconds(checkPeriod);
		canMonitor = true;
	}

	private IEnumerator keepTimeTrack() 
	{
		totalGameTimePassed = Time.timeSinceLevelLoad; //record gametime passed
		
		if(save)
		{
			save = false; //Stop saving it frequently

			//save all the time!!
			PlayerPrefs.SetFloat("totalGameplayTime", totalGameTimePassed - lastSaveTime + PlayerPrefs.GetFloat("totalGameplayTime") );

			lastSaveTime=Time.timeSinceLevelLoad; //record last save time

			yield return new WaitForSeconds(10f); //save per 10 second
			save = true;
		}
	}



}
