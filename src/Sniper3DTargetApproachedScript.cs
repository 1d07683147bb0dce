/*
 * Ends the game when any enemy raises OnStaticTargetReached: it calls the game-over hook on this
 * object's Sniper3DEnemyHandler and halts the first waypoint mover it finds.
 */
using UnityEngine;

public class Sniper3DTargetApproachedScript : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnEnable()
    {
        EnemyScript.OnStaticTargetReached += OnStaticTargetReached;
    }

    void OnDisable()
    {
        // Unsubscribing on disable keeps the static event from calling a disabled or destroyed
        // object.
        EnemyScript.OnStaticTargetReached -= this.OnStaticTargetReached;
    }

    private void OnStaticTargetReached()
    {
		
        GetComponent<Sniper3DEnemyHandler>().GameOverExternalInterface();
		Sniper3DMoveAlongWaypoints movingScript = FindObjectOfType<Sniper3DMoveAlongWaypoints> ();
		if (movingScript != null) {
			movingScript.StopMovement ();
		}
    }
}
