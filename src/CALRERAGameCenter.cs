/*
 * Keeps the player's slot-game achievement counts and best scores in PlayerPrefs and mirrors them
 * to Unity's Social platform. Awake builds the symbol-to-key map, zeroes the stored values when
 * any symbol key is missing, then loads every value and refreshes the on-screen sprites and text.
 * Game code calls the public Post methods, which bump or replace a CountSent and set its dirty
 * flag. PostDirtyAchievments then reports each dirty value and writes it back to prefs, and the
 * success callbacks clear dirty in memory. Counts are split across two int prefs keys with _low
 * and _high suffixes, and one count serves as the credits-in threshold for a rate prompt.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class CALRERAGameCenter : MonoBehaviour
{
	/// <summary>
	/// Every stored key and reported ID is built from this prefix, so changing it leaves values
	/// saved under the old keys unread.
	/// </summary>
	const string kGamePrefix = "wg_free";	
	/// <summary>
	/// Prepended to a symbol's key for its one-line variant; achievementFinishedStoring strips it
	/// to tell which of the two maps a reported name belongs to.
	/// </summary>
	const string kOneLinePrefix = "1_";			
	/// <summary>
	/// Appended to a key to name the int pref that holds that value's dirty flag as 1 or 0.
	/// </summary>
	const string kDirtyString = "_dirty";
	
	const string kHighestWin = kGamePrefix + "_big_win";
	const string kHighestFreeSpins = kGamePrefix + "_maximum_freespin";
	const string kHighestMultiplier = kGamePrefix + "_buffalo_multiplier";
	const string kHighestRoyal = kGamePrefix + "_royal";
	const string kCreditsIn = kGamePrefix + "_credits_in";			//How many credits a player has paid in with real $
	const string kCreditsOut = kGamePrefix + "_credits_won";		//How many credits a player has won. (didn't pay for)
	const string kRateMeDisabled = kGamePrefix + "_rate_me_disabled";
	/// <summary>
	/// Used both as the initial rate threshold and as the gap ResetRateMeNag adds to the current
	/// credits-in.
	/// </summary>
	const int kRateMeNagOffset = 200000;	//Amount of credits to play after a rate me nag. (until the nag is popped again.
	
	bool playerLoggedIn;
	
	/// <summary>
	/// Value type, so map entries are replaced with a new CountSent rather than edited through the
	/// dictionary indexer.
	/// </summary>
	struct CountSent{
		public long count;		//Number of times achieved.
		public bool dirty;		//Whether the local value is ahead of cloud

		public CountSent( long c, bool d ) {
			count =c ;
			dirty = d;
		}
	}	
	CountSent highestWin;
	CountSent highestFreeSpins;
	CountSent highestMultiplier;
	CountSent highestRoyal;		//Highest royal flush dealt.
	CountSent highestCreditsIn, highestCreditsOut;
	/// <summary>
	/// Its count is a credits-in threshold, not an achievement; it is saved to prefs but never
	/// reported by PostDirtyAchievments.
	/// </summary>
	CountSent rateMeDisabled;

	Dictionary<ESymbols, CountSent> achievementMap;		//Contains counts and dirty flag
	Dictionary<ESymbols, CountSent> oneLineAchievementMap;		//Contains counts and dirty flag
	Dictionary<ESymbols, string> symbolAchievementStringMap;	//Convert from a symbol enum to a string.

	/// <summary>
	/// Slots 0-10 hold one sprite per symbol in ESymbolToStringIndex order; one-line achievements
	/// use that index plus 3, so slots 11-13 for eSymH3 to eSymH5.
	/// </summary>
	public SpriteGameObject[] achievementArr;
	public TextMesh bigWinText;
	public TextMesh biggestBuffaloMultiplierText;
	public TextMesh biggestRoyalFlushText;

	private string storeName = "MARKET";
	private string skuName = "WG";
	private string gameName = "com.pelrino.wolfgoldfree";

	
//////////////////////////////////////////////////////////////////////////////////////
	
	public static CALRERAGameCenter FindMgr() {
		// Returns null when no CALRERAGameCenter is in the scene.
		return FindObjectOfType(typeof(CALRERAGameCenter)) as CALRERAGameCenter;
	}

	/// <summary>
	/// Only a successful report clears the entry's dirty flag, and only in memory.
	/// </summary>
	void ReportAchievement( string aname, float val ) {
		Social.ReportProgress( aname, val, ( bool success ) => {
			if( success ) {
				achievementFinishedStoring( aname );
			}
		} );
	}

	void ReportScore( long val, string rname ) {
		Social.ReportScore( val, rname, ( bool success ) => {
			if( success ) {
				scoreFinishedStoring( rname );
			}
		} );
	}
	
	void PostDirtyAchievments() {

		// Iterates a copy because the success callback may assign into achievementMap during
		// ReportAchievement, and assigning into a dictionary while enumerating it can throw.
		foreach( KeyValuePair<ESymbols, CountSent> kv in new List<KeyValuePair<ESymbols, CountSent>>( achievementMap ) ) {
			if( kv.Value.count > 0 ) {
				if( kv.Value.dirty ) {
					// 100 is full completion, so each unlock is reported as complete whatever its
					// count.
					ReportAchievement( symbolAchievementStringMap[ kv.Key ] , 100 );
					// Reads the map again rather than kv.Value, so if the success callback already
					// ran the saved flag is clear; otherwise the dirty flag is saved and the entry
					// is posted again later.
					StoreToPrefs( symbolAchievementStringMap[ kv.Key ], achievementMap[ kv.Key ] );
				}
			}
		}

		foreach( KeyValuePair<ESymbols, CountSent> kv in new List<KeyValuePair<ESymbols, CountSent>>( oneLineAchievementMap ) ) {
			{
				if( kv.Value.count > 0 ) {
					if( kv.Value.dirty ) {
						string postStr = kOneLinePrefix + symbolAchievementStringMap[ kv.Key ];
						ReportAchievement( postStr, 100 );
						StoreToPrefs( postStr, oneLineAchievementMap[ kv.Key ] );
					}
				}
			}
		}
				
		// Scores are sent only when positive; credits in and out below skip that check, so a dirty
		// zero is still reported.
		if( highestFreeSpins.count > 0 && highestFreeSpins.dirty ) {
			ReportScore( highestFreeSpins.count, kHighestFreeSpins );
			StoreToPrefs( kHighestFreeSpins, highestFreeSpins );
		}
		if( highestWin.count > 0 && highestWin.dirty ) {
			ReportScore( highestWin.count, kHighestWin );
			StoreToPrefs( kHighestWin, highestWin );
		}
		if (highestMultiplier.count > 0 && highestMultiplier.dirty) {
			ReportScore(highestMultiplier.count, kHighestMultiplier);
			StoreToPrefs( kHighestMultiplier, highestMultiplier );
		}
		if (highestRoyal.count > 0 && highestRoyal.dirty) {
			ReportScore(highestRoyal.count, kHighestRoyal );
			StoreToPrefs( kHighestRoyal, highestRoyal );
		}
		if( highestCreditsIn.dirty ) {
			ReportScore( highestCreditsIn.count, kCreditsIn );
			StoreToPrefs( kCreditsIn, highestCreditsIn );
		}
		if( highestCreditsOut.dirty ) {
			ReportScore( highestCreditsOut.count, kCreditsOut );
			StoreToPrefs( kCreditsOut, highestCreditsOut );
		}
	}
	
	/// <summary>
	/// Writes the count as two 32-bit halves plus a separate dirty int but does not call
	/// PlayerPrefs.Save; that happens on pause or in DeleteKey64.
	/// </summary>
	void StoreToPrefs( string keyName, CountSent cs ) {
		string dirtyStrKey = keyName + kDirtyString;
		SetInt64( keyName, cs.count );
		PlayerPrefs.SetInt( dirtyStrKey, ( cs.dirty ? 1 : 0 ) );
	}
	
	/// <summary>
	/// Missing keys read as count 0 and not dirty, since both reads default to zero.
	/// </summary>
	CountSent GetFromPrefs( string keyName ) {
		string dirtyStrKey = keyName + kDirtyString;
		int dirtyNumber = PlayerPrefs.GetInt( dirtyStrKey );
		long achivementCount = CALRERAGameCenter.GetInt64(keyName, 0);
		return new CountSent( achivementCount, ( dirtyNumber != 0 ) ) ;
	}
	
	bool HasValidPrefs( string keyName ) {
		return HasInt64( keyName );
	}	

	public static bool HasKey32( string keyName ) {
		return PlayerPrefs.HasKey( keyName );
	}
	
	/// <summary>
	/// A value counts as present only when both halves exist; HasInt64 makes the same check.
	/// </summary>
	public static bool HasKey64( string keyName ) {
		string lowStr = keyName + "_low";
		string highStr = keyName + "_high";
		return PlayerPrefs.HasKey( lowStr ) && PlayerPrefs.HasKey( highStr );
	}
	
	public static void SetString( string keyName, string val ) {
		PlayerPrefs.SetString( keyName, val );
	}

	public static string GetString( string keyName ) {
		return PlayerPrefs.GetString( keyName );
	}
	
	public static void SetInt64( string keyName, long val ) {
		string lowStr = keyName + "_low";
		string highStr = keyName + "_high";
		
		// Example: 3000000000 has low half 0xB2D05E00, which the cast stores as the int
		// -1294967296, and high half 0.
		PlayerPrefs.SetInt( lowStr, ( int ) ( val & 0xffffffff ) );
		PlayerPrefs.SetInt( highStr, ( int )( ( val >> 32 ) & 0xffffffff  ) );
	}
	
	public static void DeleteKey64( string keyName ) {
		string lowStr = keyName + "_low";
		string highStr = keyName + "_high";
		PlayerPrefs.DeleteKey( lowStr );
		PlayerPrefs.DeleteKey( highStr );
		PlayerPrefs.Save();
	}
	
	public static long GetInt64( string keyName, long defVal = 0 ) {
		string lowStr = keyName + "_low";
		string highStr = keyName + "_high";
		
		// The mask undoes sign extension, so the stored -1294967296 reads back as 3000000000
		// before the high half is shifted in above it.
		long low = PlayerPrefs.GetInt( lowStr, (int) ( defVal & 0xffffffff ) ) & 0xffffffff;
		long high = PlayerPrefs.GetInt( highStr, (int) ( defVal >> 32 ) ) & 0xffffffff;
		return high << 32 | low;
	}
	
	public static void SetInt32( string keyName, int val ) {
		PlayerPrefs.SetInt( keyName, val );
	}
	
	public static int GetInt32( string keyName, int defVal = 0 ) {
		return PlayerPrefs.GetInt( keyName, defVal );
	}

	

	public static void SetBool( string keyName, bool val ) {
		PlayerPrefs.SetInt( keyName,  val ? 1 : 0 );
	}
	
	public static bool GetBool( string keyName, bool defVal ) {
		return ( PlayerPrefs.GetInt( keyName, defVal ? 1 : 0 ) != 0 );
	}
	
	
	public static bool HasInt64( string keyName ) {
		string lowStr = keyName + "_low";
		string highStr = keyName + "_high";
		return PlayerPrefs.HasKey( lowStr ) && PlayerPrefs.HasKey( highStr );
	}
	
	/// <summary>
	/// Overwrites every stored count with zero, including best scores and credits, and sets the
	/// rate threshold to kRateMeNagOffset; Awake calls it only when some symbol key is missing.
	/// </summary>
	void InitAchievments() {
		foreach( KeyValuePair<ESymbols, string> kv in symbolAchievementStringMap )   {
			{
				StoreToPrefs( kv.Value, new CountSent( 0, false ) );
				StoreToPrefs( kOneLinePrefix + kv.Value, new CountSent( 0, false ) );

			}
		}
		highestWin = new CountSent( 0, false );
		highestFreeSpins = new CountSent( 0, false );
		highestMultiplier = new CountSent( 0, false);
		highestRoyal = new CountSent( 0, false);
		highestCreditsIn = new CountSent( 0, false );
		highestCreditsOut = new CountSent( 0, false );
		rateMeDisabled = new CountSent( kRateMeNagOffset, false ); 
	
		StoreToPrefs( kHighestWin, highestWin );
		StoreToPrefs( kHighestFreeSpins, highestFreeSpins );
		StoreToPrefs( kHighestMultiplier, highestMultiplier);
		StoreToPrefs( kHighestRoyal, highestRoyal );
		StoreToPrefs( kCreditsIn, highestCreditsIn );
		StoreToPrefs( kCreditsOut, highestCreditsOut );
		StoreToPrefs( kRateMeDisabled, rateMeDisabled );

	}
	
	
	/// <summary>
	/// Needs InitSymbolToAchievementString first, since it fills the maps created there; it gives
	/// every symbol an entry in both maps, which the Post methods index directly.
	/// </summary>
	void LoadAchievementMap() {

		foreach( KeyValuePair<ESymbols, string> kv in symbolAchievementStringMap ) {
			achievementMap[ kv.Key ] = GetFromPrefs( kv.Value );
			oneLineAchievementMap[ kv.Key ] = GetFromPrefs( kOneLinePrefix + kv.Value );
		}
		highestWin = GetFromPrefs( kHighestWin );
		highestFreeSpins = GetFromPrefs( kHighestFreeSpins );
		highestMultiplier = GetFromPrefs( kHighestMultiplier );
		highestRoyal = GetFromPrefs( kHighestRoyal );
		highestCreditsIn = GetFromPrefs( kCreditsIn );
		highestCreditsOut = GetFromPrefs( kCreditsOut );
		rateMeDisabled = GetFromPrefs( kRateMeDisabled );
		
		HandleAndroidHighScores();
	}
	
	void InitSymbolToAchievementString() {
		// Eleven symbols; a symbol not added here makes the Post methods throw
		// KeyNotFoundException on lookup.
		symbolAchievementStringMap = new Dictionary<ESymbols, string>();

		symbolAchievementStringMap[ ESymbols.eSymL1 ] = kGamePrefix + "_five_lp1";
		symbolAchievementStringMap[ ESymbols.eSymL2 ] = kGamePrefix + "_five_lp2";
		symbolAchievementStringMap[ ESymbols.eSymL3 ] = kGamePrefix + "_five_lp3";
		symbolAchievementStringMap[ ESymbols.eSymM1 ] = kGamePrefix + "_five_mp1";
		symbolAchievementStringMap[ ESymbols.eSymM2 ] = kGamePrefix + "_five_mp2";
		symbolAchievementStringMap[ ESymbols.eSymM3 ] = kGamePrefix + "_five_mp3";
		symbolAchievementStringMap[ ESymbols.eSymH1 ] = kGamePrefix + "_five_hp1";
		symbolAchievementStringMap[ ESymbols.eSymH2 ] = kGamePrefix + "_five_hp2";
		symbolAchievementStringMap[ ESymbols.eSymH3 ] = kGamePrefix + "_five_hp3";
		symbolAchievementStringMap[ ESymbols.eSymH4 ] = kGamePrefix + "_five_hp4";
		symbolAchievementStringMap[ ESymbols.eSymH5 ] = kGamePrefix + "_five_hp5";
		
		
		
		
		achievementMap = new Dictionary<ESymbols, CountSent>();
		oneLineAchievementMap = new Dictionary<ESymbols, CountSent>();

		
		// Every sprite starts hidden; HandleAndroidHighScores later shows only those with a
		// positive count.
		if( achievementArr != null ) {
			foreach( SpriteGameObject sgb in achievementArr ) {
				sgb.gameObject.active = false;
			}
		}
		
		if( bigWinText != null ) {
			bigWinText.text = string.Empty;
		}
		if( biggestBuffaloMultiplierText != null ) {
			biggestBuffaloMultiplierText.text = string.Empty;
		}
		if (biggestRoyalFlushText) {
			biggestRoyalFlushText.text = string.Empty;
		}
	}
	
	/// <summary>
	/// Maps a symbol to its sprite slot; any other value falls through to slot 0.
	/// </summary>
	int ESymbolToStringIndex( ESymbols sym ) {
		switch( sym ) {
		case ESymbols.eSymL1:
			return 0;
		case ESymbols.eSymL2:
			return 1;
		case ESymbols.eSymL3:
			return 2;
		case ESymbols.eSymM1:
			return 3;
		case ESymbols.eSymM2:
			return 4;
		case ESymbols.eSymM3:
			return 5;
		case ESymbols.eSymH1:
			return 6;
		case ESymbols.eSymH2:
			return 7;
		case ESymbols.eSymH3:
			return 8;
		case ESymbols.eSymH4:
			return 9;
		case ESymbols.eSymH5:
			return 10;
		}
		return 0;
	}
	
	public void DisableRateMe() {
		// With the threshold at int.MaxValue, RateMe stays false until credits-in reaches
		// 2147483647.
		rateMeDisabled = new CountSent( int.MaxValue, true );
		StoreToPrefs( kRateMeDisabled, rateMeDisabled );
	}
	
	public bool RateMe() {
		// Example: with the initial threshold of 200000, 199999 credits in gives false and 200000
		// gives true.
		return highestCreditsIn.count >= rateMeDisabled.count;
	}
	
	public void ResetRateMeNag() {
		// Example: with 350000 credits in, the next prompt comes at 550000.
		rateMeDisabled = new CountSent( kRateMeNagOffset + highestCreditsIn.count, true ); 
		StoreToPrefs( kRateMeDisabled, rateMeDisabled );
	}
	
	//Should be called after the achivement map has been loaded
	void HandleAndroidHighScores() {
	
		// Only turns sprites on, never off, so an earned sprite stays shown.
		foreach( KeyValuePair<ESymbols, CountSent> kv in achievementMap ) {
			//Lookup int from Symbol
			int idx = ESymbolToStringIndex( kv.Key );
			if( kv.Value.count > 0 && achievementArr != null && idx < achievementArr.Length) {
				achievementArr[ idx ].gameObject.active = true;
			}
		}
		
		foreach( KeyValuePair<ESymbols, CountSent> kv in oneLineAchievementMap ) {
			//Lookup int from Symbol
			int idx = ESymbolToStringIndex( kv.Key ) + 3;
			if( kv.Value.count > 0 && achievementArr != null && idx < achievementArr.Length) {
				achievementArr[ idx ].gameObject.active = true;
			}
		}
			
			
		// The win text is always written, showing "0 credits." before any win, while the
		// multiplier text stays blank until a multiplier above zero is recorded.
		if( bigWinText != null ) {
			string st = string.Format("{0}", highestWin.count);
			
			bigWinText.text= st + " credits.";
		}
		if( biggestBuffaloMultiplierText != null ) {
			if( highestMultiplier.count > 0) {
				string hstr = string.Format("{0}X", highestMultiplier.count);
			biggestBuffaloMultiplierText.text = hstr;
			}
		}
	}
	
	public bool PostAchievement( ESymbols sym ) {
		// Passes multiplier 0, which never beats a stored multiplier of zero or more, so only the
		// first-hit rule can return true.
		return PostAchievement( sym, 0);
	}
	
	/// <summary>
	/// Returns true when a popup should show: the symbol's first hit, or a new best multiplier on
	/// eSymH5.
	/// </summary>
	public bool PostAchievement( ESymbols sym, int multiplier ) {
		//Achievement count unlimited... post everytime we see it.
		achievementMap[ sym ] = new CountSent( achievementMap[ sym ].count + 1, true );
		
		
		PostDirtyAchievments();
		
		HandleAndroidHighScores();
		
		// Needs its own PostDirtyAchievments, because the earlier call ran before the multiplier
		// record was marked dirty.
		if( sym == ESymbols.eSymH5 && multiplier > highestMultiplier.count) {			
			highestMultiplier.count = multiplier;
			highestMultiplier.dirty = true;
			PostDirtyAchievments();
			
			HandleAndroidHighScores();
			
			//Must be the first one if this is dirty so post this
			return true;
			
		}

		//If this is the first one of each, we should show the popup.
		if( achievementMap[ sym ].count == 1 ) {
			return true;
		}
		return false;
	}
	
	public bool PostOneLineAchievement( ESymbols sym ) {
		// Relies on enum ordering: only values from eSymH3 through eSymH5 count, matching sprite
		// slots 11-13; anything else returns false with no change.
		if( sym < ESymbols.eSymH3 || sym > ESymbols.eSymH5 ){
			return false;
		}

		oneLineAchievementMap[ sym ] = new CountSent( oneLineAchievementMap[ sym ].count + 1, true );
		
		
		PostDirtyAchievments();
		
		HandleAndroidHighScores();
		
		//If this is the first one of each, we should show the popup.
		if( oneLineAchievementMap[ sym ].count == 1 ) {
			return true;
		}
		return false;
	}
	
	public void PostCreditsInOut( long creditsIn, long creditsOut ) {
		// Both values are replaced and marked dirty on every call, even when unchanged, so each
		// call reports both scores.
		highestCreditsIn = new CountSent( creditsIn, true );
		highestCreditsOut = new CountSent( creditsOut, true );
		
		PostDirtyAchievments();
	}
		
	
	public bool PostTotalBonusFreeSpins( int numFreeSpins ) {
		// Only a strictly larger count is a new record; an equal value returns false and posts
		// nothing.
		if( numFreeSpins > highestFreeSpins.count) {
			//Post
			highestFreeSpins = new CountSent( numFreeSpins, true );
			
			PostDirtyAchievments();
			
			HandleAndroidHighScores();

			return true;
		}
		return false;
	}

	
	public bool PostBigWin( long creditWin ) {
		// A win equal to the stored best returns false and posts nothing.
		if( creditWin > highestWin.count ) {
			highestWin = new CountSent( creditWin, true );
			
			PostDirtyAchievments();
			
			HandleAndroidHighScores();
			
			return true;
		}
		return false;
		
	}
	
	/// <summary>
	/// Checks only the symbol keys; the one-line and score keys are not consulted.
	/// </summary>
	bool HasValidAchievementData() {
		foreach( KeyValuePair<ESymbols, string> kv in symbolAchievementStringMap ) {
			if( !HasValidPrefs( kv.Value ) ) {
				return false;
			}
		}
		return true;
	}
	
	
	void Awake() {
		Screen.sleepTimeout = 100000;
		InitSymbolToAchievementString();

		// If any symbol key is missing, all stored values are zeroed before loading.
		if( !HasValidAchievementData() ) {
			InitAchievments();	
		}	
		LoadAchievementMap();
		
	}
	
	void OnApplicationPause( bool paused ) {
		// Flushes prefs on both pause and resume, since the flag is ignored; StoreToPrefs itself
		// never saves.
		PlayerPrefs.Save();
	}
	
	public string StoreName {
		get{ return storeName; }	
	}
	
	public string SkuName {
		get{ return skuName; } 
	}

	public string GameName {
		get{ return gameName; } 
	}

	public bool IsFreeVersion() {
			return true;
		}
	
	public bool IsNook() {
		
		Debug.LogWarning("ISNOOK RV = " + storeName);
		// storeName is private and only set by its initializer, so this and IsGameCircle return
		// false as written, and each call logs a warning.
		return storeName == "NOOK";
	}
	
	public bool IsGameCircle() {
		return storeName == "AMAZON";
	}

	// Use this for initialization
	void Start () {
		
		playerLoggedIn = false;
		// On success, values dirtied while signed out are posted; each Post call also attempts its
		// report without checking login.
		Social.localUser.Authenticate( ( bool success ) => {
			if( success ) {
				playerAuthed();
			}
		} );
	}
	
	void GameCircleScoreSucceededCB( string val ) {
		Debug.LogError( "GameCircleScoreSucceededCB <" + val + ">" );
	}
	void GameCircleScoreFailedCB( string val, string reason) {
		Debug.LogError( "GameCircleScoreFailedCB <" + val + ">,<" + reason + ">" );
	}
	void GameCircleNotReadyCB( string reason) {
		Debug.LogError( "Game Circle Not ready <" + reason + ">"  );
		// Clears the login flag; the succeeded and failed callbacks above only log.
		this.playerLoggedIn = false;
	}
	void GameCircleReadyCB() {
	}
	
	
	public bool IsPlayerLoggedIn() {
		return playerLoggedIn;
	}
	
	/// <summary>
	/// Strips the one-line prefix, finds the symbol whose string matches the rest, and clears dirty
	/// in the matching map; unknown names change nothing.
	/// </summary>
	void achievementFinishedStoring( string achievementName ) {
		ESymbols sym = ESymbols.eInvalid;
		bool isOneLine = false;
		if( achievementName.StartsWith( kOneLinePrefix ) ) {
			achievementName = achievementName.Substring( kOneLinePrefix.Length );
			isOneLine = true;
		}
		foreach( KeyValuePair<ESymbols, string> kv in symbolAchievementStringMap ) {
			if( kv.Value == achievementName ) {
				sym = kv.Key;
				break;
			}
		}
		if( sym != ESymbols.eInvalid ) {
			
			if( isOneLine ) {
				oneLineAchievementMap[ sym ] = new CountSent( oneLineAchievementMap[ sym ].count, false );
			}
			else {
				achievementMap[ sym ] = new CountSent( achievementMap[ sym ].count, false );
			}
		}
	}

	/// <summary>
	/// Clears the in-memory dirty flag of the matching score; unmatched names, including the rate
	/// key, are ignored.
	/// </summary>
	void scoreFinishedStoring( string scoreName ) {
		if( scoreName == kHighestWin ) {
			highestWin.dirty = false;
		}
		else if(scoreName == kHighestMultiplier) {
			highestMultiplier.dirty = false;
		}
		else if (scoreName == kHighestRoyal ) {
			highestRoyal.dirty = false;
		}
		else if( scoreName == kHighestFreeSpins ) {
			highestFreeSpins.dirty = false;
		} 
		else if ( scoreName == kCreditsIn ) {
			highestCreditsIn.dirty = false;
		} 
		else if ( scoreName == kCreditsOut ) {
			highestCreditsOut.dirty = false;
		} 
		}
	
	/// <summary>
	/// Sets the login flag, then flushes anything marked dirty while signed out.
	/// </summary>
	void playerAuthed() {
		Debug.LogError( "PLAYER AUTHED!!!" );
		this.playerLoggedIn = true;	
		PostDirtyAchievments();
	}
}
