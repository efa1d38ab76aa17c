using UnityEngine;

public class troopMover : MonoBehaviour {
	
	public enum troopSide {player, enemy, outlander};
	public enum troopType {ground, aerial};
	public Transform destination, startPoint, pathToFollow;
	public troopSide troopAlliance;
	public troopType troopAppliance;
	public int troopPower;
	public float speed;
	
	private int waypointIndex;
	
	void Update () {
		Transform _target = nextPoint();
		transform.position = Vector3.MoveTowards(transform.position, _target.position, speed * Time.deltaTime);
		if((transform.position - _target.position).sqrMagnitude > 0.0001f) return;
		
		if(_target == destination) arriveAtDestination();
		else waypointIndex ++;
	}
	
	Transform nextPoint () {
		// Without a path (aerial troops, or no path found) the troop flies straight to its target.
		if(pathToFollow == null) return destination;
		pathManager _path = pathToFollow.GetComponent<pathManager>();
		if(waypointIndex >= _path.waypoints.Length) return destination;
		// A reverse path is walked from its last waypoint to its first.
		if(_path.reverseMode) return _path.waypoints[_path.waypoints.Length - 1 - waypointIndex];
		return _path.waypoints[waypointIndex];
	}
	
	void arriveAtDestination () {
		Destroy(gameObject);
		
		baseManager _base = destination.GetComponent<baseManager>();
		baseManager.baseSide _troopBaseSide = baseManager.baseSide.captured;
		if(troopAlliance == troopSide.enemy) _troopBaseSide = baseManager.baseSide.enemy;
		else if(troopAlliance == troopSide.outlander) _troopBaseSide = baseManager.baseSide.outlander;
		
		// Reinforcement: the troop joins its own side's base.
		if(_base.baseAlliance == _troopBaseSide)
		{
			_base.baseCurrentPopulation += troopPower;
			return;
		}
		
		// Both sides lose the smaller of the two forces.
		int _losses = Mathf.Min(troopPower, _base.baseCurrentPopulation);
		bool _playerBaseAttacked = _base.baseAlliance == baseManager.baseSide.captured;
		if(troopAlliance == troopSide.player || _playerBaseAttacked)
		{
			gameManager.unitDestroyed += _losses;
			gameManager.unitLost += _losses;
		}
		
		if(troopPower > _base.baseCurrentPopulation)
		{
			_base.baseCurrentPopulation = troopPower - _base.baseCurrentPopulation;
			_base.baseAlliance = _troopBaseSide;
			destination.SendMessage("manageBaseMaterial");
			
			if(troopAlliance == troopSide.player) gameManager.baseCaptured ++;
			else if(_playerBaseAttacked)
			{
				gameManager.baseLost ++;
				// The player emptied this base just before it fell.
				if(_base.goodRetreatBonus) gameManager.successfullRetreat ++;
			}
		}
		else _base.baseCurrentPopulation -= troopPower;
		
		_base.showPopulationAfterAttack = true;
	}
}
