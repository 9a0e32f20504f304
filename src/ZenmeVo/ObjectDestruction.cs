/*
 * Groups GameObjects under integer keys, each group a stack, and destroys a group's objects in the
 * reverse of the order they were added. An object passed as a key is reduced to its GetHashCode,
 * so distinct key objects with equal hashes share one group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZenmeVo
{
	/// <summary>
	/// GameObject.Destroy(deleteObject) しまくるコードをスッキリさせたい一心
	///
	///	例）
	/// 
	///	private void Hoge() {
	///		var losd = new ObjectDestruction();
	///		losd.Add (this);
	///		losd.Add (fugaPanel);
	///		losd.Add (piyoPanel);
	///		losd.Add (bgImage);
	///		losd.Destroy();
	///	}
	///
	/// </summary>
	public class ObjectDestruction
	{
		private const int DefaultKey = 0;
		private Dictionary<int, Stack<GameObject>> objectsToBeDeleted;

		public ObjectDestruction()
		{
			objectsToBeDeleted = new Dictionary<int, Stack<GameObject>>();
		}

		public void Add(Component c)
		{
			Add(DefaultKey, c);
		}

		public void Add(GameObject go)
		{
			Add(DefaultKey, go);
		}

		public void Add(object o, Component c)
		{
			Add(o.GetHashCode(), c);
		}

		public void Add(object o, GameObject go)
		{
			Add(o.GetHashCode(), go);
		}

		/// <summary>
		/// A null component is skipped; otherwise its GameObject is queued, so destroying removes
		/// the whole object, not just the component.
		/// </summary>
		public void Add(int key, Component c)
		{
			if (c == null)
			{
				return;
			}
			Add(key, c.gameObject);
		}

		public void Add(int key, GameObject go)
		{
			if (!objectsToBeDeleted.ContainsKey(key))
			{
				objectsToBeDeleted[key] = new Stack<GameObject>();
			}
			objectsToBeDeleted[key].Push(go);
		}

		public void Destroy()
		{
			Destroy(DefaultKey);
		}

		public void Destroy(object o)
		{
			Destroy(o.GetHashCode());
		}

		/// <summary>
		/// Unknown keys are ignored; a destroyed group is removed, so calling again does nothing.
		/// </summary>
		public void Destroy(int key)
		{
			if (!objectsToBeDeleted.ContainsKey(key))
			{
				return;
			}
			Destroy(objectsToBeDeleted[key]);
			objectsToBeDeleted.Remove(key);
		}

		/// <summary>
		/// Empties every group but leaves the keys, so later Adds to the same key reuse the empty
		/// stack.
		/// </summary>
		public void DestroyAll()
		{
			if (objectsToBeDeleted == null) { return; }
			foreach (var s in objectsToBeDeleted.Values)
			{
				Destroy(s);
			}
		}

		private void Destroy(Stack<GameObject> s)
		{
			if (s == null) { return; }
			while (0 < s.Count)
			{
				// GameObject.Destroy defers the actual removal until the end of the current frame.
				GameObject.Destroy(s.Pop());
			}
		}
	}
}
