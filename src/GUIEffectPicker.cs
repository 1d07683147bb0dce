/*
 * Draws one button per entry in FX, each setting that effect as the ExplosionAtPoint prefab on
 * this object, plus a slider for time scale from 0 to 15.
 */
using UnityEngine;

[System.Serializable]
public class GUIEffectPicker : MonoBehaviour
{
	public Transform[] FX;

	public virtual void OnGUI()
	{
		for (int i = 0; i < FX.Length; i++)
		{
			if (GUI.Button(new Rect(120 * i, 0, 120, 80), FX[i].gameObject.name))
			{
				(gameObject.GetComponent("ExplosionAtPoint") as ExplosionAtPoint).explosionPrefab = FX[i];
			}
		}

		Time.timeScale = GUI.HorizontalSlider(new Rect(0, 130, Screen.width, 10), Time.timeScale, 0, 15);
	}
}
