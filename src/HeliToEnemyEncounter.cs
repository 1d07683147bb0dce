using UnityEngine;
using System.Collections;
using UnityStandardAssets.Vehicles.Aeroplane;

public class HeliToEnemyEncounter : MonoBehaviour {

    public PrisonerBehaviour[] EnemiesToBeActivated;
    AeroplaneAiControl _helicopter;
    int killCounter;
    PrisonerBehaviour enemyP;
    public bool is_first_time = true;
    // Use this for initialization
    IEnumerator Start()
    {
        // Waits 0.2 s before subscribing. killCounter starts at the enemy count, and each enemy
        // needs an EnemyScript.
        yield return new WaitForSeconds(0.2f);
        killCounter = EnemiesToBeActivated.Length;

        foreach (PrisonerBehaviour p in EnemiesToBeActivated)
        {
           p.gameObject.GetComponent<EnemyScript>().OnEnemyDead += OnEncounterFinished;
        }
        
    }
	
	// Update is called once per frame
	void Update () 
    {

    }
    public IEnumerator OnTriggerEnter (Collider other)
    {
        // Only the first "Vehicle" reaches this; the helicopter in its parents is halted until
        // every listed enemy has died.
        if (is_first_time && other.gameObject.tag == "Vehicle")
        {
            is_first_time = false;
            GetComponent<Collider>().enabled = false;
            if (EnemiesToBeActivated != null)
            {
                _helicopter = other.gameObject.GetComponentInParent<AeroplaneAiControl>();
                _helicopter.StopHeli = true;
                foreach (PrisonerBehaviour p in EnemiesToBeActivated)
                {
                    // People are activated one at a time with 1 s between them. Machines instead
                    // start a LaserTurret in their parents, if one is present.
                    if (!p.isMachine)
                    {
                        p.enabled = true;
                        p.GetComponent<EnemyIndicator>().enabled = true;
                        // Keeps the last person activated; startShootstate acts on that one.
                        enemyP = p;
                        yield return new WaitForSeconds(1);
                        if(!enemyP.should_not_panic_if_activated)
                        {
                            enemyP.Panic();
                        }
                        
                    }
                    else
                    {
                        if(p.GetComponentInParent<LaserTurret>())
                        {
                            p.GetComponentInParent<LaserTurret>().start = true;
                        }
                        
                    }
                    


                }
            }
            else
            {
                Debug.Log("No enemies to encounter");
            }
        }


    }

    public void startShootstate()
    {
        GetComponent<Collider>().enabled = false;
        enemyP.Panic();
    }

    public void OnEncounterFinished(EnemyScript _enemy)
    {
        _enemy.OnEnemyDead -= OnEncounterFinished;
        // With 3 enemies the counter goes 3, 2, 1, and the third death releases the helicopter.
        if (killCounter > 1)
        {
            killCounter--;
        }
        else
        {
            RestoreOriginalSpeedOfVehicle();
        }

    }

    public void RestoreOriginalSpeedOfVehicle()
    {
        _helicopter.StopHeli = false;
    }

}
