/*
 * Runs the scene's menu and countdown timer, with the flow steered by the game state held in
 * game_data. In state 0 six sound buttons slide in and the state becomes 1. A tap in state 0 or 1
 * picks a sound and sets state 2, which moves the picked button to the centre and then sets state
 * 4, the timer screen. Each frame Update runs the countdown, redraws the 60-tick ring round the
 * play button, reads taps on the ring, keeps the chosen sound looping and animates by state. OnGUI
 * draws labels and invisible buttons over the 3D objects and changes the state, sharing time_step,
 * the hour/minute/second fields, ui_button_playing and ui_button_select with Update.
 */
using UnityEngine;
using System;

/// <summary>
/// Groups a scene object with a texture offset and two per-object animation floats.
/// </summary>
public struct EFFECT_MIRROR
{
	public GameObject	obj;
	public Vector2		uv;
	public float		uv_morph;
	public float		uv_speed;
}

/// <summary>
/// Groups a cloned object with a position and one animation float.
/// </summary>
public struct EFFECT_WAVEBOX
{
	public GameObject	clone;
	public Vector3		pos;
	public float		morph;
}

public class game_ui : 	MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the component that woke most recently.
	/// </summary>
	public static game_ui instance;

	public Texture[] ui_texture;

	public GUIStyle ui_style01;
	public GUIStyle ui_style02;
	public GUIStyle ui_style03;
	public GUIStyle ui_style04;
	public GUIStyle ui_style05;
	public GUIStyle ui_style06;

	public GUIStyle ui_style_monster;

	/// <summary>
	/// Six sound buttons. In Start p1 becomes each button's home position and p2 a hidden spot 25
	/// lower and 10 nearer along z.
	/// </summary>
	public GAME_BUTTON[] ui_button;
	public GameObject ui_button_center;
	/// <summary>
	/// The point the picked sound button travels to during state 2.
	/// </summary>
	public Vector3 ui_button_center_pos;

	private GameObject ui_about;
	private GameObject ui_button_about;
	private GameObject ui_button_googleplay;
	private bool ui_button_about_on;

	public GameObject ui_monster;
	/// <summary>
	/// The number shown on the monster, counting 9 down to 0 once per second.
	/// </summary>
	private int ui_monster_time;
	/// <summary>
	/// Time.fixedTime at which the next monster count is due.
	/// </summary>
	private float ui_monster_start;
	private float ui_monster_rot;

	private GameObject ui_gun_pick;
	private GameObject ui_button_back;

	public GameObject ui_button_time_frame;
	public Vector3 ui_button_time_frame_pos;
	/// <summary>
	/// p1 is the frame's home position and p2 a spot 30 to the right, where it waits until state 2
	/// slides it in.
	/// </summary>
	public Vector3 ui_button_time_frame_p1;
	public Vector3 ui_button_time_frame_p2;
	private float ui_button_time_frame_rot;
	/// <summary>
	/// Degrees added per frame in state 4. Its sign flips past ±12 so the frame rocks.
	/// </summary>
	private float ui_button_time_frame_rot_neg;

	public GameObject[] timebox_Prefab;
	/// <summary>
	/// Sixty ticks on a circle, one per two-minute step. Type 1 ticks show as filled and type 0 as
	/// empty.
	/// </summary>
	public GAME_TIMEBOX[] timebox;
	/// <summary>
	/// Three markers: [0] sweeps the ring while stopped, [1] sweeps it while playing, [2] marks the
	/// seconds.
	/// </summary>
	private GameObject[] timebox_flag;
	private int timebox_count;
	/// <summary>
	/// Frame counter behind the sweep. It wraps at timebox_count times the view rate.
	/// </summary>
	private int timebox_step;

	private int ui_button_count;
	private int ui_button_state;
	/// <summary>
	/// -1 when no sound is picked, otherwise 0..5.
	/// </summary>
	private int ui_button_select;
	/// <summary>
	/// Transition progress from 0 to 3, one unit for each pair of buttons.
	/// </summary>
	private float ui_button_moving;
	/// <summary>
	/// While true, the stop button sits at ui_button_play_pos and the play button at the off
	/// position. The two swap back when it turns false.
	/// </summary>
	public  bool ui_button_playing;

	private GameObject ui_button_play;
	private GameObject ui_button_stop;
	private Vector3    ui_button_play_pos;
	private Vector3    ui_button_stop_pos;
	/// <summary>
	/// A spot 30 below the play button, where whichever of play or stop is not in use is parked.
	/// </summary>
	private Vector3    ui_button_play_off_pos;

	public GameObject ui_button_play_center;
	public Vector3 ui_button_play_center_pos;
	public Vector3 ui_button_play_center_p1;
	public Vector3 ui_button_play_center_p2;

	/// <summary>
	/// Timer length in two-minute steps, 0..59. Tick i is filled when i &lt;= time_step.
	/// </summary>
	private int		time_step;
	private int		time_hour;
	private int		time_minute;
	private int		time_second;
	/// <summary>
	/// Time.fixedTime at which the next second is taken off the timer.
	/// </summary>
	private float	time_start;

	/// <summary>
	/// Reference resolution that the layout numbers are written for.
	/// </summary>
	private float	ScreenW;
	private float	ScreenH;

	/// <summary>
	/// Ratios of the real screen to the reference. Every scaled GUI rect multiplies by these.
	/// </summary>
	public  float	baseW;
	public  float	baseH;

	void Awake()
	{
		instance = this;

		ScreenW = 640.0f;
		ScreenH = 960.0f;
		// On a 1280 by 1920 screen both ratios are 2, so a font size of 20 becomes 40.
		baseW = Screen.width  / ScreenW;
		baseH = Screen.height / ScreenH;

		// Fonts follow the height ratio alone. This runs once, so the styles keep the scaled sizes
		// from then on.
		ui_style01.fontSize = (int) (ui_style01.fontSize * baseH);
		ui_style02.fontSize = (int) (ui_style02.fontSize * baseH);
		ui_style03.fontSize = (int) (ui_style03.fontSize * baseH);
		ui_style04.fontSize = (int) (ui_style04.fontSize * baseH);
		ui_style05.fontSize = (int) (ui_style05.fontSize * baseH);
		ui_style06.fontSize = (int) (ui_style06.fontSize * baseH);
		ui_style_monster.fontSize = (int) (ui_style_monster.fontSize * baseH);
	}

	// Use this for initialization
	void Start ()
	{
		ui_button_count = 6;

		// One time step is two minutes, so the starting value of 10 gives a 20 minute timer.
		time_step = 10;
		time_hour   = 0;
		time_minute = time_step % 30 * 2;
		time_second = 0;
		time_start = 0;

		// Only scene 0 looks up its objects and builds the ring.
		if(GetComponent<game_data>().Get_Game_Scene() == 0) {
			ui_button = new GAME_BUTTON[ui_button_count];
			ui_button[0].obj = GameObject.Find("button01");
			ui_button[1].obj = GameObject.Find("button02");
			ui_button[2].obj = GameObject.Find("button03");
			ui_button[3].obj = GameObject.Find("button04");
			ui_button[4].obj = GameObject.Find("button05");
			ui_button[5].obj = GameObject.Find("button06");

			ui_button_playing = false;
			ui_button_play = GameObject.Find("button_play");
			ui_button_stop = GameObject.Find("button_stop");
			ui_button_play_pos = ui_button_play.transform.position;
			ui_button_play_off_pos = ui_button_play_pos;
			// The stop button starts parked 30 below the play button. The two swap places to show
			// which one acts.
			ui_button_play_off_pos.y-=30;
			ui_button_stop_pos = ui_button_play_off_pos;
			ui_button_stop.transform.position = ui_button_stop_pos;

			///Info
			ui_about = GameObject.Find("ui_about");
			ui_button_about = GameObject.Find("ui_button_about");
			ui_button_about_on = false;
			ui_about.SetActive(false);

			ui_button_googleplay = GameObject.Find("ui_button_googleplay");

			///Monster Control
			ui_monster = GameObject.Find("ui_button_monster");
			// The countdown starts at 9, and its first tick comes one second after Start.
			ui_monster_time = 9;
			ui_monster_start = Time.fixedTime + 1;
			ui_monster_rot = 0;

			///Gun Control
			ui_gun_pick = GameObject.Find("ui_gun_pick");
			ui_button_back = GameObject.Find("ui_button_back");
			ui_button_back.SetActive(false);

			/// Center Frame
			ui_button_center = GameObject.Find("button_center");
			ui_button_center_pos = ui_button_center.transform.position;

			ui_button_time_frame = GameObject.Find("button_time_frame");
			ui_button_time_frame_pos = ui_button_time_frame.transform.position;
			ui_button_time_frame_p1 = ui_button_time_frame_pos;
			ui_button_time_frame_p2 = ui_button_time_frame_pos;
			ui_button_time_frame_p2.x += 30;
			// The frame starts at p2 and reaches p1 only during the state 2 transition.
			ui_button_time_frame.transform.position = ui_button_time_frame_p2;
			ui_button_time_frame_rot = 0;
			ui_button_time_frame_rot_neg = 0.2f;

			ui_button_play_center = GameObject.Find("button_play_center");
			ui_button_play_center_pos = ui_button_play_center.transform.position;
			ui_button_play_center_p1 = ui_button_play_center_pos;
			ui_button_play_center_p2 = ui_button_play_center_pos;
			ui_button_play_center_p2.y -= 20;
			// The play centre likewise waits 20 below its home until state 2.
			ui_button_play_center.transform.position = ui_button_play_center_p2;

			ui_button_state = 0;
			ui_button_select = -1;
			ui_button_moving = 0;
			for(int i=0; i<ui_button_count; i++) {
				ui_button[i].pos         = ui_button[i].obj.transform.position;
				ui_button[i].p1          = ui_button[i].pos;
				ui_button[i].p2          = ui_button[i].pos;
				ui_button[i].scale       = ui_button[i].obj.transform.localScale;
				ui_button[i].morph       = 0;
			}

			// Buttons start at p2 so the state 0 intro can slide them up to p1.
			ui_button[0].p2.y -= 25;
			ui_button[1].p2.y -= 25;
			ui_button[2].p2.y -= 25;
			ui_button[3].p2.y -= 25;
			ui_button[4].p2.y -= 25;
			ui_button[5].p2.y -= 25;

			ui_button[0].p2.z -= 10;
			ui_button[1].p2.z -= 10;
			ui_button[2].p2.z -= 10;
			ui_button[3].p2.z -= 10;
			ui_button[4].p2.z -= 10;
			ui_button[5].p2.z -= 10;

			ui_button[0].obj.transform.position = ui_button[0].p2;
			ui_button[1].obj.transform.position = ui_button[1].p2;
			ui_button[2].obj.transform.position = ui_button[2].p2;
			ui_button[3].obj.transform.position = ui_button[3].p2;
			ui_button[4].obj.transform.position = ui_button[4].p2;
			ui_button[5].obj.transform.position = ui_button[5].p2;

			timebox_step = 0;
			timebox_count = 60;
			timebox = new GAME_TIMEBOX[timebox_count];
			timebox_flag = new GameObject[3];
			// Prefabs 2, 3 and 4 become the two sweep markers and the seconds marker.
			timebox_flag[0] = (GameObject) Instantiate(timebox_Prefab[2], Vector3.zero, Quaternion.identity);
			timebox_flag[1] = (GameObject) Instantiate(timebox_Prefab[3], Vector3.zero, Quaternion.identity);
			timebox_flag[2] = (GameObject) Instantiate(timebox_Prefab[4], Vector3.zero, Quaternion.identity);

			GameObject use;
			use = GameObject.Find("button_play");
			for(int i=0; i<timebox_count; i++) {
				// With time_step 10, ticks 0 through 10 are filled, eleven in all.
				if(i <= time_step) {
					timebox[i].type = 1;
				} else {
					timebox[i].type = 0;
				}
				timebox[i].clone1 = (GameObject) Instantiate(timebox_Prefab[0], Vector3.zero, Quaternion.identity);
				timebox[i].clone2 = (GameObject) Instantiate(timebox_Prefab[1], Vector3.zero, Quaternion.identity);
				// Each tick is named after its index so Touch_TimeBox can read the step back from
				// a raycast hit.
				timebox[i].clone1.name = i + "";
				timebox[i].clone2.name = i + "";
				Vector3 tmp;
				tmp = use.transform.position;
				// The angle is i times 2π/60, measured from the top and running clockwise. For i =
				// 15, sin is 1 and cos is 0, so that tick sits 6.5 to the right. Update_Time_Box
				// later redraws the ring at radius 6.6.
				tmp.x += (6.5f * Mathf.Sin(1.0f * i * Mathf.PI / timebox_count * 2) + 0.1f);
				tmp.y += 6.5f * Mathf.Cos(1.0f * i * Mathf.PI / timebox_count * 2);
				timebox[i].clone1.transform.position = tmp;
				timebox[i].clone2.transform.position = tmp;
			}
		}
	}

	/// <summary>
	/// Thirty steps make an hour, two minutes each. Step 45 gives hour 1 and minute 15 * 2 = 30, so
	/// 01:30:00. Seconds always reset to zero.
	/// </summary>
	public void Mark_Time_Step()
	{
		time_hour   = time_step / 30;
		time_minute = time_step%30 * 2;
		time_second = 0;
	}

	/// <summary>
	/// Runs every frame but counts only while playing in state 4 or above. Afterwards it turns the
	/// time left back into time_step and refills the ticks, so the filled arc shrinks as time
	/// passes.
	/// </summary>
	public void Clock_Time_Step()
	{
		if(ui_button_playing == false) return;
		if(GetComponent<game_data>().Get_Game_State() < 4) return;

		if(time_second > 0) {
			// time_start holds the next due second, so at most one second comes off per second of
			// fixed time.
			if(time_start < Time.fixedTime) {
				time_start = Time.fixedTime + 1;
				time_second -= 1;
			}
		}
		// Borrow on underflow. An empty seconds field takes a minute as 60 seconds. When no minute
		// is left and an hour remains, the hour gives 60 minutes, one of them taken at once.
		if(time_second <= 0) {
			time_second = 0;
			if(time_minute > 0 || time_hour > 0) {
				time_second = 60;
				time_minute -= 1;
				if(time_minute < 0) {
					time_minute = 0;
					if(time_hour > 0) {
						time_minute = 59;
						time_hour -= 1;
						if(time_hour <= 0) {
							time_hour = 0;
						}
					}
				}
			}
		}

		// Once all three fields reach zero, the sound stops and play and stop swap back.
		if(time_hour <= 0) {
			if(time_minute <= 0) {
				if(time_second <= 0) {
					if(ui_button_playing == true) {
						game_sound.instance.Stop_Sound();
						ui_button_stop.transform.position = ui_button_play_off_pos;
						ui_button_play.transform.position = ui_button_play_pos;
						ui_button_playing = false;
					}
				}
			}
		}

		// Integer division drops an odd minute. 0:19:xx gives step 9, and 1:30:xx gives step 45.
		time_step = time_hour * 30 + time_minute / 2;
		for(int i=0; i<timebox_count; i++) {
			if(i <= time_step) {
				timebox[i].type = 1;
			} else {
				timebox[i].type = 0;
			}
		}
	}

	/// <summary>
	/// Unlike Show_All_Button, this leaves ui_button_googleplay untouched.
	/// </summary>
	public void Show_Start_UI( bool on )
	{
		for(int i=0; i<ui_button_count; i++) {
			ui_button[i].obj.SetActive(on);
		}
	}

	/// <summary>
	/// Each frame this centres the ring on the button at the play position, moves the sweep and
	/// seconds markers, and shows each tick as empty or filled.
	/// </summary>
	public void Update_Time_Box()
	{
		/// Footprint
		int viewrate = 2;
		timebox_step += 1;
		// With 60 ticks and a view rate of 2 the counter wraps at 120, so the sweep moves one tick
		// every two frames.
		if(timebox_step >= timebox_count * viewrate) {
			timebox_step = 0;
		}

		GameObject use;
		// Because play and stop swap places, both branches pick the object standing at
		// ui_button_play_pos.
		if(ui_button_playing == true) {
			use = GameObject.Find("button_stop");
		} else {
			use = GameObject.Find("button_play");
		}

		Vector3 ttmp;
		int    ststep = (timebox_step / viewrate) % timebox_count;
		// Seconds already gone in the current minute. A time_second of 45 gives 15, a quarter
		// turn, and both 60 and 0 give 0.
		int	   tmtick = (60 - time_second) % 60;
		ttmp = use.transform.position;
		ttmp.x += (4.0f * Mathf.Sin (1.0f * ststep * Mathf.PI / timebox_count * 2) + 0.01f );
		ttmp.y += (4.0f * Mathf.Cos(1.0f * ststep * Mathf.PI / timebox_count * 2)         );
		timebox_flag[0].transform.position = ttmp;
		timebox_flag[1].transform.position = ttmp;

		ttmp = use.transform.position;
		ttmp.x += (5.22f * Mathf.Sin (1.0f * tmtick * Mathf.PI / timebox_count * 2) + 0.01f );
		ttmp.y += (5.22f * Mathf.Cos(1.0f * tmtick * Mathf.PI / timebox_count * 2)         );
		timebox_flag[2].transform.position = ttmp;

		// The markers copy the rotation their tick received on the previous pass of the loop
		// below.
		timebox_flag[0].transform.rotation = timebox[ststep].clone1.transform.rotation;
		timebox_flag[1].transform.rotation = timebox[ststep].clone1.transform.rotation;
		timebox_flag[2].transform.rotation = timebox[tmtick].clone1.transform.rotation;

		// A scale of zero hides a marker. Playing shows sweep marker [1] and the seconds marker,
		// while stopped shows only [0].
		if(ui_button_playing == true) {
			timebox_flag[0].transform.localScale = new Vector3(  0  ,  0  ,  0  );
			timebox_flag[1].transform.localScale = new Vector3(  1.2f,  1.2f,  1.2f);
			timebox_flag[2].transform.localScale = new Vector3(  1  ,  0.9f,  1  );
		} else {
			timebox_flag[0].transform.localScale = new Vector3(  1.2f,  1.2f,  1.2f);
			timebox_flag[1].transform.localScale = new Vector3(  0  ,  0  ,  0  );
			timebox_flag[2].transform.localScale = new Vector3(  0  ,  0  ,  0  );
		}

		for(int i=0; i<timebox_count; i++) {
			ttmp = use.transform.position;
			ttmp.x += (6.6f * Mathf.Sin (1.0f * i  * Mathf.PI / timebox_count * 2) + 0.01f );
			ttmp.y += (6.6f * Mathf.Cos(1.0f * i  * Mathf.PI / timebox_count * 2)         );
			timebox[i].clone1.transform.position = ttmp;
			timebox[i].clone2.transform.position = ttmp;

			// The tick under the sweep is hidden, which leaves a moving gap in the ring.
			if(i == timebox_step / viewrate) {
				timebox[i].clone1.SetActive(false);
				timebox[i].clone2.SetActive(false);
			} else {
				if(timebox[i].type == 0) {
					timebox[i].clone1.SetActive(true);
					timebox[i].clone2.SetActive(false);
				} else {
					timebox[i].clone1.SetActive(false);
					timebox[i].clone2.SetActive(true);
				}
			}

			Vector3 direction;
			Quaternion tmp;
			direction = timebox[i].clone1.transform.position - use.transform.position;
			tmp = Quaternion.identity;
			tmp.eulerAngles = new Vector3(180, 90, 90);
			// LookRotation aims the tick outward from the centre. The fixed euler offset turns the
			// prefab to match that direction.
			timebox[i].clone1.transform.rotation = Quaternion.LookRotation(direction.normalized) * tmp;
			timebox[i].clone2.transform.rotation = timebox[i].clone1.transform.rotation;
		}
	}

	/// <summary>
	/// While the pointer is held in state 4, each frame's hit sets the timer to the touched tick,
	/// so dragging round the ring changes it continuously.
	/// </summary>
	public void Touch_TimeBox()
	{
		if(GetComponent<game_data>().Get_Game_State() != 4) return;

		if(Input.GetButton("Fire1")) {
			Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(r, out hit)) {
				// Reads back the index name given to the tick in Start.
				time_step = int.Parse(hit.collider.gameObject.name);
				// The clamp keeps the step within 0..59, so the longest timer is 01:58:00.
				if(time_step < 0) time_step = 0;
				if(time_step > 59) time_step = 59;
				Mark_Time_Step();

				for(int i=0; i<timebox_count; i++) {
					if(i <= time_step) {
						timebox[i].type = 1;
					} else {
						timebox[i].type = 0;
					}
				}
			}
		}
	}

	/// <summary>
	/// Restarts the picked sound whenever it has finished, while playing in state 4 or above. Below
	/// two minutes time_step is 0 and no restart happens: 0:01:30 gives step 0.
	/// </summary>
	private void Update_Sound()
	{
		if(ui_button_playing == false) return;
		if(GetComponent<game_data>().Get_Game_State() < 4) return;

		if(ui_button_select >= 0) {
			if(time_step > 0) {
				if(GetComponent<game_sound>().Is_Playing() == false) {
					GetComponent<game_sound>().Play_Sound(ui_button_select);
				}
			}
		}
	}

	/// <summary>
	/// Shows or hides the six sound buttons together with ui_button_googleplay, as the about toggle
	/// needs.
	/// </summary>
	void Show_All_Button(bool on)
	{
		for(int i=0; i<ui_button_count; i++) {
			ui_button[i].obj.SetActive(on);
		}

		ui_button_googleplay.SetActive(on);
	}

	// Update is called once per frame
	void Update ()
	{
		// The timer, ring, touch and sound steps run first each frame, then the scene 0 animation
		// for the current state.
		Clock_Time_Step();

		Update_Time_Box();

		Touch_TimeBox();

		Update_Sound();

		if(GetComponent<game_data>().Get_Game_Scene() == 0) {
			Quaternion tmpQrt;
			// The state 0 intro adds 0.03 per frame, about 34 frames per unit. Pairs 0-1, 2-3 and
			// 4-5 slide from p2 to p1 in turn, with earlier pairs pinned at p1, and reaching 3
			// moves the game to state 1.
			if(GetComponent<game_data>().Get_Game_State() == 0) {
				ui_button_moving += 0.03f;
				if(ui_button_moving >= 3.0f) {
					ui_button_moving = 0;
					GetComponent<game_data>().Set_Game_State(1);
				} else if(ui_button_moving <= 1.0f) {
					float tmp;
					tmp = ui_button_moving;
					ui_button[0].obj.transform.position = Vector3.Slerp(ui_button[0].p2, ui_button[0].p1, tmp);
					ui_button[1].obj.transform.position = Vector3.Slerp(ui_button[1].p2, ui_button[1].p1, tmp);
				} else if(ui_button_moving < 2.0f) {
					ui_button[0].obj.transform.position = ui_button[0].p1;
					ui_button[1].obj.transform.position = ui_button[1].p1;
					float tmp;
					tmp = ui_button_moving - 1;
					ui_button[2].obj.transform.position = Vector3.Slerp(ui_button[2].p2, ui_button[2].p1, tmp);
					ui_button[3].obj.transform.position = Vector3.Slerp(ui_button[3].p2, ui_button[3].p1, tmp);
				} else if(ui_button_moving < 3.0f) {
					ui_button[0].obj.transform.position = ui_button[0].p1;
					ui_button[1].obj.transform.position = ui_button[1].p1;
					ui_button[2].obj.transform.position = ui_button[2].p1;
					ui_button[3].obj.transform.position = ui_button[3].p1;
					float tmp;
					tmp = ui_button_moving - 2;
					ui_button[4].obj.transform.position = Vector3.Slerp(ui_button[4].p2, ui_button[4].p1, tmp);
					ui_button[5].obj.transform.position = Vector3.Slerp(ui_button[5].p2, ui_button[5].p1, tmp);
				}
			}
			// The state 2 transition adds 0.05 per frame, about 20 frames per pair. Unpicked
			// buttons drop back to p2 while the picked one moves to the centre, and at 3 the state
			// becomes 4 and any running sound stops.
			if(GetComponent<game_data>().Get_Game_State() == 2) {
				ui_button_moving += 0.05f;
				if(ui_button_moving >= 3.0f) {
					ui_button_moving = 0;
					GetComponent<game_data>().Set_Game_State(4);
					if(ui_button_playing == true) {
						ui_button_playing = false;
						game_sound.instance.Stop_Sound();
						ui_button_play.transform.position = ui_button_play_pos;
						ui_button_stop.transform.position = ui_button_play_off_pos;
					}
				} else {
					if(ui_button_moving <= 1.0f) {
						float tmp;
						tmp = ui_button_moving;
						if(ui_button_select != 0) 
							ui_button[0].obj.transform.position = Vector3.Slerp(ui_button[0].p1, ui_button[0].p2, tmp);
						else
							ui_button[0].obj.transform.position = Vector3.Slerp(ui_button[0].p1, ui_button_center_pos, tmp);
						if(ui_button_select != 1) 
							ui_button[1].obj.transform.position = Vector3.Slerp(ui_button[1].p1, ui_button[1].p2, tmp);
						else
							ui_button[1].obj.transform.position = Vector3.Slerp(ui_button[1].p1, ui_button_center_pos, tmp);
					} else if(ui_button_moving < 2.0f) {
						float tmp;
						tmp = ui_button_moving - 1;
						if(ui_button_select != 2) 
							ui_button[2].obj.transform.position = Vector3.Slerp(ui_button[2].p1, ui_button[2].p2, tmp);
						else
							ui_button[2].obj.transform.position = Vector3.Slerp(ui_button[2].p1, ui_button_center_pos, tmp);
						if(ui_button_select != 3) 
							ui_button[3].obj.transform.position = Vector3.Slerp(ui_button[3].p1, ui_button[3].p2, tmp);
						else
							ui_button[3].obj.transform.position = Vector3.Slerp(ui_button[3].p1, ui_button_center_pos, tmp);
					} else if(ui_button_moving < 3.0f) {
						float tmp;
						tmp = ui_button_moving - 2;
						if(ui_button_select != 4) 
							ui_button[4].obj.transform.position = Vector3.Slerp(ui_button[4].p1, ui_button[4].p2, tmp);
						else
							ui_button[4].obj.transform.position = Vector3.Slerp(ui_button[4].p1, ui_button_center_pos, tmp);
						if(ui_button_select != 5) 
							ui_button[5].obj.transform.position = Vector3.Slerp(ui_button[5].p1, ui_button[5].p2, tmp);
						else
							ui_button[5].obj.transform.position = Vector3.Slerp(ui_button[5].p1, ui_button_center_pos, tmp);
					}

					// Vector3.Slerp clamps t to 1, so the play centre arrives at a progress of 2
					// and then holds. The time frame slides in during the last unit.
					if(ui_button_moving > 1.0f && ui_button_moving < 3.0f) {
						float tmp;
						tmp = ui_button_moving - 1;
						ui_button_play_center.transform.position = Vector3.Slerp(ui_button_play_center_p2, ui_button_play_center_p1, tmp);
						if(ui_button_moving > 2.0f) {
							tmp = ui_button_moving - 2;
							ui_button_time_frame.transform.position = Vector3.Slerp(ui_button_time_frame_p2, ui_button_time_frame_p1, tmp);
						}
					}
				}
			}

			if(GetComponent<game_data>().Get_Game_State() == 4) {
				/// Center Frame
				ui_button_time_frame_rot += ui_button_time_frame_rot_neg;
				// From 0 with a 0.2 step, the angle passes 12 at 12.2 after 61 frames and
				// reverses. After that it swings between about ±12.2, 122 frames each way.
				if(ui_button_time_frame_rot < -12.0f || ui_button_time_frame_rot > 12.0f) {
					ui_button_time_frame_rot_neg = -ui_button_time_frame_rot_neg;
				}
				tmpQrt = Quaternion.identity;
				tmpQrt.eulerAngles = new Vector3(0, 0, ui_button_time_frame_rot);
				ui_button_time_frame.transform.rotation = tmpQrt;
			}

			/// Monster Rotation
			// The monster spins 0.5 degrees per frame with no wrap. The angle grows without bound.
			ui_monster_rot += 0.5f;
			tmpQrt = Quaternion.identity;
			tmpQrt.eulerAngles = new Vector3(0, 0, ui_monster_rot);
			ui_monster.transform.rotation = tmpQrt;
		}
	}

	/// <summary>
	/// GUI rects measure y from the top while WorldToScreenPoint measures it from the bottom, so
	/// most rects here use Screen.height minus y.
	/// </summary>
	void OnGUI()
	{
		/// Title
		GUI.Label(new Rect(Screen.width*0.5f - 160.0f*baseW, 10.0f*baseH, 300.0f*baseW, 30.0f*baseH), "Baby Sleep 3D", ui_style02);
		GUI.Label(new Rect(Screen.width*0.5f - 160.0f*baseW, 40.0f*baseH, 300.0f*baseW, 30.0f*baseH), " The APP for Change 3 Studio ", ui_style01);
		GUI.Label(new Rect(Screen.width*0.5f - 160.0f*baseW, 55.0f*baseH, 300.0f*baseW, 30.0f*baseH), "https://babysleep.example", ui_style01);

		if(GetComponent<game_data>().Get_Game_State() <= 1) {

			/// Clock
			DateTime timdate;
			timdate = System.DateTime.Now;
			string tim_h, tim_m, tim_s, timdata;
			// The "#00" format pads to two digits, so 7 shows as 07.
			tim_h = timdate.Hour.ToString("#00");
			tim_m = timdate.Minute.ToString("#00");
			tim_s = timdate.Second.ToString("#00");
			timdata = tim_h + " : " + tim_m + " : " + tim_s;
			GUI.Label(new Rect(Screen.width*0.5f - 160.0f*baseW,  150.0f*baseH, 300.0f*baseW, 30.0f*baseH), timdata,    ui_style05);

			/// Monster Button
			if(ui_monster_start < Time.fixedTime) {
				ui_monster_start = Time.fixedTime + 1;
				ui_monster_time -= 1;
				if(ui_monster_time < 0) {
					ui_monster_time = 9;
				}
				if(ui_monster_time==0 || ui_monster_time==2 || ui_monster_time==4
				|| ui_monster_time==6 || ui_monster_time==8)
				{
					game_monster.instance.Add_Monster(ui_monster.transform.position);
				}
			}

			/// MonsterNumber
			Vector3 mmp;
			float mmx, mmy;
			mmp = Camera.main.WorldToScreenPoint(ui_monster.transform.position);
			mmx = mmp.x - 30.0f * baseW;
			// The label box is 60 by 30 and centred on the monster, with y flipped into GUI space.
			mmy = Screen.height - (mmp.y + 17.0f * baseH);
			GUI.Label(new Rect(mmx, mmy, 60*baseW, 30*baseH), ui_monster_time + "", ui_style_monster);
		}

		if(GetComponent<game_data>().Get_Game_State() ==4) {
			GameObject infoboard;
			if(ui_button_playing == true) {
				infoboard = GameObject.Find("button_stop");
			} else {
				infoboard = GameObject.Find("button_play");
			}

			Vector2 tpos;

			tpos = Camera.main.WorldToScreenPoint(infoboard.transform.position);
			GUI.Label(new Rect(tpos.x - 102.0f*baseW, tpos.y + 390.0f*baseH, 200*baseW, 30*baseH), "Timer", ui_style06);
			string timer_text;
			timer_text = time_hour.ToString("#00") + " : " + time_minute.ToString("#00") + " : " + time_second.ToString("#00");
			GUI.Label(new Rect(tpos.x - 102.0f*baseW, tpos.y + 355.0f*baseH, 200*baseW, 30*baseH), timer_text, ui_style04);

			tpos = Camera.main.WorldToScreenPoint(ui_button_back.transform.position);
			// A 60 by 60 unscaled hit area. It returns to state 0 so the intro replays, clears the
			// pick, restores the about and gun pick objects, hides itself, and stops the sound
			// before the click sound plays.
			if(GUI.Button(new Rect(tpos.x - 30.0f, Screen.height - tpos.y - 30.0f, 60.0f, 60.0f), string.Empty, ui_style01)) {
				GetComponent<game_data>().Set_Game_State(0);
				ui_button_moving = 0;
				ui_button_select = -1;
				ui_button_play_center.transform.position = ui_button_time_frame_p2;
				ui_button_time_frame.transform.position = ui_button_time_frame_p2;
				ui_button_about.SetActive(true);
				ui_gun_pick.SetActive(true);
				ui_button_back.SetActive(false);
				game_sound.instance.Stop_Sound();
				game_sound.instance.Play_Sound(6);
			}
		}
		/// Play Button
		Vector2 ttpos;
		ttpos = Camera.main.WorldToScreenPoint(ui_button_play.transform.position);
		// Starts the picked sound if nothing is running, then swaps play and stop and delays the
		// first tick by one second. The return ends this OnGUI pass, so no later button handles
		// the same event.
		if(GUI.Button(new Rect(ttpos.x - 40, Screen.height - ttpos.y - 40, 80.0f, 80.0f), string.Empty, ui_style01)) {
			if(game_sound.instance.Is_Playing() == false) {
				game_sound.instance.Play_Sound(ui_button_select);
			}

			ui_button_play.transform.position = ui_button_play_off_pos;
			ui_button_stop.transform.position = ui_button_play_pos;
			ui_button_playing = true;
			game_sound.instance.Play_Sound(6);
			time_start = Time.fixedTime + 1.0f;
			return;
		}
		ttpos = Camera.main.WorldToScreenPoint(ui_button_stop.transform.position);
		// Stops the sound and swaps the buttons back. It also ends the pass early.
		if(GUI.Button(new Rect(ttpos.x - 40, Screen.height - ttpos.y - 40, 80.0f, 80.0f), string.Empty, ui_style01)) {
			game_sound.instance.Stop_Sound();

			ui_button_play.transform.position = ui_button_play_pos;
			ui_button_stop.transform.position = ui_button_play_off_pos;
			ui_button_playing = false;
			game_sound.instance.Play_Sound(6);
			time_start = Time.fixedTime + 1.0f;
			return;
		}

		//Button-About
		if(GetComponent<game_data>().Get_Game_State() < 4) {
			ttpos = Camera.main.WorldToScreenPoint(ui_button_about.transform.position);
			if(GUI.Button(new Rect(ttpos.x - 30, Screen.height - ttpos.y - 30, 60.0f, 60.0f), string.Empty, ui_style01)) {
				// Opening the about panel hides every sound button and ui_button_googleplay, and
				// closing it shows them again.
				if(ui_button_about_on == true) {
					ui_button_about_on = false;
					ui_about.SetActive(false);
					ui_button_googleplay.SetActive(true);
					Show_All_Button(true);
				} else {
					ui_button_about_on = true;
					ui_about.SetActive(true);
					Show_All_Button(false);
				}
			}

			//Button-GooglePlay
			ttpos = Camera.main.WorldToScreenPoint(ui_button_googleplay.transform.position);
			if(GUI.Button(new Rect(ttpos.x - 30, Screen.height - ttpos.y - 30, 60.0f, 60.0f), string.Empty, ui_style01)) {
				Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
			}
		}

		/// Button Click
		int  i;
		for(i=0; i<ui_button_count; i++) {
			ttpos = Camera.main.WorldToScreenPoint(ui_button[i].obj.transform.position);
			// In the selection states a tap picks sound i and starts the transition. In state 4
			// a tap on any sound button goes back to state 0. The break stops at the first button
			// hit.
			if(GUI.Button(new Rect(ttpos.x - 75, Screen.height - ttpos.y - 75, 150.0f, 150.0f), string.Empty, ui_style01)) {
				// The state is read again after the first branch may have set 2, so one tap never
				// takes both branches.
				if(GetComponent<game_data>().Get_Game_State() <= 1) {
					GetComponent<game_data>().Set_Game_State(2);
					ui_button_moving = 0;
					ui_button_select = i;
					ui_button_play_center.transform.position = ui_button_time_frame_p2;
					ui_button_time_frame.transform.position = ui_button_time_frame_p2;
					ui_gun_pick.SetActive(false);
					ui_button_back.SetActive(true);
				}
				if(GetComponent<game_data>().Get_Game_State() == 4) {
					GetComponent<game_data>().Set_Game_State(0);
					ui_button_moving = 0;
					ui_button_select = -1;
					ui_button_play_center.transform.position = ui_button_time_frame_p2;
					ui_button_time_frame.transform.position = ui_button_time_frame_p2;
					ui_gun_pick.SetActive(true);
					ui_button_back.SetActive(false);
					game_sound.instance.Stop_Sound();
				}
				// Any hit button plays index 6, even in states 2 and 3, where nothing else
				// changes.
				game_sound.instance.Play_Sound(6);
				break;
			}
		}
	}
}
