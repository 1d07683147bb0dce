using UnityEngine;
using System.Collections;

public class AirStrikeBomb : MonoBehaviour
{
    private float speed = 30.0f;
    private float playerY;
    private float diff;
    private const float RECYCLE_TIME = 1.5f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Pooled bombs are reused, so this re-shows the renderer hidden by the last explosion.
    /// </summary>
    void onSpawn()
    {
        GetComponent<Renderer>().enabled = true;
    }

    /// <summary>
    /// The bomb falls along its own tilted down axis at 30 units per second and explodes near
    /// height pY.
    /// </summary>
    public void dropBomb(float pY)
    {
        onSpawn();
        playerY = pY;
        StartCoroutine ("drop");
    }

    IEnumerator drop()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();
            diff = transform.position.y - playerY;
            transform.Translate(0.0f, -(speed * Time.deltaTime), 0.0f);

            // Explodes once it is less than 0.5 units above pY, or has fallen past it in a long frame.
            if (diff <= 0.5f)
            {
                StopCoroutine("drop");
                playExplosion();
            }
			yield return Methods._sync(this);
        }
    }

    private void playExplosion()
    {
        Methods.playSound (GetComponent<AudioSource> ());
        // The bomb is hidden rather than deactivated so the explosion sound keeps playing. It
        // returns to the pool 1.5 s later.
        GetComponent<Renderer>().enabled = false;
        StartCoroutine("recycleBomb");
    }

    IEnumerator recycleBomb()
    {
        yield return new WaitForSeconds(RECYCLE_TIME);
        this.Recycle<AirStrikeBomb>();
    }
}
