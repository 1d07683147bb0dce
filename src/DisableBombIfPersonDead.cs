/*
 * Once play has begun and this object's EnemyScript health is zero or less, switches off every
 * BlinkingLight object under bomb.
 */
using UnityEngine;

public class DisableBombIfPersonDead : MonoBehaviour
{
    private EnemyScript es;

    public GameObject bomb;

    private BlinkingLight[] bombLights;

    private bool executedonce;

    private void Start()
    {
        es = GetComponent<EnemyScript>();
        bombLights = bomb.GetComponentsInChildren<BlinkingLight>();
    }

    private void Update()
    {
        if (Constants.BeginPressed && es.currentHealth <= 0f && !executedonce)
        {
            // The flag makes the shutdown happen a single time rather than each frame.
            executedonce = true;
            // Fetched again here so lights created or activated since Start are included.
            bombLights = bomb.GetComponentsInChildren<BlinkingLight>();
            foreach (BlinkingLight blinkingLight in bombLights)
            {
                blinkingLight.gameObject.SetActive(false);
            }
        }
    }
}
