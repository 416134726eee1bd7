using UnityEngine;

// The engine's part: messages to every object in the scene, and frames.
public static class Host {
	public static void Send( string methodName, object value = null ) {
		foreach( GameObject go in Resources.FindObjectsOfTypeAll( typeof( GameObject ) ) ) {
			go.SendMessage( methodName, value );
		}
	}

	public static void Frame( float deltaTime ) {
		Time.deltaTime = deltaTime;
		Send( "Update" );
	}

	// frames until the FSM disables itself (or maxFrames ran); the player presses the spin button every two seconds
	public static void PlayRound( ReelControlFSM fsm, int maxFrames ) {
		for( int frame = 0; fsm.enabled && frame < maxFrames; ++frame ) {
			if( !fsm.automaticPlay && frame % 20 == 0 ) {
				fsm.SpinButtonPressed();
			}
			Frame( 0.1f );
		}
	}
}
