using UnityEngine;

/// <summary>
/// A hinged door; OpenDoor swings it openAngle degrees about its local Y over openTime seconds.
/// </summary>
public class Door : MonoBehaviour
{
	public float openAngle = 90f;
	public float openTime = 1f;

	private bool isOpen;

	/// <summary>
	/// Opens once; later calls leave the open door as it is.
	/// </summary>
	public void OpenDoor()
	{
		if (isOpen)
		{
			return;
		}
		isOpen = true;
		Vector3 angles = transform.localEulerAngles;
		LeanTween.rotateLocal(gameObject, new Vector3(angles.x, angles.y + openAngle, angles.z), openTime);
	}
}
