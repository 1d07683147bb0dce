/*
 * Plain data holder for one gang record. It holds identity and login fields, a session id, gold,
 * kill and experience points, and cash. It also stores energy, health and stamina with their
 * maximums, counters, intervals and separate last-request times. Beside most values sits a bool
 * Fetch_ flag exposed through its own property; this class stores the flags and never reads them.
 * A few setters store the value and then throw and catch an exception when it is negative. In
 * those setters a negative value is kept and callers see no error.
 */
using System;
using System.ComponentModel;


public class gangBO 
{
	/// <summary>
	/// Exposed through GangId, which keeps negative ids after its internal check.
	/// </summary>
	private long gangId;
	
	private string _name;

	private string _imei;
	private string email;
	private string password;
	private double cashInHand;
	
	private  int currentEnergy;


	private int currentHealth;
	
	
	private int currentStamina;

	
	private int maxEnergy;
	private int maxHealth;
	private int maxStamina;
	private int golds;
	
	
	private DateTime lastRequestedTime;
	private int buildType;
	private int appType; 
	
	
	/// <summary>
	/// Each fetch_ flag pairs with the data field of the same stem and is only stored and returned
	/// through its Fetch_ property.
	/// </summary>
	private bool fetch_cashInHand ;
	
	private  bool fetch_currentEnergy ;
	private bool fetch_currentHealth ;
	private bool fetch_currentStamina ;
	
	private bool fetch_maxEnergy ;
	private bool fetch_maxHealth ;
	private bool fetch_maxStamina ;
	
	
	private bool fetch_healthCounter ;
	private bool fetch_energyCounter ;
	private bool fetch_staminaCounter ;
	
	
	/// <summary>
	/// Same role as the other fetch flags, just with an underscore-prefixed name.
	/// </summary>
	private bool _Fetch_healthInterval ;
	private bool _Fetch_staminaInterval ;
	private bool _Fetch_energyInterval ;
	
	
	
	
	/// <summary>
	/// Regeneration counters held as doubles; their setters keep negative values.
	/// </summary>
	private  double healthCounter;
	private  double energyCounter;
	private  double staminaCounter;
	
	
	/// <summary>
	/// Intervals are stored as given, with no range check.
	/// </summary>
	private  int _healthInterval;
	private  int _staminaInterval;
	private  int _energyInterval;
	
	
	private bool fetch_name;
	private bool fetch_gangId;
	/// <summary>
	/// Backs the getByemail property, spelled as it stands.
	/// </summary>
	private bool getByEamil ;
	private bool fetch_email;
	private bool fetch_password;

	
	
	/// <summary>
	/// One last-request time per stat, kept apart from the general LastRequestedTime.
	/// </summary>
	private DateTime last_requestedtime_energy;
	private DateTime last_requestedtime_stamina;
	private DateTime last_requestedtime_health;
	
	
	
	private bool fetch_lastRequestedTime ;
	private bool fetch_appType ;
	private bool fetch_buildType ;
	
	private long _killPoints;
	private bool fetch_killPoints ;
	private string sessionid;
	
	private int _gold;
	private bool fetch_gold ;
	private bool fetch_experiencePoints ;





	/// <summary>
	/// Plain store with no null or empty check.
	/// </summary>
	public string name {
		get { 
			return _name; 
		} 
		set { _name=value;}
	}


	public string imei {
		get { 
			return _imei; 
		} 
		set  {
			 _imei=value;
		}
	}


	public bool Fetch_cashInHand {
		get {
			return fetch_cashInHand;
		}
		set {
			fetch_cashInHand = value;
		}
	}





	public bool Fetch_currentEnergy {
		get {
			return fetch_currentEnergy;
		}
		set {
			fetch_currentEnergy = value;
		}
	}




	public bool Fetch_currentHealth {
		get {
			return fetch_currentHealth;
		}
		set {
			fetch_currentHealth = value;
		}
	}




	public bool Fetch_currentStamina {
		get {
			return fetch_currentStamina;
		}
		set {
			fetch_currentStamina = value;
		}
	}


	
	
	public bool Fetch_maxEnergy {
		get {
			return fetch_maxEnergy;
		}
		set {
			fetch_maxEnergy = value;
		}
	}
	
	
	
	
	public bool Fetch_maxHealth {
		get {
			return fetch_maxHealth;
		}
		set {
			fetch_maxHealth = value;
		}
	}




	public bool Fetch_maxStamina {
		get
		 {
			return fetch_maxStamina;
		}
		set {
			fetch_maxStamina = value;
		}
	}
	
	
	
	public bool Fetch_healthCounter {
		
		get
		{
			return fetch_healthCounter;
		}
		
		set
		{
			fetch_healthCounter = value;
		}
	}
	
	
	public bool Fetch_energyCounter {
		
		get {
			return fetch_energyCounter;
		}

		set {
			fetch_energyCounter= value;
		}
	}



