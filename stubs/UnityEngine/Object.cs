// Stand-in for the Unity engine's objects and components: a plain replacement with the members that
// the game's scripts call, so that they run without the engine. It is not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// An object tests true while it is there and not destroyed.
		public static implicit operator bool( Object obj )
		{
			return (object) obj != null && !obj.destroyed;
		}

		// Clones a game object with its components into the scene, named "<name>(Clone)".
		public static Object Instantiate( Object original, Vector3 position, Quaternion rotation )
		{
			GameObject source = (GameObject) original;
			GameObject clone = new GameObject( source.name + "(Clone)" );
			clone.active = source.active;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.transform.localScale = source.transform.localScale;
			foreach ( Component c in source.components ) {
				if ( c is Transform ) {
					continue;
				}
				Component copy = (Component) c.MemberwiseClone();
				copy.gameObject = clone;
				clone.components.Add( copy );
			}
			return clone;
		}

		// Removes the object t seconds of game time later.
		public static void Destroy( Object obj, float t )
		{
			Player.destroys.Add( new KeyValuePair<Object, float>( obj, Time.fixedTime + t ) );
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public Transform transform;

		public GameObject( string name )
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Player.objects.Add( this );
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public void SetActive( bool value )
		{
			active = value;
		}

		// Sees live, active objects only.
		public static GameObject Find( string name )
		{
			return Player.objects.Find( obj => obj.active && obj.name == name );
		}

		public T GetComponent<T>() where T : Component
		{
			return (T) components.Find( c => c is T );
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add( c );
			if ( c is MonoBehaviour ) {
				Player.Add_Behaviour( c as MonoBehaviour );
			}
			return c;
		}

		// The object has no children here, so these are its own components of the type.
		public Component[] GetComponentsInChildren( Type type )
		{
			return components.FindAll( c => type.IsInstanceOfType( c ) ).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		// The object's AudioSource.
		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	// Gets the messages Awake, Start, Update and OnGUI from the player.
	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3( 1.0f, 1.0f, 1.0f );
	}

	public class Mesh : Object
	{
		public Vector2[] uv;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Collider : Component
	{
	}

	// A sphere around the object's position, which Physics.Raycast hits.
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Texture : Object
	{
	}

	public class AudioClip : Object
	{
		public float length;
	}

	// Plays no sound: Play logs the clip, and isPlaying holds for the clip's length of game time.
	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1.0f;
		public float pitch = 1.0f;
		private float end_time = -1.0f;

		public bool isPlaying
		{
			get { return Time.fixedTime < end_time; }
		}

		public void Play()
		{
			if ( clip ) {
				Debug.Log( "sound " + clip.name );
				end_time = Time.fixedTime + clip.length;
			}
		}

		public void Stop()
		{
			end_time = -1.0f;
		}
	}

	// Perspective, 60 degrees of vertical field of view, at its position looking along +z.
	public class Camera : Component
	{
		public static Camera main
		{
			get {
				GameObject obj = Player.objects.Find( o => o.active && o.GetComponent<Camera>() );
				return obj == null ? null : obj.GetComponent<Camera>();
			}
		}

		private float Focal()
		{
			return Screen.height * 0.5f / (float) Math.Tan( Math.PI / 6.0 );
		}

		public Vector3 WorldToScreenPoint( Vector3 position )
		{
			Vector3 d = position - transform.position;
			return new Vector3( Screen.width * 0.5f + d.x / d.z * Focal(), Screen.height * 0.5f + d.y / d.z * Focal(), d.z );
		}

		public Ray ScreenPointToRay( Vector3 position )
		{
			return new Ray( transform.position, new Vector3( ( position.x - Screen.width * 0.5f ) / Focal(), ( position.y - Screen.height * 0.5f ) / Focal(), 1.0f ) );
		}
	}
}
