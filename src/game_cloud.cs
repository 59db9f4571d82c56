/*
 * Drives a backdrop of 100 clouds and a moon. Start spawns each cloud from a random prefab with a
 * start point p1 and a lower, nearer end point p2. Each frame Update advances the cloud's morph,
 * grows it and slides it between those points, and rolls a new path once morph passes 1. The scene
 * object named "moon" spins about z and drifts back and forth along z from where it started.
 */
using UnityEngine;

public class game_cloud : MonoBehaviour
{
	public static game_cloud instance;
	
	public GameObject[] cloud_Prefab;
	
	private GAME_CLOUD[] cloud;
	private int cloud_count;
	
	//--------------------------------------------------
	private GameObject moon_obj;
	private Vector3 moon_pos;
	private Vector3 moon_rot;
	private float moon_morph;
	private float moon_morph_neg;

	//--------------------------------------------------
	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		//--------------------------------------------------
		cloud_count = 100;
		cloud = new GAME_CLOUD[cloud_count];
		
		for ( int i = 0; i < cloud_count; i ++ ) {
			// Integer Range excludes the upper bound, so r is 0 to 4 and cloud_Prefab needs at
			// least five entries.
			int r = Random.Range( 0, 5 );

			cloud[i].clone = (GameObject) Instantiate( cloud_Prefab[r], new Vector3( 0.0f, 0.0f, 0.0f ), Quaternion.identity );
			
			cloud[i].p1 = new Vector3( Random.Range( -15.0f, 15.0f ), Random.Range( -4.0f, -9.0f ), Random.Range( 25.0f, 35.0f ) );
			cloud[i].p2 = cloud[i].p1;
			cloud[i].p2.y -= Random.Range( 6.0f, 12.0f );
			cloud[i].p2.z -= Random.Range( 10.0f, 30.0f );
			
			cloud[i].pos = cloud[i].p1;
			cloud[i].morph = Random.Range( 0.0f, 0.6f );
			cloud[i].speed = Random.Range( 0.0015f, 0.0035f );
			
			cloud[i].clone.transform.position = cloud[i].pos;
		}

		//--------------------------------------------------
		moon_obj = GameObject.Find( "moon" );
		moon_pos = moon_obj.transform.position;
		moon_rot = new Vector3( 0.0f, 0.0f, 0.0f );
		moon_morph = 0.0f;
		moon_morph_neg = 0.04f;
	}	
	
	void Update()
	{
		//--------------------------------------------------
		//인덱스 초기화
		int i;
		
		for ( i = 0; i < cloud_count; i ++ ) {
			cloud[i].morph += cloud[i].speed;
			
			if ( cloud[i].morph > 1.0f ) {
				cloud[i].morph = Random.Range( 0.0f, 0.6f );
				cloud[i].speed = Random.Range( 0.0015f, 0.0035f );
				
				cloud[i].p1 = new Vector3( Random.Range( -15.0f, 15.0f ), Random.Range( -4.0f, -8.0f ), Random.Range( 25.0f, 35.0f ) );
				cloud[i].p2 = cloud[i].p1;
				cloud[i].p2.y -= Random.Range( 6.0f, 12.0f );
				cloud[i].p2.z -= Random.Range( 10.0f, 30.0f );
			}
			
			// Scale grows with morph: morph 0 gives r 0.48 and a scale of 11.52 by 7.68, while
			// morph 1 gives r 1.28 and 30.72 by 20.48.
			float r = ( cloud[i].morph + 0.6f ) * 0.8f;
			cloud[i].clone.transform.localScale = new Vector3( ( r * 12.0f ) * 2.0f, ( r * 8.0f ) * 2.0f, 1.0f );
			
			cloud[i].pos = Vector3.Slerp( cloud[i].p1, cloud[i].p2, cloud[i].morph );
			cloud[i].clone.transform.position = cloud[i].pos;
		}

		//--------------------------------------------------
		moon_rot.z += 0.15f;

		Quaternion ang = Quaternion.identity;
		ang.eulerAngles = moon_rot;
		moon_obj.transform.rotation = ang;

		moon_morph += moon_morph_neg;
		// The step flips only after a bound is crossed, so morph overshoots slightly, for example
		// reaching 20.04 before heading back toward -10.
		if ( moon_morph < -10.0f || moon_morph > 20.0f ) {
			moon_morph_neg = -moon_morph_neg;
		}
		
		Vector3 d = moon_pos;
		d.z += moon_morph;
		moon_obj.transform.position = d;
	}
}
