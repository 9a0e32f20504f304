/*
 * Holds one rectangular block of map cells addressed by global coordinates: an integer id per
 * layer, a height offset per cell and one spawned GameObject per cell, with global positions
 * wrapped into tile indices around the block centre. Set and SetHeight write these arrays and
 * raise dirty flags, and UpdateMesh and UpdateObject later use those flags to rebuild the terrain
 * mesh and spawn objects. The terrain mesh is made of unit quads textured from a 16 by 16 atlas: a
 * top face for each cell, plus stacked wall faces on each edge whose neighbour is lower. Init must
 * set the size before InitTiles allocates the arrays, and the arrays must exist before any read,
 * write or build.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using System;

namespace ZenmeVo
{
    using DataLayer = MapLayer;

    /// <summary>
    /// マップブロック
    /// </summary>
    public class MapBlock : MonoBehaviour
    {
        /// <summary>
        /// マップ
        /// </summary>
        private Map map;

        /// <summary>
        /// メッシュ
        /// </summary>
        public Mesh mesh;

        /// <summary>
        /// 地形のメッシュレンダラー
        /// </summary>
        public MeshRenderer meshRenderer;

        /// <summary>
        /// 地形のメッシュフィルター
        /// </summary>
        public MeshFilter meshFilter;

        /// <summary>
        /// 幅
        /// </summary>
        private int width;

        /// <summary>
        /// 高さ
        /// </summary>
        private int height;

        /// <summary>
        /// 地形、建築物、アイテム最下層用データ
        /// [0] 地形
        /// [1] 建築物
        /// [2] 最下層
        /// </summary>
        private int[][,] data = null;

        /// <summary>
        /// ゲームオブジェクト
        /// </summary>
        private GameObject[,] gameObjects = null;

        /// <summary>
        /// 地形の高さ
        /// </summary>
        private float[,] heights = null;

        /// <summary>
        /// タイルの変更フラグ
        /// </summary>
        public bool isTilesChanged = false;

        /// <summary>
        /// 地形の変更フラグ
        /// </summary>
        public bool isTerrainChanged = false;

        /// <summary>
        /// 建築物の変更フラグ
        /// </summary>
        public bool isObjChanged = false;

        /// <summary>
        /// 高さ変更フラグ
        /// </summary>
        public bool isHeightChanged = false;

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="map">マップ</param>
        /// <param name="w">幅</param>
        /// <param name="h">高さ</param>
        /// <returns></returns>
        public void Init(Map map, int w, int h)
        {
            // Init only stores the map and the size. InitTiles later sizes every layer, heights
            // and gameObjects as width by height, so Init must run first, and a later size change
            // needs InitTiles(true).
            this.map = map;
            width = w;
            height = h;
        }

        /// <summary>
        /// 指定レイヤーのグローバル座標の値の取得
        /// </summary>
        /// <param name="layer">レイヤー</param>
        /// <param name="gx">グローバルx座標</param>
        /// <param name="gy">グローバルy座標</param>
        /// <returns>値</returns>
        public int Get(int layer, int gx, int gy)
        {
            // InitTiles must have run, because data itself is dereferenced here; only a missing
            // layer array yields 0.
            if (data[layer] == null)
                return 0;

            //タイル座標
            int x = GetTileX(gx);
            int y = GetTileY(gy);

            // Global coordinates wrap, so any gx reads some column of this block. For example,
            // with width 16, gx -8, 8 and 24 all map to column 0.
            return data[layer][x, y];
        }

        /// <summary>
        /// 指定レイヤーのグローバル座標に値をセットする
        /// </summary>
        /// <param name="layer">レイヤー</param>
        /// <param name="gx">グローバルx座標</param>
        /// <param name="gy">グローバルy座標</param>
        /// <param name="value">値</param>
        /// <returns>true:成功 false:失敗</returns>
        public bool Set(int layer, int gx, int gy, int value)
        {
            if (data[layer] == null)
                return false;

            //タイル座標
            int x = GetTileX(gx);
            int y = GetTileY(gy);

            //タイルの変更
            switch (layer)
            {
                case (int)DataLayer.Terrain:
                    isTerrainChanged = true;
                    break;
                case (int)DataLayer.Object:
                    {
                        // Object values in this range go to Map.Instance.SetEvent and the method
                        // returns at once, so the layer cell keeps its old value and no change
                        // flag is raised.
                        if (1300 <= value && value <= 1499)
                        {
                            Map.Instance.SetEvent(gx, gy, value);
                            return true;
                        }
                        isObjChanged = true;
                    }
                    break;
            }
            // Every stored write on any layer raises isTilesChanged. Only Terrain and Object
            // writes also mark a rebuild for UpdateMesh or UpdateObject.
            isTilesChanged = true;

            // The value is stored as given, with no range check, and rewriting the same value
            // still raises the flags.
            data[layer][x, y] = value;
            return true;
        }

        /// <summary>
        /// 地形情報を得る
        /// </summary>
        /// <param name="gx"></param>
        /// <param name="gy"></param>
        /// <returns></returns>
        public int GetTerrain(int gx, int gy)
        {
            return Get((int)DataLayer.Terrain, gx, gy);
        }

        /// <summary>
        /// 建築物情報を得る
        /// </summary>
        /// <param name="gx"></param>
        /// <param name="gy"></param>
        /// <returns></returns>
        public int GetObject(int gx, int gy)
        {
            // Returns the stored Object layer id; Set diverts values in the 1300 to 1499 range, so
            // they are never stored here.
            return Get((int)DataLayer.Object, gx, gy);
        }

        /// <summary>
        /// ゲームオブジェクトを得る
        /// </summary>
        /// <param name="gx"></param>
        /// <param name="gy"></param>
        /// <returns></returns>
        public GameObject GetGameObject(int gx, int gy)
        {
            if (gameObjects == null)
                return null;

            //タイル座標
            int x = GetTileX(gx);
            int y = GetTileY(gy);

            // Null until CreateObject fills the cell, and again after DeleteGameObject clears it.
            return gameObjects[x, y];
        }

        /// <summary>
        /// 地形高さを得る
        /// </summary>
        /// <param name="gx"></param>
        /// <param name="gy"></param>
        /// <returns></returns>
        public float GetHeight(int gx, int gy)
        {
            if (heights == null)
                return 0f;

            //タイル座標
            int x = GetTileX(gx);
            int y = GetTileY(gy);

            // Adds the per-cell offset to the height OdsData gives for the stored terrain id; an
            // offset of 1 with a type height of 2 gives 3. The raw id is used here, whereas
            // CreateMesh swaps ids of zero or less for a default.
            return heights[x, y] + OdsData.GetTerrainHeight(data[(int)DataLayer.Terrain][x, y]);
        }

        /// <summary>
        /// 地形高さを得る（文字表示用の高さを加味）
        /// </summary>
        /// <param name="gx"></param>
        /// <param name="gy"></param>
        /// <returns></returns>
        public float GetHeightForChar(int gx, int gy)
        {
            if (heights == null)
                return 0f;

            //タイル座標
            int x = GetTileX(gx);
            int y = GetTileY(gy);

            // The same sum as GetHeight, but with OdsData's ForChar height for the terrain id;
            // CreateObject uses this value to place objects.
            return heights[x, y] + OdsData.GetTerrainHeightForChar(data[(int)DataLayer.Terrain][x, y]);
        }

        /// <summary>
        /// 建築物を削除
        /// </summary>
        /// <param name="gx">グローバルx座標</param>
        /// <param name="gy">グローバルy座標</param>
        /// <returns>true:成功 false:失敗</returns>
        public bool DeleteObject(int gx, int gy)
        {
            // Clearing writes ObjectId.Empty through Set, which raises isObjChanged and
            // isTilesChanged. The spawned GameObject stays until DeleteGameObject removes it.
            if (!Set((int)DataLayer.Object, gx, gy, ObjectId.Empty))
                return false;

            return true;
        }

        /// <summary>
        /// 指定座標に高さをセットする
        /// </summary>
        /// <param name="gx">グローバルx座標</param>
        /// <param name="gy">グローバルy座標</param>
        /// <param name="value">高さ</param>
        /// <returns>true:成功 false:失敗</returns>
        public bool SetHeight(int gx, int gy, float value)
        {
            if (heights == null)
                return false;

            //タイル座標
            int x = GetTileX(gx);
            int y = GetTileY(gy);

            // Only the offset is stored; the terrain-type height is added when read, in GetHeight
            // and CreateMesh.
            heights[x, y] = value;
            // UpdateMesh checks isHeightChanged, so setting it here makes the next UpdateMesh
            // rebuild the block's mesh.
            isHeightChanged = true;
            isTilesChanged = true;

            return true;
        }

        /// <summary>
        /// ゲームオブジェクトを削除する
        /// </summary>
        /// <param name="gx"></param>
        /// <param name="gy"></param>
        /// <returns></returns>
        public bool DeleteGameObject(int gx, int gy)
        {
            if (gameObjects == null)
                return false;

            //タイル座標
            int x = GetTileX(gx);
            int y = GetTileY(gy);

            if (gameObjects[x, y] != null)
            {
                // Unity's Destroy removes the object later in the frame. Nulling the slot at once
                // lets the next CreateObject pass spawn a fresh object for this cell.
                Destroy(gameObjects[x, y]);
                gameObjects[x, y] = null;
            }

            // Returns true even when the cell held no object; it returns false only when the
            // arrays are not yet allocated.
            return true;
        }

        public int GetTileX(int globalX) {
            // Offsets by width / 2 before the wrap so global 0 lands near the block centre,
            // and Util.Mod keeps the result in 0..width-1 even for negative coordinates. Example:
            // width 16 gives an offset of 8, so global -8 maps to tile 0 and global 7 maps to tile
            // 15.
            return Util.Mod(globalX + width / 2, width);
        }

        public int GetTileY(int globalY) {
            // Uses the same centring and wrap as GetTileX on the second axis. With height 10 the
            // offset is 5, so global -5 maps to 0 and global 4 maps to 9.
            return Util.Mod(globalY + height / 2, height);
        }

        void Start()
        {
            // These lookups replace any references assigned beforehand; CreateMesh writes its
            // result through meshFilter.
            meshFilter = GetComponent<MeshFilter>();
            meshRenderer = GetComponent<MeshRenderer>();
        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// メッシュを更新する
        /// </summary>
        public void UpdateMesh()
        {
            // Either flag triggers a rebuild of the whole block mesh. A start of minus half the
            // size centres the mesh on the block's origin.
            if (isTerrainChanged || isHeightChanged)
                CreateMesh(data[(int)DataLayer.Terrain], heights, new Vector3(-width / 2f, 0f, -height / 2f));
        }

        /// <summary>
        /// オブジェクトを更新する
        /// </summary>
        public void UpdateObject()
        {
            if (!isObjChanged)
                return;

            // Only cells without a GameObject get a new one; see CreateObject.
            CreateObject(data[(int)DataLayer.Object], new Vector3(-width / 2f, 0f, -height / 2f));
        }

        /// <summary>
        /// タイルの初期化
        /// </summary>
        public void InitTiles()
        {
            // Keeps existing arrays, so calling this before each build allocates only on the first
            // call.
            InitTiles(false);
        }

        /// <summary>
        /// タイルの初期化
        /// </summary>
        /// <param name="forceInit"></param>
        public void InitTiles(bool forceInit)
        {
            if (data == null || forceInit)
            {
                // Four layers are allocated and indexed by MapLayer values. New arrays are all
                // zero, which CreateMesh treats as empty terrain, and gameObjects starts all null.
                data = new int[4][,];
                for (int i = 0; i < data.Length; i++)
                    data[i] = new int[width, height];

                heights = new float[width, height];
                gameObjects = new GameObject[width, height];
            }
        }

        /// <summary>
        /// ブロックを作成する
        /// </summary>
        public void CreateMesh()
        {
            // Allocating first lets a block with no loaded data still mesh: its all-zero tiles
            // become the default terrain.
            InitTiles();
            CreateMesh(data[(int)DataLayer.Terrain], heights, new Vector3(-width / 2f, 0f, -height / 2f));
        }

        /// <summary>
        /// ゲームオブジェクトを作成する
        /// </summary>
        public void CreateObject()
        {
            InitTiles();
            CreateObject(data[(int)DataLayer.Object], new Vector3(-width / 2f, 0f, -height / 2f));
        }

        /// <summary>
        /// タイルxをグローバル座標xに変換する
        /// </summary>
        /// <param name="tileX"></param>
        /// <returns></returns>
        public int GetGlobalX(int tileX)
        {
            // Reverses GetTileX and shifts by the block's world position, truncated to an int.
            // With width 16 and position.x 32, tile 0 becomes global 24, and GetTileX(24) gives 0
            // again.
            int x = tileX - (int)(width / 2f);
            x += (int)transform.position.x;
            return x;
        }

        /// <summary>
        /// タイルzをグローバル座標zに変換する
        /// </summary>
        /// <param name="tileZ"></param>
        /// <returns></returns>
        public int GetGlobalZ(int tileZ)
        {
            // The same conversion as GetGlobalX, along z. The result is used where a global y is
            // expected, such as map.GetTerrainId and GetTileY.
            int z = tileZ - (int)(height / 2f);
            z += (int)transform.position.z;
            return z;
        }

        /// <summary>
        /// 地形の高さを得る
        /// </summary>
        /// <param name="x"></param>
        /// <param name="z"></param>
        /// <returns></returns>
        private float GetTerrainHeight(int x, int z)
        {
            int tile = data[(int)DataLayer.Terrain][x, z];
            return OdsData.GetTerrainHeight(tile);
        }

        /// <summary>
        /// 地形の高さを得る
        /// </summary>
        /// <param name="x"></param>
        /// <param name="z"></param>
        /// <returns></returns>
        private float GetTerrainHeightForChar(int x, int z)
        {
            int tile = data[(int)DataLayer.Terrain][x, z];
            return OdsData.GetTerrainHeightForChar(tile);
        }

        /// <summary>
        /// 地形のブロックを作る
        /// </summary>
        /// <param name="tiles"></param>
        /// <param name="start"></param>
        private void CreateMesh(int[,] tiles, float[,] heights, Vector3 start)
        {
            // The previous mesh is destroyed before it is replaced, so repeated rebuilds do not
            // keep old meshes alive.
            if (mesh != null)
                Destroy(mesh);
            mesh = new Mesh();

            List<Vector3> vers = new List<Vector3>();
            List<int> tris = new List<int>();
            List<Vector2> uvs = new List<Vector2>();

            // These locals hide the fields and take their size from the array passed in.
            int width = tiles.GetLength(0);
            int height = tiles.GetLength(1);

            //デフォルト地形
            int defaultTerrainId = Map.Instance.DefaultTerrainId;
            // When the map has no positive default, the first positive id found at the corners
            // (0,0), (w-1,0), (0,h-1) or (w-1,h-1) is used. If no corner is positive, the map's
            // value stays.
            if (Map.Instance.DefaultTerrainId <= 0)
            {
                if (1 <= tiles[0, 0])
                    defaultTerrainId = tiles[0, 0];
                else if (1 <= tiles[width - 1, 0])
                    defaultTerrainId = tiles[width - 1, 0];
                else if (1 <= tiles[0, height - 1])
                    defaultTerrainId = tiles[0, height - 1];
                else if (1 <= tiles[width - 1, height - 1])
                    defaultTerrainId = tiles[width - 1, height - 1];
            }

            for (int tileZ = 0; tileZ < height; tileZ++)
            {
                // In each row, a positive id on the left or right edge becomes the default. It
                // carries into later rows until another edge replaces it, so a row with zero at
                // both edges keeps the previous row's id.
                if (1 <= tiles[0, tileZ])
                    defaultTerrainId = tiles[0, tileZ];
                else if (1 <= tiles[width - 1, tileZ])
                    defaultTerrainId = tiles[width - 1, tileZ];

                for (int tileX = 0; tileX < width; tileX++)
                {
                    int gx = GetGlobalX(tileX);
                    int gy = GetGlobalZ(tileZ);

                    //地形
                    int terId = tiles[tileX, tileZ];

                    // Ids of zero or less take the default, so every cell still gets a top face.
                    if (terId <= 0)
                        terId = defaultTerrainId;

                    //地形情報
                    TerrainData ter = OdsData.GetTerrain(terId);

                    //サイド地形
                    int side = ter.Side;
                    // A negative Side makes the walls use the same atlas cell as the top.
                    if (side < 0)
                        side = terId;

                    //地形高さ
                    float terH = heights[tileX, tileZ];
                    // The top face height is the per-cell offset plus the type height; an offset
                    // of 0.5 with a type height of 2 puts it 2.5 above start.y.
                    terH += OdsData.GetTerrainHeight(terId);

                    //地形位置
                    Vector3 trPos = new Vector3(start.x + tileX, start.y + terH, start.z + tileZ);

                    //上面ブロック
                    CreateCubeFace(terId, trPos, Vector3.forward, Vector3.right, 0, vers, uvs, tris);

                    //手前ブロック（3と7)
                    int tId = map.GetTerrainId(gx - 1, gy);
                    // Neighbour ids come from map by global coordinate, not from this block's
                    // array. Only the neighbour's terrain-type height is compared, without its
                    // per-cell offset.
                    float h = terH;
                    float h2 = OdsData.GetTerrainHeight(tId);
                    // Each pass adds one unit-tall wall from j-1 up to j, stepping down from the
                    // top. With terH 3 and a neighbour at 1, walls span 2 to 3 and 1 to 2. The
                    // face lies on the edge x = trPos.x and is wound from z+1 toward z, so it
                    // faces that neighbour.
                    if (h2 < h)
                        for (float j = h; h2 < j; j--)
                            CreateCubeFace(side, new Vector3(trPos.x, start.y + j - 1f, trPos.z + 1f), Vector3.up, Vector3.back, 0, vers, uvs, tris);

                    //奥ブロック（5と9）
                    tId = map.GetTerrainId(gx + 1, gy);
                    h = terH;
                    h2 = OdsData.GetTerrainHeight(tId);
                    // The same wall loop on the opposite x edge, trPos.x + 1, wound from z toward
                    // z+1.
                    if (h2 < h)
                        for (float j = h; h2 < j; j--)
                            CreateCubeFace(side, new Vector3(trPos.x + 1f, start.y + j - 1f, trPos.z), Vector3.up, Vector3.forward, 0, vers, uvs, tris);

                    //左手ブロック（1と13）
                    tId = map.GetTerrainId(gx, gy - 1);
                    h = terH;
                    h2 = OdsData.GetTerrainHeight(tId);
                    // The wall loop on the z edge at trPos.z, wound along +x.
                    if (h2 < h)
                        for (float j = h; h2 < j; j--)
                            CreateCubeFace(side, new Vector3(trPos.x, start.y + j - 1f, trPos.z), Vector3.up, Vector3.right, 0, vers, uvs, tris);

                    //右手ブロック（11と15）
                    tId = map.GetTerrainId(gx, gy + 1);
                    h = terH;
                    h2 = OdsData.GetTerrainHeight(tId);
                    // The wall loop on the z edge at trPos.z + 1, wound from x+1 back to x.
                    if (h2 < h)
                        for (float j = h; h2 < j; j--)
                            CreateCubeFace(side, new Vector3(trPos.x + 1f, start.y + j - 1f, trPos.z + 1f), Vector3.up, Vector3.left, 0, vers, uvs, tris);
                }
            }

            // Vertices are assigned before triangles because Unity checks triangle indices against
            // the current vertex count.
            mesh.vertices = vers.ToArray();
            mesh.uv = uvs.ToArray();
            mesh.triangles = tris.ToArray();
            mesh.RecalculateBounds();
            mesh.RecalculateNormals();

            // After this, isTerrainChanged is cleared, but isTilesChanged is cleared only if no
            // object rebuild is pending, so it stays set until both rebuilds have run.
            meshFilter.mesh = mesh;


            //リセット

            isTerrainChanged = false;

            //全ての更新が完了したら、タイルの変更フラグをセットする
            if (!isObjChanged)
                isTilesChanged = false;
        }

        /// <summary>
        /// Appends one quad with its own four vertices, four uvs and two triangles. Faces share no
        /// vertices, so each face can take its own atlas cell.
        /// </summary>
        void CreateCubeFace(int tileId, Vector3 start, Vector3 up, Vector3 right, int indexOrderType, List<Vector3> vers, List<Vector2> uvs, List<int> tris)
        {
            int vCount = vers.Count;
            vers.Add(start);
            vers.Add(start + up);
            vers.Add(start + up + right);
            vers.Add(start + right);

            // The atlas is 16 by 16 cells, filled row by row from the top. tileId 18 gives column
            // 2 and row 1, so x1 is 0.125 and y1 is 0.875, the bottom edge of that row, with v
            // counted up from the bottom.
            int gx = tileId % 16;
            int gy = tileId / 16;
            float w = 1f / 16f;
            float h = 1f / 16f;

            float x1 = gx * w;
            float y1 = 1f - h - (gy * h);

            //境界線回避
            float m = 0.002f;
            // Each uv corner is moved inward by m so sampling stays inside the cell and does not
            // pick up neighbouring cells; ids 1 and 2 use a smaller inset of 0.001.
            switch (tileId)
            {
                case 1:
                    m = 0.001f;
                    break;
                case 2:
                    m = 0.001f;
                    break;
            }
            // The uv order matches the vertex order: bottom-left, top-left, top-right,
            // bottom-right of the inset cell.
            uvs.Add(new Vector2(x1 + m, y1 + m));
            uvs.Add(new Vector2(x1 + m, y1 - m + h));
            uvs.Add(new Vector2(x1 - m + w, y1 - m + h));
            uvs.Add(new Vector2(x1 - m + w, y1 + m));

            // Order 0 gives triangles 0-1-2 and 2-3-0. Any other value reverses the winding, so
            // the quad is seen from the opposite side.
            if (indexOrderType == 0)
            {
                tris.Add(vCount + 0);
                tris.Add(vCount + 1);
                tris.Add(vCount + 2);
                tris.Add(vCount + 2);
                tris.Add(vCount + 3);
                tris.Add(vCount + 0);
            }
            else
            {
                tris.Add(vCount + 1);
                tris.Add(vCount + 0);
                tris.Add(vCount + 2);
                tris.Add(vCount + 3);
                tris.Add(vCount + 2);
                tris.Add(vCount + 0);
            }
        }

        /// <summary>
        /// テスト用ブロック
        /// </summary>
        void CreateMeshTest()
        {
            // Builds a fixed sample: ids 0 to 3 as vertical faces stacked from y 0 to 4, and id 4
            // as a flat face at z -1.
            mesh = new Mesh();

            List<Vector3> vers = new List<Vector3>();
            List<int> tris = new List<int>();
            List<Vector2> uvs = new List<Vector2>();

            Vector3 start = Vector3.zero;

            CreateCubeFace(0, start, Vector3.up, Vector3.right, 0, vers, uvs, tris);
            CreateCubeFace(1, new Vector3(0f, 1f, 0f), Vector3.up, Vector3.right, 0, vers, uvs, tris);
            CreateCubeFace(2, new Vector3(0f, 2f, 0f), Vector3.up, Vector3.right, 0, vers, uvs, tris);
            CreateCubeFace(3, new Vector3(0f, 3f, 0f), Vector3.up, Vector3.right, 0, vers, uvs, tris);

            CreateCubeFace(4, new Vector3(0f, 0f, -1f), Vector3.forward, Vector3.right, 0, vers, uvs, tris);

            mesh.vertices = vers.ToArray();
            mesh.uv = uvs.ToArray();
            mesh.triangles = tris.ToArray();
            mesh.RecalculateBounds();
            mesh.RecalculateNormals();

            meshFilter.mesh = mesh;
        }

        /// <summary>
        /// オブジェクトを作る
        /// </summary>
        /// <param name="tiles"></param>
        /// <param name="start"></param>
        private void CreateObject(int[,] tiles, Vector3 start)
        {
            // Each object stands at the centre of its cell, offset 0.5 in x and z, at the ForChar
            // height. transform.position is added on top of the centred start offset.
            for (int tileX = 0; tileX < tiles.GetLength(0); tileX++)
            {
                // When the pass ends, isObjChanged is cleared, and isTilesChanged is cleared only
                // if no terrain rebuild is pending.
                for (int tileZ = 0; tileZ < tiles.GetLength(1); tileZ++)
                {
                    // Cells that already hold an object are skipped, so a changed object id
                    // appears only after DeleteGameObject clears that cell.
                    if (gameObjects[tileX, tileZ] != null)
                        continue;

                    int gx = GetGlobalX(tileX);
                    int gy = GetGlobalZ(tileZ);

                    //建築物
                    int objId = tiles[tileX, tileZ];

                    //タイルの高さ
                    float tileH = heights[tileX, tileZ] + GetTerrainHeightForChar(tileX, tileZ);

                    //キャラの位置
                    Vector3 charPos = new Vector3(start.x + tileX + transform.position.x + 0.5f, start.y + tileH + transform.position.y, start.z + tileZ + transform.position.z + 0.5f);

                    //生成
                    GameObject obj = Util.CreateMapObject(objId, charPos, transform, true);

                    //キャラリストに追加
                    gameObjects[tileX, tileZ] = obj;
                }
            }

            //リセット
            isObjChanged = false;

            //全ての更新が完了したら、タイルの変更フラグをセットする
            if (!isTerrainChanged)
                isTilesChanged = false;
        }

        public void SetTexture(Texture texture) {
            // A null texture leaves the current material untouched.
            if (texture == null)
                return;

            MeshRenderer mr = GetComponent<MeshRenderer>();
            // In Unity, reading material gives this renderer its own material instance, so the
            // texture and the colour of 0.75 per channel affect only this block.
            mr.material.mainTexture = texture;
            mr.material.color = new Color(0.75f, 0.75f, 0.75f);
        }
    }
}
