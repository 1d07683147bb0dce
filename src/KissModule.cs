/*
 * Stages a scripted kill: the first time a collider tagged "enemy" enters this trigger, it turns
 * its own collider off and schedules the Killer's KISS animation after KillerAnimStartTime and the
 * Civilian's death 4 s after CivilianAnimStartTime.
 */
using UnityEngine;

public class KissModule : MonoBehaviour
{
    public GameObject Civilian;
    public GameObject Killer;
    public float CivilianAnimStartTime;
    public float KillerAnimStartTime;
    private bool is_first_time = true;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (is_first_time)
        {
            if ((other.gameObject.tag == "enemy"))
            {

                is_first_time = false;
                gameObject.GetComponent<Collider>().enabled = false;

                kiss_of_death_drama();


            }
        }
    }

    void kiss_of_death_drama()
    {
        Invoke("thiefAction", KillerAnimStartTime);
        Invoke("civilianAction", CivilianAnimStartTime);
    }

    void thiefAction()
    {
        Killer.GetComponent<ModelAnimatorScript>().playAnim(ANIMATIONSTATES.Infantry.KISS);
    }
    void civilianAction()
    {
        // Example: with CivilianAnimStartTime 2, the civilian takes 1000 damage about 6 s after
        // the trigger.
        Invoke("civilian_death", 4f);
    }
    void civilian_death()
    {
        Civilian.GetComponent<EnemyScript>().setDamage(1000, Civilian.transform.position, false);
    }
}
