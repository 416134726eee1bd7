/*
 * Tests the game-center records, achievements and rate-me nag, each from empty PlayerPrefs and a
 * signed-out local user. Values are read through the static 64-bit helpers, and a second Awake
 * stands for the next launch reloading what the first stored.
 */
using UnityEngine;
using Xunit;

public class CALRERAGameCenterTests : SceneTest {
	CALRERAGameCenter gc;

	/// <summary>
	/// Prefs are cleared and sign-in turned off before the object is built and woken, so Awake sees
	/// a first run.
	/// </summary>
	public CALRERAGameCenterTests() {
		PlayerPrefs.DeleteAll();
		Social.localUser.authenticated = false;
		gc = Scene.BuildGameCenter();
		Host.Send( "Awake" );
	}

	[Fact]
	public void TheFirstRunInitialisesEveryKeyAndTheNextLoadsThem() {
		// Each of the eleven symbols has a plain key and a key prefixed with 1_.
		foreach( string sym in new[] { "lp1", "lp2", "lp3", "mp1", "mp2", "mp3", "hp1", "hp2", "hp3", "hp4", "hp5" } ) {
			Assert.True( CALRERAGameCenter.HasInt64( "wg_free_five_" + sym ) );
			Assert.True( CALRERAGameCenter.HasInt64( "1_wg_free_five_" + sym ) );
		}
		foreach( string score in new[] { "big_win", "maximum_freespin", "buffalo_multiplier", "royal", "credits_in", "credits_won", "rate_me_disabled" } ) {
			Assert.True( CALRERAGameCenter.HasInt64( "wg_free_" + score ) );
		}
		gc.PostBigWin( 300 );
		// The label can only show 300 after this Awake if the record was stored and reloaded.
		Host.Send( "Awake" );
		Assert.Equal( "300 credits.", gc.bigWinText.text );
	}

	[Fact]
	public void AnAchievementPopsUpOnceAndH5KeepsTheBiggestMultiplier() {
		Assert.True( gc.PostAchievement( ESymbols.eSymL1 ) );
		Assert.False( gc.PostAchievement( ESymbols.eSymL1 ) );
		Assert.True( gc.achievementArr[ 0 ].gameObject.active );
		// For H5 the result follows the multiplier: 3 is new, 2 is below it, 5 raises it.
		Assert.True( gc.PostAchievement( ESymbols.eSymH5, 3 ) );
		Assert.False( gc.PostAchievement( ESymbols.eSymH5, 2 ) );
		Assert.True( gc.PostAchievement( ESymbols.eSymH5, 5 ) );
		Assert.Equal( "5X", gc.biggestBuffaloMultiplierText.text );
		// one-line achievements are H3..H5 only
		Assert.False( gc.PostOneLineAchievement( ESymbols.eSymH2 ) );
		Assert.True( gc.PostOneLineAchievement( ESymbols.eSymH3 ) );
	}

	[Fact]
	public void RecordsKeepOnlyAHigherValue() {
		Assert.True( gc.PostBigWin( 500 ) );
		Assert.False( gc.PostBigWin( 400 ) );
		Assert.Equal( "500 credits.", gc.bigWinText.text );
		Assert.True( gc.PostTotalBonusFreeSpins( 12 ) );
		// An equal value is not higher, so the second post of 12 returns false.
		Assert.False( gc.PostTotalBonusFreeSpins( 12 ) );
	}

	[Fact]
	public void PostsBeforeSignInStayDirtyUntilStartSignsIn() {
		gc.PostBigWin( 500 );
		gc.PostAchievement( ESymbols.eSymM1 );
		Assert.Equal( 1, PlayerPrefs.GetInt( "wg_free_big_win_dirty" ) );
		Assert.Equal( 1, PlayerPrefs.GetInt( "wg_free_five_mp1_dirty" ) );
		Assert.False( gc.IsPlayerLoggedIn() );
		// Start signs the user in and clears both dirty flags the posts left at 1.
		Host.Send( "Start" );
		Assert.True( gc.IsPlayerLoggedIn() );
		Assert.Equal( 0, PlayerPrefs.GetInt( "wg_free_big_win_dirty" ) );
		Assert.Equal( 0, PlayerPrefs.GetInt( "wg_free_five_mp1_dirty" ) );
	}

	[Fact]
	public void TheRateMeNagComesBackAfterTheOffset() {
		Assert.False( gc.RateMe() );
		// 200000 credits in turns the nag on; after the reset another 400000 brings it back, and
		// disabling stops it.
		gc.PostCreditsInOut( 200000, 0 );
		Assert.True( gc.RateMe() );
		gc.ResetRateMeNag();
		Assert.False( gc.RateMe() );
		gc.PostCreditsInOut( 400000, 0 );
		Assert.True( gc.RateMe() );
		gc.DisableRateMe();
		Assert.False( gc.RateMe() );
	}

	[Fact]
	public void SixtyFourBitValuesSurvive() {
		// 0x123456789A needs more than 32 bits, so the read-back only matches if the whole value
		// round-trips.
		CALRERAGameCenter.SetInt64( "big", 0x123456789AL );
		CALRERAGameCenter.SetInt64( "negative", -5 );
		Assert.Equal( 0x123456789AL, CALRERAGameCenter.GetInt64( "big" ) );
		Assert.Equal( -5, CALRERAGameCenter.GetInt64( "negative" ) );
	}

	[Fact]
	public void AnAutomaticRoundRaisesItsRecords() {
		ChosenStopsFSM fsm = Scene.BuildFreeSpinFSM<ChosenStopsFSM>();
		fsm.numFreeSpins = 2;
		fsm.automaticPlay = true;
		// M3 on line 11 for 15; M3 for five on line 13 for 75
		fsm.chosen.Enqueue( new[] { 28, 39, 41, 11, 14 } );
		fsm.chosen.Enqueue( new[] { 8, 38, 20, 58, 44 } );
		Begin();
		PlayRound( fsm );
		Assert.False( fsm.enabled );
		// 15 plus 75 from the two spins gives the 90 recorded as the big win.
		Assert.Equal( "90 credits.", gc.bigWinText.text );
		Assert.Equal( 2, CALRERAGameCenter.GetInt64( "wg_free_maximum_freespin" ) );
		Assert.True( gc.achievementArr[ 5 ].gameObject.active );
	}
}
