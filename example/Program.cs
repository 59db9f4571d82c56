// The start: does the host's part for the stand-in engine. It builds the title scene (scene 0) from
// blank placeholders, as the engine's scene and inspector would, runs the player and takes the
// commands typed on standard input.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Host.Start registers Build as scene 0, and Player.Load_Scene calls it with loading set, so
/// AddComponent holds back Awake. Every prefab array and style assigned after an AddComponent below
/// is therefore in place before any Awake runs.
/// </summary>
public static class Title_Scene
{
	// The UI lies on the plane z = 0, 40 in front of the camera, laid out for the 640 x 960 screen.
	static GameObject Place( string name, float x, float y, float z )
	{
		GameObject obj = new GameObject( name );
		obj.transform.position = new Vector3( x, y, z );
		return obj;
	}

	static GameObject Prefab( string name, float collider_radius = 0.0f )
	{
		// Player.Prefab takes the new object back out of Player.objects, so GameObject.Find,
		// Host.Named and Physics.Raycast never see it. Instantiate still copies its components,
		// the collider included, onto each clone.
		GameObject obj = Player.Prefab( name );
		// The default radius of 0 adds no collider, so of these prefabs only the two dial ticks
		// built with 0.3 can be hit by a ray.
		if ( collider_radius > 0.0f ) {
			obj.AddComponent<SphereCollider>().radius = collider_radius;
		}
		return obj;
	}

	static GUIStyle Style( int font_size )
	{
		GUIStyle style = new GUIStyle();
		style.fontSize = font_size;
		return style;
	}

	static AudioClip Clip( string name, float length )
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		clip.length = length;
		return clip;
	}

	public static void Build()
	{
		// The camera looks along +z from z = -40, so the UI plane lies 40 ahead. With the 960 px
		// screen height, the focal length is 480 / tan 30° ≈ 831 px.
		Place( "Main Camera", 0, 0, -40 ).AddComponent<Camera>();
		Place( "ui", 0, 0, 0 );
		Place( "moon", 10, 15, 30 );
		Place( "ui_light01", -6, 0, 10 ).AddComponent<MeshFilter>().mesh = new Mesh { uv = new Vector2[] { new Vector2( 0, 0 ), new Vector2( 1, 0 ), new Vector2( 0, 1 ), new Vector2( 1, 1 ) } };
		Place( "ui_light02", 6, 0, 10 ).AddComponent<MeshFilter>().mesh = new Mesh { uv = new Vector2[] { new Vector2( 0, 0 ), new Vector2( 1, 0 ), new Vector2( 0, 1 ), new Vector2( 1, 1 ) } };
		// Worked example: button01 at (-9, 13) projects to x = 320 - 9 / 40 × 831 ≈ 133 and y =
		// 480 + 13 / 40 × 831 ≈ 750 pixels, which is where "tap button01" presses.
		Place( "button01", -9, 13, 0 );
		Place( "button02", 9, 13, 0 );
		Place( "button03", -9, 5.5f, 0 );
		Place( "button04", 9, 5.5f, 0 );
		Place( "button05", -9, -2, 0 );
		Place( "button06", 9, -2, 0 );
		Place( "button_center", 0, 6, 0 );
		// The dial's ticks ring button_play.
		Place( "button_play", 0, -13, 0 );
		Place( "button_stop", 0, -13, 0 );
		Place( "button_play_center", 0, -13, 1 );
		Place( "button_time_frame", 0, -13, 1 );
		Place( "ui_about", 0, 4, 1 );
		Place( "ui_button_about", -12, 20, 0 );
		Place( "ui_button_googleplay", 0, 20, 0 );
		Place( "ui_button_back", 12, 20, 0 );
		Place( "ui_button_monster", 0, 13, 0 );
		Place( "ui_gun_pick", 0, -22, 0 );

		// Load_Scene sends Awake in the order behaviours were added, and each frame runs Start,
		// Update and OnGUI in that same order.
		GameObject game = new GameObject( "game" );
		game.AddComponent<AudioSource>();
		game.AddComponent<game_data>();
		game.AddComponent<game_main>().gun_Prefab = new GameObject[] { Prefab( "gun" ) };
		game.AddComponent<game_camera>();
		game.AddComponent<game_input>();
		// 0-5 the bedtime sounds, 6 the button click, 7 the hit.
		game.AddComponent<game_sound>().sound = new AudioClip[] {
			Clip( "sound01", 5 ), Clip( "sound02", 5 ), Clip( "sound03", 5 ), Clip( "sound04", 5 ), Clip( "sound05", 5 ), Clip( "sound06", 5 ),
			Clip( "click", 0.3f ), Clip( "hit", 1 ) };
		game.AddComponent<game_cloud>().cloud_Prefab = new GameObject[] { Prefab( "cloud01" ), Prefab( "cloud02" ), Prefab( "cloud03" ), Prefab( "cloud04" ), Prefab( "cloud05" ) };
		game.AddComponent<game_monster>().monster_Prefab = new GameObject[] { Prefab( "monster_head" ), Prefab( "monster_node" ) };
		game_effect effect = game.AddComponent<game_effect>();
		effect.wavebox_Prefab = Prefab( "wavebox" );
		effect.boom_Prefab = Prefab( "boom" );
		game_ui ui = game.AddComponent<game_ui>();
		// 0 and 1 are the dial's ticks, empty and filled, which taps hit.
		ui.timebox_Prefab = new GameObject[] { Prefab( "timebox", 0.3f ), Prefab( "timebox_on", 0.3f ), Prefab( "timebox_foot" ), Prefab( "timebox_foot_on" ), Prefab( "timebox_second" ) };
		ui.ui_style01 = Style( 14 );
		ui.ui_style02 = Style( 28 );
		ui.ui_style03 = Style( 20 );
		ui.ui_style04 = Style( 32 );
		ui.ui_style05 = Style( 40 );
		ui.ui_style06 = Style( 20 );
		ui.ui_style_monster = Style( 24 );

		new GameObject( "ad_banner" ).AddComponent<AdmobBanner>();
	}
}

