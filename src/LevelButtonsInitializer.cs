/*
 * Initializes every child mission button with the stored player XP. When one is pressed, it copies
 * that button's settings into the shared Constants, loads its LevelData and asks the
 * MainMenuManager to start play.
 */
using UnityEngine;

public class LevelButtonsInitializer : MonoBehaviour {

	public TextMesh message;
	public TextMesh reward;
	
	
	int selectedLevel = 0;
	public tk2dUIScrollableArea scroll;
	public Transform content;
	ScaleAnimation anim;

	void Start()
	{
		selectedLevel = PreferenceManager.getLevelNumber();
		int cxp = Constants.getPlayerXp();
		for(int i=0;i<transform.childCount;i++)
		{
			transform.GetChild(i).GetComponent<LevelButtonController>().init(cxp,this);
		}
	}

	public void LevelSelected(LevelButtonController info)
	{
		// Button names are one-based mission numbers, so a button named "3" loads LevelData index
		// 2 below.
		selectedLevel = int.Parse(info.gameObject.name);
		message.text = info.message;
		reward.text = info.reward + "";

		Constants.CashReward = info.reward;
		Constants.Level_Message = info.message;
		Constants.Level_XP = info.xp;
		Constants.Selected_Level = selectedLevel;
		Constants.LevelType = Sniper3DLevelWindow.LevelType.Level.ToString();
		Constants.CurrentLevelRequiresSniper = info.isSniperLevel;
		LMC.currentLevelData = LevelDataLoader.Instance.getLevelData(Constants.CURRENT_EPISODE, selectedLevel - 1);

		Constants.EventFlowString2 += ":Mission" + selectedLevel;
		FindObjectOfType<MainMenuManager>().SendMessage("OnPlayButtonPressed");
	}

	public void setScrollPos(LevelButtonController info)
	{
		Vector3 a = content.position;
		Vector3 b = info.transform.position;
		a.y = 0;
		a.z = 0;
		b.y = 0;
		b.z = 0;
		// Only the x offset counts, and Distance is unsigned. For example, content at x 0, a
		// button at x 300 and a ContentLength of 1200 give a scroll value of 0.25.
		float diff = Vector3.Distance(a,b);
		scroll.Value = diff/scroll.ContentLength;
	}
}
