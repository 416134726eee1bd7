using System;
using System.Collections.Generic;
using Xunit;

// through the shipped pay table, as WitchFreeSpinFSM.Awake loads it
public class EvaluatorTests : SceneTest {
	Evaluator evr;

	public EvaluatorTests() {
		WitchFreeSpinFSM fsm = Scene.BuildFreeSpinFSM<WitchFreeSpinFSM>();
		Host.Send( "Awake" );
		// The evaluator comes from the FSM's Awake, so every case runs against the shipped pay
		// table.
		evr = fsm.evr;
	}

	Evaluator Show( params int[] stops ) {
		evr.SetStopsAndBet( new List<int>( stops ), 25, 1, 1 );
		return evr;
	}

	[Fact]
	public void ASpinPaysItsLinesFromThePayTable() {
		// H1 for four on line 8, L3 for three on line 16
		LinePayWin[] wins = Show( 22, 15, 17, 38, 24 ).GetLinePayWins();
		Assert.Equal( new[] { 7, 15 }, Array.ConvertAll( wins, w => w.LineIndex ) );
		Assert.Equal( ESymbols.eSymH1, wins[ 0 ].Pay.Symbol );
		Assert.Equal( 4, wins[ 0 ].Pay.MatchLen );
		Assert.Equal( 50, evr.GetCredits( wins[ 0 ] ) );
		Assert.Equal( ESymbols.eSymL3, wins[ 1 ].Pay.Symbol );
		Assert.Equal( 5, evr.GetCredits( wins[ 1 ] ) );
		Assert.Empty( evr.GetScatterPayWins() );
	}

	[Fact]
	public void WildsStandInAndARunNeedsThree() {
		// a wild on reel 0, then H5 H5 on line 9
		LinePayWin win = Assert.Single( Show( 57, 24, 19, 1, 23 ).GetLinePayWins() );
		Assert.Equal( 8, win.LineIndex );
		Assert.Equal( ESymbols.eSymH5, win.Pay.Symbol );
		Assert.Equal( 100, evr.GetCredits( win ) );
		// The wild doubles the H5 pay from 50 to 100, and with the feature off the plain 50 is
		// paid.
		evr.WildMultiplierFeatureEnabled = false;
		Assert.Equal( 50, evr.GetCredits( Assert.Single( evr.GetLinePayWins() ) ) );

		// the top row: Wild Wild Wild WildSpecial pays as wild
		LinePayWin wilds = Array.Find( Show( 40, 20, 10, 50, 0 ).GetLinePayWins(), w => w.LineIndex == 1 );
		Assert.Equal( ESymbols.eSymWild, wilds.Pay.Symbol );
		// There are four symbols but MatchLen is 3, because the WildSpecial does not extend the
		// wild run.
		Assert.Equal( 3, wilds.Pay.MatchLen );

		// the middle row L1 L1 H2 breaks before three
		Assert.Empty( Show( 12, 7, 48, 15, 59 ).GetLinePayWins() );
	}

	[Fact]
	public void ScattersCountAnywhereAndCheckTheLastReel() {
		// two FreeSpin scatters are one short
		Assert.Empty( Show( 54, 4, 11, 36, 27 ).GetScatterPayWins() );

		ScatterPayWin bucket = Assert.Single( Show( 16, 38, 57, 28, 37 ).GetScatterPayWins() );
		Assert.Equal( "BucketBonus", bucket.ScatterPay.BonusName );
		// Only two symbols match, yet the last-reel requirement is met.
		Assert.Equal( 2, bucket.NumSymbolsMatched );
		Assert.True( bucket.RequiredLastSymbolMatched );

		// no Bonus4 on the last reel
		Assert.False( Assert.Single( Show( 27, 13, 27, 20, 5 ).GetScatterPayWins() ).RequiredLastSymbolMatched );
	}

	[Fact]
	public void TheCheatStopsShowWhatTheirCommentsSay() {
		KeyValuePair<int, int> at;
		Show( 7, 54, 32, 18, 0 );
		// Reels here are zero-based.
		Assert.True( evr.HasSymbol( 1, ESymbols.eSymWild, out at ) );
		Assert.True( evr.HasSymbol( 3, ESymbols.eSymWild, out at ) );
		ScatterPayWin freeSpin = evr.GetScatterPayWins()[ 0 ];
		Assert.Equal( ReelControlFSM.cFreeSpinBonusName, freeSpin.ScatterPay.BonusName );
		Assert.Equal( 3, freeSpin.NumSymbolsMatched );
		Assert.Equal( 50, evr.GetCredits( freeSpin ) );

		Show( 0, 0, 0, 29, 0 );
		Assert.True( evr.HasSymbol( 3, ESymbols.eSymWild, out at ) );
	}
}
