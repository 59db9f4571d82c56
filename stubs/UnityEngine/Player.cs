// Stand-in for the Unity player and its services (time, input, GUI, screen, application, saved
// preferences, log): it runs the scene that the host builds, a frame at a time, with the members
// that the game's scripts call. It renders nothing and is not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		// The scene builders of the build, by index.
		public static List<Action> scenes = new List<Action>();
		public static Action<string> log = Console.WriteLine;
		public static bool running = true;
		public static int frame;
		// The labels that the last frame drew.
		public static List<string> labels = new List<string>();
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static List<string> frame_labels = new List<string>();
		internal static int next_scene = -1;
		private static bool loading;

		public static void Reset()
		{
			scenes.Clear();
			objects.Clear();
			behaviours.Clear();
			destroys.Clear();
			labels.Clear();
			running = true;
			frame = 0;
			next_scene = -1;
			Input.fire = Input.fire_down = Input.fire_up = false;
			Input.keys_down.Clear();
			Input.mousePosition = Vector3.zero;
		}

		// An asset that Instantiate clones; it is not in the scene.
		public static GameObject Prefab( string name )
		{
			GameObject obj = new GameObject( name );
			objects.Remove( obj );
			return obj;
		}

		// Builds scene index afresh, then sends Awake to its behaviours in the order they were added.
		public static void Load_Scene( int index )
		{
			if ( index < 0 || index >= scenes.Count ) {
				Debug.Log( "scene " + index + " is not in the build" );
				return;
			}
			foreach ( GameObject obj in objects ) {
				obj.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			destroys.Clear();
			Application.loadedLevel = index;
			loading = true;
			scenes[index]();
			loading = false;
			foreach ( MonoBehaviour b in behaviours.ToArray() ) {
				Send( b, "Awake" );
			}
		}

		internal static void Add_Behaviour( MonoBehaviour b )
		{
			behaviours.Add( b );
			if ( !loading ) {
				Send( b, "Awake" );
			}
		}

		// An exception thrown from a message is logged and the frame goes on.
		private static void Send( MonoBehaviour b, string message )
		{
			MethodInfo m = b.GetType().GetMethod( message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null );
			try {
				if ( m != null ) {
					m.Invoke( b, null );
				}
			}
			catch ( TargetInvocationException e ) {
				Debug.Log( "exception in " + b.GetType().Name + "." + message + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message );
			}
		}

		// One frame of 0.02 s: Start where it is due, Update, then OnGUI, on the behaviours of active objects.
		public static void Run_Frame()
		{
			MonoBehaviour[] list = behaviours.FindAll( b => b.gameObject.active ).ToArray();
			foreach ( MonoBehaviour b in list ) {
				if ( !b.started ) {
					b.started = true;
					Send( b, "Start" );
				}
			}
			foreach ( MonoBehaviour b in list ) {
				Send( b, "Update" );
			}
			frame_labels = new List<string>();
			foreach ( MonoBehaviour b in list ) {
				Send( b, "OnGUI" );
			}
			labels = frame_labels;
			Input.fire_down = Input.fire_up = false;
			Input.keys_down.Clear();
			frame ++;
			foreach ( KeyValuePair<Object, float> d in destroys.FindAll( d => d.Value <= Time.fixedTime ) ) {
				d.Key.destroyed = true;
				objects.Remove( d.Key as GameObject );
				destroys.Remove( d );
			}
			if ( next_scene >= 0 ) {
				int index = next_scene;
				next_scene = -1;
				Load_Scene( index );
			}
		}

		// Fire1 pressed at a screen point (pixels, y up from the bottom).
		public static void Press( Vector3 point )
		{
			Input.mousePosition = point;
			Input.fire = Input.fire_down = true;
		}

		public static void Move( Vector3 point )
		{
			Input.mousePosition = point;
		}

		public static void Release()
		{
			Input.fire = false;
			Input.fire_up = true;
		}

		public static void Key( KeyCode key )
		{
			Input.keys_down.Add( key );
		}
	}

	public static class Time
	{
		public static float fixedTime
		{
			get { return (float) ( Player.frame * 0.02 ); }
		}
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool fire;
		internal static bool fire_down;
		internal static bool fire_up;
		internal static List<KeyCode> keys_down = new List<KeyCode>();

		// True from the press frame until the release frame.
		public static bool GetButton( string name )
		{
			return name == "Fire1" && fire;
		}

		public static bool GetButtonDown( string name )
		{
			return name == "Fire1" && fire_down;
		}

		public static bool GetButtonUp( string name )
		{
			return name == "Fire1" && fire_up;
		}

		public static bool GetKeyDown( KeyCode key )
		{
			return keys_down.Contains( key );
		}
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public static class GUI
	{
		public static void Label( Rect position, string text, GUIStyle style )
		{
			Player.frame_labels.Add( text );
		}

		// True on the release frame when the release point lies in the rect; GUI y runs down from the top.
		public static bool Button( Rect position, string text, GUIStyle style )
		{
			return Input.fire_up && position.Contains( new Vector2( Input.mousePosition.x, Screen.height - Input.mousePosition.y ) );
		}
	}

	public struct Resolution
	{
		public int width;
		public int height;
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 960;

		public static Resolution[] resolutions
		{
			get { return new Resolution[] { new Resolution { width = width, height = height } }; }
		}
	}

	public static class Application
	{
		public static bool runInBackground;

		public static int loadedLevel { get; internal set; }

		// Loads scene index at the end of the frame.
		public static void LoadLevel( int index )
		{
			Player.next_scene = index;
		}

		public static void OpenURL( string url )
		{
			Debug.Log( "open " + url );
		}

		public static void Quit()
		{
			Debug.Log( "quit" );
			Player.running = false;
		}
	}

	// Keeps its values in a text file, a "key=value" a line, so that they last from one run to the next.
	public static class PlayerPrefs
	{
		public static string path = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData ), "unity_stand_in", "PlayerPrefs.txt" );

		private static Dictionary<string, string> Read()
		{
			if ( !File.Exists( path ) ) {
				return new Dictionary<string, string>();
			}
			return File.ReadAllLines( path ).Select( l => l.Split( '=', 2 ) ).ToDictionary( p => p[0], p => p[1] );
		}

		// 0 for a missing key.
		public static int GetInt( string key )
		{
			string value;
			return Read().TryGetValue( key, out value ) ? int.Parse( value ) : 0;
		}

		public static void SetInt( string key, int value )
		{
			Dictionary<string, string> values = Read();
			values[key] = value.ToString();
			Directory.CreateDirectory( Path.GetDirectoryName( Path.GetFullPath( path ) ) );
			File.WriteAllLines( path, values.Select( p => p.Key + "=" + p.Value ) );
		}
	}

	// Hands each message to the host's log, with the game time.
	public static class Debug
	{
		public static void Log( object message )
		{
			Player.log( "[" + Time.fixedTime.ToString( "0.00" ) + "] " + message );
		}
	}
}
