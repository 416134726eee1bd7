/*
 * Builds by hand the objects the game reads: a game center with 14 achievement slots and three
 * record texts, and a free-spin FSM with five reels of three symbol transforms, five buckets, a
 * sound manager, a wheel, four wilds, two particle systems and its texts. The type parameter lets
 * a subclass of WitchFreeSpinFSM be built the same way.
 */
using UnityEngine;

// The scene as the Unity inspector would hold it; the art and sounds are blank placeholders.
public static class Scene {
	public static CALRERAGameCenter BuildGameCenter() {
		CALRERAGameCenter gc = new GameObject( "GameCenter" ).AddComponent<CALRERAGameCenter>();
		gc.achievementArr = new SpriteGameObject[ 14 ];
		for( int i = 0; i < gc.achievementArr.Length; ++i ) {
			gc.achievementArr[ i ] = new GameObject( "Achievement" + i ).AddComponent<SpriteGameObject>();
		}
		gc.bigWinText = new GameObject( "BigWinText" ).AddComponent<TextMesh>();
		gc.biggestBuffaloMultiplierText = new GameObject( "BiggestMultiplierText" ).AddComponent<TextMesh>();
		gc.biggestRoyalFlushText = new GameObject( "BiggestRoyalFlushText" ).AddComponent<TextMesh>();
		return gc;
	}

	public static T BuildFreeSpinFSM<T>() where T : WitchFreeSpinFSM {
		T fsm = new GameObject( "WitchFreeSpinFSM" ).AddComponent<T>();
		fsm.rgoList = new ReelGameObject[ 5 ];
		fsm.bucketControllers = new BucketController[ 5 ];
		for( int reel = 0; reel < 5; ++reel ) {
			fsm.rgoList[ reel ] = new GameObject( "Reel" + reel ).AddComponent<ReelGameObject>();
			fsm.rgoList[ reel ].symbolTransforms = new Transform[ 3 ];
			for( int row = 0; row < 3; ++row ) {
				Transform t = new GameObject( "Symbol" + row ).transform;
				// Parenting each symbol to its reel makes it one of the reel's children for
				// GetComponentsInChildren.
				t.parent = fsm.rgoList[ reel ].transform;
				// Reels sit 100 apart across and rows 100 apart downward, so reel 2, row 1 is at
				// (200, -100, 0).
				t.position = new Vector3( reel * 100.0f, row * -100.0f, 0.0f );
				fsm.rgoList[ reel ].symbolTransforms[ row ] = t;
			}
			fsm.bucketControllers[ reel ] = new GameObject( "Bucket" + reel ).AddComponent<BucketController>();
		}

		GameObject sounds = new GameObject( "SoundMgr" );
		// The AudioSource goes on the same object as SoundMgr, which fetches it with GetComponent.
		sounds.AddComponent<AudioSource>();
		fsm.soundMgr = sounds.AddComponent<SoundMgr>();
		// SoundMgr.PlaySound looks clips up by these names.
		fsm.soundMgr.clips = new AudioClip[] { new AudioClip { name = "steam_fx" }, new AudioClip { name = "gemGlowvC" }, new AudioClip { name = "lvl_up" } };
		fsm.spinSounds = new AudioClip[] { new AudioClip { name = "spin" } };

		fsm.wheel = new GameObject( "Wheel" ).AddComponent<WheelSimpleFSM>();
		fsm.activeWilds = new GameObject[ 4 ];
		for( int i = 0; i < fsm.activeWilds.Length; ++i ) {
			fsm.activeWilds[ i ] = new GameObject( "ActiveWild" + i );
			fsm.activeWilds[ i ].AddComponent<Renderer>();
		}
		fsm.steamPrefab = new GameObject( "Steam" ).AddComponent<ParticleSystem>();
		fsm.bucketMagic = new GameObject( "BucketMagic" ).AddComponent<ParticleSystem>();
		fsm.freeSpinGameObject = new GameObject( "FreeSpins" );
		fsm.freeSpinGameObject.AddComponent<Animation>();
		fsm.freeSpinsText = new GameObject( "FreeSpinsText" ).AddComponent<TextMesh>();
		fsm.winText = new GameObject( "WinText" ).AddComponent<TextMesh>();
		fsm.wildMultiplierText = new GameObject( "WildMultiplierText" ).AddComponent<TextMesh>();
		return fsm;
	}
}
