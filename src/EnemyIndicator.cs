using UnityEngine;
using System.Collections;

public class EnemyIndicator : MonoBehaviour
{
	private const string PointerTargetTag = "PointerTargetTag";
	private Transform _PointerTarget;

	public Texture Indicator;
	public Vector2 IndicatorDimension;
	public Vector3 Offset;

	/// <summary>
	/// Scales with screen width, read at Start: 375 px at 800 px wide, 600 px at 1280.
	/// </summary>
	private float Radial;

	bool is_Initialized;

	DamageManager _dm;
	MouseLook _Cam;

	// Use this for initialization.
	IEnumerator Start()
	{
		Radial = 375.0f * Screen.width / 800;
		yield return new WaitForSeconds(1f);
		
		_Cam = FindObjectOfType<MouseLook> ();
		// Find matches a child's name, not a tag, so a child with this exact name is required.
		_PointerTarget = transform.Find(PointerTargetTag);

		is_Initialized = true;

		_dm = this.GetComponent<DamageManager>();
	}

	// Update is called once per frame.
	void Update()
	{
	
	}

	void OnGUI () 
	{
		// Nothing is drawn before Start's 1 s delay has set the references, or outside live play.
		if(!Constants.BeginPressed || !is_Initialized || Camera.main == null || _dm.hp <= 0 || !Indicator || Constants.isGameOver || Methods.isPausedVar || Constants.LevelFail || Constants.MenuFromPause || LMC.g_enemyUnitsRemaining <= 0) return;
		
		//Determining the position of the indicator from the camera in wolrd space and then converting it to a position on the screen
		var screenPos = Camera.main.WorldToScreenPoint(_PointerTarget.position);
		// GUI y runs downward, so screen y is flipped, then clamped to a Radial-wide box around
		// the centre.
		Vector3 clampedPos =   new Vector3( Mathf.Clamp(screenPos.x,Screen.width/2f - Radial/2, Screen.width/2f + Radial/2),
		                                    Mathf.Clamp(Screen.height - screenPos.y, Screen.height/2f - Radial/2,Screen.height/2f + Radial/2),
		                                    screenPos.z);
		Vector2 cen = new Vector2 (Screen.width / 2f - clampedPos.x, Screen.height / 2f - clampedPos.y);
		// The offset from centre is then limited to a circle of radius Radial / 2.
		cen = Vector2.ClampMagnitude (cen, Radial / 2);

		Rect rect;

		// Size scales with dpi / 150, so a 32 px dimension draws at 64 px on a 300 dpi screen. A
		// dpi of 0 means unknown, and the raw size is used.
		if (Screen.dpi != 0)
		{
            rect = new Rect(Screen.width/2f-cen.x - IndicatorDimension.x * Screen.dpi / 150 / 2, Screen.height/2f-cen.y - IndicatorDimension.y * Screen.dpi / 150 / 2, IndicatorDimension.x * Screen.dpi / 150, IndicatorDimension.y * Screen.dpi / 150);
        }
		else
        {
            rect = new Rect(Screen.width / 2f - cen.x - IndicatorDimension.x/2, Screen.height / 2f - cen.y - IndicatorDimension.y/2, IndicatorDimension.x, IndicatorDimension.y);
		}

		// If the item is behind the Camera, don't show the indicator
		if (Vector3.Dot((_PointerTarget.position - Camera.main.gameObject.transform.position).normalized, Camera.main.gameObject.transform.forward) >= 0)
		{
			GUI.DrawTexture(rect, Indicator);
		}
	}
}
