using UnityEngine;

[System.Serializable]
public class GetRandomTexture : MonoBehaviour {
	public Texture[] textures;
	public float rndNr;
	public virtual void Awake () {
		// Ceil gives 1..Length, minus one gives 0..Length-1; Random.value can return exactly 0,
		// which yields -1 and an out-of-range index.
		rndNr = Mathf.Ceil(UnityEngine.Random.value * textures.Length);
		rndNr--;
		GetComponent<Renderer>().material.mainTexture = textures[(int)rndNr];
	}
	public virtual void Update () {
	}
	public virtual void Main () {
	}
}
