/*
 * Turns a held Fire1 press into a horizontal drag direction in touch_neg.x: -1 for leftward
 * movement, 1 for rightward, and 0 when not pressed.
 */
using UnityEngine;

public class game_input : MonoBehaviour
{
	public static game_input instance;

	private bool touching;
	private Vector3 touch_down_pos;
	private Vector3 touch_up_pos;
	private Vector3 touch_pos;
	public Vector3 touch_neg;
    //------------------------------------------
    void Awake()
	{
		instance = this;
    }
	
	void Start()
	{
		touching = false;
		touch_down_pos = new Vector3( 0.0f, 0.0f, 0.0f );
		touch_up_pos = new Vector3( 0.0f, 0.0f, 0.0f );
		touch_pos = new Vector3( 0.0f, 0.0f, 0.0f );
		
		touch_neg = new Vector3( 0.0f, 0.0f, 0.0f );
	}
	
	void Update()
	{
		touch_pos = Input.mousePosition;

		if ( touching == false ) {
			touch_neg.x = 0.0f;
		}
		else {
			// touch_down_pos is reset to the current position every frame, so the sign compares
			// against the previous frame; a frame with no movement keeps the last sign.
			Vector3 diff = touch_pos - touch_down_pos;
			if ( diff.x < 0.0f ) {
				touch_neg.x = -1.0f;
			}
			else if ( diff.x > 0.0f ) {
				touch_neg.x = 1.0f;
			}
			
			touch_down_pos = touch_pos;
		}
		
		// Tracking only starts on the next frame, because the drag check above has already run.
		if ( Input.GetButtonDown( "Fire1" ) && touching == false ) {
			touching = true;
			touch_down_pos = Input.mousePosition;
		}
		
		if ( Input.GetButtonUp( "Fire1" ) ) {
			touching = false;
			touch_neg.x = 0.0f;

			if ( gameObject.GetComponent<game_data>().Get_Game_Scene() == 0 && gameObject.GetComponent<game_data>().Get_Game_State() == 0 ) {
			}
		}
	}
}
