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
}
