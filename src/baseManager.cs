/*
 * Drives one base node on the map. Awake gives it a side-specific name, its starting population
 * and a material. Update then rescales it by capacity each frame, grows the population of
 * non-neutral sides, and refreshes the counters, selection tint and highlight pulse. Outside code
 * sets the selection flags and canCreateTroops. getTotalSelectedUnits fills totalSelectedUnit, and
 * manageTroops sends that many units as one troop toward the tapped base. Ground troops follow the
 * path object whose from/to node IDs match. Aerial bases list every other tagged base as
 * reachable.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public partial class baseManager : MonoBehaviour {
	
	public enum baseSide {neutral, captured, enemy, outlander};
	public baseSide baseAlliance = baseSide.captured;
	public enum baseType {ground, aerial};
	public baseType baseAppliance = baseType.ground;
	/// <summary>
	/// Compared against pathManager from/to IDs in getPath, and collected by aerial bases into
	/// nodesInReach.
	/// </summary>
	public int nodeID;
	public int[] nodesInReach;
	/// <summary>
	/// Growth ceiling for increaseBasePopulation; also picks the size band in
	/// manageBaseSizeBasedOnCapacity.
	/// </summary>
	public int baseCapacity;
	public int baseStartingPopulation;
	public int baseCurrentPopulation;	
	public int totalSelectedUnit;
	public bool isHalfSelected;
	public bool isDoubleSelected;
	public bool isHighlighted;
	public bool canCreateTroops;
	/// <summary>
	/// When set, updatePopulation shows an enemy or outlander count for about three seconds, then
	/// clears it.
	/// </summary>
	public bool showPopulationAfterAttack;	
	/// <summary>
	/// Growth rate per second: breedFactor gains this times deltaTime, and each time it passes 1
	/// one unit is added.
	/// </summary>
	public float baseProductionSpeed = 1f;
	/// <summary>
	/// Expected to be 1 to 3. changeMaterial maps it to a material index, and any other value
	/// leaves the material unchanged.
	/// </summary>
	public int baseFortification = 1;
	
	/// <summary>
	/// Fractional growth carried between frames; reset to 0 whenever a unit is added.
	/// </summary>
	private float breedFactor;			
	public bool goodRetreatBonus;
	/// <summary>
	/// Seconds that goodRetreatBonus stays true after a base sends its whole population.
	/// </summary>
	private float goodRetreatTimer = 2;
	
	public float baseScaleCorrection = 1f;
	
	/// <summary>
	/// Guards updatePopulation so only one hide coroutine runs at a time, instead of a new one each
	/// frame.
	/// </summary>
	private bool showPopulationAfterAttackFlag = true;
	
	/// <summary>
	/// Each array is indexed by type and fortification: ground uses 0, 2, 4 and aerial 1, 3, 5 for
	/// levels 1 to 3, so level 3 on an aerial base needs six entries.
	/// </summary>
	public Material[] neutralBaseMeterial;
	public Material[] capturedBaseMeterial;
	public Material[] enemyBaseMeterial;
	public Material[] outlanderBaseMeterial;
	public GameObject selectedUnitBubble, selectedUnitCounter, populationCounter, troops;
	/// <summary>
	/// Path objects carrying pathManager; getPath searches them for ground troop routes.
	/// </summary>
	public GameObject[] pathsToNodesInReach;
	
	
	void Awake () {
		switch(baseAlliance)
		{
		// Only player bases reset the selection count, the white tint and the selection widgets.
		// Every side's name combines side, type and a random number from 1 to 999.
		case baseSide.captured:	totalSelectedUnit = 0;
								GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 1f);
								selectedUnitBubble.SetActive(false);
								selectedUnitCounter.SetActive(false);
								baseCurrentPopulation = baseStartingPopulation;
								
								switch(baseAppliance)
								{
								case baseType.ground : gameObject.name = "__PlayerGroundBase_" + UnityEngine.Random.Range (1, 1000);
														GetComponent<Renderer>().material = capturedBaseMeterial[0];
														break;
														
								case baseType.aerial : gameObject.name = "__PlayerAerialBase_" + UnityEngine.Random.Range (1, 1000);
														GetComponent<Renderer>().material = capturedBaseMeterial[1];
														break;
								}
								
								break;
											
											
		case baseSide.neutral :  baseCurrentPopulation = baseStartingPopulation;
													
								switch(baseAppliance)
								{
								case baseType.ground : gameObject.name = "__NeutralGroundBase_" + UnityEngine.Random.Range (1, 1000);
														GetComponent<Renderer>().material = neutralBaseMeterial[0];
														break;
														
								case baseType.aerial : gameObject.name = "__NeutralAerialBase_" + UnityEngine.Random.Range (1, 1000);
														GetComponent<Renderer>().material = neutralBaseMeterial[1];
														break;
								}
								
								break;
		case baseSide.enemy :  	baseCurrentPopulation = baseStartingPopulation;
								
								switch(baseAppliance)
								{
								case baseType.ground : gameObject.name = "__EnemyGroundBase_" + UnityEngine.Random.Range (1, 1000);
														GetComponent<Renderer>().material = enemyBaseMeterial[0];
														break;
														
								case baseType.aerial : gameObject.name = "__EnemyAerialBase_" + UnityEngine.Random.Range (1, 1000);
														GetComponent<Renderer>().material = enemyBaseMeterial[1];
														break;
								}
								
								break;
		case baseSide.outlander:  	baseCurrentPopulation = baseStartingPopulation;
										
									switch(baseAppliance)
									{
									case baseType.ground : gameObject.name = "__OutlanderGroundBase_" + UnityEngine.Random.Range (1, 1000);
															GetComponent<Renderer>().material = outlanderBaseMeterial[0];
															break;
														
									case baseType.aerial : gameObject.name = "__OutlanderAerialBase_" + UnityEngine.Random.Range (1, 1000);
															GetComponent<Renderer>().material = outlanderBaseMeterial[1];
															break;
								}
								
								break;
		}
		
		// Picks the material again from baseFortification; at level 1 this lands on the same
		// entries set above.
		manageBaseMaterial();
	}
	
	void Start () {
		// Done in Start, so every base's Awake, and with it its randomized name, has already run
		// before names are compared.
		if(baseAppliance == baseType.aerial) fillNodesInReachArray();
	}
	
	void fillNodesInReachArray () {
		// Every other object tagged Base counts as a neighbor, whatever its side. This base is
		// excluded by comparing names, not references.
		GameObject[] _bases = GameObject.FindGameObjectsWithTag("Base");
		
		List<int> _neighbors = new List<int>();
		foreach(GameObject _base in _bases){
			if(_base.name!=this.name){
				_neighbors.Add(_base.GetComponent<baseManager>().nodeID);
			}			
		}
		
		nodesInReach = _neighbors.ToArray();
	}
	
	void Update () {
		
		manageBaseSizeBasedOnCapacity();
		
		switch(baseAlliance)
		{
		case baseSide.captured :	increaseBasePopulation();
									updatePopulation();
									updateSelectionStatus();
									manageHighlight();
									if (canCreateTroops) manageTroops();
									break;
		// Neutral bases neither grow nor show selection; they only show their count and highlight.
		case baseSide.neutral : populationCounter.GetComponent<TextMesh>().text = baseCurrentPopulation.ToString();
									manageHighlight();
									break;
		case baseSide.enemy : 	increaseBasePopulation();
								updatePopulation();
								manageHighlight();
								break;							
		case baseSide.outlander:	increaseBasePopulation();
									updatePopulation();
									manageHighlight();
									break;
		}
		
	}
	
	void manageBaseSizeBasedOnCapacity () {
		// Bands by capacity: for example, 45 falls in 31 to 60, giving a base scale of 2.3 and a
		// counter scale of 0.41. Bigger bands get a smaller counter scale.
		if(baseCapacity > 0 && baseCapacity <= 30)
		{
			transform.localScale = new Vector3(1.9f, 0.001f, 1.9f);			
			populationCounter.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		}
		else if(baseCapacity > 30 && baseCapacity <= 60)
		{
			transform.localScale = new Vector3(2.3f, 0.001f, 2.3f);		
			populationCounter.transform.localScale = new Vector3(0.41f, 0.41f, 0.41f);
		}
		else if(baseCapacity > 60 && baseCapacity <= 100)
		{
			transform.localScale = new Vector3(2.7f, 0.001f, 2.7f);		
			populationCounter.transform.localScale = new Vector3(0.36f, 0.36f, 0.36f);
		}
		else if(baseCapacity > 100 && baseCapacity <= 1000000)
		{
			transform.localScale = new Vector3(3.1f, 0.001f, 3.1f);		
			populationCounter.transform.localScale = new Vector3(0.32f, 0.32f, 0.32f);
		}
		
		// A matched band assigns the scale fresh each frame, so the correction multiplies it once:
		// 2.3 × 0.8 gives 1.84.
		transform.localScale *= baseScaleCorrection;
	}
	
	void manageBaseMaterial ()	{
		switch(baseAlliance)
		{
		case baseSide.captured : 		changeMaterial(capturedBaseMeterial);
										break;
		case baseSide.enemy : 			changeMaterial(enemyBaseMeterial);
										break;
		case baseSide.outlander : 		changeMaterial(outlanderBaseMeterial);
										break;
		case baseSide.neutral : 		changeMaterial(neutralBaseMeterial);
										break;
		}
	}
	
	/// <summary>
	/// Example: an aerial base at fortification 2 takes entry 3 of the given side's array.
	/// </summary>
	void changeMaterial (Material[] _baseMeterial){
		switch(baseAppliance)
		{
		case baseType.ground : 	switch(baseFortification)
								{
								case 1 : GetComponent<Renderer>().material = _baseMeterial[0]; break;
								case 2 : GetComponent<Renderer>().material = _baseMeterial[2]; break;
								case 3 : GetComponent<Renderer>().material = _baseMeterial[4]; break;
								}
								break;
								
		case baseType.aerial : 	switch(baseFortification)
								{
								case 1 : GetComponent<Renderer>().material = _baseMeterial[1]; break;
								case 2 : GetComponent<Renderer>().material = _baseMeterial[3]; break;
								case 3 : GetComponent<Renderer>().material = _baseMeterial[5]; break;
								}
								break;								
		}		
	}
	
	void updatePopulation () {
		// A negative count is stored and shown as 1; zero is left as it is.
		if(baseCurrentPopulation < 0) baseCurrentPopulation = 1;
		
		// Enemy and outlander counts show only while showPopulationAfterAttack is set. The flag
		// keeps repeated frames from starting extra three-second timers.
		if(showPopulationAfterAttack)
		{
			populationCounter.GetComponent<Renderer>().enabled = true;
			populationCounter.GetComponent<TextMesh>().text = baseCurrentPopulation.ToString();
			
			if(showPopulationAfterAttackFlag) StartCoroutine(deactiveShowingUnitsInsideBaseAfterAttack());
			
		}
		
		else populationCounter.GetComponent<Renderer>().enabled = false;
			
		
		// Captured and neutral bases always show their count, overriding the hide in the else
		// branch above.
		if(baseAlliance == baseSide.captured || baseAlliance == baseSide.neutral)
		{
			populationCounter.GetComponent<Renderer>().enabled = true;
			populationCounter.GetComponent<TextMesh>().text = baseCurrentPopulation.ToString();			
		}
	}
	
	void manageHighlight() {
		if(isHighlighted)
		{
			// Alpha pulses between 0.5 and 1. PingPong over a length of 0.5 with time divided by
			// 1.2 completes one up-and-down cycle every 1.2 seconds.
			GetComponent<Renderer>().material.color = new Color(GetComponent<Renderer>().material.color.r, GetComponent<Renderer>().material.color.g, GetComponent<Renderer>().material.color.b, 0.5f + Mathf.PingPong(Time.time / 1.2f, 0.5f)); 		
		}
		else GetComponent<Renderer>().material.color = new Color(GetComponent<Renderer>().material.color.r, GetComponent<Renderer>().material.color.g, GetComponent<Renderer>().material.color.b, 1f);
	}
	
	void updateSelectionStatus (){
		// The tint is carried by the green channel: 0 for double, 0.5 for half, white otherwise.
		// Alpha is kept so the highlight pulse survives. Double wins when both flags are set.
		if(isDoubleSelected)
		{
			GetComponent<Renderer>().material.color = new Color(GetComponent<Renderer>().material.color.r, 0f, GetComponent<Renderer>().material.color.b, GetComponent<Renderer>().material.color.a);
			selectedUnitBubble.SetActive(true);
			selectedUnitCounter.SetActive(true);
			selectedUnitCounter.GetComponent<TextMesh>().text = totalSelectedUnit.ToString();
		}
		else if(isHalfSelected)
		{
			GetComponent<Renderer>().material.color = new Color(GetComponent<Renderer>().material.color.r, 0.5f, GetComponent<Renderer>().material.color.b, GetComponent<Renderer>().material.color.a);
			selectedUnitBubble.SetActive(true);
			selectedUnitCounter.SetActive(true);
			selectedUnitCounter.GetComponent<TextMesh>().text = totalSelectedUnit.ToString();
		}
		else
		{
			GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, GetComponent<Renderer>().material.color.a);
			selectedUnitBubble.SetActive(false);
			selectedUnitCounter.SetActive(false);
		}
	}
	
	void increaseBasePopulation () {
		// Growth stops at capacity, for neutral bases, and once the game is finished. Example:
		// speed 2 at 60 fps adds about 0.033 per frame, so a unit roughly every half second.
		if(baseAlliance != baseSide.neutral && baseCurrentPopulation < baseCapacity && !gameManager.GameIsFinished)
		{
			breedFactor += baseProductionSpeed * Time.deltaTime;
			
			if(breedFactor > 1f)
			{
				baseCurrentPopulation ++;
				breedFactor = 0f;
			}
			
		}
	}
	
	public void getTotalSelectedUnits () {
		// Double takes the whole population and half takes the integer half, so 7 gives 3. With
		// neither flag set, the previous value stays.
		if(isDoubleSelected) totalSelectedUnit = baseCurrentPopulation;
		else if (isHalfSelected) totalSelectedUnit = baseCurrentPopulation/2;
	}
	
	void manageTroops() {
		// Cleared first, so one raise of canCreateTroops produces at most one troop.
		canCreateTroops = false;
		if(totalSelectedUnit > 0)
		{
			print("troops created");
			
			GameObject _troop = Instantiate(troops, this.transform.position, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
			
			// The destination and start come from globalTouchManager's tapped and selected
			// objects, not from this base's own fields.
			_troop.GetComponent<troopMover>().destination = globalTouchManager.objectTapped.transform;
			
			_troop.GetComponent<troopMover>().startPoint = globalTouchManager.selectedBase.transform;
			
			_troop.GetComponent<troopMover>().troopAlliance = troopMover.troopSide.player;
			
			_troop.GetComponent<troopMover>().troopPower = totalSelectedUnit;
			
			switch(baseAppliance)
			{
			case baseType.ground:	_troop.name = "PlayerGroundTroop_" + (UnityEngine.Random.Range(1, 10000+1)).ToString();
									
									// Only ground troops get a path. Aerial troops get none and
									// twice the speed.
									_troop.GetComponent<troopMover>().pathToFollow = getPath(globalTouchManager.objectTapped, globalTouchManager.selectedBase);
									
									_troop.GetComponent<troopMover>().speed = 1f;						
									
									_troop.GetComponent<troopMover>().troopAppliance = troopMover.troopType.ground;
									
									break;
									
			case baseType.aerial:	_troop.name = "PlayerAerialTroop_" + (UnityEngine.Random.Range(1, 10000+1)).ToString();									
									
									_troop.GetComponent<troopMover>().speed = 2f;
									
									_troop.GetComponent<troopMover>().troopAppliance = troopMover.troopType.aerial;
									
									break;
			}
			
			// Checked before the subtraction below: sending exactly the whole population starts
			// the goodRetreatBonus window.
			if(baseCurrentPopulation == totalSelectedUnit)
			{
				StartCoroutine(activateGoodRetreat());
			}
			
			baseCurrentPopulation -= totalSelectedUnit;
		}
		else print ("there is no troop in the base. please wait a little ;)");
	}
	
	IEnumerator activateGoodRetreat()
	{
		goodRetreatBonus = true;
		yield return new WaitForSeconds(goodRetreatTimer);
		goodRetreatBonus = false;
	}
	
	/// <summary>
	/// The end comes first and the start second. Every path is scanned and the last one matching
	/// both node IDs wins. Null is returned when none match.
	/// </summary>
	Transform getPath(GameObject _end, GameObject _start) { 
		 	
		int _start_node = _start.GetComponent<baseManager>().nodeID;
		int _end_node = _end.GetComponent<baseManager>().nodeID;
		
		Transform _path = null;
		for(int _index=0; _index<pathsToNodesInReach.Length; _index++){
			if(pathsToNodesInReach[_index].GetComponent<pathManager>().fromNodeID==_start_node && pathsToNodesInReach[_index].GetComponent<pathManager>().toNodeID==_end_node)				
				_path = pathsToNodesInReach[_index].transform;
		}
		return _path;
	}
	
	/// <summary>
	/// Hides the attack count after three seconds and re-arms the flag, so a later call can show it
	/// again.
	/// </summary>
	IEnumerator deactiveShowingUnitsInsideBaseAfterAttack(){
		showPopulationAfterAttackFlag = false;
		yield return new WaitForSeconds(3);
		showPopulationAfterAttack = false;
		showPopulationAfterAttackFlag = true;
		
	}
}