	public bool Fetch_staminaCounter {
		get {
			return fetch_staminaCounter;
		}
		set {
			fetch_staminaCounter = value;
		}
	}



	public bool Fetch_healthInterval {
		get {
			return _Fetch_healthInterval;
		}
		set {
			_Fetch_healthInterval = value;
		}
	}



	public bool Fetch_staminaInterval {
		get {
			return _Fetch_staminaInterval;
		}
		set {
			_Fetch_staminaInterval = value;
		}
	}



	public bool Fetch_energyInterval {
		get {
			return _Fetch_energyInterval;
		}
		set {
			_Fetch_energyInterval = value;
		}
	}



	
	/// <summary>
	/// The value is assigned before the check, so -2.5 is stored and returned by the getter. The
	/// exception is caught inside the same setter and its message dropped, so the setter never
	/// throws to callers.
	/// </summary>
	public double HealthCounter {
		
		get {
			return healthCounter;
		}
		set {
			try
			{
		
				healthCounter = value;

				if (healthCounter < 0.0)
				{	throw new Exception("healthCounter missing...");}
			}
			catch(Exception e)
			{	string str =e.Message;}
		}
	}


	/// <summary>
	/// Same store-then-check pattern as HealthCounter: a negative value is kept.
	/// </summary>
	public double EnergyCounter {
		get
		{
		    return energyCounter;
		}
		
		set
		{
		
			try
			{
			
				energyCounter = value;
			
				if (energyCounter < 0.0)
				{	throw new Exception("energyCounter missing...");}
			}
			catch(Exception e)
			{	string str =e.Message;}
		}
	}



	/// <summary>
	/// Same pattern as the other counters; negatives are stored.
	/// </summary>
	public double StaminaCounter {
		
		get {
			return staminaCounter;
		}
		set
		{
		
			try
			{
	
				staminaCounter = value;
		
				if (staminaCounter < 0.0) 
				{	throw new Exception("staminaCounter missing...");}
			}
			catch(Exception e)
			{	string str =e.Message;}
		}
	}



	/// <summary>
	/// Zero passes the check, and -1 is stored as well because assignment comes first.
	/// </summary>
	public  int CurrentEnergy {
		get {
			return currentEnergy;
		}
		set {
			try {
			
				currentEnergy = value;
			
				if (currentEnergy < 0) {
					throw new Exception ("currentEnergy missing...");
				}
			} catch (Exception e) {
				string str = e.Message;
			}
		}
	}






	/// <summary>
	/// DefaultValue is metadata for System.ComponentModel consumers only and does not set the
	/// field, which starts at 0 like the other ints.
	/// </summary>
	[DefaultValue(-1)]
	public  int CurrentHealth {
		
		get {
			return currentHealth;
		}
		set {
			try {
			
				currentHealth = value;
			
				if (currentHealth < 0) {
					throw new Exception ("currentHealth missing...");
				}
			} catch (Exception e) {
				string str = e.Message;
			}
		}
	}



	
	public  int CurrentStamina {
		get {
			return currentStamina;
		}

		set {
			try {
			
				currentStamina = value;
			
				if (currentStamina < 0) {
					throw new Exception ("currentStamina missing...");
				}
			} catch (Exception e) {
				string str = e.Message;
			}
		}
	}

	
	
	
	/// <summary>
	/// Unlike MaxStamina, this setter has no negative check.
	/// </summary>
	public  int MaxEnergy {
		get {
			return maxEnergy;
		}
		set {
			maxEnergy = value;
		}
	}


	
	
	/// <summary>
	/// Stored as given, with no negative check.
	/// </summary>
	public  int MaxHealth {
		get {
			return maxHealth;
		}
		set {
			maxHealth = value;
		}
	}


	
	/// <summary>
	/// Store-then-check like the counters: a negative maximum is kept.
	/// </summary>
	public  int MaxStamina {
		get {
			return maxStamina;
		}
		set {
			try
			{
			
				maxStamina = value;
			
				if (maxStamina < 0) 
				{	throw new Exception("maxStamina missing...");}
			}
			catch(Exception e)
			{	string str =e.Message;}
		}
	}



	
	
	/// <summary>
	/// Plain store; any int, including 0 or a negative value, is accepted.
	/// </summary>
	public int healthInterval {
		get {
			return _healthInterval;
		}

		set {
			_healthInterval = value;
		}
	}


	public int staminaInterval {
		
		get {
			return _staminaInterval;
		}
		set {
			_staminaInterval = value;
		}
	}


	public int energyInterval {
		get {
			return _energyInterval;
		}
		set {
			_energyInterval = value;
		}
	}



	public bool Fetch_name {
		get {
			return fetch_name;
		}
		set {
			fetch_name = value;
		}
	}


	public bool Fetch_gangId {
		get {
			return fetch_gangId;
		}
		set {
			fetch_gangId = value;
		}
	}
	
	
	
