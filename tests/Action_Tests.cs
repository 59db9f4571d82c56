using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class Action_Tests : Scene_Test
{
	/// <summary>
	/// A slot of type 0 is free, as the hit test finds once a fall ends, so this counts monsters in
	/// play.
	/// </summary>
	static int Live_Monsters
	{
		get { return game_monster.instance.monster.Count( m => m.type != 0 ); }
	}

	[Fact]
	public void Monster_countdown_spawns_on_even_numbers()
	{
		List<string> numbers = new List<string>();
		// 580 frames is 11.6 s. Label 4 is stored only when it changes, so each countdown value
		// appears once. Its even digits 8, 6, 4, 2, 0, 8 are six, matching the six live monsters.
		for ( int i = 0; i < 580; i ++ ) {
			Run( "frames 1" );
			if ( numbers.Count == 0 || numbers[numbers.Count - 1] != Player.labels[4] ) {
				numbers.Add( Player.labels[4] );
			}
		}
		Assert.Equal( "987654321098", string.Concat( numbers ) );
		Assert.Equal( 6, Live_Monsters );
		GAME_MONSTER first = game_monster.instance.monster[0];
		Assert.True( first.clone.activeSelf );
		// Nodes 0 to 18 are shown and node 19 stays hidden, 19 being the cap that the growth test
		// checks.
		Assert.Equal( 19, first.clone_node.Count( n => n.activeSelf ) );
		Assert.False( first.clone_node[19].activeSelf );
		Assert.True( Vector3.Distance( first.clone_node[0].transform.position, first.clone_node[18].transform.position ) > 0.5f );
		Assert.True( Vector3.Distance( first.clone.transform.position, Position( "ui_button_monster" ) ) > 0.5f );
	}

	[Fact]
	public void Holding_on_the_dial_fires_rising_shots_that_return()
	{
		Run( "wait 3", "hold 30 1" );
		// At most one shot per 0.3 s; a shot whose ray meets the dial's footprint is lost.
		GameObject[] shots = Active( "gun(Clone)" );
		Assert.InRange( shots.Length, 3, 4 );
		float y0 = shots[0].transform.position.y;
		Run( "frames 1" );
		float y1 = shots[0].transform.position.y;
		Run( "frames 1" );
		// The second one-frame rise is larger than the first, so the shot speeds up as it climbs.
		Assert.True( y1 > y0 && shots[0].transform.position.y - y1 > y1 - y0 );
		// After 1000 more frames no shot clone is left active.
		Run( "wait 20" );
		Assert.Empty( Active( "gun(Clone)" ) );
	}

	[Fact]
	public void A_hit_drops_the_monster_with_a_boom_and_tumbles_the_shot()
	{
		Run( "wait 3" );
		game_monster monsters = game_monster.instance;
		// Read before Add_Monster, as the slot that call then fills. The monster is put at object
		// 30, which the hold below presses, so the shot's ray meets it.
		int m = monsters.Get_Free_Monster();
		monsters.Add_Monster( Position( "30" ) );
		Run( "hold 30 0.1" );
		Assert.Equal( 2, monsters.monster[m].type );
		Assert.Single( Active( "boom(Clone)" ) );
		Assert.Equal( "hit", Source.clip.name );
		// A falling monster is not hit again.
		Vector3 target = monsters.monster[m].p2;
		// An unchanged p2 shows the pick left the falling monster alone.
		Assert.False( monsters.Pick_Monster( monsters.monster[m].clone.transform.position ) );
		Assert.Equal( target, monsters.monster[m].p2 );
		GameObject shot = Active( "gun(Clone)" ).Single();
		Vector3 p = shot.transform.position;
		Run( "frames 10" );
		// Ten frames on, the shot is lower and has moved more than 0.05 sideways.
		Assert.True( shot.transform.position.y < p.y && Math.Abs( shot.transform.position.x - p.x ) > 0.05f );
		// Off the selection screens no monster spawns to take the freed slot.
		Run( "tap button03", "wait 3" );
		// Three seconds later the boom clone is gone.
		Assert.Empty( Active( "boom(Clone)" ) );
		// After 1.5 s more the slot is free and its head and nodes are hidden.
		Run( "wait 1.5" );
		Assert.Equal( 0, monsters.monster[m].type );
		Assert.False( monsters.monster[m].clone.activeSelf );
		Assert.DoesNotContain( monsters.monster[m].clone_node, n => n.activeSelf );
	}

	[Fact]
	public void Pools_drop_shots_and_monsters_past_their_size()
	{
		Run( "wait 3", "hold ui_button_monster 1" );
		// Holding on ui_button_monster fires nothing, so the shot pool starts empty for the counts
		// below.
		Assert.Empty( Active( "gun(Clone)" ) );
		// 51 shots go into a pool of 50, and then 21 monsters into 20. The extras are dropped, and
		// no exception is logged.
		for ( int i = 0; i < 51; i ++ ) {
			game_main.instance.Add_Gun( new Vector3( 0, -30, 0 ) );
		}
		Assert.Equal( 50, Active( "gun(Clone)" ).Length );
		for ( int i = 0; i < 21; i ++ ) {
			game_monster.instance.Add_Monster( Vector3.zero );
		}
		Assert.Equal( 20, Live_Monsters );
		Run( "frames 1" );
		Assert.Equal( 20, Active( "monster_head(Clone)" ).Length );
		Assert.DoesNotContain( log, l => l.Contains( "exception" ) );
	}

	[Fact]
	public void A_monster_near_another_grows_a_node_up_to_19()
	{
		Run( "frames 1" );
		game_monster monsters = game_monster.instance;
		int a = monsters.Get_Free_Monster();
		monsters.Add_Monster( new Vector3( 1, 1, 5 ) );
		int b = monsters.Get_Free_Monster();
		monsters.Add_Monster( new Vector3( 1, 1, 5 ) );
		// 18 nodes with node 18 hidden, so the next growth is the nineteenth.
		monsters.monster[a].clone_node_count = 18;
		monsters.monster[a].clone_node[18].SetActive( false );
		// A point far from every monster adds no node; the other monster's position does.
		monsters.Pick_Monster_Node( a, new Vector3( 9, 9, 0 ) );
		Assert.False( monsters.monster[a].clone_node[18].activeSelf );
		monsters.Pick_Monster_Node( a, monsters.monster[b].pos );
		Assert.Equal( 19, monsters.monster[a].clone_node_count );
		Assert.True( monsters.monster[a].clone_node[18].activeSelf );
		monsters.Add_Monster_Node( a );
		Assert.Equal( 19, monsters.monster[a].clone_node_count );
		Assert.False( monsters.monster[a].clone_node[19].activeSelf );
	}

	[Fact]
	public void Clouds_drift_grow_and_are_reused_and_the_moon_spins_and_bobs()
	{
		Run( "frames 1" );
		GameObject[] clouds = Player.objects.Where( o => o.name.StartsWith( "cloud" ) ).ToArray();
		// The cloud prefabs are out of Player.objects, so these 100 are all clones.
		Assert.Equal( 100, clouds.Length );
		int reused = 0;
		for ( int i = 0; i < 400; i ++ ) {
			float[] scale = clouds.Select( c => c.transform.localScale.x ).ToArray();
			Vector3[] pos = clouds.Select( c => c.transform.position ).ToArray();
			Run( "frames 1" );
			for ( int c = 0; c < 100; c ++ ) {
				Assert.NotEqual( pos[c], clouds[c].transform.position );
				Assert.InRange( clouds[c].transform.localScale.x, 11.5f, 30.8f );
				// The test counts a frame in which a cloud shrinks as a reuse, and needs at least
				// 10 in 400 frames.
				reused += clouds[c].transform.localScale.x < scale[c] ? 1 : 0;
			}
		}
		Assert.True( reused >= 10 );
		GameObject moon = GameObject.Find( "moon" );
		Vector3 moon_pos = moon.transform.position;
		Quaternion moon_rot = moon.transform.rotation;
		Run( "frames 1" );
		// 0.04 per frame is 2 units per second along z.
		Assert.Equal( 0.04f, Math.Abs( moon.transform.position.z - moon_pos.z ), 3 );
		Assert.NotEqual( moon_rot, moon.transform.rotation );
	}

	[Fact]
	public void Ui_sways_sideways()
	{
		Run( "frames 1" );
		float x0 = Position( "ui" ).x;
		Run( "wait 4" );
		float x1 = Position( "ui" ).x;
		Run( "wait 1" );
		// Over 200 frames the ui moves right by more than 0.9, then within the next 50 frames back
		// left by more than 0.2.
		Assert.True( x1 > x0 + 0.9f && Position( "ui" ).x < x1 - 0.2f );
	}

	[Fact]
	public void Escape_quits()
	{
		Run( "frames 1", "key escape" );
		Assert.Contains( log, l => l.EndsWith( "quit" ) );
		Assert.False( Player.running );
	}

	[Fact]
	public void Drag_direction_follows_the_pointer_while_held()
	{
		Run( "frames 1" );
		// (320, 480) is the middle of the 640 x 960 screen. Both 10 px right and 30 px left give a
		// unit value rather than the pixel distance, and release resets it to 0.
		Player.Press( new Vector3( 320, 480, 0 ) );
		Run( "frames 1" );
		Player.Move( new Vector3( 330, 480, 0 ) );
		Run( "frames 1" );
		Assert.Equal( 1.0f, game_input.instance.touch_neg.x );
		Player.Move( new Vector3( 300, 480, 0 ) );
		Run( "frames 1" );
		Assert.Equal( -1.0f, game_input.instance.touch_neg.x );
		Player.Release();
		Run( "frames 1" );
		Assert.Equal( 0.0f, game_input.instance.touch_neg.x );
	}

	[Fact]
	public void Camera_pose_is_taken_at_start()
	{
		Run( "frames 1" );
		game_camera cam = game_camera.instance;
		// camera_pos is the placed (0, 0, -40).
		Assert.Equal( Position( "Main Camera" ), cam.camera_pos );
		Assert.InRange( cam.camera_pos_end.x, -20, 20 );
		Assert.InRange( cam.camera_pos_end.y, -20, 20 );
		Assert.InRange( cam.camera_pos_end.z, 0, 20 );
	}

	[Fact]
	public void Sounds_play_on_one_source_and_at_a_point()
	{
		Run( "frames 1" );
		game_sound sound = game_sound.instance;
		// Both clips go to one source, so the later one, hit, replaces sound 2.
		sound.Play_Sound( 2 );
		sound.Play_Sound( 7 );
		Assert.Equal( "hit", Source.clip.name );
		Assert.True( sound.Is_Playing() );
		sound.Stop_Sound( 7 );
		Assert.False( sound.Is_Playing() );
		sound.Play_Sound( 0 );
		sound.Stop_Sound();
		Assert.False( sound.Is_Playing() );
		// With a null clip AudioSource.Play does nothing, so nothing is playing.
		sound.sound[5] = null;
		sound.Play_Sound( 5 );
		Assert.False( sound.Is_Playing() );
		// Playing at a point makes an object named "Audio: sound01" there. The clip is 5 s long,
		// so the object is still shown at 4.9 s and gone by 5.1 s.
		AudioSource source = sound.Play( sound.sound[0], new Vector3( 1, 2, 3 ), 0.5f, 1.2f );
		Assert.True( source.isPlaying );
		Assert.Equal( 0.5f, source.volume );
		Assert.Equal( new Vector3( 1, 2, 3 ), Position( "Audio: sound01" ) );
		Run( "wait 4.9" );
		Assert.True( Shown( "Audio: sound01" ) );
		Run( "wait 0.2" );
		Assert.False( Shown( "Audio: sound01" ) );
	}

	[Fact]
	public void Game_data_keeps_state_gold_and_saved_values_across_runs()
	{
		Run( "frames 1" );
		game_data data = game_data.instance;
		data.Set_Game_State( 3 );
		data.Add_Game_Gold( 5 );
		data.Add_Game_Gold( 7 );
		Assert.Equal( 3, data.Get_Game_State() );
		Assert.Equal( 12, data.Get_Game_Gold() );
		// Before any save this equals the default struct, with every field 0.
		Assert.Equal( default( GAME_DATA_STATE ), data.Load_Game_Data_State() );
		GAME_DATA_STATE saved;
		saved.stage = 2;
		saved.state = 4;
		saved.score = 1234;
		data.Save_Game_Data_State( saved );
		Assert.Equal( saved, data.Load_Game_Data_State() );
		// Host.Start rebuilds the scene from nothing; the saved state comes back because
		// PlayerPrefs keeps it in a file.
		Host.Start();
		Run( "frames 1" );
		Assert.Equal( saved, game_data.instance.Load_Game_Data_State() );
	}

	[Fact]
	public void Load_scene_restarts_the_title_scene_and_refuses_a_missing_one()
	{
		// At 3.5 s the state is 1 with two monsters. Asking for scene 1, which is not in the
		// build, is logged and changes neither.
		Run( "wait 3.5" );
		game_data.instance.load_scene( 1 );
		Run( "frames 1" );
		Assert.Contains( log, l => l.EndsWith( "scene 1 is not in the build" ) );
		Assert.Equal( 1, State );
		Assert.Equal( 2, Live_Monsters );
		game_data.instance.load_scene( 0 );
		// LoadLevel acts at the end of the first frame, and the second frame runs the new scene's
		// Start.
		Run( "frames 2" );
		Assert.Equal( 0, State );
		Assert.Equal( 0, Live_Monsters );
		Assert.Empty( Active( "monster_head(Clone)" ) );
		// button01, placed at y = 13, has already been moved below -10 in the fresh scene.
		Assert.True( Position( "button01" ).y < -10 );
	}

	[Fact]
	public void Ad_banner_hands_its_values_to_the_ad_plugin()
	{
		Run( "frames 1" );
		// The banner passes its publisher id, an empty test device and a 30 s refresh, and the
		// stub logs them.
		Assert.Contains( log, l => l.EndsWith( "ad banner: publisher YOUR_ADMOB_AD_UNIT_ID, test device '', refresh 30 s; no ad served" ) );
	}
}
