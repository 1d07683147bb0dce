/*
 * Helicopter drop of paratrooper enemies. It plays the copter sound at Start and sets the
 * Animator's HeliFly flag once, after Constants.BeginPressed is true. Each DropEnemy call
 * activates the next listed paratrooper, in array order.
 */
using UnityEngine;


public class EnemyParachutJump : MonoBehaviour
{
    bool isfirsttime = true;
    public GameObject[] ParatroopersEnemyList;

    int counter;


    // Use this for initialization	
    void Start()
    {
        if (SoundManager.GetInstance())
        {
            SoundManager.GetInstance().Play(SoundManager.Sound.COPTER);
        }
    }

    void OnEnable()
    {
        foreach (GameObject Mylist in ParatroopersEnemyList)
        {
            Mylist.GetComponent<EnemyScript>().OnEnemyDead += OnDeath;
        }
    }

    void OnDisable()
    {
        foreach (GameObject Mylist in ParatroopersEnemyList)
        {
            // Listed objects may already be destroyed, so each one is checked before
            // unsubscribing.
            if (Mylist && Mylist.GetComponent<EnemyScript>())
            {
                Mylist.GetComponent<EnemyScript>().OnEnemyDead -= OnDeath;
            }
        }
    }
	
    // Update is called once per frame	
    void Update()
    {
        if (Constants.BeginPressed && isfirsttime)
        {
            gameObject.GetComponent<Animator>().SetBool("HeliFly", true);
            isfirsttime = false;
        }
    }

    public void DropEnemy()
    {
        // Calls made after every paratrooper has been dropped do nothing.
        if (ParatroopersEnemyList != null && counter < ParatroopersEnemyList.Length)
        {
            ParatroopersEnemyList[counter].SetActive(true);
            counter++;
        }
    }

    void OnDeath(EnemyScript _enemy)
    {
        // For enemies flagged dontPlayDeathAnimation, drag is cleared and the collider is
        // re-enabled, so the rigidbody is no longer slowed by drag.
        if (_enemy.dontPlayDeathAnimation)
        {
            _enemy.gameObject.GetComponent<Rigidbody>().drag = 0;
            _enemy.gameObject.GetComponent<Collider>().enabled = true;
        }


    }
}
