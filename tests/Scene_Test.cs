/*
 * Each test gets a fresh title scene: the constructor points the prefs file at a temp path,
 * deletes it, sends the player's log lines into a list and then starts the host. Dispose deletes
 * the file again and sends logging back to the console. The static helpers run text commands
 * through the host and read the state, positions, sound source and timer text back from the game
 * singletons.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in engine's state is static.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

// Starts the title scene through the example's host, as the start does, for each test.
public class Scene_Test : IDisposable
{
	protected List<string> log = new List<string>();

	public Scene_Test()
	{
		PlayerPrefs.path = Path.Combine( Path.GetTempPath(), "baby_sleep_3d_test_prefs.txt" );
		// Deleting the file before start keeps saved prefs from an earlier test out of this one.
		File.Delete( PlayerPrefs.path );
		Player.log = log.Add;
		Host.Start();
	}

	public void Dispose()
	{
		File.Delete( PlayerPrefs.path );
		Player.log = Console.WriteLine;
	}

	protected static void Run( params string[] commands )
	{
		foreach ( string command in commands ) {
			Host.Run_Command( command );
		}
	}

	protected static int State
	{
		get { return game_data.instance.Get_Game_State(); }
	}

	protected static bool Shown( string name )
	{
		return GameObject.Find( name ) != null;
	}

	protected static GameObject[] Active( string name )
	{
		return Player.objects.Where( o => o.activeSelf && o.name == name ).ToArray();
	}

	protected static Vector3 Position( string name )
	{
		return Host.Named( name ).transform.position;
	}

	// The game object's one AudioSource.
	protected static AudioSource Source
	{
		get { return game_sound.instance.audio; }
	}

	protected static string Timer
	{
		// The timer text is the label drawn right after "Timer". If "Timer" is missing, IndexOf
		// gives -1 and this returns the first label.
		get { return Player.labels[Player.labels.IndexOf( "Timer" ) + 1]; }
	}

	protected static void Near( float x, float y, float z, Vector3 v, float tolerance = 0.01f )
	{
		Assert.True( Vector3.Distance( new Vector3( x, y, z ), v ) < tolerance, "expected (" + x + ", " + y + ", " + z + "), was " + v );
	}
}
