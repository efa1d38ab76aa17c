/*
 * Runs an automatic opponent for the outlander side that, on a timer, picks one of its bases and
 * sends a troop from it to a neighbouring base. Awake caches every object tagged "Base", and
 * getGameStatus sorts them by alliance. Update runs a check only while canCheckGameStatus is set;
 * Start first sets it after three seconds, and activateRecheck sets it again every checkPeriod
 * seconds. Each check runs checkForPossibleMoves, which picks a source and a target and sizes the
 * attack. attackOrder then spawns the troop and takes its power away from the source base.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class outlanderMastermind : MonoBehaviour
{
	/// <summary>
	/// A coroutine: canCheckGameStatus starts false, so Update does nothing for the first three
	/// seconds. It then clears the minimums and lists, and the next Update refills them through
	/// getGameStatus.
	/// </summary>
	private IEnumerator Start()
	{
		yield return new WaitForSeconds(3f);
		this.canCheckGameStatus = true;
		this.minimumNeutralPopulation = new Vector2(0f, 0f);
		this.minimumEnemyPopulation = new Vector2(0f, 0f);
		this.minimumOutlanderPopulation = new Vector2(0f, 0f);
		this.minimumPlayerPopulation = new Vector2(0f, 0f);
		this.totalNeutralBase.Clear();
		this.totalEnemyBase.Clear();
		this.totalOutlanderBase.Clear();
		this.totalPlayerBase.Clear();
		this.choosedBaseForActionsNeighbours.Clear();
		this.choosedBaseForActionsNeighboursPopulation.Clear();
	}

	private void Awake()
	{
		// Without an outlander the object is deactivated so Update and the timers never run,
		// though the rest of Awake still executes.
		if (!this.outlanderIsInTheScene)
		{
			base.gameObject.SetActive(false);
		}
		// The base array is read once here; every later lookup scans this snapshot, so bases
		// created afterwards are never seen.
		this.totalBasesInTheScene = GameObject.FindGameObjectsWithTag("Base");
		this.getGameStatus();
	}

	private void Update()
	{
		if (!gameManager.GameIsFinished && this.canCheckGameStatus)
		{
			// Clearing the flag before starting the timer allows just one check per period. The
			// status is refreshed before choosing a move, so the move uses current alliances.
			this.canCheckGameStatus = false;
			base.StartCoroutine(this.activateRecheck());
			this.getGameStatus();
			this.checkForPossibleMoves();
		}
	}

	private void checkForPossibleMoves()
	{
		if (this.totalOutlanderBase.Count < 1)
		{
			return;
		}
		// highestPopulation starts at 0 and the test is <=, so any base with population zero or
		// more qualifies, and ties go to the later base in the list.
		int highestPopulation = 0;
		GameObject mostPopulatedBase = null;
		foreach (GameObject outlanderBase in this.totalOutlanderBase)
		{
			if (highestPopulation <= outlanderBase.GetComponent<baseManager>().baseCurrentPopulation)
			{
				highestPopulation = outlanderBase.GetComponent<baseManager>().baseCurrentPopulation;
				mostPopulatedBase = outlanderBase;
			}
		}
		// With chanceForWildSelection at 0.2, about one check in five picks a random outlander
		// base instead of the fullest one; Random.Range with ints excludes the upper bound.
		if (UnityEngine.Random.value < this.chanceForWildSelection)
		{
			this.choosedBaseForAction = this.totalOutlanderBase[UnityEngine.Random.Range(0, this.totalOutlanderBase.Count)];
		}
		else
		{
			this.choosedBaseForAction = mostPopulatedBase;
		}
		if (this.choosedBaseForAction == null)
		{
			return;
		}
		// nodesInReach holds node IDs, which are turned into base objects by scanning the snapshot
		// in findObjectFromNodeID.
		this.choosedBaseForActionsNeighboursNodeID = this.choosedBaseForAction.GetComponent<baseManager>().nodesInReach;
		// Every per-check list is emptied so it holds only this source's neighbours; the parallel
		// lists must stay index-aligned.
		this.choosedBaseForActionsNeighbours.Clear();
		this.choosedBaseForActionsNeighboursPopulation.Clear();
		this.neutralNeighbours.Clear();
		this.neutralNeighboursNodeID.Clear();
		this.neutralNeighboursPopulation.Clear();
		this.playerNeighbours.Clear();
		this.playerNeighboursNodeID.Clear();
		this.playerNeighboursPopulation.Clear();
		this.enemyNeighbours.Clear();
		this.enemyNeighboursNodeID.Clear();
		this.enemyNeighboursPopulation.Clear();
		this.outlanderNeighbours.Clear();
		this.outlanderNeighboursNodeID.Clear();
		this.outlanderNeighboursPopulation.Clear();
		this.destinationBaseToSalute = null;
		foreach (int nodeID in this.choosedBaseForActionsNeighboursNodeID)
		{
			this.choosedBaseForActionsNeighbours.Add(this.findObjectFromNodeID(nodeID));
		}
		foreach (GameObject neighbour in this.choosedBaseForActionsNeighbours)
		{
			this.choosedBaseForActionsNeighboursPopulation.Add(neighbour.GetComponent<baseManager>().baseCurrentPopulation);
		}
		// Each neighbour goes into exactly one alliance group, with its object, population and
		// node ID at the same index. This lets the index returned by findMinInArray address the
		// object list.
		foreach (GameObject neighbour in this.choosedBaseForActionsNeighbours)
		{
			switch (neighbour.GetComponent<baseManager>().baseAlliance)
			{
			case baseManager.baseSide.neutral:
				this.neutralNeighbours.Add(neighbour);
				this.neutralNeighboursPopulation.Add(neighbour.GetComponent<baseManager>().baseCurrentPopulation);
				this.neutralNeighboursNodeID.Add(neighbour.GetComponent<baseManager>().nodeID);
				break;
			case baseManager.baseSide.enemy:
				this.enemyNeighbours.Add(neighbour);
				this.enemyNeighboursPopulation.Add(neighbour.GetComponent<baseManager>().baseCurrentPopulation);
				this.enemyNeighboursNodeID.Add(neighbour.GetComponent<baseManager>().nodeID);
				break;
			case baseManager.baseSide.captured:
				this.playerNeighbours.Add(neighbour);
				this.playerNeighboursPopulation.Add(neighbour.GetComponent<baseManager>().baseCurrentPopulation);
				this.playerNeighboursNodeID.Add(neighbour.GetComponent<baseManager>().nodeID);
				break;
			case baseManager.baseSide.outlander:
				this.outlanderNeighbours.Add(neighbour);
				this.outlanderNeighboursPopulation.Add(neighbour.GetComponent<baseManager>().baseCurrentPopulation);
				this.outlanderNeighboursNodeID.Add(neighbour.GetComponent<baseManager>().nodeID);
				break;
			}
		}
		// Each result is (population, index); an empty group gives index -1, but an index is only
		// used when its group is non-empty.
		this.minimumNeutralPopulation = this.findMinInArray(this.neutralNeighboursPopulation);
		this.minimumEnemyPopulation = this.findMinInArray(this.enemyNeighboursPopulation);
		this.minimumOutlanderPopulation = this.findMinInArray(this.outlanderNeighboursPopulation);
		this.minimumPlayerPopulation = this.findMinInArray(this.playerNeighboursPopulation);
		// A single draw decides both branches: 0.5 or more allows an enemy target, less allows a
		// player target. Neutral neighbours always win first. Example: only an enemy neighbour
		// exists and the draw is 0.3, so both branches fail. An outlander neighbour, if any, is
		// reinforced, and otherwise no move is made.
		float value = UnityEngine.Random.Range(0f, 1f);
		if (this.neutralNeighbours.Count > 0)
		{
			this.destinationBaseToSalute = this.neutralNeighbours[(int)this.minimumNeutralPopulation.y];
		}
		else if (this.enemyNeighbours.Count > 0 && value >= 0.5f)
		{
			this.destinationBaseToSalute = this.enemyNeighbours[(int)this.minimumEnemyPopulation.y];
		}
		else if (this.playerNeighbours.Count > 0 && value < 0.5f)
		{
			this.destinationBaseToSalute = this.playerNeighbours[(int)this.minimumPlayerPopulation.y];
		}
		else if (this.outlanderNeighbours.Count > 0)
		{
			// For outlander neighbours the fullest one is chosen rather than the emptiest.
			Vector2 maximumOutlanderPopulation = this.findMaxInArray(this.outlanderNeighboursPopulation);
			this.destinationBaseToSalute = this.outlanderNeighbours[(int)maximumOutlanderPopulation.y];
		}
		if (this.destinationBaseToSalute == null)
		{
			return;
		}
		int sourcePopulation = this.choosedBaseForAction.GetComponent<baseManager>().baseCurrentPopulation;
		int targetPopulation = this.destinationBaseToSalute.GetComponent<baseManager>().baseCurrentPopulation;
		// For hostile or neutral targets the size comes from the integer ratio source/target.
		// Example: 9 vs 2 gives 4, sending 4 (half). 7 vs 3 gives 2, sending (int)(7/1.4)=5. 5 vs
		// 4 gives 1, sending all 5. 3 vs 5 gives 0, so all 3 are sent 30% of the time, and
		// otherwise nothing is sent.
		if (this.destinationBaseToSalute.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.captured || this.destinationBaseToSalute.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.neutral || this.destinationBaseToSalute.GetComponent<baseManager>().baseAlliance == baseManager.baseSide.enemy)
		{
			// A target population of zero skips the division and falls through to the full attack
			// below.
			if (targetPopulation != 0)
			{
				if (sourcePopulation / targetPopulation >= 4)
				{
					this.attackOrder(sourcePopulation / 2);
				}
				else if (sourcePopulation / targetPopulation >= 2 && sourcePopulation / targetPopulation < 4)
				{
					this.attackOrder((int)(sourcePopulation / 1.4f));
				}
				else if (sourcePopulation / targetPopulation >= 1 && sourcePopulation / targetPopulation < 2)
				{
					this.attackOrder(sourcePopulation);
				}
				else if (sourcePopulation / targetPopulation < 1)
				{
					if (UnityEngine.Random.value < 0.3f)
					{
						this.attackOrder(sourcePopulation);
						return;
					}
					print("I WANT TO WAIT ANOTHER TURN, for a better oppertunity ;)");
				}
				// Returning here keeps the full attack below from also firing; only outlander
				// targets and empty targets reach it.
				return;
			}
		}
		this.attackOrder(sourcePopulation);
	}

	/// <summary>
	/// Spawns the troop described by choosedBaseForAction and destinationBaseToSalute, so both must
	/// already be set. A power of zero is logged but spawns nothing.
	/// </summary>
	private void attackOrder(int _attackPower)
	{
		print("Attack at (" + Time.time + ") with (" + _attackPower + ") Unit");
		if (_attackPower == 0)
		{
			return;
		}
		GameObject troop = Instantiate(this.troops, this.choosedBaseForAction.transform.position, Quaternion.Euler(new Vector3(0f, 0f, 0f)));
		troop.GetComponent<troopMover>().destination = this.destinationBaseToSalute.transform;
		troop.GetComponent<troopMover>().startPoint = this.choosedBaseForAction.transform;
		troop.GetComponent<troopMover>().troopAlliance = troopMover.troopSide.outlander;
		troop.GetComponent<troopMover>().troopPower = _attackPower;
		// Ground troops get a path and speed 1, while aerial troops fly at speed 2 with no path.
		// Any other base type gets neither a name nor a speed set here.
		switch (this.choosedBaseForAction.GetComponent<baseManager>().baseAppliance)
		{
		case baseManager.baseType.ground:
			troop.GetComponent<troopMover>().pathToFollow = this.getPath(this.destinationBaseToSalute, this.choosedBaseForAction);
			troop.name = "OutlanderGroundTroop_" + UnityEngine.Random.Range(1, 10001).ToString();
			troop.GetComponent<troopMover>().speed = 1f;
			troop.GetComponent<troopMover>().troopAppliance = troopMover.troopType.ground;
			break;
		case baseManager.baseType.aerial:
			troop.name = "OutlanderAerialTroop_" + UnityEngine.Random.Range(1, 10001).ToString();
			troop.GetComponent<troopMover>().speed = 2f;
			troop.GetComponent<troopMover>().troopAppliance = troopMover.troopType.aerial;
			break;
		}
		// The power is subtracted after spawning; sending the full population leaves the source at
		// zero.
		this.choosedBaseForAction.GetComponent<baseManager>().baseCurrentPopulation -= _attackPower;
	}

	/// <summary>
	/// Searches the chosen source's pathsToNodesInReach for a path whose from and to IDs match
	/// start and end. The last match wins, and null is returned when none matches.
	/// </summary>
	private Transform getPath(GameObject _end, GameObject _start)
	{
		int startNodeID = _start.GetComponent<baseManager>().nodeID;
		int endNodeID = _end.GetComponent<baseManager>().nodeID;
		GameObject[] paths = this.choosedBaseForAction.GetComponent<baseManager>().pathsToNodesInReach;
		Transform result = null;
		for (int i = 0; i < paths.Length; i++)
		{
			if (paths[i].GetComponent<pathManager>().fromNodeID == startNodeID && paths[i].GetComponent<pathManager>().toNodeID == endNodeID)
			{
				result = paths[i].transform;
			}
		}
		return result;
	}

	/// <summary>
	/// Returns (minimum, index) as floats. The strict &lt; keeps the first of equal minimums. An
	/// empty list, or one whose entries are all 1000000 or more, returns (1000000, -1).
	/// </summary>
	private Vector2 findMinInArray(List<int> _populationArray)
	{
		int minIndex = -1;
		int minValue = 1000000;
		for (int i = 0; i < _populationArray.Count; i++)
		{
			if (_populationArray[i] < minValue)
			{
				minValue = _populationArray[i];
				minIndex = i;
			}
		}
		return new Vector2(minValue, minIndex);
	}

	/// <summary>
	/// Returns (maximum, index). The &gt;= keeps the last of equal maximums. Starting at 0 means
	/// negative entries never count, and an empty list returns (0, -1).
	/// </summary>
	private Vector2 findMaxInArray(List<int> _populationArray)
	{
		int maxIndex = -1;
		int maxValue = 0;
		for (int i = 0; i < _populationArray.Count; i++)
		{
			if (_populationArray[i] >= maxValue)
			{
				maxValue = _populationArray[i];
				maxIndex = i;
			}
		}
		return new Vector2(maxValue, maxIndex);
	}

	/// <summary>
	/// A linear scan of the snapshot where the last matching node ID wins; it returns null if no
	/// base has that ID.
	/// </summary>
	private GameObject findObjectFromNodeID(int _nodeID)
	{
		GameObject result = null;
		for (int i = 0; i < this.totalBasesInTheScene.Length; i++)
		{
			if (this.totalBasesInTheScene[i].GetComponent<baseManager>().nodeID == _nodeID)
			{
				result = this.totalBasesInTheScene[i];
			}
		}
		return result;
	}

	/// <summary>
	/// Rebuilds the four alliance lists from scratch on each call, so a base that changed side
	/// moves to its new list.
	/// </summary>
	private void getGameStatus()
	{
		this.totalNeutralBase.Clear();
		this.totalEnemyBase.Clear();
		this.totalOutlanderBase.Clear();
		this.totalPlayerBase.Clear();
		for (int i = 0; i < this.totalBasesInTheScene.Length; i++)
		{
			switch (this.totalBasesInTheScene[i].GetComponent<baseManager>().baseAlliance)
			{
			case baseManager.baseSide.neutral:
				this.totalNeutralBase.Add(this.totalBasesInTheScene[i]);
				break;
			case baseManager.baseSide.enemy:
				this.totalEnemyBase.Add(this.totalBasesInTheScene[i]);
				break;
			case baseManager.baseSide.outlander:
				this.totalOutlanderBase.Add(this.totalBasesInTheScene[i]);
				break;
			case baseManager.baseSide.captured:
				this.totalPlayerBase.Add(this.totalBasesInTheScene[i]);
				break;
			}
		}
	}

	/// <summary>
	/// Prints counts, the chosen base, its neighbours and the minimums to the console; it reads
	/// choosedBaseForAction's name, so a source must already be chosen.
	/// </summary>
	private void fullDebug()
	{
		print("////*******************************************************////");
		print("Outlander AI reporting for duty:");
		print("Total Bases in the scene: " + this.totalBasesInTheScene.Length);
		print("Total Neutral Bases in the scene: " + this.totalNeutralBase.Count);
		print("Total Player Bases in the scene: " + this.totalPlayerBase.Count);
		print("Total Enemy Bases in the scene: " + this.totalEnemyBase.Count);
		print("Total Outlander Bases in the scene: " + this.totalOutlanderBase.Count);
		print("Base Selection for action: " + this.choosedBaseForAction.name + " And it has " + this.choosedBaseForAction.GetComponent<baseManager>().baseCurrentPopulation + " troop in it");
		print("SelectedBase's Neighbours Are: ");
		foreach (GameObject neighbour in this.choosedBaseForActionsNeighbours)
		{
			print(neighbour.name);
		}
		foreach (int population in this.choosedBaseForActionsNeighboursPopulation)
		{
			print(population);
		}
		print("Minimums Are: " + this.minimumNeutralPopulation + " - " + this.minimumEnemyPopulation + " - " + this.minimumPlayerPopulation + " - " + this.minimumOutlanderPopulation);
		print("AND THE POOR DESTINATION IS: " + this.destinationBaseToSalute);
	}

	/// <summary>
	/// Once outlanderLost is true the flag is never set again, so checks stop for good.
	/// </summary>
	private IEnumerator activateRecheck()
	{
		yield return new WaitForSeconds(this.checkPeriod);
		if (!gameManager.outlanderLost)
		{
			this.canCheckGameStatus = true;
		}
	}

	/// <summary>
	/// False by default, which blocks Update until Start or activateRecheck sets it.
	/// </summary>
	private bool canCheckGameStatus;

	/// <summary>
	/// Seconds between the end of one check and the next.
	/// </summary>
	public float checkPeriod = 4f;

	/// <summary>
	/// Compared against Random.value, so it acts as a probability from 0 to 1.
	/// </summary>
	public float chanceForWildSelection = 0.2f;

	public bool outlanderIsInTheScene;

	public GameObject troops;

	/// <summary>
	/// Public but overwritten in Awake with every object tagged "Base".
	/// </summary>
	public GameObject[] totalBasesInTheScene;

	public List<GameObject> totalNeutralBase = new List<GameObject>();

	public List<GameObject> totalEnemyBase = new List<GameObject>();

	public List<GameObject> totalOutlanderBase = new List<GameObject>();

	public List<GameObject> totalPlayerBase = new List<GameObject>();

	/// <summary>
	/// The base sending troops in the current check.
	/// </summary>
	private GameObject choosedBaseForAction;

	/// <summary>
	/// The target of the current check; it is reset to null at the start of each check.
	/// </summary>
	private GameObject destinationBaseToSalute;

	/// <summary>
	/// Neighbour objects in the same order as their node IDs, with populations in the matching
	/// list.
	/// </summary>
	private List<GameObject> choosedBaseForActionsNeighbours = new List<GameObject>();

	private List<GameObject> neutralNeighbours = new List<GameObject>();

	private List<GameObject> playerNeighbours = new List<GameObject>();

	private List<GameObject> enemyNeighbours = new List<GameObject>();

	private List<GameObject> outlanderNeighbours = new List<GameObject>();

	private int[] choosedBaseForActionsNeighboursNodeID;

	private List<int> choosedBaseForActionsNeighboursPopulation = new List<int>();

	private List<int> neutralNeighboursNodeID = new List<int>();

	private List<int> neutralNeighboursPopulation = new List<int>();

	private List<int> playerNeighboursNodeID = new List<int>();

	private List<int> playerNeighboursPopulation = new List<int>();

	private List<int> enemyNeighboursNodeID = new List<int>();

	private List<int> enemyNeighboursPopulation = new List<int>();

	private List<int> outlanderNeighboursNodeID = new List<int>();

	private List<int> outlanderNeighboursPopulation = new List<int>();

	/// <summary>
	/// x holds the smallest population in the group and y its index in the matching list.
	/// </summary>
	private Vector2 minimumNeutralPopulation;

	private Vector2 minimumEnemyPopulation;

	private Vector2 minimumOutlanderPopulation;

	private Vector2 minimumPlayerPopulation;
}
