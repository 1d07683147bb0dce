/*
 * Drives one fire effect. The fire method picks a texture for currentMaterial and aims the object.
 * A coroutine then moves it forward every frame while it shrinks from full size to zero over
 * recycleTime, after which it is recycled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireEffectParticleScript : MonoBehaviour
{

    public float recycleTime;
    public float movementSpeed;
    public Material currentMaterial;
    public Texture[] fireTextures;
    public void fire(Vector3 angle, int matId)
    {
        // matId indexes fireTextures directly and must lie within its bounds.
        currentMaterial.mainTexture = fireTextures[matId];
        transform.eulerAngles = angle;
        StartCoroutine(fireCoroutine());
        transform.localScale = Vector3.one;
        LeanTween.scale(this.gameObject, Vector3.zero, recycleTime).setOnComplete(OnScaleComplete);
      
    }

    private void OnScaleComplete ()
    {
        this.Recycle();
  
    }

    IEnumerator fireCoroutine ()
    {
       while(true)
        {
            yield return new WaitForEndOfFrame();
            transform.position +=transform.forward *movementSpeed* Time.deltaTime;
            yield return Methods._sync(this);
        }
    }

	
}
