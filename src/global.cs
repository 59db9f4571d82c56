/*
 * Plain value-type records grouping per-object game state; most pair a Unity GameObject with a
 * position, two further points p1 and p2, and a morph value.
 */
using UnityEngine;

public struct GAME_DATA_STATE
{
	public int stage;
	public int state;
	public int score;
}

/// <summary>
/// Being structs, these are copied on assignment, so editing a copied GAME_CLOUD leaves the
/// original, such as an array element, unchanged.
/// </summary>
public struct GAME_CLOUD
{
	public	GameObject	clone;
	public	Vector3		pos;
	public	Vector3 	p1;
	public	Vector3		p2;
	public	Vector3		scale;
	
	public	float		speed;
	public	float		morph;
}

public struct GAME_GUN
{
	public int			type;
	public GameObject	clone;
	public	Vector3		pos;
	public	Vector3 	p1;
	public	Vector3		p2;
	public	float		morph;
	public	float		morph_add;
};

public struct GAME_MONSTER
{
	public int			type;
	public	GameObject	clone;
	/// <summary>
	/// clone_node_count is a separate field, so nothing here keeps it in step with the node arrays'
	/// lengths.
	/// </summary>
	public GameObject[]	clone_node;
	public int		   	clone_node_count;
	public	Vector3		pos;
	public	Vector3 	p1;
	public	Vector3		p2;
	public	Vector3	   	rot;
	public	float		speed;
	public	float		morph;
	
	public	Vector3[]	clone_node_pos;
	public	Vector3[]	clone_node_rot;
	public	Vector3[]	clone_node_scale;
	public	float		update_node_step;	
};

public struct GAME_TIMEBOX
{
	public int			type;
	public	GameObject	clone1;
	public	GameObject	clone2;
	public	GameObject	clone3;
};

public struct GAME_BUTTON
{
	public	GameObject	obj;
	public	Vector3		pos;
	public	Vector3 	p1;
	public	Vector3		p2;
	public	Vector3		scale;
	public	float		morph;
};
