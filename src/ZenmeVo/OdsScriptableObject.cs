/*
 * Unity asset that keeps each row type in its own int-keyed serializable dictionary, so the whole
 * table set is saved and loaded as one ScriptableObject. The closed subclasses at the end fix the
 * SerializableDictionary type arguments, giving each field a concrete Serializable type for
 * Unity's serializer.
 */
using UnityEngine;

namespace ZenmeVo {
	[System.Serializable]
	public class OdsScriptableObject : ScriptableObject {
		/// <summary>
		/// Keys are ints; nothing in this class ties a key to the stored row's Id.
		/// </summary>
		[SerializeField] public IntCharDataSerializableDictionary charData;
		[SerializeField] public IntObjectDataSerializableDictionary objectData;
		[SerializeField] public IntTerrainDataSerializableDictionary terrainData;
		[SerializeField] public IntStageDataSerializableDictionary stageData;
		[SerializeField] public IntWorldDataSerializableDictionary worldData;
		[SerializeField] public IntHelpDataSerializableDictionary helpData;
		[SerializeField] public IntItemDataSerializableDictionary itemData;
		[SerializeField] public IntIntSerializableDictionary ii;

		/// <summary>
		/// Public fields, so Unity serializes them without SerializeField; nothing in this class
		/// writes them.
		/// </summary>
		public string updatedTime;
		public int count;
	}

	[System.Serializable] public class IntIntSerializableDictionary : SerializableCollections.SerializableDictionary<int, int> { }
	[System.Serializable] public class IntCharDataSerializableDictionary : SerializableCollections.SerializableDictionary<int, CharData> { }
	[System.Serializable] public class IntObjectDataSerializableDictionary : SerializableCollections.SerializableDictionary<int, ObjectData> { }
	[System.Serializable] public class IntTerrainDataSerializableDictionary : SerializableCollections.SerializableDictionary<int, TerrainData> { }
	[System.Serializable] public class IntStageDataSerializableDictionary : SerializableCollections.SerializableDictionary<int, StageData> { }
	[System.Serializable] public class IntWorldDataSerializableDictionary : SerializableCollections.SerializableDictionary<int, WorldData> { }
	[System.Serializable] public class IntHelpDataSerializableDictionary : SerializableCollections.SerializableDictionary<int, HelpData> { }
	[System.Serializable] public class IntItemDataSerializableDictionary : SerializableCollections.SerializableDictionary<int, ItemData> { }
}
