/*
 * Runs the enemy side's decision-making on a timer. Once per checkPeriod, Update rebuilds the
 * per-side lists of bases and an enemy unit total in getGameStatus, may launch a scripted backup
 * wave in sendWave, then runs checkForPossibleMoves. That method picks one enemy base, sorts its
 * reachable neighbours by side, chooses a target and hands a troop count to attackOrder, which
 * spawns the troop and takes those units out of the source base. The base lists and the chosen
 * source and destination are fields shared by these steps, so each cycle must refresh the lists
 * before the wave and move logic read them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public partial class enemyMastermind : MonoBehaviour {
    //---Private
    private bool                 canCheckGameStatus;    

    //---Public
    public float                 checkPeriod = 5.0f;
    /// <summary>
    /// Probability, checked once per move cycle, that the acting base is picked at random among
    /// enemy bases instead of the most populated one.
    /// </summary>
    [Range(0.1f, 0.5f)]
    public float                 chanceForWildSelection = 0.1f;
    /// <summary>
    /// When false, sendWave returns at once and getGameStatus skips the unit total, so no backup
    /// waves are ever sent.
    /// </summary>
    public bool                  useNewWave;
    /// <summary>
    /// Compared with Time.timeSinceLevelLoad, so waves cannot start until this many seconds after
    /// the level loads.
    /// </summary>
    [Range(30.0f, 90.0f)]
    public int                   newWaveStartSleep = 60;
    /// <summary>
    /// True means a wave may be sent; sendWave clears it and activateWaveCooldown sets it again
    /// after waveSendCooldownDelay seconds.
    /// </summary>
    private bool                 waveSendCooldown = true;
    public int                  waveSendCooldownDelay = 20;
    public int                  numberOfWaves = 1;
    /// <summary>
    /// Troop power per wave, read with the same index as wavesSendFlag, so it needs at least as
    /// many entries.
    /// </summary>
    public int[]                 wavesPower;
    /// <summary>
    /// One flag per wave; a wave is sent only while its flag is false, so each wave goes out at
    /// most once and in index order.
    /// </summary>
    public bool[]                wavesSendFlag;
    public GameObject            sirenPlane, waveCircle, troops;
    public GameObject[]          totalBasesInTheScene;
    /// <summary>
    /// These four lists are rebuilt from totalBasesInTheScene on every getGameStatus call;
    /// "captured" bases go into the player list.
    /// </summary>
    public List <GameObject>     totalNeutralBase = new List<GameObject>();
    public List <GameObject>     totalEnemyBase = new List<GameObject>();
    public List <GameObject>     totalOutlanderBase = new List<GameObject>();
    public List <GameObject>     totalPlayerBase = new List<GameObject>();
    /// <summary>
    /// Source and target of the current move; attackOrder and getPath read both, so
    /// checkForPossibleMoves must set them first.
    /// </summary>
    private GameObject           choosedBaseForAction, destinationBaseToSalute;

    //---New Wave Edited Areas
    private int                  totalUnitInAllBases;

    //---Destination Providers
    private List <GameObject>    choosedBaseForActionsNeighbours = new List<GameObject>();
    /// <summary>
    /// Node IDs copied from the acting base's nodesInReach; each is resolved to a base through
    /// findObjectFromNodeID.
    /// </summary>
    private int[]                choosedBaseForActionsNeighboursNodeID;
    private List <int>           choosedBaseForActionsNeighboursPopulation = new List<int>();
    private List <GameObject>    neutralNeighbours = new List<GameObject>();
    private List <int>           neutralNeighboursNodeID = new List<int>();
    private List <int>           neutralNeighboursPopulation = new List<int>();
    private List <GameObject>    playerNeighbours = new List<GameObject>();
    private List <int>           playerNeighboursNodeID = new List<int>();
    private List <int>           playerNeighboursPopulation = new List<int>();
    private List <GameObject>    enemyNeighbours = new List<GameObject>();
    private List <int>           enemyNeighboursNodeID = new List<int>();
    private List <int>           enemyNeighboursPopulation = new List<int>();
    private List <GameObject>    outlanderNeighbours = new List<GameObject>();
    private List <int>           outlanderNeighboursNodeID = new List<int>();
    private List<int>            outlanderNeighboursPopulation = new List<int>();
    /// <summary>
    /// Each minimum holds x = smallest population and y = its index in the matching neighbour list,
    /// as returned by findMinInArray.
    /// </summary>
    private Vector2              minimumNeutralPopulation;
    private Vector2              minimumEnemyPopulation;
    private Vector2              minimumOutlanderPopulation;
    private Vector2              minimumPlayerPopulation;

    /// <summary>
    /// Gathers every object tagged "Base" once; bases created later are not picked up, because the
    /// array is never reassigned afterwards.
    /// </summary>
    void Awake () {
        totalBasesInTheScene = GameObject.FindGameObjectsWithTag("Base");
        getGameStatus();     
    }


    /// <summary>
    /// Holds the AI for two seconds before the first check. The lists it clears are filled again by
    /// getGameStatus at the start of every Update cycle.
    /// </summary>
    IEnumerator Start () {         
           yield return new WaitForSeconds(2.0f);     
           canCheckGameStatus = true;
           

           //Zero'ing all list
           minimumNeutralPopulation = new Vector2(0.0f,0.0f);
           minimumEnemyPopulation = new Vector2(0.0f,0.0f);
           minimumOutlanderPopulation = new Vector2(0.0f,0.0f);
           minimumPlayerPopulation = new Vector2(0.0f,0.0f);
           totalNeutralBase.Clear();
           totalEnemyBase.Clear();
           totalOutlanderBase.Clear();
           totalPlayerBase.Clear();
           choosedBaseForActionsNeighbours.Clear();
           choosedBaseForActionsNeighboursPopulation.Clear();
    }

    /// <summary>
    /// The flag works as a latch. It is cleared here and set again only by activateRecheck, so the
    /// body runs once per checkPeriod. Refreshing status comes before sendWave and
    /// checkForPossibleMoves because both read the lists and the unit total that getGameStatus
    /// builds.
    /// </summary>
    void Update () {
        if (gameManager.GameIsFinished == false) { 
            if (canCheckGameStatus == true) {      
                canCheckGameStatus = false;
                StartCoroutine(activateRecheck());                

                 //---Check Bases and opposite State
                getGameStatus();

                //---Sending a wave
                sendWave();  

                //---Check for possible moves base on input
                checkForPossibleMoves();
                
            }   
        } 
    }
    

    //New Wave

     void sendWave () {
       //Send a wave on the predefined checkpoints
       if (useNewWave == false) { return;}
      

       // Example of the hold-back rule below: 3 enemy bases, 4 player bases and 18 units give 3 >
       // 4/2 and 18 > 15, so no wave is sent. With a single enemy base a wave is always allowed.
       if (Time.timeSinceLevelLoad >= newWaveStartSleep) {
           if(waveSendCooldown == true) {

              //Check For a constrain to make the whole enemy not send all the troops to the battle zone      
              if (totalEnemyBase.Count > 1 && (totalEnemyBase.Count > totalPlayerBase.Count/2 || totalUnitInAllBases > 20) && totalUnitInAllBases > 15) {        
                  Debug.Log("No need to send backup Wave");
                  return;
              }

              Debug.Log("Send a Wave!");
              // The cooldown starts even when every wave flag is already set, in which case the
              // loop below sends nothing.
              waveSendCooldown = false;   

              StartCoroutine(activateWaveCooldown());
            
                

              // Sends only the first unsent wave, then returns, so at most one wave is launched
              // per cycle.
              for (int i = 0; i < wavesSendFlag.Length; i++) { 
                   if (wavesSendFlag[i] == false) {
                       wavesSendFlag[i] = true;                      
                       StartCoroutine(createWave(i));      

                        //Send Back UP endless
                       if (Application.loadedLevelName == "endless-01") {endlessManager.remainingWave -= 1;}

                       return;
                       
                   }
             }
           }
       }
   }


   //Wave Create

   IEnumerator activateWaveCooldown () {     
       // The delay is an int of seconds; during this time sendWave skips waves even when the
       // hold-back rule would allow one.
       yield return new WaitForSeconds(waveSendCooldownDelay);
       waveSendCooldown = true;
    }

    /// <summary>
    /// Spawns the siren plane, marks a random base of any side with a circle, then after two
    /// seconds sends an aerial enemy troop with wavesPower[waveID] toward that base. The circle is
    /// then given that troop as its target.
    /// </summary>
    IEnumerator createWave (int waveID) {
        
        Debug.Log("created backup enemy plane ID: " + waveID);       
        

        Instantiate (sirenPlane, new Vector3(0.0f, 1.0f, 0.0f), Quaternion.Euler(new Vector3(0, 0, 0))); 

        //Cirle thing
        GameObject[] bases = GameObject.FindGameObjectsWithTag("Base");
        GameObject decBase = bases[UnityEngine.Random.Range (0, bases.Length)];
        GameObject waveCircle1 = Instantiate (waveCircle, decBase.transform.position, Quaternion.Euler(new Vector3(0, 0, 0))); 
        waveCircle1.name = "waveCircle";
        // Moves the circle slightly below and in front of the base and stretches it to the base's
        // footprint (x by 1.3, z by 0.6), keeping its own y scale.
        waveCircle1.transform.position = decBase.transform.position - new Vector3 ( 0.0f, 0.05f, 0.35f);
        waveCircle1.transform.localScale = new Vector3 (decBase.transform.localScale.x * 1.3f, waveCircle1.transform.localScale.y, decBase.transform.localScale.z * 0.6f);
        
        
        yield return new WaitForSeconds(2.0f);   
        GameObject         troopWithin;
        // The integer Random.Range excludes its upper bound, so the troop appears at x from -10 to
        // 9 on the line z = 8.
        troopWithin                                      = Instantiate (troops, new Vector3 (UnityEngine.Random.Range(-10, 10), 0, 8), Quaternion.Euler(new Vector3(0, 0, 0)));
        troopWithin.GetComponent <troopMover>().destination           = decBase.transform;
        troopWithin.GetComponent <troopMover>().startPoint            = this.transform;
        troopWithin.GetComponent <troopMover>().troopAlliance         = troopMover.troopSide.enemy;
        troopWithin.GetComponent <troopMover>().troopPower            = wavesPower[waveID];
        troopWithin.name = "EnemyBackUpTroop_" + UnityEngine.Random.Range(1, 10001).ToString();
        troopWithin.GetComponent <troopMover>().speed                 = 1.2f;
        troopWithin.GetComponent <troopMover>().troopAppliance        = troopMover.troopType.aerial;

        waveCircle1.GetComponent <waveCircleManager>().target         = troopWithin;
    }

    /// <summary>
    /// Picks a source base, then a target among its neighbours, and sends part of its units there.
    /// The split of neighbours by side is rebuilt from scratch each call, so no earlier cycle
    /// carries over.
    /// </summary>
    void checkForPossibleMoves() {
        
        if (totalEnemyBase.Count < 1) return;
     
        int        maxBasePopulationCount = 0;
        GameObject maxBase;
        
        //Check enemy base having the most population in it      
        maxBase = null;
        foreach (GameObject eb in totalEnemyBase) {
            // With <=, ties go to the later base in the list. A base with 0 units still matches
            // the starting count of 0, so maxBase is set whenever the list is non-empty.
            if (maxBasePopulationCount <= eb.GetComponent<baseManager>().baseCurrentPopulation) {
                maxBasePopulationCount = eb.GetComponent<baseManager>().baseCurrentPopulation;
                maxBase = eb;
            }
        }

       
        //Set the max member as the base which is selected to do actions (mostly attack) for and set it to choosedBaseForAction
        //There is a chance too select any enemy base for an exploratory purpose !        
        if (UnityEngine.Random.value < chanceForWildSelection) {
            choosedBaseForAction = totalEnemyBase[UnityEngine.Random.Range(0, totalEnemyBase.Count)];
        } else {
            choosedBaseForAction = maxBase;
        } 
        
        // Without an acting base there is nothing to attack from, so the cycle ends here.
        if (choosedBaseForAction == null) return;
     



        //Find Selected base's neighbours 
        choosedBaseForActionsNeighboursNodeID    = choosedBaseForAction.GetComponent<baseManager>().nodesInReach;
        // Every neighbour list and the destination are reset so that a cycle with no valid target
        // leaves destinationBaseToSalute null.
        choosedBaseForActionsNeighbours.Clear();
        choosedBaseForActionsNeighboursPopulation.Clear();
        neutralNeighbours.Clear();
        neutralNeighboursNodeID.Clear();
        neutralNeighboursPopulation.Clear();

        playerNeighbours.Clear();
        playerNeighboursNodeID.Clear();
        playerNeighboursPopulation.Clear();

        enemyNeighbours.Clear();
        enemyNeighboursNodeID.Clear();
        enemyNeighboursPopulation.Clear();

        outlanderNeighbours.Clear();
        outlanderNeighboursNodeID.Clear();
        outlanderNeighboursPopulation.Clear();

        destinationBaseToSalute = null;
        
        // findObjectFromNodeID returns null for an ID with no matching base, and the loops below
        // read components from each entry.
        foreach (int id in choosedBaseForActionsNeighboursNodeID) {
            choosedBaseForActionsNeighbours.Add(findObjectFromNodeID(id));           
        }      
        foreach (GameObject neighbour in choosedBaseForActionsNeighbours) {
            choosedBaseForActionsNeighboursPopulation.Add(neighbour.GetComponent<baseManager>().baseCurrentPopulation);
        }

        //Split Neighbour Base to their types
        foreach (GameObject neighbour in choosedBaseForActionsNeighbours) {
            // The population and node ID lists are filled in step with the base list, so the same
            // index refers to the same neighbour in all three.
            if (neighbour.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.neutral)
            {
                neutralNeighbours.Add (neighbour);
                neutralNeighboursPopulation.Add (neighbour.GetComponent<baseManager>().baseCurrentPopulation);
                neutralNeighboursNodeID.Add(neighbour.GetComponent<baseManager>().nodeID);
            } 
            else if (neighbour.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.enemy)
            {
                enemyNeighbours.Add (neighbour);
                enemyNeighboursPopulation.Add (neighbour.GetComponent<baseManager>().baseCurrentPopulation);
                enemyNeighboursNodeID.Add(neighbour.GetComponent<baseManager>().nodeID);
                
            }
            else if (neighbour.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.outlander)
            {
                outlanderNeighbours.Add (neighbour);
                outlanderNeighboursPopulation.Add (neighbour.GetComponent<baseManager>().baseCurrentPopulation);
                outlanderNeighboursNodeID.Add(neighbour.GetComponent<baseManager>().nodeID);
            }
            else if (neighbour.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured)
            {
                playerNeighbours.Add (neighbour);
                playerNeighboursPopulation.Add (neighbour.GetComponent<baseManager>().baseCurrentPopulation);
                playerNeighboursNodeID.Add(neighbour.GetComponent<baseManager>().nodeID);
            }
           

        }    

        //Find the one with the least Unit in it to atack them
        
        minimumNeutralPopulation     = findMinInArray (neutralNeighboursPopulation);
        minimumEnemyPopulation       = findMinInArray (enemyNeighboursPopulation);
        minimumOutlanderPopulation   = findMinInArray (outlanderNeighboursPopulation);
        minimumPlayerPopulation      = findMinInArray (playerNeighboursPopulation);


        // Neutral neighbours always come first. Otherwise a roll of 0.4 or more targets the
        // weakest player base and a lower roll the weakest outlander base. If the matching group
        // is empty, the move falls through to the most populated friendly neighbour, as
        // reinforcement. For example, with player neighbours only and a roll of 0.2, no branch
        // matches and the cycle ends with no move.
        float chanceDecider = UnityEngine.Random.Range(0.0f,1.0f);
        if (neutralNeighbours.Count > 0) {
            destinationBaseToSalute = neutralNeighbours[(int)minimumNeutralPopulation.y];
        }      
        else if (playerNeighbours.Count > 0 && chanceDecider >= 0.4f) {
            destinationBaseToSalute = playerNeighbours[(int)minimumPlayerPopulation.y];
        }
        else if (outlanderNeighbours.Count > 0 && chanceDecider < 0.4f) {
            destinationBaseToSalute = outlanderNeighbours[(int)minimumOutlanderPopulation.y];
        }
        else if (enemyNeighbours.Count > 0) {
            // findMaxInArray also uses >=, so among equal populations the last enemy neighbour
            // wins.
            Vector2 maximumEnemyPopulation = findMaxInArray(enemyNeighboursPopulation);
            destinationBaseToSalute = enemyNeighbours[(int)maximumEnemyPopulation.y];
        }
            
        

       

        if (destinationBaseToSalute == null) return;
           
        //AI
        int decidingBasePopulation = choosedBaseForAction.GetComponent<baseManager>().baseCurrentPopulation;
        int destinationBasePopulation = destinationBaseToSalute.GetComponent<baseManager>().baseCurrentPopulation;
        if (destinationBaseToSalute.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured || destinationBaseToSalute.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.neutral || destinationBaseToSalute.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.outlander) {
              // An empty target is never divided by; it always gets 75% of the units.
              if (destinationBasePopulation != 0) {
                  if (decidingBasePopulation / destinationBasePopulation >= 4) {
                      attackOrder((int)(decidingBasePopulation / UnityEngine.Random.Range(1.5f, 2.5f)));
                  }
                  else if (decidingBasePopulation / destinationBasePopulation >= 2 && decidingBasePopulation / destinationBasePopulation < 4) {
                      attackOrder((int)(decidingBasePopulation / UnityEngine.Random.Range(1.3f, 1.5f)));
                  }
                  else if (decidingBasePopulation / destinationBasePopulation >= 1 && decidingBasePopulation / destinationBasePopulation < 2) {
                      attackOrder((int)(decidingBasePopulation * 0.75f));
                  }
                  else if (decidingBasePopulation / destinationBasePopulation < 1) {
                      if (UnityEngine.Random.value < 0.3f) {
                          attackOrder((int)(decidingBasePopulation * 0.9f));
                          return;
                      }
                      print ("I WANT TO WAIT ANOTHER TURN, for a better oppertunity ;)");
                  }
              } else {
                  attackOrder((int)(decidingBasePopulation * 0.75f));
              }
        } else {
            // Reinforcing another enemy base always sends 75% of the units; 10 units, for example,
            // send (int)7.5 = 7.
            attackOrder((int)(decidingBasePopulation * 0.75f));
        }
        
    }

    /// <summary>
    /// The count is truncated before it arrives here, so small bases can yield 0, which spawns
    /// nothing. The units sent are taken from the source base only after the troop is set up.
    /// </summary>
    void attackOrder(int _attackPower) {
            
            print ("Attack at (" + Time.time + ") with (" + _attackPower + ") Unit");

            if(_attackPower == 0) {
                return;
            }

            GameObject  attackingTroop;            
            attackingTroop                                        = Instantiate (troops, choosedBaseForAction.transform.position, Quaternion.Euler(new Vector3(0, 0, 0)));
            attackingTroop.GetComponent<troopMover>().destination         = destinationBaseToSalute.transform;
            attackingTroop.GetComponent<troopMover>().startPoint          = choosedBaseForAction.transform;
            attackingTroop.GetComponent<troopMover>().troopAlliance       = troopMover.troopSide.enemy;
            attackingTroop.GetComponent<troopMover>().troopPower          = _attackPower;
        // Only ground troops get a path from getPath, at speed 1. Aerial troops get no path and
        // move at speed 2. Other base types get neither name nor speed set here.
        switch (choosedBaseForAction.GetComponent<baseManager>().baseAppliance)
        {
            case baseManager.baseType.ground:
                attackingTroop.GetComponent<troopMover>().pathToFollow    = getPath(destinationBaseToSalute, choosedBaseForAction);
                attackingTroop.name = "EnemyGroundTroop_" + UnityEngine.Random.Range(1, 10001).ToString();
                attackingTroop.GetComponent<troopMover>().speed           = 1.0f;
                attackingTroop.GetComponent<troopMover>().troopAppliance  = troopMover.troopType.ground;
                break;
            case baseManager.baseType.aerial:
                attackingTroop.name = "EnemyAerialTroop_" + UnityEngine.Random.Range(1, 10001).ToString();
                attackingTroop.GetComponent<troopMover>().speed           = 2.0f;
                attackingTroop.GetComponent<troopMover>().troopAppliance  = troopMover.troopType.aerial;
                break;
            default:
                break;
        }

          choosedBaseForAction.GetComponent<baseManager>().baseCurrentPopulation    -= _attackPower;
    }


    //GetPath
    Transform getPath(GameObject _end, GameObject _start) {
        int nodeIDStart = _start.GetComponent<baseManager>().nodeID;
        int nodeIDEnd = _end.GetComponent<baseManager>().nodeID;

        GameObject[] pathInReach = choosedBaseForAction.GetComponent<baseManager>().pathsToNodesInReach;

        Transform foundPath = null;

        for (int i = 0; i < pathInReach.Length; i++) {
            if (pathInReach[i].GetComponent<pathManager>().fromNodeID == nodeIDStart && pathInReach[i].GetComponent<pathManager>().toNodeID == nodeIDEnd) {
                foundPath = pathInReach[i].transform;
            }
        }

        return foundPath;
    }



    //Find min in array
    Vector2 findMinInArray (List<int> _populationArray) {
        // With an empty list the result is (1000000, -1). Callers use the y index only after
        // checking that the matching neighbour list is non-empty.
        int minPopulationIndex = -1;
        int minPopulation = 1000000;

        for (int i = 0; i < _populationArray.Count; i++) {
            // The strict < keeps the first of equal minimums.
            if (_populationArray[i] < minPopulation) {
                minPopulation = _populationArray[i];
                minPopulationIndex = i;
            }
        }

        return new Vector2(minPopulation, minPopulationIndex);
    }

    //Find max in array
    Vector2 findMaxInArray (List<int> _populationArray) {
        // Starting at 0 with >= means any list of non-negative populations yields an index, namely
        // the last one among equals.
        int maxPopulationIndex = -1;
        int maxPopulation = 0;

        for (int i = 0; i < _populationArray.Count; i++) {
            if (_populationArray[i] >= maxPopulation) {
                maxPopulation = _populationArray[i];
                maxPopulationIndex = i;
            }
        }
        return new Vector2(maxPopulation, maxPopulationIndex);
    }

    
    /// <summary>
    /// Linear search over all bases. If two bases share a node ID, the later one wins; if none has
    /// it, the result is null.
    /// </summary>
    GameObject findObjectFromNodeID (int _nodeID) {

        GameObject found = null;

        for (int i = 0; i < totalBasesInTheScene.Length; i++) {
            if (totalBasesInTheScene[i].GetComponent<baseManager>().nodeID == _nodeID) {
                found = totalBasesInTheScene[i];
            }
        }
        return found;
        
    }

    //Get status of the game
    void getGameStatus () {
        int i = 0;
        totalNeutralBase.Clear();
        totalEnemyBase.Clear();
        totalOutlanderBase.Clear();
        totalPlayerBase.Clear();

        //New Wave Edited
        totalUnitInAllBases = 0;

        for (i = 0; i < totalBasesInTheScene.Length; i++) {
            if      (totalBasesInTheScene[i].GetComponent<baseManager>().baseAlliance == baseManager.baseSide.neutral) {  totalNeutralBase.Add(totalBasesInTheScene[i]);  }
            else if (totalBasesInTheScene[i].GetComponent<baseManager>().baseAlliance == baseManager.baseSide.enemy)   {  totalEnemyBase.Add(totalBasesInTheScene[i]);    }
            else if (totalBasesInTheScene[i].GetComponent<baseManager>().baseAlliance == baseManager.baseSide.outlander) {  totalOutlanderBase.Add(totalBasesInTheScene[i]);}
            else if (totalBasesInTheScene[i].GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured)  {  totalPlayerBase.Add(totalBasesInTheScene[i]);  }           
        }
  
  
        // The total counts units garrisoned in enemy bases plus the power of enemy troops still on
        // the move, found through the "Troop" tag. For example, bases with 8 and 5 units plus a
        // troop of 4 give 17.
        if (useNewWave == true) {
            //Sum all unit in all bases
            foreach (GameObject eb in totalEnemyBase) {
                totalUnitInAllBases += eb.GetComponent<baseManager>().baseCurrentPopulation;
            }

            GameObject[] allTroops = GameObject.FindGameObjectsWithTag("Troop");
            List<GameObject> eachTroopList = new List<GameObject>();
            
            foreach (GameObject troop in allTroops) {
                if (troop.GetComponent<troopMover>().troopAlliance == troopMover.troopSide.enemy) {
                    eachTroopList.Add(troop);
                }
            }

            if (eachTroopList.Count > 0) {
                foreach (GameObject enemyTroop in eachTroopList) {
                    totalUnitInAllBases += enemyTroop.GetComponent<troopMover>().troopPower;
                }
            }
        }
    }


    /// <summary>
    /// Logs the current AI state. It reads choosedBaseForAction.name, so it needs a completed move
    /// cycle first. The minimums line leaves out the outlander value.
    /// </summary>
    void fullDebug() {
        print ("////*******************************************************////");
        print ("Enemy AI reporting for duty:");
        print ("Total Bases in the scene: " + totalBasesInTheScene.Length);
        print ("Total Neutral Bases in the scene: " + totalNeutralBase.Count);
        print ("Total Player Bases in the scene: " + totalPlayerBase.Count);
        print ("Total Enemy Bases in the scene: " + totalEnemyBase.Count);
        print ("Total Outlander Bases in the scene: " + totalOutlanderBase.Count);

        print ("Selected base for action: " + choosedBaseForAction.name + " And it has " + choosedBaseForAction.GetComponent<baseManager>().baseCurrentPopulation + " troop in it");
        print ("Selected base's Neighbours Are: ");

        foreach (GameObject neighbour in choosedBaseForActionsNeighbours) {
            print (neighbour.name);
        }   
        foreach (int population in choosedBaseForActionsNeighboursPopulation) {
            print (population);
        }    
        print ("Minimums Are: " + minimumNeutralPopulation + " - " + minimumEnemyPopulation + " - " + minimumPlayerPopulation);
        print ("AND THE POOR DESTINATION IS: " + destinationBaseToSalute);
            
        


        print ("////*******************************************************////");
    }


    /// <summary>
    /// Reopens the Update latch after checkPeriod seconds, but only while the enemy has not lost.
    /// Once enemyLost is set, the AI stops deciding for good.
    /// </summary>
    IEnumerator activateRecheck () {
        yield return new WaitForSeconds(checkPeriod);
        if (gameManager.enemyLost == false) {
            canCheckGameStatus = true;
       }
   }
}
