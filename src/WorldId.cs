/// <summary>
/// Integer ids for seven worlds, consecutive from 0 through 6.
/// </summary>
public static class WorldId
{
	public const int Kitty		= 0;
	public const int MyMelo		= 1;
	public const int Purin		= 2;
	public const int Twins		= 3;
	public const int Cinnamon	= 4;
	public const int Kirimi		= 5;
	public const int Kuromi		= 6;
}
