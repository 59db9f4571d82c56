/*
 * Manages a pool of 20 monsters, each a body plus a tail of node objects, all created inactive in
 * Start. Add_Monster turns a free slot into a flyer (type 1) that travels between random points.
 * Pick_Monster, called with game_main's shot positions, knocks a nearby flyer into a fall (type 2)
 * and triggers an explosion and a sound. Update frees the slot once the fall completes and, every
 * few frames, shifts the tail nodes back along the path the body has taken.
 */
using UnityEngine;

public class game_monster : MonoBehaviour
{
	public static game_monster instance;

	public GameObject[] monster_Prefab;
	private int monster_count;
	
	public GAME_MONSTER[] monster;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		monster_count = 20;
		monster = new GAME_MONSTER[monster_count];
		
		for ( int gi = 0; gi < monster_count; gi ++ ) {
			monster[gi].type = 0;
			monster[gi].clone = (GameObject) Instantiate( monster_Prefab[0], new Vector3( 0.0f, 0.0f, 0.0f ), Quaternion.identity );
			monster[gi].clone.SetActive( false );

			monster[gi].update_node_step = 2.0f;
			monster[gi].clone_node_count = 20;
			monster[gi].clone_node = new GameObject[monster[gi].clone_node_count];
			monster[gi].clone_node_pos = new Vector3[monster[gi].clone_node_count];
			monster[gi].clone_node_rot = new Vector3[monster[gi].clone_node_count];
			monster[gi].clone_node_scale = new Vector3[monster[gi].clone_node_count];
			for ( int j = 0; j < monster[gi].clone_node_count; j ++ ) {
				monster[gi].clone_node[j] = (GameObject) Instantiate( monster_Prefab[1], new Vector3( 0.0f, 0.0f, 0.0f ), Quaternion.identity );
				monster[gi].clone_node[j].SetActive( false );
				monster[gi].clone_node_pos[j] = new Vector3( -1000.0f, 0.0f, 0.0f );
				monster[gi].clone_node_rot[j] = new Vector3( 0.0f, 0.0f, 0.0f );
				monster[gi].clone_node_scale[j] = monster[gi].clone_node[j].transform.localScale;
			}
		}
	}
	
	public int Get_Free_Monster()
	{
		int index = -1;
		for ( int i = 0; i < monster_count; i ++ ) {
			if ( monster[i].type == 0 ) {
				index = i;
				break;
			}
		}
		
		return index;
	}
	
	public void Add_Monster( Vector3 pos )
	{
		int index = Get_Free_Monster();
		if ( index < 0 ) {
			return;
		}
		
		monster[index].type = 1;
		
		monster[index].pos = pos;
		
		monster[index].p1 = monster[index].pos;
		monster[index].p2 = monster[index].p1;
		// The first leg heads 1 to 20 units right, 0 to 10 down and 1 to 30 deeper, and at speed
		// 0.005 to 0.01 it takes 100 to 200 frames.
		monster[index].p2.x += Random.Range( 1.0f, 20.0f );
		monster[index].p2.y += Random.Range( 0.0f, -10.0f );
		monster[index].p2.z += Random.Range( 1.0f, 30.0f );
		
		monster[index].morph = 0.0f;
		monster[index].speed = Random.Range( 0.005f, 0.01f );
		
		monster[index].rot = new Vector3( 0.0f, 0.0f, Random.Range( 0.0f, 360.0f ) );
		
		// Each new monster starts with 19 tail nodes stacked on its spawn point.
		monster[index].clone_node_count = 19;
		for ( int k = 0; k < monster[index].clone_node_count; k ++ ) {
			monster[index].clone_node[k].transform.position = pos;
			monster[index].clone_node_pos[k] = pos;
			monster[index].clone_node[k].SetActive( true );
		}
		
		monster[index].clone.transform.position = pos;
		monster[index].clone.SetActive( true );
	}
	
	public bool Pick_Monster( Vector3 pos )
	{
		bool result = false;
		Vector3 p = pos;
		
		p.z = 0.0f;
		for ( int i = 0; i < monster_count; i ++ ) {
			if ( monster[i].type != 1 ) {
				continue;
			}

			// Distance is measured in the x-y plane only, with both z values zeroed, against the
			// body's current transform position.
			Vector3 p2 = monster[i].clone.transform.position;
			p2.z = 0.0f;
			float d = Vector3.Distance( p, p2 );
			// The first flying monster within 1.5 units is hit, and only one monster is hit per
			// call.
			if ( d < 1.5f ) {
				monster[i].type = 2;
				monster[i].morph = 0.0f;
				
				// The fall starts from the current position and aims 80 to 120 units below the old
				// target, up to 20 units to either side.
				monster[i].p1 = monster[i].pos;
				monster[i].p2.x += Random.Range( -20.0f, 20.0f );
				monster[i].p2.y -= Random.Range( 80.0f, 120.0f );

				gameObject.GetComponent<game_effect>().Add_Boom01( monster[i].pos, 3.0f );
				
				game_sound.instance.Play_Sound( 7 );
				
				result = true;
				break;
			}
		}
		
		return result;
	}
	
	public void Pick_Monster_Node( int index, Vector3 pos )
	{
		Vector3 p = pos;
		
		p.z = 0.0f;
		for ( int i = 0; i < monster_count; i ++ ) {
			// Checks the stored positions of the other active monsters in the x-y plane; the first
			// one within 1.5 units adds one tail node to monster index.
			if ( i == index || monster[i].type == 0 ) {
				continue;
			}
			
			Vector3 p2 = monster[i].pos;
			p2.z = 0.0f;
			float d = Vector3.Distance( p, p2 );
			if ( d < 1.5f ) {
				Add_Monster_Node( index );
				break;
			}
		}
	}
	
	public void Add_Monster_Node( int index )
	{
		if ( monster[index].type == 0 ) {
			return ;
		}
		
		int node = monster[index].clone_node_count;
		// Nodes are appended only while fewer than 19 are active. The new node starts at the body
		// with its stored base scale, since a c of 1 leaves the scale unchanged.
		if ( node >= 19 ) {
			return ;
		}
		
		monster[index].clone_node_count ++;
		monster[index].clone_node[node].transform.position = monster[index].pos;
		monster[index].clone_node[node].SetActive( true );

		Vector3 s = monster[index].clone_node_scale[node];
		float c = 1.0f;
		monster[index].clone_node[node].transform.localScale = new Vector3( s.x * c, s.y * c, s.z * c );
	}

	void Update()
	{
		for ( int i = 0; i < monster_count; i ++ ) {
			if ( monster[i].type == 0 ) {
				continue;
			}
			
			if ( monster[i].type == 2 ) {
				monster[i].morph += monster[i].speed;
				// When the fall completes, the body and every active node are hidden and the slot
				// becomes free for Get_Free_Monster.
				if ( monster[i].morph > 1.0f ) {
					monster[i].morph = 0.0f;
					monster[i].type = 0;
					
					monster[i].clone.SetActive( false );
					for ( int l = 0; l < monster[i].clone_node_count; l ++ ) {
						monster[i].clone_node[l].SetActive( false );
						
					}
					monster[i].clone_node_count = 0;
				}
			}
			else {
				monster[i].morph += monster[i].speed;
				if ( monster[i].morph > 1.0f ) {
					monster[i].morph = 0.0f;
					monster[i].speed = Random.Range( 0.004f, 0.008f );
					
					monster[i].p1 = monster[i].p2;
					monster[i].p2.x = Random.Range( -15.0f, 15.0f );
					monster[i].p2.y = Random.Range( -5.0f, 20.0f );
					monster[i].p2.z = Random.Range( 1.0f, 40.0f );
				}
			}
			
			// Vector3.Slerp treats both points as vectors from the world origin, so the path bends
			// around the origin rather than running straight.
			monster[i].pos = Vector3.Slerp( monster[i].p1, monster[i].p2, monster[i].morph );
			monster[i].clone.transform.position = monster[i].pos;
			
			if ( monster[i].clone_node_count > 0 ) {
				monster[i].update_node_step -= 1.0f;
				// The counter starts at 2 and resets to 3 after each shift, so the tail moves
				// every fourth frame; 19 nodes then cover about 76 frames of path.
				if ( monster[i].update_node_step < 0.0f ) {
					monster[i].update_node_step = 3.0f;
					
					// Copying from the back forward moves each stored position one place down the
					// tail before node 0 takes the body's position.
					for ( int ni = monster[i].clone_node_count-1; ni > 0; ni -- ) {
						monster[i].clone_node_pos[ni] = monster[i].clone_node_pos[(ni-1)];
						monster[i].clone_node_rot[ni] = monster[i].clone_node_rot[(ni-1)];
					}
					
					monster[i].clone_node_pos[0] = monster[i].pos;
					monster[i].clone_node_rot[0] = monster[i].rot;
					
					for ( int ni = 0; ni < monster[i].clone_node_count; ni ++ ) {
						monster[i].clone_node[ni].transform.position = monster[i].clone_node_pos[ni];
						
						Quaternion ang = Quaternion.identity;
						Vector3 p1, p2;
						if ( ni == 0 ) {
							p1 = monster[i].clone_node[ni].transform.position;
							p2 = monster[i].clone.transform.position;
						}
						else {
							p1 = monster[i].clone_node[ni].transform.position;
							p2 = monster[i].clone_node[ni-1].transform.position;
						}
						
						Vector3 p0 = p2 - p1;
						// The small z nudge keeps the direction non-zero when two nodes coincide,
						// as they do right after Add_Monster stacks them.
						p0.z += 0.01f;
						// This fixed Euler offset is applied after LookRotation to turn the node
						// prefab so it points at its predecessor.
						ang.eulerAngles = new Vector3( 180.0f, 90.0f, 90.0f );
						monster[i].clone_node[ni].transform.rotation = Quaternion.LookRotation( p0.normalized ) * ang;
					}
				}
			}

			monster[i].rot.z += 3.0f;
			
			Quaternion ang2 = Quaternion.identity;
			ang2.eulerAngles = monster[i].rot;
			monster[i].clone.transform.rotation = ang2;
		}
	}
}
