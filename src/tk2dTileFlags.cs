using UnityEngine;
using System;

[Flags]
/// <summary>
/// Tile specific flags, encoded into tile data. Currently flip + rotate, but can be extended to encode animation, vertex colors, 
/// auto physics creation, etc.
/// </summary>
public enum tk2dTileFlags
{
	None = 0,
	/// <summary>
	/// Only bits 24 to 26, so the low 24 bits stay free; FlipX is 16777216.
	/// </summary>
	FlipX = 1 << 24,
	FlipY = 1 << 25,
	Rot90 = 1 << 26
}
