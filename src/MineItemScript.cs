using System;
using UnityEngine;

/// <summary>
/// One pooled mine of PowerMineScript's rings. An enemy stepping on it takes its damage, the mine
/// reports its slot through OnMineRecycled and goes back to the pool.
/// </summary>
public class MineItemScript : MonoBehaviour
{
	/// <summary>
	/// Row and column of the slot a blown mine has freed.
	/// </summary>
	public static event Action<int, int> OnMineRecycled;

	public GameObject explosionEffect;

	private int row;
	private int col;
	private float damage;

	public void onSpawn(int pRow, int pCol, float pDamage, Vector3 position)
	{
		row = pRow;
		col = pCol;
		damage = pDamage;
		transform.position = position;
	}

	void OnTriggerEnter(Collider other)
	{
		EnemyScript enemy = other.GetComponent<EnemyScript>();
		if (enemy == null)
		{
			return;
		}
		enemy.setDamage(damage, transform.position);
		if (explosionEffect)
		{
			Instantiate(explosionEffect, transform.position, Quaternion.identity);
		}
		this.Recycle();
		if (OnMineRecycled != null)
		{
			OnMineRecycled(row, col);
		}
	}

	/// <summary>
	/// Takes the mine back without a blast and without reporting its slot.
	/// </summary>
	public void onSimpleRecycle()
	{
		this.Recycle();
	}
}
