using UnityEngine;

/// <summary>
/// Base of the game's data assets.
/// </summary>
public class TinyData : ScriptableObject
{
}
