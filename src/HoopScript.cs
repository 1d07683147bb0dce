using UnityEngine;

public class HoopScript : MonoBehaviour {


    public GameObject nextPoint;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnTriggerEnter(Collider other)
    {
        // A player passing through plays the checkpoint sound when a SoundManager exists. It then
        // shows nextPoint, which must be set, and hides this hoop.
        if (other.gameObject.tag.Equals("Player"))
        {
            if(SoundManager.GetInstance())
            {
                SoundManager.GetInstance().Play(SoundManager.Sound.CHECKPOINT);
            }
            nextPoint.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
