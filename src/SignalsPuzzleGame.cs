using UnityEngine;

/// <summary>
/// Sound keys sent on the bus. They must match the strings the sound handlers expect, character for
/// character.
/// </summary>
public static class SignalsPuzzleGame
{
	public const string SFX_PLAY_PICKUP = "sfx://puzzle-game/pickup";
	public const string SFX_PLAY_DROP_CORRECT = "sfx://puzzle-game/drop-correct";
	public const string SFX_PLAY_DROP_INCORRECT = "sfx://puzzle-game/drop-incorrect";
	public const string SFX_PLAY_BREAKING_PIECES = "sfx://puzzle-game/breaking-pieces";
}