public static class Host
{
	public static void Start()
	{
		// Reset empties the scene list and the input state, so the builder added next is always
		// index 0, even when Start is called again.
		Player.Reset();
		Player.scenes.Add( Title_Scene.Build );
		Player.Load_Scene( 0 );
	}

	public static void Frames( int count )
	{
		// Stops early once Application.Quit clears running.
		for ( int i = 0; i < count && Player.running; i ++ ) {
			Player.Run_Frame();
		}
	}

	// An active object of that name first: the dial hides a tick under its footprint.
	public static GameObject Named( string name )
	{
		// The fallback has no active check, so an inactive object of that name is still found;
		// null comes back when no scene object has the name.
		return GameObject.Find( name ) ?? Player.objects.Find( o => o.name == name );
	}

	public static void Run_Command( string line )
	{
		string[] word = line.Split( ' ', StringSplitOptions.RemoveEmptyEntries );
		if ( word.Length == 0 ) {
			return;
		}
		GameObject obj = word.Length > 1 ? Named( word[1] ) : null;
		if ( ( word[0] == "tap" || word[0] == "hold" ) && obj == null ) {
			Console.WriteLine( "no object " + word[1] );
		}
		else if ( word[0] == "frames" ) {
			Frames( int.Parse( word[1] ) );
		}
		else if ( word[0] == "wait" ) {
			// Seconds become 0.02 s frames, rounded: "wait 3" runs 150 frames and "wait 4.9" runs
			// 245.
			Frames( (int) Math.Round( double.Parse( word[1] ) / 0.02 ) );
		}
		else if ( word[0] == "tap" || word[0] == "hold" ) {
			// The press lands on the object's projected pixel. A tap holds for one frame and "hold
			// NAME 1" holds for 50. The release needs one more frame, the only one in which
			// GetButtonUp and GUI.Button see it.
			Player.Press( Camera.main.WorldToScreenPoint( obj.transform.position ) );
			Frames( word[0] == "tap" ? 1 : (int) Math.Round( double.Parse( word[2] ) / 0.02 ) );
			Player.Release();
			Frames( 1 );
		}
		else if ( line.Trim() == "key escape" ) {
			Player.Key( KeyCode.Escape );
			Frames( 1 );
		}
		else if ( word[0] == "show" ) {
			foreach ( string label in Player.labels ) {
				Console.WriteLine( "label: " + label );
			}
			// Lists active objects only, one line per name with its count and the first one's
			// position.
			foreach ( IGrouping<string, GameObject> group in Player.objects.Where( o => o.activeSelf ).GroupBy( o => o.name ) ) {
				Console.WriteLine( group.Key + " x" + group.Count() + " " + group.First().transform.position );
			}
		}
		else {
			Console.WriteLine( "commands: frames N, wait S, tap NAME, hold NAME S, key escape, show" );
		}
	}

	static void Main()
	{
		Start();
		string line;
		// The loop ends at the end of input or once a command has led to Application.Quit.
		while ( Player.running && ( line = Console.ReadLine() ) != null ) {
			Run_Command( line );
		}
	}
}
