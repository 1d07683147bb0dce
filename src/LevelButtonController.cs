/*
 * Shows a mission button as unlocked or locked from the player's XP and routes presses to the
 * LevelButtonsInitializer given to init, which must run before any press.
 */
using UnityEngine;

public class LevelButtonController : MonoBehaviour {
	
	public MissionType type;
	public enum MissionType
	{
		StandAndDeliever,
		AtoB
	}

	public int episode = 1;
	public int xp;
	public int unlockXP = 1;

	public string message ="Kill 2 Dragons.";
	public int reward = 10;
	public bool isSniperLevel = true;
	public int kp;
	public GameObject currentState;
	public GameObject lockedState;

	LevelButtonsInitializer initHandler;
	public TextMesh[] missionNoTxt;
	public TextMesh[] KPCount;
	public Transform bar;

	public void init(int currentXP, LevelButtonsInitializer initalizer)
	{
		initHandler = initalizer;

		kp = 0;

		if(unlockXP <= currentXP)
		{
			#region UNLOCKED STATE
			currentState.SetActive(true);
			lockedState.SetActive(false);
			if(type == MissionType.StandAndDeliever)
			{
				currentState.GetComponent<tk2dSprite>().SetSprite("level-type_01");

			}else{
				currentState.GetComponent<tk2dSprite>().SetSprite("level-type_02");
			}

			// Mastery runs from unlockXP up to unlockXP + 3*xp. For example, unlockXP 1, xp 10 and
			// currentXP 16 give range 31 and diff 15/30, so the text reads "50% Mastered" and the
			// bar is half width. At or past range, the text and bar are left unchanged.
			int range = unlockXP + xp*3;
			if(currentXP < range)
			{
				float diff = (float)(currentXP - unlockXP)/(float)(range-unlockXP);
				currentState.transform.Find("MasteryPercecntage").GetComponent<TextMesh>().text = (int)(diff * 100) + "% Mastered";
				bar.localScale = new Vector3(diff,1,1);
			}
			#endregion
		}else{
			#region LOCKED STATE
			currentState.SetActive(false);
			lockedState.SetActive(true);

			// The object name must parse as an int, so a button named "4" reads "Master Mission
			// 3".
			lockedState.transform.Find("UnlockConditionText").GetComponent<TextMesh>().text = "Master Mission " + (int.Parse(this.gameObject.name)-1) + "\n     To Unlock";
			#endregion
		}
		
		// KPCount must be at least as long as missionNoTxt, because both arrays are indexed by the
		// same i.
		for(int i=0;i<missionNoTxt.Length;i++)
		{
			missionNoTxt[i].text = "Mission "+this.gameObject.name;
			KPCount[i].text = kp.ToString();
		}
	}

	void OnSerialHuntPressed()
	{
		initHandler.LevelSelected(this);
	}
}
