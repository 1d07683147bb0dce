/*
 * Each frame decides whether the object sits below any water collider and switches the scene's
 * ambient light and fog between two configured states. Update fills the water list by tag when it
 * is empty, tests each collider with an XZ bounds check followed by an upward raycast, and writes
 * RenderSettings only while an update is flagged.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraWaterFog : MonoBehaviour
{
	public GameObject[] waterObjects;
	public CameraFogState outSideState;
	public CameraFogState underwaterState;
	private bool underwater;
	private bool underwater_NeedsUpdate;

	public virtual bool IsUnderwater()
	{
		return this.underwater;
	}

	public virtual void Start()
	{
		// Flags the first Update to apply a state even if the object never enters water.
		this.underwater_NeedsUpdate = true;
	}

	public virtual void Update()
	{
		// If no object carries the Water tag the loop does nothing and the outside state is
		// applied.
		if (this.waterObjects.Length == 0)
		{
			this.waterObjects = GameObject.FindGameObjectsWithTag("Water");
		}
		bool wasUnderwater = this.underwater;
		this.underwater = false;
		Ray ray = default(Ray);
		RaycastHit hit = default(RaycastHit);
		int index = 0;
		for (;;)
		{
			if (index < this.waterObjects.Length)
			{
				// Cheap test that x and z lie strictly inside the collider's world bounds before
				// raycasting.
				if (base.transform.position.x < this.waterObjects[index].GetComponent<Collider>().bounds.max.x)
				{
					if (base.transform.position.x > this.waterObjects[index].GetComponent<Collider>().bounds.min.x)
					{
						if (base.transform.position.z < this.waterObjects[index].GetComponent<Collider>().bounds.max.z)
						{
							if (base.transform.position.z > this.waterObjects[index].GetComponent<Collider>().bounds.min.z)
							{
								ray = new Ray(base.transform.position, Vector3.up);
								// An upward ray hitting the water means the surface is above, so
								// the object counts as underwater; this re-flags the settings on
								// every frame spent under water.
								if (this.waterObjects[index].GetComponent<Collider>().Raycast(ray, out hit, Mathf.Infinity))
								{
									this.underwater = true;
									this.underwater_NeedsUpdate = true;
								}
							}
						}
					}
				}
				index++;
				continue;
			}
			break;
		}
		// Leaving water re-flags one update so the outside state is restored.
		if (wasUnderwater)
		{
			if (!this.underwater)
			{
				this.underwater_NeedsUpdate = true;
			}
		}
		if (this.underwater_NeedsUpdate)
		{
			if (this.underwater)
			{
				RenderSettings.ambientLight = this.underwaterState.ambientLight;
				RenderSettings.fogColor = this.underwaterState.fogcolor;
				RenderSettings.fogStartDistance = this.underwaterState.fogStartDistance;
				RenderSettings.fogEndDistance = this.underwaterState.fogEndDistance;
			}
			else
			{
				RenderSettings.ambientLight = this.outSideState.ambientLight;
				RenderSettings.fogColor = this.outSideState.fogcolor;
				RenderSettings.fogStartDistance = this.outSideState.fogStartDistance;
				RenderSettings.fogEndDistance = this.outSideState.fogEndDistance;
			}
			this.underwater_NeedsUpdate = false;
		}
	}

	public virtual void Main()
	{
	}
}
