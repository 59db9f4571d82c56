/*
 * Records the main camera's starting position and rotation when the scene starts and picks a
 * random end point for it; Update asks game_data whether scene 0 is loaded.
 */
using UnityEngine;
using System;

public class game_camera : MonoBehaviour
{
	public static game_camera instance;

	//카메라 위치
	public Vector3 camera_pos;
	public Vector3 camera_pos_end;
	public float camera_morph;

	//------------------------------------------
	//카메라 회전
	private Quaternion camera_rot;
	private float camera_rot_morph;
	private float camera_rot_neg;

	//------------------------------------------
	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{	
		//카메라 위치
		camera_pos = Camera.main.transform.position;
		
		// Range 0 to 40 shifted by -20 puts x and y in -20 to 20, while z stays in 0 to 20.
		camera_pos_end.x = UnityEngine.Random.Range( 0.0f, 40.0f ) - 20.0f;
		camera_pos_end.y = UnityEngine.Random.Range( 0.0f, 40.0f ) - 20.0f;
		camera_pos_end.z = UnityEngine.Random.Range( 0.0f, 20.0f );
		
		//------------------------------------------
		//카메라 회전
		camera_rot = Camera.main.transform.rotation;
		camera_rot_morph = 0.0f;
		camera_rot_neg = 0.02f;
		//------------------------------------------
		
		//카메라 거리조정
		camera_morph = 0.0f;
	}
	
	void Update()
	{
		if ( gameObject.GetComponent<game_data>().Get_Game_Scene() == 0 ) {
		}
	}
}
