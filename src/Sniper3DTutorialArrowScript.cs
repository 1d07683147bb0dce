using UnityEngine;

public class Sniper3DTutorialArrowScript : MonoBehaviour
{

    public EnemyScript enemy;
    
    // Update is called once per frame
    void Update ()
    {
        // Hides the arrow once its enemy dies. enemy must be assigned.
        if (!enemy.IsAlive)
            this.gameObject.SetActive (false);
	}
}
