// Stand-in for the Unity engine: vectors, display and effect components, assets.
namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2( float x_, float y_ ) {
			x = x_;
			y = y_;
		}

		public static Vector2 zero {
			get { return new Vector2( 0, 0 ); }
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3( float x_, float y_, float z_ ) {
			x = x_;
			y = y_;
			z = z_;
		}

		public static Vector3 operator +( Vector3 a, Vector3 b ) {
			return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z );
		}
	}

	public enum TextAnchor {
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
	}

	public class TextMesh : Component {
		public string text = string.Empty;
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class ParticleSystem : Component {
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public class Animation : Behaviour {
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
		}
	}

	public class Material : Object {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1.0f;
		public float pitch = 1.0f;
		public bool isPlaying;

		/// <summary>
		/// Nothing sounds here: Play only sets isPlaying when a clip is set, where Unity starts
		/// playback.
		/// </summary>
		public void Play() {
			isPlaying = clip != null;
		}
	}

	public class TextAsset : Object {
		public string text;
	}
}
