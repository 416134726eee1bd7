// Stand-in for the Unity engine: objects, components and game objects.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal static List<Object> live = new List<Object>();
		bool destroyed;

		public string name;

		public Object() {
			live.Add( this );
		}

		public static implicit operator bool( Object o ) {
			return !ReferenceEquals( o, null ) && !o.destroyed;
		}

		public static Object FindObjectOfType( Type type ) {
			return live.Find( o => type.IsInstanceOfType( o ) );
		}

		public static T Instantiate<T>( T original ) where T : Component {
			return ( T ) new GameObject( original.name ).AddComponent( original.GetType() );
		}

		public static void Destroy( Object o ) {
			// Destruction is immediate here and marks only this object, where Unity waits until
			// the current frame's updates end and also destroys a game object's components and
			// children.
			o.destroyed = true;
			live.Remove( o );
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
	}

	public class Transform : Component {
		public Vector3 position;
		public Transform parent;
	}

	public class GameObject : Object {
		List<Component> components = new List<Component>();

		public bool active = true;
		public Transform transform;

		public GameObject( string name_ ) {
			name = name_;
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component {
			return ( T ) AddComponent( typeof( T ) );
		}

		internal Component AddComponent( Type type ) {
			Component c = ( Component ) Activator.CreateInstance( type );
			c.name = name;
			c.gameObject = this;
			components.Add( c );
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return components.Find( c => c is T ) as T;
		}

		// itself and the objects whose transform.parent is it
		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = new List<T>();
			foreach( Object o in live.ToArray() ) {
				GameObject go = o as GameObject;
				if( go == this || ( go != null && go.transform.parent == transform ) ) {
					found.AddRange( go.components.FindAll( c => c is T ).ConvertAll( c => ( T ) c ) );
				}
			}
			return found.ToArray();
		}

		// calls that method, public or not, on each component that has it
		public void SendMessage( string methodName, object value = null ) {
			// Unlike Unity, inactive objects get the message too, and a method no component has is
			// skipped silently rather than logged as an error.
			foreach( Component c in components.ToArray() ) {
				MethodInfo m = c.GetType().GetMethod( methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
				if( m != null ) {
					m.Invoke( c, m.GetParameters().Length == 0 ? null : new object[] { value } );
				}
			}
		}
	}
}
