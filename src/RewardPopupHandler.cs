using UnityEngine;
using System;

public class RewardPopupHandler : MonoBehaviour 
{
	[SerializeField]	Transform CashGoldGun,CashGold,Cash,RP;
	[SerializeField]	TextMesh Title, Message;

	System.Action popUpClosed;

	/// <summary>
	/// Moves the pop-up to tween position 0 and hides all four reward groups. It then shows at most
	/// one, checked in order: category 3, item id, gold, cash. Category 0 shows none.
	/// </summary>
	public void SetUp(LeaderBoardNewsBo news,Action onClose)
	{
		popUpClosed = onClose;
		GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0);

		 CashGoldGun.gameObject.SetActive(false);
		 CashGold.gameObject.SetActive(false);
		 Cash.gameObject.SetActive(false);
		RP.gameObject.SetActive(false);

		Title.text = news.newsTitle;
		Message.text = Constants.ResolveTextSize(news.news,50);
		if(news.newscategory == 0)
		{
		}
		else if(news.newscategory == 3) // Reward Points
		{
			RP.gameObject.SetActive(true);
			// Reward points are displayed from news.gold.
			RP.Find("RP").GetComponent<TextMesh>().text =news.gold.ToString("N0");
		}
		else if(news.itemid > 0) // Gun
		{
			CashGoldGun.gameObject.SetActive(true);
			CashGoldGun.Find("Gold").GetComponent<TextMesh>().text = news.gold.ToString("N0");
			CashGoldGun.Find("Cash").GetComponent<TextMesh>().text = news.cash.ToString("N0");
			
			// A gun reward marks the gun unlocked in both the loaded list and Constants. itemid is
			// the gun's 1-based id.
			LoadGunData.Instance.GunDataList[news.itemid - 1].isUnlocked = true;
			Constants.setIsGunUnLocked(news.itemid,true);
		}
		else if(news.gold > 0) // Gold
		{
			CashGold.gameObject.SetActive(true);
			CashGold.Find("Gold").GetComponent<TextMesh>().text = news.gold.ToString("N0");
 			CashGold.Find("Cash").GetComponent<TextMesh>().text = news.cash.ToString("N0");
		}
		else if(news.cash > 0) // Cash
		{
			Cash.gameObject.SetActive(true);
			Cash.Find("Cash").GetComponent<TextMesh>().text = news.cash.ToString("N0");
		}
		// The gold and cash shown with a gun, gold or cash reward are credited.
		if (news.newscategory != 0 && news.newscategory != 3)
		{
			Constants.incrementPlayerCoins(news.gold);
			Constants.incrementPlayerCash((int)news.cash);
		}
	}

	/// <summary>
	/// popUpClosed runs only after the tween to position 1 finishes. SetUp must have run first, or
	/// the callback is null.
	/// </summary>
	private void OnOKPressed()
	{
		GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(1,false,0,()=> {
			popUpClosed();
		});
	}
}
