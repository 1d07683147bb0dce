using UnityEngine;

/// <summary>
/// On an item a character carries. When the carrier reaches the receiver, the carried copy is
/// hidden by the carrier and enableItem shows the delivered one in its place.
/// </summary>
public class ManageCarryItem : MonoBehaviour
{
	public GameObject deliveredItem;

	public void enableItem()
	{
		if (deliveredItem)
		{
			deliveredItem.SetActive(true);
		}
	}
}
