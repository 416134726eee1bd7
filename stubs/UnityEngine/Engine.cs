// Stand-in for the Unity engine: resources, log, screen, random, time and player prefs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Resources {
		public static Object[] FindObjectsOfTypeAll( Type type ) {
			return Object.live.FindAll( o => type.IsInstanceOfType( o ) ).ToArray();
		}

		// Resources/<path>.txt beside the program
		public static T Load<T>( string path ) where T : Object {
			string file = Path.Combine( AppContext.BaseDirectory, "Resources", path + ".txt" );
			if( !File.Exists( file ) ) {
				return null;
			}
			// Only text files load, as TextAsset; a T that TextAsset can't be cast to gives null,
			// where Unity loads assets of any type.
			return new TextAsset { name = path, text = File.ReadAllText( file ) } as T;
		}
	}

	public static class Debug {
		public static void Log( object message ) {
			Console.WriteLine( message );
		}

		public static void LogWarning( object message ) {
			Console.WriteLine( "Warning: " + message );
		}

		public static void LogError( object message ) {
			Console.WriteLine( "Error: " + message );
		}
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int Range( int min, int max ) {
			return random.Next( min, max );
		}
	}

	public static class Time {
		/// <summary>
		/// A plain field that Host.Frame sets, where Unity's deltaTime is read-only and set by the
		/// engine each frame.
		/// </summary>
		public static float deltaTime;
	}

	// kept in memory; Save writes them to a file beside the program, the first use reads it back
	public static class PlayerPrefs {
		static string file = Path.Combine( AppContext.BaseDirectory, "PlayerPrefs.txt" );
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs {
			get {
				if( prefs == null ) {
					prefs = new Dictionary<string, string>();
					if( File.Exists( file ) ) {
						foreach( string line in File.ReadAllLines( file ) ) {
							string[] kv = line.Split( '\t' );
							prefs[ kv[ 0 ] ] = kv[ 1 ];
						}
					}
				}
				return prefs;
			}
		}

		public static void SetInt( string key, int value ) {
			Prefs[ key ] = value.ToString();
		}

		public static int GetInt( string key, int defaultValue = 0 ) {
			string value;
			return Prefs.TryGetValue( key, out value ) ? int.Parse( value ) : defaultValue;
		}

		public static bool HasKey( string key ) {
			return Prefs.ContainsKey( key );
		}

		public static void SetString( string key, string value ) {
			Prefs[ key ] = value;
		}

		public static string GetString( string key ) {
			string value;
			return Prefs.TryGetValue( key, out value ) ? value : string.Empty;
		}

		public static void DeleteKey( string key ) {
			Prefs.Remove( key );
		}

		public static void DeleteAll() {
			Prefs.Clear();
		}

		public static void Save() {
			List<string> lines = new List<string>();
			foreach( KeyValuePair<string, string> kv in Prefs ) {
				lines.Add( kv.Key + "\t" + kv.Value );
			}
			File.WriteAllLines( file, lines );
		}
	}
}
