using UnityEngine;

namespace ZenmeVo
{
	/// <summary>
	/// 音量設定。
	/// The options window's sliders show and set these in 0 to 1. They are kept in PlayerPrefs,
	/// so they last between runs, and SoundManager applies them to its channels every frame.
	/// Both default to 1.
	/// </summary>
	public static class SoundSettings
	{
		private const string BgmVolumeKey = "BgmVolume";
		private const string SeVolumeKey = "SeVolume";

		/// <summary>
		/// Music volume, 0 to 1.
		/// </summary>
		public static float BgmVolume
		{
			get { return PlayerPrefs.GetFloat(BgmVolumeKey, 1f); }
			set { Store(BgmVolumeKey, value); }
		}

		/// <summary>
		/// Effect and jingle volume, 0 to 1.
		/// </summary>
		public static float SeVolume
		{
			get { return PlayerPrefs.GetFloat(SeVolumeKey, 1f); }
			set { Store(SeVolumeKey, value); }
		}

		private static void Store(string key, float value)
		{
			PlayerPrefs.SetFloat(key, Mathf.Clamp01(value));
			PlayerPrefs.Save();
		}
	}
}
