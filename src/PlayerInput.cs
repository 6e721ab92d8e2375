using UnityEngine;

/// <summary>
/// Index, distance and name of a ray hit.
/// </summary>
struct casthit
{
	public int index;
	public float distance;
	public string name;
}

/// <summary>
/// Nine touch zones; values 0 to 2 are for fighting and 3 to 8 for movement.
/// </summary>
public enum TouchPosition
{
	// fighting input actions, simple usage  
	Top = 0, 
	Middle = 1, 
	Bottom = 2, 
	
	// movement actions
	TopLeft = 3,
	TopRight = 4,
	MiddleLeft = 5,
	MiddleRight = 6,
	BottomLeft = 7,
	BottomRight = 8,
};
