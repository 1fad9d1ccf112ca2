using UnityEngine;

/// <summary>
/// Global settings for Advanced Mesh Mixer. Stick your global variables here.
/// </summary>
public class AMMSettings
{
	/// <summary>
	/// A const is copied into the code that uses it at compile time.
	/// </summary>
	public const string VERSION_NUMBER = "1.6";
}
