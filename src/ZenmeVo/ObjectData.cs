/*
 * Serializable row holding a name, optional Prefab and Tag strings, an int Child, two float
 * parameter arrays and a set of float fields. Each parameter array can be read by index or through
 * its own cursor, where every GetNext call advances by one and then reads, and the matching Reset
 * call rewinds so the next read is index 0. A read that fails the index check yields 0 instead of
 * throwing.
 */
using UnityEngine;

namespace ZenmeVo {
	[System.Serializable]
	public sealed class ObjectData : IOdsData {
		public const string DefaultName = "";
		[SerializeField] private string name;
		public const string DefaultPrefab = null;
		[SerializeField] private string prefab;
		public const string DefaultTag = null;
		[SerializeField] private string tag;
		public const int DefaultChild = 0;
		[SerializeField] private int child;
		public const float DefaultParam = 0f;
		public readonly float[] DefaultParams = new float[0];
		[SerializeField] private float[] prefabParams;
		[SerializeField] private float[] tagParams;
		[SerializeField] private float x;
		[SerializeField] private float y;
		[SerializeField] private float z;
		public const float DefaultPos = 0f;
		[SerializeField] private float rx;
		[SerializeField] private float ry;
		[SerializeField] private float rz;
		[SerializeField] private float sx;
		[SerializeField] private float sy;
		[SerializeField] private float sz;
		public const float DefaultScale = 1f;
		[SerializeField] private float cx;
		[SerializeField] private float cy;
		[SerializeField] private float cz;

		/// <summary>
		/// Cursors start at -1 because GetNext increments before reading; as private fields without
		/// SerializeField they are not serialized by Unity.
		/// </summary>
		private int prefabParamIndex = -1;
		private int tagParamIndex = -1;

		/// <summary>
		/// Sx, Sy and Sz get DefaultScale's value of 1 and the other float fields get DefaultPos's
		/// value of 0.
		/// </summary>
		public ObjectData() {
			Name = string.Empty;
			Prefab = null;
			Tag = null;
			Child = 0;
			PrefabParams = DefaultParams;
			X = 0;
			Y = 0;
			Z = 0;
			Rx = 0;
			Ry = 0;
			Rz = 0;
			Sx = 1;
			Sy = 1;
			Sz = 1;
			Cx = 0;
			Cy = 0;
			Cz = 0;
		}

		public string Name {
			get => name;
			set => name = value;
		}

		public string Prefab {
			get => prefab;
			set => prefab = value;
		}

		public string Tag {
			get => tag;
			set => tag = value;
		}

		public int Child {
			get => child;
			set => child = value;
		}

		public float[] PrefabParams {
			get => prefabParams;
			set => prefabParams = value;
		}
		
		public void ResetPrefabParamIndex() {
			prefabParamIndex = -1;
		}
		public float GetPrefabParam(int i) {
			// Returns 0f without reading the array when Util.IsValidIndex(prefabParams, i) is
			// false, so a missing parameter reads as 0.
			return Util.IsValidIndex(prefabParams, i) ? prefabParams[i] : 0f;
		}
		public int GetIntPrefabParam(int i) {
			// Mathf.RoundToInt rounds to the nearest integer, e.g. 2.6 gives 3, and halves go to
			// the even integer, so 2.5 gives 2.
			return Mathf.RoundToInt(GetPrefabParam(i));
		}
		public float GetNextPrefabParam() {
			// Shares one cursor with GetNextIntPrefabParam, so mixing the two still walks the
			// array in order: a float read and then an int read take indices 0 and 1.
			prefabParamIndex++;
			return GetPrefabParam(prefabParamIndex);
		}
		public int GetNextIntPrefabParam() {
			prefabParamIndex++;
			return GetIntPrefabParam(prefabParamIndex);
		}

		public float[] TagParams {
			get => tagParams;
			set => tagParams = value;
		}
		
		public void ResetTagParamIndex() {
			tagParamIndex = -1;
		}
		public float GetTagParam(int i) {
			return Util.IsValidIndex(tagParams, i) ? tagParams[i] : 0f;
		}
		public int GetIntTagParam(int i) {
			return Mathf.RoundToInt(GetTagParam(i));
		}
		public float GetNextTagParam() {
			// The tag cursor is separate from the prefab cursor, so resetting or advancing one
			// leaves the other where it is.
			tagParamIndex++;
			return GetTagParam(tagParamIndex);
		}
		public int GetNextIntTagParam() {
			tagParamIndex++;
			return GetIntTagParam(tagParamIndex);
		}
		
		public float X {
			get => x;
			set => x = value;
		}

		public float Y {
			get => y;
			set => y = value;
		}
		
		public float Z {
			get => z;
			set => z = value;
		}

		public float Rx {
			get => rx;
			set => rx = value;
		}

		public float Ry {
			get => ry;
			set => ry = value;
		}
		
		public float Rz {
			get => rz;
			set => rz = value;
		}

		public float Sx {
			get => sx;
			set => sx = value;
		}

		public float Sy {
			get => sy;
			set => sy = value;
		}
		
		public float Sz {
			get => sz;
			set => sz = value;
		}

		public float Cx {
			get => cx;
			set => cx = value;
		}

		public float Cy {
			get => cy;
			set => cy = value;
		}
		
		public float Cz {
			get => cz;
			set => cz = value;
		}

		public static ObjectData Default = new ObjectData();
	}
}
