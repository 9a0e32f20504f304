/// <summary>
/// Fixed build-time constants; IsAndroid and IsIos compare PLATFORM, which is set to the Android
/// value, so IsAndroid returns true.
/// </summary>
public static class GeneratedBuildConfig {
	public const string COMPILE_TIME = "2017/12/07 20:37";
	public const bool IS_DEBUG = true;
	public const int PLATFORM_ANDROID = 0;
	public const int PLATFORM_IOS = 1;
	public const int PLATFORM = PLATFORM_ANDROID;
	public static bool IsAndroid() { return PLATFORM == PLATFORM_ANDROID; }
	public static bool IsIos() { return PLATFORM == PLATFORM_IOS; }
}
