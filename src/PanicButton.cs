/*
 * Starts a one-time countdown once Constants.BeginPressed turns true, then makes every enabled
 * PrisonerBehaviour in the scene panic, using the vehicle variant for those flagged
 * IsVehicleEnemy.
 */
using UnityEngine;

public class PanicButton : MonoBehaviour
{
    public float timeToPanic = 2f;
    bool first_time = true;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // first_time stops the Invoke from being scheduled again on later frames while the flag
        // stays true.
        if (first_time && Constants.BeginPressed)
        {
            Invoke("StartPanic", timeToPanic);
            first_time = false;
        }
    }

    void StartPanic()
    {
        PrisonerBehaviour[] prisoners = FindObjectsOfType<PrisonerBehaviour>();

        foreach (PrisonerBehaviour prisoner in prisoners)
        {
            // Prisoners whose component is disabled are skipped.
            if (prisoner.enabled)
            {
                if (prisoner.IsVehicleEnemy)
                    prisoner.PanicInVehicle();
                else
                    prisoner.Panic();
            }
        }
    }
}
