// Stand-in for the Unity engine's game services (sign-in, achievements, leaderboards): nothing leaves this machine.
using System;

namespace UnityEngine {
	public class LocalUser {
		public bool authenticated;

		public void Authenticate( Action<bool> callback ) {
			// Sign-in succeeds at once here with no service asked, where in Unity the platform's
			// sign-in decides.
			authenticated = true;
			callback( true );
		}
	}

	public static class Social {
		public static LocalUser localUser = new LocalUser();

		public static void ReportProgress( string achievementID, double progress, Action<bool> callback ) {
			if( localUser.authenticated ) {
				Debug.Log( "Achievement " + achievementID + ": " + progress );
			}
			callback( localUser.authenticated );
		}

		public static void ReportScore( long score, string board, Action<bool> callback ) {
			if( localUser.authenticated ) {
				Debug.Log( "Score " + board + ": " + score );
			}
			callback( localUser.authenticated );
		}
	}
}
