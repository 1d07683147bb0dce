/*
 * Handlers for test buttons that change stored player progress or currency, refreshing the top bar
 * after each currency change.
 */
using UnityEngine;

public class TestButtonScript : MonoBehaviour
{
  // Start is called before the first frame update
  private void Start()
  {
    
  }

  // Update is called once per frame
  private void Update()
  {
    
  }

  public void OnAddXP()
  {
    // Raises the stored latest level by one, so 7 becomes 8; nothing is refreshed afterwards.
    PreferenceManager.setLatestLevel(PreferenceManager.getLatestLevel() + 1);
  }

  public void OnSubtractXP()
  {

  }

  public void OnAddGold() {
    ServerPreference.AddGold(100);
    // The first TopBarScript found in the scene is refreshed after the change so it can show the
    // new balance.
    FindObjectOfType<TopBarScript>().UpdatePlayerCoinsInTopBar();
  }

  public void OnAddCash() {
    ServerPreference.AddCash(100);
    FindObjectOfType<TopBarScript>().UpdatePlayerCoinsInTopBar();
  }

  public void OnSubtractGold() {
    // Subtraction passes -100 to the same add call.
    ServerPreference.AddGold(-100);
    FindObjectOfType<TopBarScript>().UpdatePlayerCoinsInTopBar();
  }

  public void OnSubtractCash() {
    ServerPreference.AddCash(-100);
    FindObjectOfType<TopBarScript>().UpdatePlayerCoinsInTopBar();
  }
}
