using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// the engine stand-in is static state
[assembly: CollectionBehavior( DisableTestParallelization = true )]

// Each test builds its scene with the example's Scene; its objects are destroyed after it.
public abstract class SceneTest : IDisposable {
	public void Dispose() {
		// Everything is destroyed, not only scene objects, so no test sees objects left by
		// another.
		foreach( UnityEngine.Object o in Resources.FindObjectsOfTypeAll( typeof( UnityEngine.Object ) ) ) {
			UnityEngine.Object.Destroy( o );
		}
	}

	protected static void Begin() {
		Host.Send( "Awake" );
		Host.Send( "Start" );
	}

	// one press, then three seconds of frames
	protected static void Spin( ReelControlFSM fsm ) {
		fsm.SpinButtonPressed();
		// 30 frames of 0.1 s make three seconds, and a longer spinTime leaves the reels spinning.
		for( int frame = 0; frame < 30; ++frame ) {
			Host.Frame( 0.1f );
		}
	}

	protected static void PlayRound( ReelControlFSM fsm ) {
		Host.PlayRound( fsm, 10000 );
	}
}

// spins show the stops a test chooses; -1 leaves that reel as spun
public class ChosenStopsFSM : WitchFreeSpinFSM {
	public Queue<int[]> chosen = new Queue<int[]>();
	public List<int[]> played = new List<int[]>();

	public List<int> LockedReels {
		get { return lockedReelList; }
	}

	protected override void CheatCheck( int[] stops ) {
		int[] next = chosen.Dequeue();
		for( int i = 0; i < stops.Length; ++i ) {
			// Negative entries keep the spun stop.
			if( next[ i ] >= 0 ) {
				stops[ i ] = next[ i ];
			}
		}
		// The base check may still change the stops, as ForceMoon does, so played records
		// stopsList after it.
		base.CheatCheck( stops );
		played.Add( stopsList.ToArray() );
	}
}
