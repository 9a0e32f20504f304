/*
 * Loads one data asset from Resources at data/000 and serves lookups into its character, object,
 * terrain, stage, world, help and item dictionaries. The static constructor runs Load before any
 * member is used, and every getter reads the shared data field. Lookups by id go through the Get
 * extension, so a missing id yields that type's shared Default object instead of null or an
 * exception.
 */
using System.Linq;
using UnityEngine;
using SerializableCollections;
using System.Collections.Generic;

namespace ZenmeVo
{
    internal static class DicitonaryExtensions
    {
        /// <summary>
        /// Checks the key first and returns defaultValue on a miss, so only present keys reach the
        /// indexer. The dictionary itself must not be null.
        /// </summary>
        public static TValue Get<TKey, TValue>(this SerializableDictionary<TKey, TValue> dict, TKey key, TValue defaultValue)
        {
            if (!dict.ContainsKey(key))
            {
                return defaultValue;
            }

            return dict[key];
        }
    }

    public static class OdsData
    {
        static OdsScriptableObject data;
        /// <summary>
        /// Set after the first Load even when Resources.Load found no asset and data stayed null.
        /// Only Load(true) reads the asset again.
        /// </summary>
        static bool isLoaded;

        static OdsData()
        {
            Load();
        }

        public static CharData GetChar(int charId)
        {
            return data.charData.Get(charId, CharData.Default);
        }

        public static int[] GetCharIds()
        {
            return data.charData.Keys.ToArray();
        }

        public static int GetCharCount()
        {
            return data.charData.Count;
        }

        public static string GetCharName(int charId)
        {
            return GetChar(charId).Name;
        }

        public static ObjectData GetObject(int objectId)
        {
            return data.objectData.Get(objectId, ObjectData.Default);
        }

        public static int[] GetObjectIds()
        {
            return data.objectData.Keys.ToArray();
        }

        public static int GetObjectCount()
        {
            return data.objectData.Count;
        }

        public static TerrainData GetTerrain(int terrainId)
        {
            return data.terrainData.Get(terrainId, TerrainData.Default);
        }

        public static int[] GetTerrainIds()
        {
            return data.terrainData.Keys.ToArray();
        }

        public static int GetTerrainCount()
        {
            return data.terrainData.Count;
        }

        public static float GetTerrainHeight(int terrainId)
        {
            // A negative id returns 0 without a lookup. An id that is not negative but is absent
            // uses the Height of TerrainData.Default.
            if (terrainId < 0) { return 0; }
            return GetTerrain(terrainId).Height;

        }

        public static float GetTerrainHeightForChar(int terrainId)
        {
            if (terrainId < 0) { return 0; }
            return GetTerrain(terrainId).CharHeight;
        }

        public static int GetTileEffect(int terrainId)
        {
            if (terrainId < 0) { return 0; }
            return GetTerrain(terrainId).Effect;
        }

        public static StageData GetStage(int stageId)
        {
            return data.stageData.Get(stageId, StageData.Default);
        }

        public static StageData GetStage(int worldId, int stageIndex)
        {
            // An out-of-range stageIndex turns into -1 here, so the result is whatever is stored
            // under stage id -1, or StageData.Default when there is none.
            return GetStage(GetWorldStageId(worldId, stageIndex));
        }

        public static int[] GetStageIds()
        {
            return data.stageData.Keys.ToArray();
        }

        public static int GetStageCount()
        {
            return data.stageData.Count;
        }

        public static WorldData GetWorld(int worldId)
        {
            return data.worldData.Get(worldId, WorldData.Default);
        }

        public static int[] GetWorldIds()
        {
            return data.worldData.Keys.ToArray();
        }

        public static int GetWorldCount()
        {
            return data.worldData.Count;
        }

        public static int GetWorldStageId(int worldId, int stageIndex)
        {
            // The world is looked up before the index is checked, and a missing world gives
            // WorldData.Default's stage list. For StageIds {101, 102, 103}, index 2 returns 103,
            // while index 3 or -1 returns -1.
            var world = GetWorld(worldId);

            if (stageIndex < 0) { return -1; }

            if (world.StageIds.Length <= stageIndex)
            {
                return -1;
            }

            return world.StageIds[stageIndex];

        }

        public static HelpData GetHelp(int helpId)
        {
            return data.helpData.Get(helpId, HelpData.Default);
        }

        public static int[] GetHelpIds()
        {
            return data.helpData.Keys.ToArray();
        }

        public static int GetHelpCount()
        {
            return data.helpData.Count;
        }

        public static ItemData GetItem(int itemId)
        {
            return data.itemData.Get(itemId, ItemData.Default);
        }

        public static bool DoesItemExist(int itemId, int type = -1)
        {
            if (type == -1)
            {
                return data.itemData.ContainsKey(itemId);
            }
            else
            {
                // When a type is given, a missing id is judged by the type of ItemData.Default, so
                // it counts as existing whenever that default's type equals the type asked for.
                ItemData d = data.itemData.Get(itemId, ItemData.Default);
                return d.GetItemType() == type;
            }
        }

        public static int[] GetItemIds(int type = -1)
        {
            List<int> itemids = new List<int>();
            foreach (int id in data.itemData.Keys)
            {
                // A type of -1 means no filter. Otherwise the static ItemData.GetItemType works on
                // the id alone, not on the stored item.
                if (type == -1 || type == ItemData.GetItemType(id))
                {
                    itemids.Add(id);
                }
            }
            return itemids.ToArray();
        }

        public static int[] GetAllStickerIds()
        {
            List<int> itemids = new List<int>();
            // 100000 is always put first, whether or not the item table contains it. The table's
            // type 1 ids follow in key order.
            itemids.Add(100000);
            foreach (int id in data.itemData.Keys)
            {
                if (ItemData.GetItemType(id) == 1)
                {
                    itemids.Add(id);
                }
            }
            return itemids.ToArray();
        }

        /// <summary>
        /// Runs lazily: data and the filter are read only when the caller enumerates, so a
        /// Load(true) between the call and the loop changes what is seen.
        /// </summary>
        public static IEnumerable<int> IterItemIds(int type = -1)
        {
            foreach (int id in data.itemData.Keys)
            {
                if (type == -1 || type == ItemData.GetItemType(id))
                {
                    yield return id;
                }
            }
        }

        public static int GetItemCount()
        {
            return data.itemData.Count;
        }

        public static int GetItemCount(int type)
        {
            // Builds the full filtered array just to take its length. A type of -1 gives the same
            // count as GetItemCount().
            return GetItemIds(type).Length;
        }

        public static string GetItemName(int itemId)
        {
            //特殊アイテムはここに書いておく
            switch (itemId)
            {
                // Ids 1000 to 1003 return fixed English names without reading the item table, even
                // if the table holds entries for them.
                case 1000:
                    return "Coin";
                case 1001:
                    return "Gold Apple";
                case 1002:
                    return "Clock";
                case 1003:
                    return "Heart";
                default:
                    return GetItem(itemId).Name;
            }
        }

        public static void Load(bool forceLoad = false)
        {
            if (isLoaded && !forceLoad)
            {
                return;
            }

            // Replaces the reference wholesale. Objects already returned by the getters still
            // belong to the previous asset.
            data = Resources.Load<OdsScriptableObject>("data/000");
            isLoaded = true;
        }

        public static IntIntSerializableDictionary ii()
        {
            return data.ii;
        }
    }
}
