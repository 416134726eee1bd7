/*
 * Builds the scene through Scene and sets the round from the arguments. It then drives the round
 * through Host: Awake goes to every object, then Start, then frames until the component disables
 * itself, then a pause message. It prints the records read from the game center before and after
 * the round.
 */
using System;
using UnityEngine;

// Plays one free-spin round: example [freeSpins] [--auto] [--moon]
public static class Program {
	public static void Main( string[] args ) {
		CALRERAGameCenter gc = Scene.BuildGameCenter();
		WitchFreeSpinFSM fsm = Scene.BuildFreeSpinFSM<WitchFreeSpinFSM>();
		// A first argument that isn't a number makes int.Parse throw.
		fsm.numFreeSpins = args.Length > 0 && !args[ 0 ].StartsWith( "--" ) ? int.Parse( args[ 0 ] ) : 10;
		fsm.automaticPlay = Array.IndexOf( args, "--auto" ) >= 0;
		fsm.ForceMoon = Array.IndexOf( args, "--moon" ) >= 0;

		Host.Send( "Awake" );
		Host.Send( "Start" );
		Console.WriteLine( "records before the round: " + Records( gc ) );

		Host.PlayRound( fsm, int.MaxValue );
		Host.Send( "OnApplicationPause", true );

		Console.WriteLine( "credits won: " + fsm.GetCreditsWon() );
		Console.WriteLine( "records after the round: " + Records( gc ) );
	}

	static string Records( CALRERAGameCenter gc ) {
		int achievements = 0;
		foreach( SpriteGameObject sgb in gc.achievementArr ) {
			achievements += sgb.gameObject.active ? 1 : 0;
		}
		return "big win " + gc.bigWinText.text + ", most free spins " + CALRERAGameCenter.GetInt64( "wg_free_maximum_freespin" ) +
			", achievements shown " + achievements;
	}
}
