/*
 * Keeps a sparse tile map made of MapBlock children, grouped by block column and row, and routes
 * every per-tile read and write to the block that covers the tile. Vector3 overloads use the x and
 * z components, rounded to the nearest integer, as the tile's x and y. Writes create missing
 * blocks only when force is true. Reads of tiles with no block return defaults such as -1 or 0.
 * Init must run before any block is created. Obstacles spread over a rectangle of cells that point
 * back to an anchor cell through the Param1 and Param2 layers, and map events live in a separate
 * dictionary that Init and ReleaseMap leave untouched.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using com.valmeto.lib.core;

namespace ZenmeVo
{
    public class Map : Singleton<Map>
    {
        /// <summary>
        /// Marker object id written into the cells an obstacle covers. DeleteObject follows the
        /// marker to the anchor, and SetObstacle and IterObstacleXY ignore this id.
        /// </summary>
        private const int ObstacleObjectId = 5000;
        private const string ObstacleTag = "Obstacle";

        private GameObject mapBlockPrefab;
        /// <summary>
        /// Outer key is the block column bx and inner key is the block row by. A null value means
        /// not initialized, which is what IsInitialized and GetBlock check for.
        /// </summary>
        private Dictionary<int, Dictionary<int, MapBlock>> blocks;
        private Texture tileTexture;

        /// <summary>
        /// Block size in tiles, used for MapBlock.Init, block placement and the tile-to-block
        /// mapping in GetBlockX and GetBlockY.
        /// </summary>
        private int blockWidth = 11;
        private int blockHeight = 11;

        /// <summary>
        /// Init sets this back to 0, so the initializer value only holds until Init is first
        /// called.
        /// </summary>
        private int defaultTerrainId = 1;
        public Texture TileTexture
        {
            set
            {
                tileTexture = value;
            }
        }

        public int DefaultTerrainId
        {
            get { return defaultTerrainId; }
            set { defaultTerrainId = value; }
        }
        /// <summary>
        /// Copies the terrain id found at the given tile. If no block covers that tile, Get returns
        /// -1 and that becomes the default.
        /// </summary>
        public void SetDefaultTerrainId(int x, int y)
        {
            defaultTerrainId = GetTerrainId(x, y);
        }

        void Start()
        {
        }

        /// <summary>
        /// Calling this again throws away every existing block first. The prefab is loaded only on
        /// the first call and then reused. The events dictionary is not cleared here.
        /// </summary>
        public void Init()
        {
            ReleaseMap();
            blocks = new Dictionary<int, Dictionary<int, MapBlock>>();
            if (mapBlockPrefab == null)
            {
                mapBlockPrefab = ResourceManager.GetPrefab("prefabs/MapBlock");
            }
            defaultTerrainId = 0;
        }

        public bool IsInitialized()
        {
            return blocks != null;
        }


        /// <summary>
        /// Blocks are destroyed immediately and the dictionary is set to null. After this, GetBlock
        /// returns null and CreateBlock cannot run until Init builds a new dictionary.
        /// </summary>
        public void ReleaseMap()
        {
            if(blocks == null)
            {
                return;
            }

            foreach(var v in IterBlocks(blocks))
            {
                DestroyImmediate(v.gameObject);
            }

            blocks.Clear();
            blocks = null;
        }

        /// <summary>
        /// Predicate that receives a block's column, row and component, and returns true when that
        /// block should be destroyed.
        /// </summary>
        public delegate bool ShouldRelease(int bx, int by, MapBlock block);
        /// <summary>
        /// ステージの描画範囲外のブロックを解放する
        /// </summary>
        public void ReleaseMap(ShouldRelease shouldRelease)
        {
            // Keys are only queued during the loop because removing entries from a dictionary
            // while enumerating it throws. An inner dictionary stays in place even after all its
            // rows are removed. A null blocks dictionary yields nothing here.
            foreach (var blockIdAndX in IterBlocksXY(blocks))
            {
                int bx = blockIdAndX.a;
                int by = blockIdAndX.b;

                var block = blocks[bx][by];
                if (shouldRelease(bx, by, block))
                {
                    Destroy(block.gameObject);
                    willDeleteKeys.Enqueue(new Tuple2<int, int>(bx, by));
                }
            }
            while(0 < willDeleteKeys.Count)
            {
                var block = willDeleteKeys.Dequeue();
                blocks[block.a].Remove(block.b);
            }
        }

        /// <summary>
        /// Scratch queue shared by calls to ReleaseMap(ShouldRelease). Each call empties it before
        /// returning.
        /// </summary>
        Queue<Tuple2<int, int>> willDeleteKeys = new Queue<Tuple2<int, int>>();

        /// <summary>
        /// Yields every block, or nothing when the map is not initialized. Callers must not add or
        /// remove blocks while the loop is running.
        /// </summary>
        IEnumerable<MapBlock> IterBlocks(Dictionary<int, Dictionary<int, MapBlock>> blocks)
        {
            if(blocks == null)
            {
                yield break;
            }

            foreach(var bx in blocks.Keys)
            {
                foreach(var by in blocks[bx].Keys)
                {
                    yield return blocks[bx][by];
                }
            }
        }
        IEnumerable<Tuple2<int, int>> IterBlocksXY(Dictionary<int, Dictionary<int, MapBlock>> blocks)
        {
            if (blocks == null)
            {
                yield break;
            }

            foreach (var bx in blocks.Keys)
            {
                foreach (var by in blocks[bx].Keys)
                {
                    yield return new Tuple2<int, int>(bx, by);
                }
            }
        }

        public void UpdateMesh()
        {
            foreach(var block in IterBlocks(blocks))
            {
                block.UpdateMesh();
            }
        }
        public void UpdateObject()
        {
            foreach (var block in IterBlocks(blocks))
            {
                block.UpdateObject();
            }
        }

        /// <summary>
        /// Applies the cube's terrain, object and height arrays with the same base, pivot and axis
        /// order. It always returns true.
        /// </summary>
        public bool SetCube(int baseX, int baseY, MapCube cube, float pivotX, float pivotY, int order = 0)
        {
            this.SetTerrain(baseX, baseY, cube.TerrainMap, pivotX, pivotY, order);
            this.SetObject(baseX, baseY, cube.ObjectMap, pivotX, pivotY, order);
            this.SetHeight(baseX, baseY, cube.HeightMap, pivotX, pivotY, order);
            return true;
        }

        public bool SetTerrain(int x, int y, int[,] tiles)
        {
            return this.SetTerrain(x, y, tiles, 0.5f, 0.5f, 0);
        }
        public bool SetTerrain(int baseX, int baseY, int[,] tiles, float pivotX, float pivotY, int order)
        {
            return Set(MapLayer.Terrain, baseX, baseY, tiles, pivotX, pivotY, order);
        }

        public bool SetObject(int x, int y, int[,] tiles)
        {
            return this.SetObject(x, y, tiles, 0.5f, 0.5f, 0);
        }
        public bool SetObject(int baseX, int baseY, int[,] tiles, float pivotX, float pivotY, int order)
        {
            return Set(MapLayer.Object, baseX, baseY, tiles, pivotX, pivotY, order);
        }

        /// <summary>
        /// Places a tile array so that the element at the pivot fraction lands on (baseX, baseY),
        /// creating blocks as needed. For example, a 3x3 array with pivot 0.5, base (10,20) and
        /// order 0 starts at (9,19), so tiles[2,2] goes to (11,21). When order is nonzero, the
        /// start is computed from swapped bases and the write swaps x and y, so the array's first
        /// index runs along y. It returns true whatever the individual writes return.
        /// </summary>
        public bool Set(int layer, int baseX, int baseY, int[,] tiles, float pivotX, float pivotY, int order)
        {
            foreach (var xy in IterTileXY(baseX, baseY, tiles.GetLength(0), tiles.GetLength(1), pivotX, pivotY, order))
            {
                int sx = xy.a;
                int sy = xy.b;
                int tx = xy.c;
                int ty = xy.d;

                int tile = tiles[tx, ty];
                if (order == 0)
                {
                    int x = sx + tx;
                    int y = sy + ty;
                    Set(layer, x, y, tile, true);
                }
                else
                {
                    int x = sx + tx;
                    int y = sy + ty;
                    Set(layer, y, x, tile, true);
                }
            }

            return true;
        }

        public bool SetHeight(int x, int y, float[,] tiles)
        {
            return this.SetHeight(x, y, tiles, 0.5f, 0.5f, 0);
        }
        public bool SetHeight(int baseX, int baseY, float[,] tiles, float pivotX, float pivotY, int order)
        {
            foreach (var xy in IterTileXY(baseX, baseY, tiles.GetLength(0), tiles.GetLength(1), pivotX, pivotY, order))
            {
                int sx = xy.a;
                int sy = xy.b;
                int tx = xy.c;
                int ty = xy.d;

                float tile = tiles[tx, ty];
                if (order == 0)
                {
                    int x = sx + tx;
                    int y = sy + ty;
                    SetHeight(x, y, tile, true);
                }
                else
                {
                    int x = sx + tx;
                    int y = sy + ty;
                    SetHeight(y, x, tile, true);
                }
            }

            return true;
        }

        /// <summary>
        /// Yields the shared start cell together with each array index pair. The start offset is
        /// truncated: with w=4 and pivot 0.5, (int)1.5 is 1, so sx is baseX-1.
        /// </summary>
        IEnumerable<Tuple4<int, int, int, int>> IterTileXY(int baseX, int baseY, int w, int h, float pivotX, float pivotY, int order)
        {
            int sx;
            int sy;
            if (order == 0)
            {
                sx = baseX - (int)((w - 1) * pivotX);
                sy = baseY - (int)((h - 1) * pivotY);
            }
            else
            {
                sx = baseY - (int)((w - 1) * pivotX);
                sy = baseX - (int)((h - 1) * pivotY);
            }

            for (int tx = 0; tx < w; tx++)
            {
                for (int ty = 0; ty < h; ty++)
                {
                    yield return new Tuple4<int, int, int, int>(sx, sy, tx, ty);
                }
            }
        }

        public bool Exists(int x, int y)
        {
            return GetBlock(x, y) != null;
        }

        /// <summary>
        /// Mathf.RoundToInt sends halfway values to the even integer, so 2.5 maps to tile 2 and 3.5
        /// maps to tile 4.
        /// </summary>
        public bool Exists(Vector3 v)
        {
            return Exists(Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.z));
        }

        /// <summary>
        /// With force, a missing block is created first and then looked up again. Without force, a
        /// write to an area with no block fails and returns false.
        /// </summary>
        public bool Set(int layer, int x, int y, int value, bool force)
        {
            var block = GetBlock(x, y);
            if (block == null)
            {
                if (force)
                {
                    CreateBlock(x, y);
                    block = GetBlock(x, y);
                    if (block == null)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            return block.Set(layer, x, y, value);
        }

        public bool Set(int layer, Vector3 v, int value, bool force)
        {
            return Set(layer, Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.z), value, force);
        }

        public bool SetTerrain(int x, int y, int value, bool force = true)
        {
            return Set(MapLayer.Terrain, x, y, value, force);
        }

        public bool SetObject(int x, int y, int value, bool force = true)
        {
            return Set(MapLayer.Object, x, y, value, force);
        }

        public bool SetObject(Vector3 pos, int value, bool force)
        {
            return Set(MapLayer.Object, Mathf.RoundToInt(pos.x), Mathf.RoundToInt(pos.z), value, force);
        }

        public bool DeleteObject(Vector3 v)
        {
            return DeleteObject(Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.z));
        }
        /// <summary>
        /// Only obstacle-tagged objects are removed. Any other object id returns false and leaves
        /// the cell unchanged.
        /// </summary>
        public bool DeleteObject(int x, int y)
        {
            var block = GetBlock(x, y);
            if (block == null)
            {
                return false;
            }

            var objectId = block.GetObject(x, y);
            if (objectId <= 0)
            {
                return false;
            }

            // This is a covered cell, so the call repeats on the anchor coordinates kept in Param1
            // and Param2, where the real object id is expected.
            if (objectId == ObstacleObjectId)
            {
                return this.DeleteObject(block.Get(MapLayer.Param1, x, y), block.Get(MapLayer.Param2, x, y));
            }

            bool deleted = false;
            var objectData = OdsData.GetObject(objectId);
            // The footprint is rebuilt from the object data, using its Ry rotation. Each covered
            // cell is set to -1 without forcing, and its game object is removed.
            if (objectData.Tag == ObstacleTag)
            {
                foreach (var pos in IterObstacleXY(x, y, objectId))
                {
                    Map.Instance.Set(MapLayer.Object, pos.x, pos.y, -1, false);
                    Map.Instance.DeleteGameObject(pos.x, pos.y);
                    deleted = true;
                }
            }
            return deleted;
        }

        public bool DeleteGameObject(int x, int y)
        {
            var block = GetBlock(x, y);
            if (block == null)
            {
                return false;
            }
            return block.DeleteGameObject(x, y);
        }

        public bool SetHeight(int x, int y, float value, bool force)
        {
            var block = GetBlock(x, y);
            if (block == null)
            {
                if (force)
                {
                    CreateBlock(x, y);
                    block = GetBlock(x, y);
                    if (block == null)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }

            return block.SetHeight(x, y, value);
        }

        /// <summary>
        /// Returns -1 when no block covers the tile, which matches the value DeleteObject writes
        /// for an empty object cell.
        /// </summary>
        public int Get(int layer, int x, int y)
        {
            var block = GetBlock(x, y);
            if (block == null)
            {
                return -1;
            }
            return block.Get(layer, x, y);
        }
        public int GetTerrainId(int x, int y)
        {
            return Get(MapLayer.Terrain, x, y);
        }
        public int GetTerrainId(Vector3 v)
        {
            return Get(MapLayer.Terrain, Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.z));
        }
        public int GetObjectId(int x, int y)
        {
            return Get(MapLayer.Object, x, y);
        }
        public int GetObjectId(Vector3 v)
        {
            return Get(MapLayer.Object, Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.z));
        }
        public ObjectData GetObject(Vector3 v)
        {
            return GetObject(Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.z));
        }
        public ObjectData GetObject(int x, int y)
        {
            var id = GetObjectId(x, y);
            return OdsData.GetObject(id);
        }

        public GameObject GetGameObject(int x, int y)
        {
            var block = GetBlock(x, y);
            if (block == null)
            {
                return null;
            }
            return block.GetGameObject(x, y);
        }

        public TerrainData GetTerrain(Vector3 v)
        {
            return GetTerrain(Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.z));
        }
        public TerrainData GetTerrain(int x, int y)
        {
            var id = GetTerrainId(x, y);
            return OdsData.GetTerrain(id);
        }
        public float GetHeight(Vector3 v)
        {
            return GetHeight(Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.z));
        }
        /// <summary>
        /// Tiles outside any block read as height 0.
        /// </summary>
        public float GetHeight(int x, int y)
        {
            var block = GetBlock(x, y);
            if (block == null)
            {
                return 0.0f;
            }
            return block.GetHeight(x, y);
        }
        public float GetHeightForChar(int x, int y)
        {
            var block = GetBlock(x, y);
            if (block == null)
            {
                return 0.0f;
            }
            return block.GetHeightForChar(x, y);
        }
        /// <summary>
        /// 指定位置の地形効果を取得する
        /// </summary>
        public int GetEffect(Vector3 v)
        {
            return GetEffect(Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.z));
        }
        /// <summary>
        /// Returns 0 outside loaded blocks. Otherwise it looks up the effect of the tile's terrain
        /// id.
        /// </summary>
        public int GetEffect(int x, int y)
        {
            var block = GetBlock(x, y);
            if (block == null)
            {
                return 0;
            }

            int id = GetTerrainId(x, y);
            return OdsData.GetTileEffect(id);
        }

        /// <summary>
        /// Returns null when the map is not initialized or when the block column or row has not
        /// been created.
        /// </summary>
        public MapBlock GetBlock(int x, int y)
        {
            if(blocks == null)
            {
                return null;
            }

            int bx = GetBlockX(x);
            int by = GetBlockY(y);

            if (!blocks.ContainsKey(bx))
            {
                return null;
            }
            if (!blocks[bx].ContainsKey(by))
            {
                return null;
            }
            return blocks[bx][by];
        }

        /// <summary>
        /// Requires Init to have run, because blocks must not be null here. An existing block is
        /// left as it is. The block is centred on world position (bx*blockWidth, by*blockHeight),
        /// which matches the rounding in GetBlockX and GetBlockY.
        /// </summary>
        public void CreateBlock(int x, int y)
        {
            int bx = GetBlockX(x);
            int by = GetBlockY(y);
            if (!blocks.ContainsKey(bx))
            {
                blocks[bx] = new Dictionary<int, MapBlock>();
            }
            if (!blocks[bx].ContainsKey(by))
            {
                var obj = Instantiate<GameObject>(mapBlockPrefab, Vector3.zero, Quaternion.identity, this.transform);
                var block = obj.GetComponent<MapBlock>();
                block.Init(this, blockWidth, blockHeight);
                block.CreateMesh();
                block.SetTexture(tileTexture);

                block.transform.position = new Vector3(bx * blockWidth, 0.0f, by * blockHeight);
                blocks[bx][by] = block;
            }
        }

        /// <summary>
        /// Maps a tile to the nearest block centre, so block bx covers tiles bx*11-5 to bx*11+5.
        /// For example, x=5 gives 10/11=0 and x=6 gives 11/11=1. On the negative side, x=-5 gives
        /// -10/11=0 because integer division truncates toward zero, and x=-6 gives -11/11=-1.
        /// </summary>
        public int GetBlockX(int x)
        {
            if (x < 0)
            {
                return (x - (blockWidth - 1) / 2) / blockWidth;
            }
            else
            {
                return (x + (blockWidth - 1) / 2) / blockWidth;
            }
        }
        /// <summary>
        /// Same centred rounding as GetBlockX, applied along y with blockHeight.
        /// </summary>
        public int GetBlockY(int y)
        {
            if (y < 0)
            {
                return (y - (blockHeight - 1) / 2) / blockHeight;
            }
            else
            {
                return (y + (blockHeight - 1) / 2) / blockHeight;
            }
        }

        /// <summary>
        /// Only Photo and GoalPoint are recorded in the events dictionary, so GetEvent returns -1
        /// for every other event. All other cases act immediately on game status, the default
        /// terrain or item placement. Values with no case are ignored.
        /// </summary>
        public void SetEvent(int x, int y, int value)
        {
            switch (value)
            {
                case MapEvent.Start:
                    GameStatus.SetStart(x, y);
                    break;
                case MapEvent.GoalLine:
                    GameStatus.SetGoal(x, y);
                    break;
                case MapEvent.DefaultTerrain:
                    Instance.SetDefaultTerrainId(x, y);
                    break;
                case MapEvent.Item:
                    StageItemSetter.Instance.SetRandom(Util.CreateFlag(new int[] { 4, 5 }), x, y);
                    break;
                case MapEvent.Photo:
                    SetEventDict(x, y, value);
                    break;
                case MapEvent.GoalPoint:
                    SetEventDict(x, y, value);
                    break;
                case MapEvent.ItemGoldApple:
                    StageItemSetter.Instance.Set(1001, x, y);
                    break;
                case MapEvent.ItemClock:
                    StageItemSetter.Instance.Set(1002, x, y);
                    break;
                case MapEvent.ItemHeart:
                    StageItemSetter.Instance.Set(1003, x, y);
                    break;
                case MapEvent.ItemSticker:
                    // If no item from flag set {3} can be placed, it falls back to the {4,5} set
                    // that the plain Item event uses.
                    if (!StageItemSetter.Instance.SetRandom(Util.CreateFlag(new int[] { 3 }), x, y))
                    {
                        StageItemSetter.Instance.SetRandom(Util.CreateFlag(new int[] { 4, 5 }), x, y);
                    }
                    break;
                case MapEvent.SpecialItem:
                    StageItemSetter.Instance.SetRandom(Util.CreateFlag(new int[] { 0, 1, 2 }), x, y);
                    break;

            }
        }
        /// <summary>
        /// A later event at the same cell replaces the earlier one.
        /// </summary>
        void SetEventDict(int x, int y, int eventId)
        {
            if (!events.ContainsKey(x))
            {
                events[x] = new Dictionary<int, int>();
            }
            events[x][y] = eventId;
        }

        /// <summary>
        /// 指定位置に設定されているイベント番号を取得する
        /// </summary>
        /// <returns>イベント番号。<b>-1</b>は未設定の場合</returns>
        public int GetEvent(Vector3 v)
        {
            return GetEvent(Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.z));
        }
        /// <summary>
        /// 指定位置に設定されているイベント番号を取得する
        /// </summary>
        /// <returns>イベント番号。<b>-1</b>は未設定の場合</returns>
        public int GetEvent(int x, int y)
        {
            if (!events.ContainsKey(x))
            {
                return -1;
            }
            if (!events[x].ContainsKey(y))
            {
                return -1;
            }
            return events[x][y];
        }

        /// <summary>
        /// 指定位置にかかれているイベント情報を削除する
        /// </summary>
        public void DeleteEvent(Vector3 v)
        {
            DeleteEvent(Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.z));
        }
        /// <summary>
        /// 指定位置にかかれているイベント情報を削除する
        /// </summary>
        public void DeleteEvent(int x, int y)
        {
            if (!events.ContainsKey(x))
            {
                return;
            }
            if (!events[x].ContainsKey(y))
            {
                return;
            }
            events[x].Remove(y);
        }

        /// <summary>
        /// Outer key is the tile x and inner key is y. It is kept apart from the blocks, so it
        /// survives Init and ReleaseMap.
        /// </summary>
        Dictionary<int, Dictionary<int, int>> events = new Dictionary<int, Dictionary<int, int>>();

        // 障害物用
        /// <summary>
        /// 障害物を設定する
        /// </summary>
        public void SetObstacle(int objectId, Vector3 v, int angle)
        {
            SetObstacle(objectId, Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.z), angle);
        }

        /// <summary>
        /// Tag parameters 0 and 1 give the footprint size, 2 and 3 give the pivot in hundredths,
        /// and 4 and 5 give an offset added to the anchor. Size is swapped for angles such as 90 or
        /// 270. Only empty cells (id &lt;= 0) in existing blocks get the marker plus the anchor in
        /// Param1 and Param2. A cell that already holds an object keeps it, for example the anchor
        /// when its own id was set first.
        /// </summary>
        public void SetObstacle(int objectId, int gx, int gz, int angle)
        {
            if (objectId <= 0)
            {
                return;
            }

            if (objectId == ObstacleObjectId)
            {
                return;
            }

            var objectData = OdsData.GetObject(objectId);
            if (objectData.Tag != ObstacleTag)
            {
                return;
            }

            int w = objectData.GetIntTagParam(0);
            int h = objectData.GetIntTagParam(1);
            if (angle % 180 != 0 && angle % 90 == 0)
            {
                WebCam.Swap(ref w, ref h);
            }


            foreach (var pos in IterObstacleXY(gx + objectData.GetIntTagParam(4), gz + objectData.GetIntTagParam(5), w, h, objectData.GetIntTagParam(2), objectData.GetIntTagParam(3)))
            {
                objectId = GetObjectId(pos.x, pos.y);
                if (objectId <= 0)
                {
                    SetObject(pos.x, pos.y, ObstacleObjectId, false);
                    Set(MapLayer.Param1, pos.x, pos.y, gx, false);
                    Set(MapLayer.Param2, pos.x, pos.y, gz, false);
                }
            }
        }

        // ダミー障害物用
        /// <summary>
        /// ダミー障害物を設定する
        /// </summary>
        public void SetObstacle(Vector3 v)
        {
            SetObstacle(Mathf.RoundToInt(v.x), Mathf.RoundToInt(v.z));
        }

        /// <summary>
        /// A single marker cell with no Param1 or Param2 written, not forced.
        /// </summary>
        public void SetObstacle(int gx, int gz)
        {
            SetObject(gx, gz, ObstacleObjectId, false);
        }

        // 障害物
        public static IEnumerable<Pos2<int>> IterObstacleXY(int baseX, int baseY, int objectId)
        {
            if (objectId <= 0)
            {
                yield break;
            }
            if (objectId == ObstacleObjectId)
            {
                yield break;
            }

            var objectData = OdsData.GetObject(objectId);
            var angle = objectData.Ry;
            int w = objectData.GetIntTagParam(0);
            int h = objectData.GetIntTagParam(1);
            if (angle % 180 != 0 && angle % 90 == 0)
            {
                WebCam.Swap(ref w, ref h);
            }


            foreach (var pos in IterObstacleXY(baseX + objectData.GetIntTagParam(4), baseY + objectData.GetIntTagParam(5), w, h, objectData.GetIntTagParam(2), objectData.GetIntTagParam(3)))
            {
                yield return pos;
            }
        }

        // 障害物
        public static IEnumerable<Pos2<int>> IterObstacleXY(int baseX, int baseY, int w, int h, int pivotX, int pivotY)
        {
            if (w < 0 && h < 0)
            {
                yield break;
            }

            w = Util.Clip(w, 1, 10);
            h = Util.Clip(h, 1, 10);
            int sx = baseX - w * pivotX / 100;
            int sy = baseY - h * pivotY / 100;
            for (int y = sy; y < sy + h; y++)
            {
                for (int x = sx; x < sx + w; x++)
                {
                    yield return new Pos2<int>(x, y);
                }
            }
        }

    }
}
