/// <summary>
/// Integer constants naming eight characters, with consecutive ids 0 through 7.
/// </summary>
public static class CharacterId
{
	public const int Kitty		= 0;
	public const int MyMelo		= 1;
	public const int Purin		= 2;
	public const int Kiki		= 3;
	public const int Lala		= 4;
	public const int Cinnamon	= 5;
	public const int Kirimi		= 6;
	public const int Kuromi		= 7;
}
