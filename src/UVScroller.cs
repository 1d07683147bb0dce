/*
 * Scrolls the renderer's main and bump textures by Time.time * scrollSpeed vertically.
 * Horizontally, the main texture moves at one tenth of that offset and the bump map at one
 * seventh, in reverse.
 */
using UnityEngine;

[System.Serializable]
public class UVScroller : MonoBehaviour
{
    public float scrollSpeed;

    public UVScroller()
    {
        scrollSpeed = 0.1f;
    }

    public virtual void Update()
    {
        if (GetComponent<Renderer> ().material.shader.isSupported)
        { 
            Camera.main.depthTextureMode |= DepthTextureMode.Depth; 
        }
        float offset = Time.time * scrollSpeed;
        GetComponent<Renderer>().material.SetTextureOffset("_BumpMap", new Vector2(offset/-7, offset));
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(offset/10, offset));
    }

    public virtual void Main()
    {
    }
}
