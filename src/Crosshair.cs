/*
 * Draws the assigned texture centred on screen at 80% opacity, then resets the colour to white so
 * later GUI drawing is not tinted; draws nothing without a texture.
 */
using UnityEngine;

public class Crosshair : MonoBehaviour
{
    public Texture2D CrosshairImg;

    private void Start() { }
    private void OnGUI()
    {
        if (CrosshairImg != null)
        {
            GUI.color = new Color(1f, 1f, 1f, 0.8f);
            GUI.DrawTexture(new Rect(Screen.width * 0.5f - CrosshairImg.width * 0.5f, Screen.height * 0.5f - CrosshairImg.height * 0.5f, CrosshairImg.width, CrosshairImg.height), CrosshairImg);
            GUI.color = Color.white;
        }
    }
}
