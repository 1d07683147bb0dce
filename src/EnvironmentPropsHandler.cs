/*
 * Hides this object when the selected level is 4 or 12 and shows it for any other level.
 */
using UnityEngine;

public class EnvironmentPropsHandler : MonoBehaviour
{
    void Start()
    {
    }
    void Update()
    {
    }
    public void disableProps()
    {
        if(Constants.Selected_Level==4 || Constants.Selected_Level==12)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive(true);
        }
    }
}
