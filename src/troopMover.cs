using UnityEngine;

public class troopMover : MonoBehaviour {
	
	public enum troopSide {player, enemy, outlander};
	public enum troopType {ground, aerial};
	public Transform destination, startPoint, pathToFollow;
	public troopSide troopAlliance;
	public troopType troopAppliance;
	public int troopPower;
	public float speed;
}
