using UnityEngine;

namespace ZenmeVo
{
	/// <summary>
	/// 位置付きの効果音。
	/// Map gimmicks sound only when they are within range of the listener: the player, or the
	/// main camera when there is no player. The Z forms measure the distance along the course
	/// (z) only.
	/// </summary>
	public static class SoundUtil
	{
		/// <summary>
		/// Plays the effect when pos is within range of the listener.
		/// </summary>
		public static void PlaySeWithPosition(string path, Vector3 pos, float delay, float range)
		{
			if (IsInRange(pos, range, false))
			{
				SoundManager.Instance.PlaySe(path, delay);
			}
		}

		/// <summary>
		/// Plays the effect when pos is within range of the listener along z.
		/// </summary>
		public static void PlaySeWithPositionZ(string path, Vector3 pos, float delay, float range)
		{
			if (IsInRange(pos, range, true))
			{
				SoundManager.Instance.PlaySe(path, delay);
			}
		}

		/// <summary>
		/// Keeps a looping effect sounding while it is requested every frame within range along
		/// z; one loop per clip however many sources ask, and it stops in the first frame that
		/// none does.
		/// </summary>
		public static void PlayLoopSeWithPositionZ(string path, Vector3 pos, float delay, float range)
		{
			if (IsInRange(pos, range, true))
			{
				SoundManager.Instance.KeepLoopSe(path, delay);
			}
		}

		/// <summary>
		/// Plays the effect when pos is within range and the same clip is not already sounding.
		/// Returns the voice it plays on, or null when nothing was played, so the caller can try
		/// again next frame.
		/// </summary>
		public static AudioSource PlaySingleSeWithPosition(string path, Vector3 pos, float delay, float range)
		{
			if (!IsInRange(pos, range, false))
			{
				return null;
			}
			var manager = SoundManager.Instance;
			if (manager.IsSeSounding(path))
			{
				return null;
			}
			return manager.PlaySeVoice(path, delay, false);
		}

		private static bool IsInRange(Vector3 pos, float range, bool zOnly)
		{
			Vector3 listener;
			if (!TryGetListenerPosition(out listener))
			{
				return false;
			}
			if (zOnly)
			{
				return Mathf.Abs(pos.z - listener.z) <= range;
			}
			return Vector3.Distance(pos, listener) <= range;
		}

		private static bool TryGetListenerPosition(out Vector3 position)
		{
			var player = Util.GetPlayer();
			if (player != null)
			{
				position = player.transform.position;
				return true;
			}
			var camera = Camera.main;
			if (camera != null)
			{
				position = camera.transform.position;
				return true;
			}
			position = Vector3.zero;
			return false;
		}
	}
}
