using UnityEngine;

[System.Serializable]
public class GetRandomTexture : MonoBehaviour {
	public Texture[] textures;
	public float rndNr;
	public virtual void Awake () {
		// Ceil gives 1..Length, minus one gives 0..Length-1; Random.value can return exactly 0,
		// which would give -1, so the index is kept at 0 or more.
		rndNr = Mathf.Ceil(UnityEngine.Random.value * textures.Length);
		rndNr = Mathf.Max(rndNr - 1, 0);
		GetComponent<Renderer>().material.mainTexture = textures[(int)rndNr];
	}
	public virtual void Update () {
	}
	public virtual void Main () {
	}
}
