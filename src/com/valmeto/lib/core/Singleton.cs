using UnityEngine;

namespace com.valmeto.lib.core
{
	/// <summary>
	/// シーン上に1つだけ存在するコンポーネントの基底クラス。
	/// Instance is the live object: one already in the scene is found, otherwise a GameObject named
	/// after the type is created to carry it (from a Resources prefab when the type carries
	/// PrefabAttribute). Instantiated only tells whether one exists and never creates one.
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T instance;

		/// <summary>
		/// The live instance, found in the scene or created on first use.
		/// </summary>
		public static T Instance
		{
			get
			{
				if ((UnityEngine.Object)instance == null)
				{
					instance = FindObjectOfType<T>();
					if ((UnityEngine.Object)instance == null)
					{
						// Awake of the new component registers it, so instance is set by the
						// time Create returns; the assignment covers a T whose Awake does not
						// reach the base.
						instance = Create();
					}
				}
				return instance;
			}
		}

		/// <summary>
		/// True while an instance exists. Unlike Instance it never creates one, so it is safe
		/// during scene teardown.
		/// </summary>
		public static bool Instantiated
		{
			get { return (UnityEngine.Object)instance != null; }
		}

		/// <summary>
		/// When set before base.Awake, the object survives scene loads.
		/// </summary>
		protected bool Persistent { get; set; }

		/// <summary>
		/// Registers this object as the instance. A second instance removes itself, so the first
		/// one stays the only one.
		/// </summary>
		protected virtual void Awake()
		{
			if ((UnityEngine.Object)instance != null && instance != this)
			{
				Destroy(this);
				return;
			}
			instance = this as T;
			if (Persistent)
			{
				DontDestroyOnLoad(gameObject);
			}
		}

		/// <summary>
		/// Clears the instance, so Instantiated turns false and a later Instance makes a fresh
		/// one.
		/// </summary>
		protected virtual void OnDestroy()
		{
			if (instance == this)
			{
				instance = null;
			}
		}

		/// <summary>
		/// Creates the object carrying T. With [Prefab] the Resources prefab of the given name
		/// (or prefabs/ and the type name when none is given) is instantiated; without it, or
		/// when the prefab is missing, an empty GameObject is made.
		/// </summary>
		private static T Create()
		{
			var name = typeof(T).Name;
			var attributes = typeof(T).GetCustomAttributes(typeof(PrefabAttribute), true);
			if (attributes.Length > 0)
			{
				var prefabName = ((PrefabAttribute)attributes[0]).Name ?? "prefabs/" + name;
				var prefab = Resources.Load<GameObject>(prefabName);
				if (prefab != null)
				{
					var go = Instantiate(prefab);
					go.name = name;
					var component = go.GetComponent<T>();
					return component != null ? component : go.AddComponent<T>();
				}
			}
			return new GameObject(name).AddComponent<T>();
		}
	}
}
