using UnityEngine;

/// <summary>
/// Marks a bot. A sitter is lowered when the player bumps into it.
/// </summary>
public class botScript : MonoBehaviour
{
	public bool sitter;
}
