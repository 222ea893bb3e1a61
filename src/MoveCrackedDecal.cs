using UnityEngine;

/// <summary>
/// The shattered pickup moves back with the world like a cracked block.
/// </summary>
public class MoveCrackedDecal : MoveCrackedBlock
{
}