	/// <summary>
	/// A negative id such as -1 is stored and returned despite the check.
	/// </summary>
	public  long GangId {
		get {
			return gangId;
		}
		set {
		
			try
			{
			
				gangId = value;
			
				if (gangId < 0) {
					throw new Exception ("gangId missing...");
				}
			} catch (Exception e) {
				string str = e.Message;
			}
		}
	}
	
	
	
	
	
	
	/// <summary>
	/// Same pattern: negative app types are kept, and the thrown exception never leaves the setter.
	/// </summary>
	public  int AppType {
		get {
			return appType;
		}
		set {
			try
			{
			
				appType = value;
			
				if (appType < 0) 
				{	
					throw new Exception("appType missing...");
				}
			}
			catch(Exception e)
			{
				string str =e.Message;
			}
		}
	}



	
	/// <summary>
	/// Backed by getByEamil; plain store.
	/// </summary>
	public bool getByemail {
		get {
			return getByEamil;
		}

		set {
			getByEamil = value;
		}
	}


	public bool Fetch_email {
		get {
			return fetch_email;
		}
		set {
			fetch_email = value;
		}
	}




	public bool Fetch_password {
		get
		{
			return fetch_password;
		}
		set {
			fetch_password = value;
		}
	}


	public string Email {
		get {
			return email;
		}
		set {
			email = value;
		}
	}




	/// <summary>
	/// Returns and stores the password string exactly as assigned, with no change.
	/// </summary>
	public string Passwrod {
		get {
			return password;
		}
		set {
			password = value;
		}
	}


	
	/// <summary>
	/// Reads as DateTime.MinValue until something sets it, as do the three per-stat times.
	/// </summary>
	public DateTime LastRequestedTime {
		get
		{
			return lastRequestedTime;
		}
		set
		{
			lastRequestedTime = value;
		}
	}
	
	
	
	public DateTime Last_requestedtime_energy {
		
		get {
			return last_requestedtime_energy;
		}
		set {
			last_requestedtime_energy = value;
		}
	}
	public DateTime Last_requestedtime_stamina {
		get {
			return last_requestedtime_stamina;
		}
		set {
			last_requestedtime_stamina = value;
		}
	}
	public DateTime Last_requestedtime_health {
		get {
			return last_requestedtime_health;
		}
		set {
			last_requestedtime_health = value;
		}
	}




	public bool Fetch_lastRequestedTime {
		get {
			return fetch_lastRequestedTime;
		}
		set {
			fetch_lastRequestedTime = value;
		}
	}



	public bool Fetch_appType {
		get {
			return fetch_appType;
		}
		set {
			fetch_appType = value;
		}
	}
	
	public bool Fetch_buildType {
		get {
			return fetch_buildType;
		}
		set {
			fetch_buildType = value;
		}
	}
	
	
	/// <summary>
	/// No negative check here, unlike AppType.
	/// </summary>
	public  int BuildType {
		
		get {
			return buildType;
		}
		set
		{	buildType =value;
		}
	}
	
	
	
	
	
	
	/// <summary>
	/// Cash is held as a double, with no check.
	/// </summary>
	public  double CashInHand {
		get {
			return cashInHand;
		}
		set {
			cashInHand = value;
		}
	}
	
	/// <summary>
	/// Kill points are a long, stored as given.
	/// </summary>
	public  long killPoints {
		get {
			return _killPoints;
		}
		set {
			_killPoints = value;
		}
	}




	public bool Fetch_killPoints {
		get {
			return fetch_killPoints;
		}
		set {
			fetch_killPoints = value;
		}
	}




	/// <summary>
	/// Session id string, stored as given with no null check.
	/// </summary>
	public string Sessionid {
		get {
			return sessionid;
		}
		set {
			sessionid = value;
		}
	}


	/// <summary>
	/// Backed by _gold, a plain store.
	/// </summary>
	public int gold {
		get {
			return _gold;
		}
		set {
			_gold = value;
		}
	}




	public bool Fetch_gold {
		get {
			return fetch_gold;
		}

		set {
			fetch_gold = value;
		}
	}




	private int _experiencePoints;

	/// <summary>
	/// Backed by _experiencePoints, declared just above it.
	/// </summary>
	public int experiencePoints {
		
		get {
			return _experiencePoints;
		}
		set {
			_experiencePoints = value;
		}
	}



	public bool Fetch_experiencePoints {
		get {
			return fetch_experiencePoints;
		}
		set {
			fetch_experiencePoints = value;
		}
	}




	private bool _getByImei;

	/// <summary>
	/// Flag set by callers, stored alongside getByemail.
	/// </summary>
	public bool getByImei {
		get {
			return _getByImei;
		}
		set {
			_getByImei = value;
		}
	}



	bool _isLevelup;
	/// <summary>
	/// Plain flag; the setter is written before the getter, which changes nothing.
	/// </summary>
	public bool isLevelup {
		set {
			_isLevelup = value;
		}
		get {
			return _isLevelup;
		}
	
	
	}




}
