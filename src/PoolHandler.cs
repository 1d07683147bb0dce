/*
 * Central spawner for effects and projectiles, reached through the static Instance set in Awake.
 * Awake creates pools of 5 for blood splats, bullet shells and fire effects. Rockets, ship
 * rockets, bullet hits and explosions are spawned from their prefabs without a pool being created
 * here. Some methods return the spawned component for the caller to drive; others trigger its play
 * method at once. The electric effect skips pooling and is instantiated new on each call.
 */
using UnityEngine;

public class PoolHandler : MonoBehaviour
{

    #region Variables
    public static PoolHandler Instance
    {
        get;
        private set;
    }

    public RocketScript rocketPrefab;
	public ShipRocketScript shipRocketPrefab;
	public FireEffectParticleScript fireEffectPrefab;
    public BloodSplatScript bslpatPrefab;
    public GameObject electricEffectPrefab;
    public DestroyBullet bulletPrefab;

    public BulletHit bulletHit;
    public BulletExplosion bulletExplode;
    private int rocketQuantity = 0;
    private int fireEffectQuantity = 0;
    #endregion



    void Awake()
    {
        // The last Awake to run wins: a second PoolHandler in the scene replaces Instance with no
        // check.
        Instance = this;
        ObjectPool.CreatePool<BloodSplatScript>(bslpatPrefab, 5);
        ObjectPool.CreatePool<DestroyBullet>(bulletPrefab, 5);
		ObjectPool.CreatePool<FireEffectParticleScript>(fireEffectPrefab, 5);
    }
	public RocketScript getRocket(Vector3 position)
	{
		return ObjectPool.Spawn<RocketScript>(rocketPrefab,position);
	}
	public ShipRocketScript getShipRocket(Vector3 position)
	{
		return ObjectPool.Spawn<ShipRocketScript>(shipRocketPrefab,position);
	}

	public FireEffectParticleScript getFireEffect(Vector3 position)
	{
		return ObjectPool.Spawn<FireEffectParticleScript>(fireEffectPrefab,position);
	}

	public void showSplat(Vector3 pos)
	{
		ObjectPool.Spawn<BloodSplatScript> (bslpatPrefab,pos).playSplat();
	}

    /// <summary>
    /// Deactivates the splat straight after spawning, so the caller gets it dormant and decides
    /// when to show it.
    /// </summary>
    public BloodSplatScript CreateSplat(Vector3 pos)
    {
       BloodSplatScript temp = ObjectPool.Spawn<BloodSplatScript>(bslpatPrefab, pos);
       
        temp.gameObject.SetActive(false);
        return temp;
    }

    /// <summary>
    /// Every call creates a new inactive object, and the caller owns it; nothing here returns it to
    /// a pool.
    /// </summary>
    public GameObject CreateElectricEffect(Vector3 pos)
    {
        GameObject obj = Object.Instantiate(electricEffectPrefab, pos, Quaternion.identity);
        obj.gameObject.SetActive(false);
        return obj;
    }

    public void spawnShell(Vector3 pos)
    {
        ObjectPool.Spawn<DestroyBullet>(bulletPrefab, pos).playAnim();
    }
	public void spawnFireEffect(Vector3 pos,Vector3 angle,int matId)
	{
		ObjectPool.Spawn<FireEffectParticleScript>(fireEffectPrefab , pos).fire (angle,matId);
	}

    public void ShowBulletHit(Vector3 pos)
    {
        ObjectPool.Spawn<BulletHit>(bulletHit, pos);
    }

    public void ShowBulletExplosion(Vector3 pos)
    {
        ObjectPool.Spawn<BulletExplosion>(bulletExplode, pos);
    }
}
