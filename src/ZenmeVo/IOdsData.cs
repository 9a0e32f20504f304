/*
 * Abstract base giving every row type a Unity-serialized integer Id that starts at DefaultId, -1.
 */
using UnityEngine;

namespace ZenmeVo {
	[System.Serializable]
	public abstract class IOdsData {
		public const int DefaultId = -1;
		[SerializeField] private int id;

		protected IOdsData() {
			Id = DefaultId;
		}

		public int Id {
			get => id;
			set => id = value;
		}
	}
}
