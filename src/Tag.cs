/// <summary>
/// String constants for Unity tags, so every lookup uses one spelling, and each value equals its
/// constant's name. The first seven are Unity's built-in tags. The rest must also be defined in the
/// project's tag list, because Unity does not accept tag lookups or comparisons against tags it
/// does not know.
/// </summary>
public static class Tag
{
	public const string Untagged			= "Untagged";
	public const string Respawn				= "Respawn";
	public const string Finish				= "Finish";
	public const string EditorOnly			= "EditorOnly";
	public const string MainCamera			= "MainCamera";
	public const string Player				= "Player";
	public const string GameController		= "GameController";
	public const string MainCanvas			= "MainCanvas";
	public const string Main				= "Main";
	public const string Enemy				= "Enemy";
	public const string Obstacle			= "Obstacle";
	public const string Vehicle				= "Vehicle";
	public const string MainLight			= "MainLight";
	public const string CoinWindow			= "CoinWindow";
	public const string MainSpotlight		= "MainSpotlight";
	public const string Sticker				= "Sticker";
	public const string OffscreenCamera		= "OffscreenCamera";
	public const string OffscreenCanvas		= "OffscreenCanvas";
	public const string PauseResumer		= "PauseResumer";
	public const string CaptureCamera		= "CaptureCamera";
	public const string AlbumPhotoTaker		= "AlbumPhotoTaker";
	public const string AutoScrollGuide		= "AutoScrollGuide";
	public const string UiParticleCamera	= "UiParticleCamera";
	public const string Ball				= "Ball";
	public const string Debug				= "Debug";
}
