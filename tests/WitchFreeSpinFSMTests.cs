using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WitchFreeSpinFSMTests : SceneTest {
	ChosenStopsFSM fsm = Scene.BuildFreeSpinFSM<ChosenStopsFSM>();

	[Fact]
	public void ARoundOfPressesPaysItsWinsAndEnds() {
		fsm.numFreeSpins = 3;
		// M3 on line 11 for 15; nothing; H5 with a wild on line 9 for 2 x 50
		fsm.chosen.Enqueue( new[] { 28, 39, 41, 11, 14 } );
		fsm.chosen.Enqueue( new[] { 12, 7, 48, 15, 59 } );
		fsm.chosen.Enqueue( new[] { 57, 24, 19, 1, 23 } );
		Begin();
		PlayRound( fsm );
		Assert.False( fsm.enabled );
		Assert.Equal( 3, fsm.played.Count );
		Assert.Equal( 0, fsm.numFreeSpins );
		// 15 + 0 + 100 = 115.
		Assert.Equal( 115, fsm.GetCreditsWon() );
	}

	[Fact]
	public void APressDuringTheSpinStopsIt() {
		fsm.numFreeSpins = 1;
		// The spin time is far beyond the three seconds of Spin, so only the second press can stop
		// the reels.
		fsm.spinTime = 100.0f;
		fsm.chosen.Enqueue( new[] { 12, 7, 48, 15, 59 } );
		Begin();
		fsm.SpinButtonPressed();
		// Two frames let the spin start before Spin presses again.
		Host.Frame( 0.1f );
		Host.Frame( 0.1f );
		Spin( fsm );
		Assert.False( fsm.enabled );
	}

	[Fact]
	public void ThreeFreeSpinScattersAddFreeSpins() {
		fsm.numFreeSpins = 1;
		fsm.ForceRetrigger = true;
		// All reels stay as spun, so ForceRetrigger alone must land the three FreeSpin scatters.
		fsm.chosen.Enqueue( new[] { -1, -1, -1, -1, -1 } );
		Begin();
		Spin( fsm );
		Assert.Equal( 5, fsm.numFreeSpins );
		Assert.True( fsm.freeSpinGameObject.GetComponent<Animation>().isPlaying );
		Assert.Equal( "gemGlowvC", fsm.soundMgr.GetComponent<AudioSource>().clip.name );
	}

	[Fact]
	public void ForceMoonLocksWildReelsUntilASpinWithoutWin() {
		fsm.numFreeSpins = 3;
		fsm.ForceMoon = true;
		// reel 1 is forced to a wild, then reel 3; nothing pays
		fsm.chosen.Enqueue( new[] { 0, -1, 0, 0, 0 } );
		fsm.chosen.Enqueue( new[] { 0, -1, 0, -1, 0 } );
		fsm.chosen.Enqueue( new[] { 0, -1, 0, -1, 0 } );
		Begin();
		Spin( fsm );
		Assert.Equal( new[] { 1 }, fsm.LockedReels );
		Spin( fsm );
		// The locked reel keeps its wild stop, 54, into the next spin.
		Assert.Equal( 54, fsm.played[ 1 ][ 1 ] );
		Assert.Equal( new[] { 1, 3 }, fsm.LockedReels );
		Spin( fsm );
		// Reels 1 and 3 stay locked and the rest repeat, so the third spin matches the second;
		// with no win the locks then clear.
		Assert.Equal( fsm.played[ 1 ], fsm.played[ 2 ] );
		Assert.Empty( fsm.LockedReels );
	}

	[Fact]
	public void ABucketBonusTurnsWildSpecialsIntoWildsAndPays() {
		fsm.numFreeSpins = 1;
		// WildSpecial on reels 1 and 2, Bonus4 on reel 4; no line pays until they turn wild
		fsm.chosen.Enqueue( new[] { 16, 38, 57, 28, 37 } );
		Begin();
		PlayRound( fsm );
		Assert.Empty( fsm.evr.GetSymbols( ESymbols.eSymWildSpecial ) );
		Assert.Contains( new KeyValuePair<int, int>( 1, 0 ), fsm.evr.GetSymbols( ESymbols.eSymWild ) );
		Assert.Contains( new KeyValuePair<int, int>( 2, 1 ), fsm.evr.GetSymbols( ESymbols.eSymWild ) );
		// M2 for four, M1 for four, M3 for three, each x2
		Assert.Equal( 120, fsm.GetCreditsWon() );
	}
}
