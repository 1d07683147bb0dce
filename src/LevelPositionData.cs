/*
 * Holds inspector links to the parent objects of the soldier, tank and copter spawn points.
 */
using UnityEngine;

public class LevelPositionData : MonoBehaviour {

	public GameObject SoldierSpawnPointParent;
	public GameObject TankSpawnPointParent;
	public GameObject CopterSpawnPointParent;
}
