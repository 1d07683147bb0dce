using System;

//See: http://docs.unity3d.com/Documentation/ScriptReference/Serializable.html
[Serializable]
public class EnemyDO
{
	/// <summary>
	/// Unity stores this as its integer, so inserting or reordering members remaps values in
	/// existing assets.
	/// </summary>
	public enum Type
	{
		SoldierMg,
		SoldierRocket,
		Car,
		Tank,
		Helicopter
	};

	public Type type;

	public float health;

	public float fireDamage;
	public float fireRate;

	// how fast object moves
	public float moveSpeed;
	// how close to target before stops
	public float stopDistance;

	// seconds before spawnPoint becomes available again after death.  (-1 for never)
	public float recycleDelay;

	//Key progress
	public  const int KP_SOLDIER = 1;
	public  const int KP_COMMANDO = 2;
	public  const int KP_COPCAR = 4;
	public  const int KP_COPTER = 10;
	public  const int KP_TANK = 20;

	//Cash progress
	public  const int CASH_SOLDIER = 10;
	public  const int CASH_ROCKET = 15;
	public  const int CASH_COPCAR = 65;
	public  const int CASH_COPTER = 125;
	public  const int CASH_TANK = 365;


	/// <summary>
	/// Copies every field into this instance, so one template can seed several enemies without
	/// sharing it.
	/// </summary>
	public void copyValues(EnemyDO edo)
	{
		this.type = edo.type;
		this.health = edo.health;
		this.fireDamage = edo.fireDamage;
		this.fireRate = edo.fireRate;
		this.moveSpeed = edo.moveSpeed;
		this.stopDistance = edo.stopDistance;
		this.recycleDelay = edo.recycleDelay;
	}
}
