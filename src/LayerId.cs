/// <summary>
/// Unity layer indices and their bitmasks, where each mask equals 1 &lt;&lt; index: Water 4 gives
/// 16, UiParticle 9 gives 512.
/// </summary>
public static class LayerId
{
	public const int Default			= 0;
	public const int TransparentFX		= 1;
	public const int IgnoreRaycast		= 2;
	public const int Water				= 4;
	public const int UI					= 5;
	public const int Offscreen			= 8;
	public const int UiParticle			= 9;

	public const int DefaultMask		= 1;
	public const int TransparentFXMask	= 2;
	public const int IgnoreRaycastMask	= 4;
	public const int WaterMask			= 16;
	public const int UIMask				= 32;
	public const int OffscreenMask		= 256;
	public const int UiParticleMask		= 512;
}
