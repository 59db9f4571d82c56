/*
 * Runs two looping visual effects and spawns timed explosions. The scene objects ui_light01 and
 * ui_light02 have their mesh UVs shifted by a small fixed step every frame, which scrolls their
 * textures. Sixteen boxes on each side of button_center pulse as a bar display driven by each
 * box's looping morph. The boxes show only while game_data reports state 4, and they pulse taller
 * when game_ui's ui_button_playing is set.
 */
using UnityEngine;

public class game_effect : MonoBehaviour
{
	public static game_effect instance;
	
	public GameObject wavebox_Prefab;
	public GameObject boom_Prefab;
	
	//-----------------------------------------------
	private EFFECT_MIRROR[] mirror;
	private EFFECT_WAVEBOX[] wavebox_left;
	private EFFECT_WAVEBOX[] wavebox_right;
	private int wavebox_count;

    //-----------------------------------------------
    void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		//mirror
		mirror = new EFFECT_MIRROR[2];
		mirror[0].obj = GameObject.Find( "ui_light01" );
		mirror[1].obj = GameObject.Find( "ui_light02" );
		
		mirror[0].uv_speed = 0.002f;
		mirror[1].uv_speed = 0.003f;
		
		// Each axis gets one step, picked once, between a tenth of uv_speed and uv_speed: 0.0002
		// to 0.002 for the first light.
		mirror[0].uv.x = Random.Range( mirror[0].uv_speed * 0.1f, mirror[0].uv_speed );
		mirror[0].uv.y = Random.Range( mirror[0].uv_speed * 0.1f, mirror[0].uv_speed );
		mirror[1].uv.x = Random.Range( mirror[1].uv_speed * 0.1f, mirror[1].uv_speed );
		mirror[1].uv.y = Random.Range( mirror[1].uv_speed * 0.1f, mirror[1].uv_speed );
		
		mirror[0].uv_morph = Random.Range( 0.0f, 2.0f );
		mirror[1].uv_morph = Random.Range( 0.0f, 2.0f );
		
		//-----------------------------------------------
		//wavebox
		GameObject center = GameObject.Find( "button_center" );
		Vector3 pos = center.transform.position;
		
		wavebox_count = 8+8;
		wavebox_left = new EFFECT_WAVEBOX[wavebox_count];
		wavebox_right = new EFFECT_WAVEBOX[wavebox_count];
		
		for ( int i = 0; i < wavebox_count; i ++ ) {
			//left
			wavebox_left[i].clone = (GameObject) Instantiate( wavebox_Prefab, new Vector3( 0.0f, 0.0f, 0.0f ), Quaternion.identity );
			wavebox_left[i].pos = pos - new Vector3( 0.0f, 0.0f, 0.0f ) - new Vector3( i * 0.6f, 0.0f, 0.0f );
			wavebox_left[i].clone.transform.position = wavebox_left[i].pos;
			// Morph starts at (16 - i) / 3, so neighbouring boxes are a third apart in phase. Box
			// 0 starts at 5.33 and box 15 at 0.33, which makes the heights ripple along the row.
			wavebox_left[i].morph = ( wavebox_count - i ) / 3.0f;

			//right
			wavebox_right[i].clone = (GameObject) Instantiate( wavebox_Prefab, new Vector3( 0.0f, 0.0f, 0.0f ), Quaternion.identity );
			wavebox_right[i].pos = pos + new Vector3( 0.0f, 0.0f, 0.0f ) + new Vector3( i * 0.6f, 0.0f, 0.0f );
			wavebox_right[i].clone.transform.position = wavebox_right[i].pos;
			wavebox_right[i].morph = ( wavebox_count - i ) / 3.0f;
		}
	}

	public void Add_Boom01( Vector3 pos, float time )
	{
		GameObject obj = (GameObject) Instantiate( boom_Prefab, pos, Quaternion.identity );
		Destroy( obj, time );
	}
	
	void Update()
	{
		int i;
		
		//mirror
		for ( i = 0; i < 2; i ++ ) {
			// Only the last MeshFilter found on the object and its children is scrolled.
			Component[] filters = mirror[i].obj.GetComponentsInChildren( typeof(MeshFilter) );
			int f = filters.Length - 1;
			MeshFilter filter = (MeshFilter) filters[f];

			// Mesh.uv returns a copy, so the shifted array has to be assigned back before it takes
			// effect.
			Vector2[] uvs = filter.mesh.uv;
			for ( int j = 0; j < uvs.Length; j ++ ) {
				uvs[j].x += mirror[i].uv.x;
				uvs[j].y += mirror[i].uv.y;
			}
			
			filter.mesh.uv = uvs;
		}
		
		//-----------------------------------------------
		//wavebox
		for ( i = 0; i < wavebox_count; i ++ ) {
			//left
			wavebox_left[i].morph += 0.08f;
			// Morph climbs 0.08 per frame and wraps to 0 once past 5, a cycle of about 63 frames;
			// box 0 wraps on its first update.
			if ( wavebox_left[i].morph > 5.0f ) {
				wavebox_left[i].morph = 0.0f;
			}

			//right
			wavebox_right[i].morph += 0.08f;
			if ( wavebox_right[i].morph > 5.0f ) {
				wavebox_right[i].morph = 0.0f;
			}

			if ( gameObject.GetComponent<game_data>().Get_Game_State() == 4 ) {
				if ( gameObject.GetComponent<game_ui>().ui_button_playing ) {
					float r = wavebox_left[i].morph;
					// Height is 5 at morph 0, 0 at 2.5 and -5 at 5, so the second half of the
					// cycle mirrors the box vertically.
					wavebox_left[i].clone.transform.localScale = new Vector3( 0.5f, 5.0f - ( r * 2.0f ), 1.0f );

					r = wavebox_right[i].morph;
					wavebox_right[i].clone.transform.localScale = new Vector3( 0.5f, 5.0f - ( r * 2.0f ), 1.0f );
				}
				else {
					float r = wavebox_left[i].morph;
					wavebox_left[i].clone.transform.localScale = new Vector3( 0.5f, 1.8f - ( r * 0.7f ), 1.0f );

					r = wavebox_right[i].morph;
					wavebox_right[i].clone.transform.localScale = new Vector3( 0.5f, 1.8f - ( r * 0.7f ), 1.0f );
				}
			}
			else {
				// Zero scale hides the boxes without deactivating them, so their morph keeps
				// cycling.
				wavebox_left[i].clone.transform.localScale = Vector3.zero;
				wavebox_right[i].clone.transform.localScale = Vector3.zero;
			}
		}
	}
}
