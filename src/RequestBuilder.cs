	/// <summary>
	/// Builds parameter sets for server calls: each method creates a new request and fills its
	/// call_params with key-value pairs whose keys come from the nested RequestParamKeys constants.
	/// Every builder starts with build type, app type and page name, and the page name picks the
	/// server endpoint. Most builders then add the gang id, read from
	/// Constants.CachedServerData_GangBO at call time, followed by call-specific values. Nothing is
	/// sent here, and each call returns its own new request.
	/// </summary>
	public static class RequestBuilder 
	{
		/// <summary>
		/// Adds only the three common keys and reads no gang data, so it can run before
		/// Constants.CachedServerData_GangBO is set.
		/// </summary>
		public static request GetLoginRequestObject()
		{
			request reqObject = new request();
			
			reqObject.call_params.Add(RequestParamKeys.BuildTypeAlias, ServerConstants.BuildType);
			reqObject.call_params.Add(RequestParamKeys.AppTypeAlias, ServerConstants.AppType);
			reqObject.call_params.Add(RequestParamKeys.PageNameAlias, ServerConstants.PageName_Login);
			
			return reqObject;
		}

		/// <summary>
		/// Passes email and gangName through unchecked; the server receives them under the keys eid
		/// and name.
		/// </summary>
		public static request GetRegistrationRequestObject(string email, string gangName)
		{
			request reqObject = new request();

			reqObject.call_params.Add(RequestParamKeys.BuildTypeAlias, ServerConstants.BuildType);
			reqObject.call_params.Add(RequestParamKeys.AppTypeAlias, ServerConstants.AppType);
			reqObject.call_params.Add(RequestParamKeys.PageNameAlias, ServerConstants.PageName_Register);
			reqObject.call_params.Add(RequestParamKeys.EmailAlias, email);
			reqObject.call_params.Add(RequestParamKeys.GangNameAlias, gangName);
			
			return reqObject;
		}

		/// <summary>
		/// Like the other gang-scoped builders, this reads Constants.CachedServerData_GangBO.GangId
		/// when it is called, so that cached object must already be set.
		/// </summary>
		public static request GetWeaponsRequestObject()
		{
			
			request reqObject = new request();

			reqObject.call_params.Add(RequestParamKeys.BuildTypeAlias, ServerConstants.BuildType);
			reqObject.call_params.Add(RequestParamKeys.AppTypeAlias, ServerConstants.AppType);
			reqObject.call_params.Add(RequestParamKeys.PageNameAlias, ServerConstants.PageName_GetWeapons);
			reqObject.call_params.Add(RequestParamKeys.GangIDAlias, Constants.CachedServerData_GangBO.GangId);
			
			return reqObject;
		}

		/// <summary>
		/// Targets the store page, the same page GetItemUpgradedRequestObject uses; this call is
		/// told apart by sending ItemId and IsDiscounted. discounted is an int, not a bool, and is
		/// passed as given.
		/// </summary>
		public static request GetWeaponsPurchaseRequestObject(int itemID, int discounted)
		{
			request reqObject = new request();

			
			reqObject.call_params.Add(RequestParamKeys.BuildTypeAlias, ServerConstants.BuildType);
			reqObject.call_params.Add(RequestParamKeys.AppTypeAlias, ServerConstants.AppType);
			reqObject.call_params.Add(RequestParamKeys.PageNameAlias, ServerConstants.PageName_Store);
			reqObject.call_params.Add(RequestParamKeys.GangIDAlias, Constants.CachedServerData_GangBO.GangId);
			reqObject.call_params.Add(RequestParamKeys.ItemIDAlias, itemID);
			reqObject.call_params.Add(RequestParamKeys.IsDiscountedAlias, discounted);
			
			return reqObject;



		}

		/// <summary>
		/// refillTpye is sent under the generic key Id, so the server reads the refill kind from
		/// that field.
		/// </summary>
		public static request GetRefillPurchaseRequestObject(int refillTpye)
		{
			request reqObject = new request();
			
			
			reqObject.call_params.Add(RequestParamKeys.BuildTypeAlias, ServerConstants.BuildType);
			reqObject.call_params.Add(RequestParamKeys.AppTypeAlias, ServerConstants.AppType);
			reqObject.call_params.Add(RequestParamKeys.PageNameAlias, ServerConstants.PageName_Refill);
			reqObject.call_params.Add(RequestParamKeys.GangIDAlias, Constants.CachedServerData_GangBO.GangId);
			reqObject.call_params.Add(RequestParamKeys.RefillTpyeAlias, refillTpye);
			
			return reqObject;
		}

		/// <summary>
		/// Sends the current energy, health and stamina to the sync page with the start status set
		/// to SyncOnly; GetMissionStartRequestObject hits the same page with a different status.
		/// </summary>
		public static request GetSyncRequestObject(int energy, int health, int stamina)
		{
			request reqObject = new request();
			
			
			reqObject.call_params.Add(RequestParamKeys.BuildTypeAlias, ServerConstants.BuildType);
			reqObject.call_params.Add(RequestParamKeys.AppTypeAlias, ServerConstants.AppType);
			reqObject.call_params.Add(RequestParamKeys.PageNameAlias, ServerConstants.PageName_Sync);
			reqObject.call_params.Add(RequestParamKeys.GangIDAlias, Constants.CachedServerData_GangBO.GangId);
			reqObject.call_params.Add(RequestParamKeys.SyncMissionStartStatusAlias, ServerConstants.SyncMissionStartStatus_SyncOnly);
			reqObject.call_params.Add(RequestParamKeys.SyncEnergyAlias, energy);
			reqObject.call_params.Add(RequestParamKeys.SyncHealthAlias, health);
			reqObject.call_params.Add(RequestParamKeys.SyncStaminaAlias, stamina);
			
			return reqObject;
		}

		/// <summary>
		/// Same page and stats as GetSyncRequestObject, but the start status is DeductEnergy and
		/// the mission type and id are appended, which lets the server tell a mission start from a
		/// plain sync.
		/// </summary>
		public static request GetMissionStartRequestObject(int energy, int health, int stamina, int type, int missionID)
		{
			request reqObject = new request();
			
			
			reqObject.call_params.Add(RequestParamKeys.BuildTypeAlias, ServerConstants.BuildType);
			reqObject.call_params.Add(RequestParamKeys.AppTypeAlias, ServerConstants.AppType);
			reqObject.call_params.Add(RequestParamKeys.PageNameAlias, ServerConstants.PageName_Sync);
			reqObject.call_params.Add(RequestParamKeys.GangIDAlias, Constants.CachedServerData_GangBO.GangId);
			reqObject.call_params.Add(RequestParamKeys.SyncMissionStartStatusAlias, ServerConstants.SyncMissionStartStatus_DeductEnergy);
			reqObject.call_params.Add(RequestParamKeys.SyncEnergyAlias, energy);
			reqObject.call_params.Add(RequestParamKeys.SyncHealthAlias, health);
			reqObject.call_params.Add(RequestParamKeys.SyncStaminaAlias, stamina);
			reqObject.call_params.Add(RequestParamKeys.SyncMissionTypeAlias, type);
			reqObject.call_params.Add(RequestParamKeys.SyncMissionIDAlias, missionID);
			
			return reqObject;
		}

		/// <summary>
		/// Reports the stats after a mission plus the points, gold and cash gained; cash is the
		/// only double here, so it goes into call_params as a double while the rest are ints.
		/// </summary>
		public static request GetMissionCompleteRequestObject(int energy, int health, int stamina, int killPoints, int xp, int gold, double cash, int type, int missionID)
		{
			request reqObject = new request();
			
			
			reqObject.call_params.Add(RequestParamKeys.BuildTypeAlias, ServerConstants.BuildType);
			reqObject.call_params.Add(RequestParamKeys.AppTypeAlias, ServerConstants.AppType);
			reqObject.call_params.Add(RequestParamKeys.PageNameAlias, ServerConstants.PageName_MissionComplete);
			reqObject.call_params.Add(RequestParamKeys.GangIDAlias, Constants.CachedServerData_GangBO.GangId);
			// Uses the literal 1 for the start status instead of a ServerConstants value, and the
			// server receives it as is.
			reqObject.call_params.Add(RequestParamKeys.SyncMissionStartStatusAlias, 1);
			reqObject.call_params.Add(RequestParamKeys.SyncEnergyAlias, energy);
			reqObject.call_params.Add(RequestParamKeys.SyncHealthAlias, health);
			reqObject.call_params.Add(RequestParamKeys.SyncStaminaAlias, stamina);
			reqObject.call_params.Add(RequestParamKeys.MissionCompleteKillPointsAlias, killPoints);
			reqObject.call_params.Add(RequestParamKeys.MissionCompleteXPPointsAlias, xp);
			reqObject.call_params.Add(RequestParamKeys.MissionCompleteGoldAlias, gold);
			reqObject.call_params.Add(RequestParamKeys.MissionCompleteCashAlias, cash);
			reqObject.call_params.Add(RequestParamKeys.SyncMissionTypeAlias, type);
			reqObject.call_params.Add(RequestParamKeys.SyncMissionIDAlias, missionID);
			
			return reqObject;
		}

		/// <summary>
		/// leaderboardType is forwarded as leaderBoardCategory with no range check.
		/// </summary>
		public static request GetLoadLeaderboardRequestObject(int leaderboardType)
		{
			request reqObject = new request();
			
			
			reqObject.call_params.Add(RequestParamKeys.BuildTypeAlias, ServerConstants.BuildType);
			reqObject.call_params.Add(RequestParamKeys.AppTypeAlias, ServerConstants.AppType);
			reqObject.call_params.Add(RequestParamKeys.PageNameAlias, ServerConstants.PageName_Leaderboard);
			reqObject.call_params.Add(RequestParamKeys.GangIDAlias, Constants.CachedServerData_GangBO.GangId);
			reqObject.call_params.Add(RequestParamKeys.LeaderboardTypeAlias, leaderboardType);
			
			return reqObject;
		}

		/// <summary>
		/// Unlike the other builders, this one sets build type, app type, page name, game key and
		/// market from literals instead of ServerConstants, and it sends no gang id, so changes to
		/// ServerConstants do not reach it. jsonData, signature and orderID are forwarded
		/// untouched.
		/// </summary>
		public static request GetInAppVerifyRequestObject(int actionType, string jsonData, string signature , string orderID)
		{
			request reqObject = new request();
			
			
			reqObject.call_params.Add(RequestParamKeys.BuildTypeAlias, 2);
			reqObject.call_params.Add(RequestParamKeys.AppTypeAlias, 2600);
			reqObject.call_params.Add(RequestParamKeys.PageNameAlias, "gw3d_inAppServerLogs.aspx");
			reqObject.call_params.Add(RequestParamKeys.GameIDAlias, "com.minolin.stickman.zombie.sniper");
			reqObject.call_params.Add(RequestParamKeys.InAppMarketAlias, "google");
			reqObject.call_params.Add(RequestParamKeys.InAppActionTypeAlias, actionType);
			reqObject.call_params.Add(RequestParamKeys.InAppJSONDataAlias, jsonData);
			reqObject.call_params.Add(RequestParamKeys.InAppSignatureAlias, signature);

			reqObject.call_params.Add(RequestParamKeys.InAppOrderIDAlias, orderID);
			
			return reqObject;
		}


		/// <summary>
		/// Shares the store page with GetWeaponsPurchaseRequestObject; IsUpgradeItems set to 1 plus
		/// the two deltas marks this as an upgrade, and no item id is sent.
		/// </summary>
		public static request GetItemUpgradedRequestObject(int cashDelta, int goldDelta)
		{
			request reqObject = new request();
			
			
			reqObject.call_params.Add(RequestParamKeys.BuildTypeAlias, ServerConstants.BuildType);
			reqObject.call_params.Add(RequestParamKeys.AppTypeAlias, ServerConstants.AppType);
			reqObject.call_params.Add(RequestParamKeys.PageNameAlias, ServerConstants.PageName_Store);
			reqObject.call_params.Add(RequestParamKeys.GangIDAlias, Constants.CachedServerData_GangBO.GangId);
			reqObject.call_params.Add(RequestParamKeys.cashDelta, cashDelta);
			reqObject.call_params.Add(RequestParamKeys.goldDelta, goldDelta);
			reqObject.call_params.Add(RequestParamKeys.IsUpgradeItems, 1);

			return reqObject;
		}

		/// <summary>
		/// Wire-level key names. The constant names differ from the strings sent, so a server-side
		/// rename means editing only the string value, and the C# name can stay.
		/// </summary>
		public static class RequestParamKeys
		{
			public const string IMEI_Alias = "imeiNumber";

			public const string BuildTypeAlias = "buildType";
			public const string AppTypeAlias = "appType";
			public const string PageNameAlias = "PageName";
			public const string EmailAlias = "eid";
			public const string GangNameAlias = "name";
			public const string GangIDAlias = "gangId";
			public const string GameIDAlias = "gameKey";
			public const string ItemIDAlias = "ItemId";
			public const string IsDiscountedAlias = "IsDiscounted";
			public const string RefillTpyeAlias = "Id";
			public const string SyncEnergyAlias = "CurrentEnergy";
			public const string SyncHealthAlias = "CurrentHealth";
			public const string SyncStaminaAlias = "CurrentStamina";
			public const string SyncMissionStartStatusAlias = "missionStart";
			public const string SyncMissionTypeAlias = "missionType";
			public const string SyncMissionIDAlias = "missionID";
			public const string MissionCompleteKillPointsAlias = "KillPointsGained";
			public const string MissionCompleteXPPointsAlias = "ExperiencePointsGained";
			public const string MissionCompleteCashAlias = "CashGained";
			public const string MissionCompleteGoldAlias = "GoldGained";
			public const string LeaderboardTypeAlias = "leaderBoardCategory";
			public const string InAppSignatureAlias = "signature";
			public const string InAppJSONDataAlias = "jsonData";
			public const string InAppActionTypeAlias = "actionType";
			public const string InAppOrderIDAlias = "orderId";
			public const string InAppMarketAlias = "market";
			/// <summary>
			/// These two constants are lowercase, unlike the rest, and the keys they send are
			/// cashTodeduct and goldTodeduct.
			/// </summary>
			public const string cashDelta = "cashTodeduct";
			public const string goldDelta = "goldTodeduct";
			public const string IsUpgradeItems = "IsUpgradeItems";
		}
	}
