/*
 * Holds state that other components read through GetComponent: the loaded scene index, a numeric
 * game state, a gold counter, and a stage/state/score record kept in PlayerPrefs. Start reads the
 * record once into cur_data, and Save_Game_Data_State writes it back.
 */
using UnityEngine;

public class game_data : MonoBehaviour
{
	public static game_data instance;

	private GAME_DATA_STATE cur_data;
	public int game_scene;
	public int game_state;
	public int game_gold;
	//------------------------------------------
	void Awake()
	{
		instance = this;
		
		game_scene = load_level();
	}
	
	void Start()
	{
		game_gold = 0;
		game_state = 1;
		
		game_scene = load_level();

		cur_data = Load_Game_Data_State();
	}
	
	void Update()
	{
	}
	
	public int Get_Game_State()
	{
		return game_state;
	}

	public void Set_Game_State( int state )
	{
		game_state = state;
	}

	public int Get_Game_Scene()
	{
		// Each call re-reads the loaded level, so callers get the current scene rather than the
		// one cached in Awake.
		game_scene = Application.loadedLevel;
		return game_scene;
	}

	public void Add_Game_Gold( int value )
	{
		game_gold += value;
	}

	public int Get_Game_Gold()
	{
		return game_gold;
	}

	public int load_level()
	{
		return Application.loadedLevel;
	}
	
	public void load_scene( int index )
	{
		Application.LoadLevel( index );
	}

	public GAME_DATA_STATE Load_Game_Data_State()
	{
		GAME_DATA_STATE data;
		// PlayerPrefs.GetInt returns 0 for a missing key, so a first run yields a stage, state and
		// score of 0.
		data.stage = PlayerPrefs.GetInt( "Bady_Sleep_Stage" );
		data.state = PlayerPrefs.GetInt( "Bady_Sleep_State" );
		data.score = PlayerPrefs.GetInt( "Bady_Sleep_Score" );
		return data;
	}

	public void Save_Game_Data_State( GAME_DATA_STATE value )
	{
		PlayerPrefs.SetInt( "Bady_Sleep_Stage", value.stage );
		PlayerPrefs.SetInt( "Bady_Sleep_State", value.state );
		PlayerPrefs.SetInt( "Bady_Sleep_Score", value.score );
	}
}
