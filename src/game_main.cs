/*
 * Runs the start scene (scene 0). It bobs the object named ui from side to side, and while
 * game_data's state is 2 or lower, holding Fire1 fires shots from a pool of 50. Each shot rises
 * from where the mouse ray hits and asks game_monster.Pick_Monster whether it struck a monster; on
 * a hit it turns into a falling piece that drifts sideways. Its slot is freed after its lifetime
 * ends.
 */
using UnityEngine;

public class game_main : MonoBehaviour
{
	public static game_main instance;
	
	public GameObject player01;

	private GameObject ui;
	private Vector3 ui_pos;
	private float ui_pos_neg;
	private float ui_morph;
	
	public GameObject[] gun_Prefab;
	private GAME_GUN[] gun;
	private int gun_count;
	
	private float touch_gun_time;
	private float touch_gun_wait_time;

	//------------------------------------------
	void Awake()
	{
		instance = this;

		Application.runInBackground = true;
	}
	
	void Start()
	{
		Get_ScreenSize();
		
		gameObject.GetComponent<game_data>().game_state = 0;

		if ( gameObject.GetComponent<game_data>().Get_Game_Scene() == 0 ) {
			ui = GameObject.Find( "ui" );
			ui_pos = ui.transform.position;
			ui_pos_neg = 0.005f;
			ui_morph = 0.0f;
			
			gun_count = 50;
			gun = new GAME_GUN[gun_count];

			for ( int i = 0; i < gun_count; i ++ ) {
				gun[i].type = 0;
				gun[i].clone = (GameObject) Instantiate( gun_Prefab[0], new Vector3( 0.0f, 0.0f, 0.0f ), Quaternion.identity );
				gun[i].clone.SetActive( false );
				gun[i].morph = 0.0f;
				gun[i].morph_add = 0.01f;
			}
			
			touch_gun_wait_time = 0.3f;
			// The first shot is allowed 0.3 s after Start, and Touch_Gun pushes this time forward
			// by 0.3 s for each shot.
			touch_gun_time = Time.fixedTime + touch_gun_wait_time;
		}
	}
	
	void Get_ScreenSize()
	{
		Resolution[] reso = Screen.resolutions;
	}
	
	public void Close_Start_Scene()
	{
	}
	
	void OnGUI()
	{
		if ( gameObject.GetComponent<game_data>().Get_Game_Scene() == 0 ) {
			return;
		}

		for ( int i = 0; i < 3; i ++ ) {
		}
	}
	
	//------------------------------------------
	public int Get_Free_Gun()
	{
		// Returns the first slot whose type is 0, or -1 when all 50 are in use, in which case
		// Add_Gun drops the shot.
		int index = -1;

		for ( int i = 0; i < gun_count; i ++ ) {
			if ( gun[i].type == 0 ) {
				index = i;
				break;
			}
		}
		
		return index;
	}
	
	public void Add_Gun( Vector3 pos )
	{
		int index = Get_Free_Gun();
		if ( index < 0 ) {
			return;
		}

		gun[index].type = 1;
		gun[index].pos = pos;
		gun[index].p1 = gun[index].pos;
		gun[index].p2 = gun[index].p1;
		gun[index].p2.y += 10.0f;

		gun[index].morph = 0.0f;
		gun[index].morph_add = 0.01f;
		
		gun[index].clone.SetActive( true );
	}

	public void Touch_Gun()
	{
		if ( Input.GetButton( "Fire1" ) ) {
			if ( touch_gun_time > Time.fixedTime ) {
				return ;
			}
			
			touch_gun_time = Time.fixedTime + touch_gun_wait_time;
			
			Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition );
			RaycastHit hit;
			
			// A press that hits no collider fires nothing but still uses up the cooldown.
			if ( Physics.Raycast( ray, out hit ) ) {
				Vector3 pos = hit.point;
				Add_Gun( pos );
			}
		}
	}
	
	void Update()
	{
		if ( gameObject.GetComponent<game_data>().Get_Game_Scene() == 0 ) {
			if ( Input.GetKeyDown( KeyCode.Escape ) ) {
				Application.Quit();
			}
			
			ui_morph += ui_pos_neg;
			// ui_morph steps by 0.005 and reverses past 1 or -2, and ui_pos.x moves by the same
			// step. The ui therefore drifts right for 200 frames from the start, then left for
			// 600.
			if ( ui_morph < -2.0f || ui_morph > 1.0f ) {
				ui_pos_neg = -ui_pos_neg;
			}
			ui_pos.x += ui_pos_neg;
			ui.transform.position = ui_pos;
			
			if ( gameObject.GetComponent<game_data>().Get_Game_State() <= 2 ) {
				Touch_Gun();
				
				for ( int gi = 0; gi < gun_count; gi ++ ) {
					if ( gun[gi].type == 0 ) {
						continue;
					}
					
					// Rise speed grows by 0.002 per frame from 0.01 up to its 0.3 cap, reached
					// after 145 frames. Lifetime morph grows by 0.001, so a shot lasts about 1000
					// frames.
					gun[gi].morph_add += 0.002f;
					if ( gun[gi].morph_add > 0.3f ) {
						gun[gi].morph_add = 0.3f;
					}
					
					gun[gi].morph += 0.001f;
					if ( gun[gi].morph > 1.0f ) {
						gun[gi].morph = 0.0f;
						gun[gi].type = 0;
						
						gun[gi].clone.SetActive( false );
					}

					if ( gun[gi].type == 1 ) {
						if ( game_monster.instance.Pick_Monster( gun[gi].pos ) ) {
							// Range(0, 2) yields 0 or 1, so a hit shot becomes type 2, drifting
							// right, or type 3, drifting left.
							gun[gi].type = 2 + Random.Range( 0, 2 );
						}
						else {
							gun[gi].pos.y += gun[gi].morph_add;
						}
					}
					else {
						if ( gun[gi].type == 2 ) {
							gun[gi].pos.x += gun[gi].morph_add * 0.5f;
						}
						else {
							gun[gi].pos.x -= gun[gi].morph_add * 0.5f;
						}
						
						gun[gi].pos.y -= gun[gi].morph_add * 0.5f;
					}
					
					gun[gi].clone.transform.position = gun[gi].pos;

					Quaternion ang = Quaternion.identity;
					if ( gun[gi].type == 1 ) {
						ang.eulerAngles = new Vector3( 0.0f, gun[gi].morph * 360.0f * 10.0f, 0.0f );
					}
					else {
						// Falling shots spin twice as fast and are flipped 180 degrees about z.
						ang.eulerAngles = new Vector3( 0.0f, gun[gi].morph * 360.0f * 20.0f, 180.0f );
					}
					gun[gi].clone.transform.rotation = ang;
				}
			}
		}
	}
}
