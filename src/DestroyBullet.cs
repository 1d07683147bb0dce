/*
 * playAnim resets rotation, records the start time and starts a coroutine that spins the object
 * about z at 1000 degrees per second and recycles it after lifeTime seconds.
 */
using System.Collections;
using UnityEngine;

public class DestroyBullet : MonoBehaviour
{
    public int lifeTime = 1;
    private float creationTime;

    private void Start() { }

    /// <summary>
    /// Start does nothing, so the spin and lifetime only run once this is called.
    /// </summary>
    public void playAnim()
    {
        creationTime = Time.time;
        transform.eulerAngles = Vector3.zero;
        StartCoroutine(animRoutine());
    }

    private IEnumerator animRoutine()
    {
        while (true)
        {
            transform.Rotate(0f, 0f, 1000f * Time.deltaTime);
            if (Time.time > creationTime + lifeTime)
            {
                this.Recycle();
            }

            yield return null;
        }
    }
}
