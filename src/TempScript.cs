using UnityEngine;

public class TempScript : MonoBehaviour
{
    // Start is called before the first frame update  
    private void Start()
    {
      AsLevelManager asLevelManager = new AsLevelManager(50);
      // Runs getTotalEnemies() - 1 times, and not at all when the total is 1 or less.
      for (int i = 1; i < asLevelManager.getTotalEnemies(); i++) {
      }
    }
}
