using UnityEngine;
using System.Collections;

public class F22Script : MonoBehaviour {


    /// <summary>
    /// Path points are passed to iTween.PutOnPath in this order.
    /// </summary>
    public Transform[] WayPoints;
    // Use this for initialization
    IEnumerator Start () {
        while (true)
        {
            iTween.PutOnPath(this.gameObject, WayPoints, 1f);
            yield return null;
        }
    }
	// Update is called once per frame
	void Update () {
	
	}
}
