/*
 * Drives one enemy that picks a ground-level goal point, turns toward it and pushes a
 * CharacterMotor forward until within AttackDistance. Start finds the tagged player once. Each
 * Update first lets AIState refresh PositionTarget, then steers, plays animations and, when the
 * player is close, deals melee damage on a cooldown.
 */
using System;
using UnityEngine;

[Serializable]
public class Enemys : MonoBehaviour
{
	public Transform Target;

	public string TargetTag = "Player";

	public Vector3 PositionTarget;

	public GameObject Model;

	public int Speed = 5;

	public int reconLangth = 300;

	public AItype AItypes;

	private int aiTime;

	private float attacktimetemp;

	private Vector3 lastPos;

	public float distance;

	public bool IsMoving;

	public float AttackDistance = 20f;

	public float AttackTime = 1f;

	public int AttackDamage = 2;

	public virtual void Start()
	{
		attacktimetemp = Time.time;
		// Random.Range with int arguments excludes the maximum, so each offset falls in -300..299
		// for the default reconLangth. A found player overrides this point.
		PositionTarget = base.transform.position + new Vector3(UnityEngine.Random.Range(-reconLangth, reconLangth), 0f, UnityEngine.Random.Range(-reconLangth, reconLangth));
		if (GameObject.FindGameObjectWithTag(TargetTag))
		{
			Target = GameObject.FindGameObjectWithTag(TargetTag).gameObject.transform;
		}
		if (Target)
		{
			PositionTarget = Target.transform.position;
		}
	}

	public virtual void RandomDir()
	{
		PositionTarget = base.transform.position + new Vector3(UnityEngine.Random.Range(-reconLangth, reconLangth), 0f, UnityEngine.Random.Range(-reconLangth, reconLangth));
	}

	public virtual void AIState()
	{
		// The zero-valued mode wanders, Attacker chases, and any other mode leaves PositionTarget
		// unchanged.
		if (AItypes != 0)
		{
			if (AItypes != AItype.Attacker)
			{
				return;
			}
		}
		else
		{
			// aiTime counts Update calls. Range(0,10) > 5 matches only 6 to 9, so a player is
			// chased 4 times in 10 and otherwise a random point is chosen.
			aiTime--;
			if (aiTime <= 0)
			{
				if (!Target)
				{
					RandomDir();
				}
				else if (UnityEngine.Random.Range(0, 10) > 5)
				{
					PositionTarget = Target.transform.position;
				}
				else
				{
					RandomDir();
				}
				aiTime = UnityEngine.Random.Range(50, 300);
			}
			return;
		}
		// Only Attacker reaches this step. With a target the goal becomes the player's position;
		// without one the mode switches to Recond.
		if (!Target)
		{
			AItypes = AItype.Recond;
		}
		else
		{
			PositionTarget = Target.transform.position;
		}
	}

	public virtual void MeleeDamage()
	{
		// The sphere has the same radius as the attack range.
		Collider[] colliders = Physics.OverlapSphere(base.transform.position, AttackDistance);
		for (int i = 0; i < colliders.Length; i++)
		{
			Collider collider = colliders[i];
			if (!collider)
			{
				continue;
			}
			Vector3 to = collider.transform.position - base.transform.position;
			to.Normalize();
			float dot = Vector3.Dot(to, base.transform.forward);
			// A dot of at least 0.5 keeps only colliders within about 60 degrees of the enemy's
			// forward direction.
			if (!(dot < 0.5f))
			{
				if (collider.transform.gameObject.GetComponent(typeof(Status)))
				{
					collider.transform.gameObject.GetComponent<Status>().ApplyDamage(AttackDamage, base.transform.forward);
				}
				if (collider.GetComponent<Rigidbody>())
				{
					collider.GetComponent<Rigidbody>().AddForce(base.transform.forward * 500f);
				}
			}
		}
	}

	public virtual void Update()
	{
		IsMoving = false;
		AIState();
		// lastPos is compared before it is updated at the end of Update, so this is the distance
		// moved last frame.
		float moved = Vector3.Distance(base.transform.position, lastPos);
		// Flattening the goal to the enemy's height keeps the turn horizontal.
		PositionTarget.y = base.transform.position.y;
		Quaternion lookRotation = Quaternion.LookRotation(PositionTarget - base.transform.position);
		base.transform.rotation = Quaternion.Slerp(base.transform.rotation, lookRotation, Time.deltaTime * 20f);
		distance = Vector3.Distance(PositionTarget, base.transform.position);
		Model.GetComponent<Animation>()["Run"].speed = moved * 2f;
		if (moved > 0.1f)
		{
			Model.GetComponent<Animation>().CrossFade("Run");
		}
		if (distance > AttackDistance)
		{
			((CharacterMotor)GetComponent(typeof(CharacterMotor))).inputMoveDirection = base.transform.forward;
			IsMoving = true;
		}
		// A stalled enemy (moved < 0.1) can also attack, as long as the player is in range.
		if (distance <= AttackDistance || moved < 0.1f)
		{
			if (Target && Vector3.Distance(Target.transform.position, base.transform.position) <= AttackDistance)
			{
				Model.GetComponent<Animation>().CrossFade("Attack");
				// Damage lands at most once per AttackTime seconds while the Attack animation
				// keeps playing.
				if (Time.time >= attacktimetemp + AttackTime)
				{
					MeleeDamage();
					attacktimetemp = Time.time;
				}
			}
			else
			{
				Model.GetComponent<Animation>().CrossFade("Idle");
			}
		}
		lastPos = base.transform.position;
		// Enemies that fall below -300 are destroyed.
		if (base.transform.position.y < -300f)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
