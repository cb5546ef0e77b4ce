using UnityEngine;

/// <summary>
/// Direction enum
/// </summary>
public enum Direction
{
	/// <summary>
	/// Left to Right
	/// </summary>
	Left = 0,
	/// <summary>
	/// Right to Left
	/// </summary>
	Right = 1,
	/// <summary>
	/// Bottom to Top
	/// </summary>
	Up = 2,
	/// <summary>
	/// Top to Bottom
	/// </summary>
	Down = 3
};
