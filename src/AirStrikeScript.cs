using UnityEngine;
using System.Collections;

/// <summary>
/// Flies the jet toward the player, drops pooled bombs as it passes over, and hides the jet 5 s
/// after the drop.
/// </summary>
public class AirStrikeScript : MonoBehaviour
{
    public GameObject player;
    public GameObject jet;
    public AirStrikeBomb bombPrefab;
    public float SPEED = 100.0f;
    private float distance;
    private int mAirStrikeLevel;
    private int mTotalBombs;
    private const float MAX_THROW_ANGLE = 15.0f; //45.0f good amount, however need reduction to make the precision higher
    private const float DROP_BOMB_DISTANCE = 0.2f; //decrease the distance between the player and plane
    private const float ROTATION_SPEED = 100.0f;

    private bool bombsDropped;
    private Vector3 startingPos;

    public AudioSource jetSound;
    public AudioSource launchSound;

    //before re-using this, remember can have 2 airstrikes called each other, so can't really use the current style.
    public static event System.Action OnAirstrikeComplete;

    // Use this for initialization
    void Start()
    {
        setPowerDetails();
        // The pool is sized from the bomb count set just above, so setPowerDetails must run first.
        ObjectPool.CreatePool<AirStrikeBomb>(bombPrefab,mTotalBombs);
    }

    public void launchStrike()
    {
        resetPowerSettings();
        StartCoroutine("moveJets");
        Methods.playSound (jetSound);
    }

    //manually reset
    public void resetPowerSettings()
    {
        // The jet returns to startingPos before setPowerDetails re-reads its position. Reversing
        // the order would store the end of the last flight as the new start.
        bombsDropped = false;
        jet.SetActive(true);
        jet.transform.position = startingPos;
        jet.transform.LookAt(player.transform.position);
        // Keeps only yaw and roll, so the jet flies level instead of diving at the player.
        jet.transform.eulerAngles = new Vector3(0, jet.transform.eulerAngles.y, jet.transform.eulerAngles.z);
        setPowerDetails();
    }

    IEnumerator moveJets()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();
            // The distance still to fly before the jet is over the player. The drop starts once it
            // is under 0.2 units, so a frame's step cannot pass over the player without it.
            distance = Vector3.Dot(player.transform.position - jet.transform.position, jet.transform.forward);
            if ((distance < DROP_BOMB_DISTANCE) && (!bombsDropped))
            {
                Methods.playSound (launchSound);
                // Set before spawning so the drop happens once per strike.
                bombsDropped = true;
                for (int i = 0; i < mTotalBombs; i++)
                {
                    // Range(0,100) returns 0–99, so +1 comes up for 51 of the 100 values.
                    float randomXDir = (Random.Range(0, 100) <= 50 ? 1 : -1);
                    float randomZDir = (Random.Range(0, 100) <= 50 ? 1 : -1);
                    // Each bomb is tilted up to 15° on x and z, so falling along its local down
                    // spreads them around the drop point.
                    ObjectPoolExtensions.Spawn<AirStrikeBomb>(bombPrefab, jet.transform.position, Quaternion.Euler((randomZDir) * Random.Range(0, MAX_THROW_ANGLE), 0.0f, (randomXDir) * Random.Range(0, MAX_THROW_ANGLE))).dropBomb(player.transform.position.y);
                }

                StartCoroutine("recycleSelf");

            }
            jet.transform.position += jet.transform.forward * SPEED * Time.deltaTime;
            yield return Methods._sync(this);
        }
    }

    IEnumerator recycleSelf()
    {
        // The jet keeps flying for 5 s after the drop before the flight loop stops.
        yield return new WaitForSeconds(5.0f);
        
        StopCoroutine("moveJets");
        if (OnAirstrikeComplete != null)
        {
            OnAirstrikeComplete ();
        }
        jet.SetActive(false);
    }

    public void setPowerDetails()
    {
        startingPos = jet.transform.position;
        mAirStrikeLevel = PreferenceManager.getAirStrikeLevel();

        // Bomb counts by tier: 18, 14 or 10.
        if (mAirStrikeLevel >= Constants.LV_AIRSTRIKE_3)
        {
            mTotalBombs = 18;
        }
        else if (mAirStrikeLevel >= Constants.LV_AIRSTRIKE_2)
        {
            mTotalBombs = 14;
        }
        else 
        {
            mTotalBombs = 10;
        }

        // Damage rises by 5 per level, so level 4 gives 50.
        Constants.AIRSTRIKE_DAMAGE = 30 + mAirStrikeLevel * 5;
    }
}
