/*
 * Builds a random stage grid as three parallel arrays indexed [row, column]: terrain ids, object
 * ids and heights. Generate fills the map by stacking horizontal bands, one per MapCubeType, with
 * band heights split from the weights. It then asks a PathFinder whether a narrow central corridor
 * links row 0 to the last row, and clears and retries a failed attempt up to 10000 times. Band
 * generators write through shared helpers, where 5000 marks a cell covered by a larger object. On
 * an accepted map, TrimMap turns those marks back to 0 and fills the side columns with wall
 * objects. Every random draw goes through Util with the generator returned by Util.GetRandom(1).
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenmeVo
{
    /// <summary>
    /// Instances can be reused: Init reallocates the arrays and replaces the types, while pf and
    /// isSetLeft are kept across Init and Generate calls.
    /// </summary>
    public class MapCube
    {
        /// <summary>
        /// Weights paired index by index with each WallObjectIds array below. The entry weighted 30
        /// in third place is -1 in every array, so a wall pick can yield -1 instead of an object
        /// id.
        /// </summary>
        private int[] WallObjectWeights = { 40, 30, 30 };

        /// <summary>
        /// Wall object candidates per world id, chosen in GetWallObjectId. No array exists for
        /// world 4; character 4 reuses WallObjectIds003.
        /// </summary>
        private int[] WallObjectIds000 = { 1, 2, -1 };
        private int[] WallObjectIds001 = { 50, 51, -1 };
        private int[] WallObjectIds002 = { 100, 101, -1 };
        private int[] WallObjectIds003 = { 150, 151, -1 };
        private int[] WallObjectIds005 = { 204, 202, -1 };
        private int[] WallObjectIds006 = { 250, 251, -1 };
        private int[] WallObjectIds007 = { 300, 301, -1 };

        /// <summary>
        /// Kept for the object's lifetime. IsCorrectMap sets its Map, goal and IsMovableCell before
        /// every search, so each attempt configures it afresh.
        /// </summary>
        private PathFinder pf = new PathFinder();

        // 木（足場）の生成確率の管理用
        private int[] TreeTerrainWeights = { 90, 10 };
        /// <summary>
        /// Parallel to TreeTerrainWeights and used only by GenerateTree, which picks terrain 1 or 2
        /// per cell from these.
        /// </summary>
        private int[] TreeTerrainIds = { 1, 2 };

        // 地形タイプの管理用
        private MapCubeType[] types = null;
        /// <summary>
        /// Band weights copied in Init to exactly types.Length entries. GenerateOnce splits the map
        /// height among the bands by these ratios, one weight per entry of types.
        /// </summary>
        private int[] weights = null;
        private int intensity;

        // マップの管理用
        private int w;
        private int h;
        /// <summary>
        /// All three arrays have h rows and w columns and are indexed [y, x]. Every generator
        /// writes them as map[y, x], with y growing from the top band to the bottom band.
        /// </summary>
        private int[,] terrainMap;
        private int[,] objectMap;
        private float[,] heightMap;

        /// <summary>
        /// Side state for SetObjectsOnWaterLine. It is -1 until the first water line, then 1 for
        /// the left edge or 0 for the right. It is never reset, so the alternation carries across
        /// bands, retries and Generate calls.
        /// </summary>
        int isSetLeft = -1;

        /// <summary>
        /// Gives a 0 by 0 map whose single type is Empty, so types is set and Generate will not
        /// return early on the null check.
        /// </summary>
        public MapCube()
        {
            Init(MapCubeType.Empty, 0, 0);
        }

        public MapCube(MapCubeType[] types, int[] weights, int w, int h)
        {
            Init(types, weights, w, h);
        }

        public MapCube(MapCubeType type, int w, int h)
        {
            Init(type, w, h);
        }


        public int Width
        {
            get { return w; }
        }

        public int Height
        {
            get { return h; }
        }

        /// <summary>
        /// The properties return the live arrays, not copies, so callers see later regeneration and
        /// can change the stored data directly.
        /// </summary>
        public int[,] TerrainMap
        {
            get {return terrainMap;}
        }

        public int[,] ObjectMap
        {
            get {return objectMap;}
        }

        public float[,] HeightMap
        {
            get {return heightMap;}
        }

        public void Init(MapCubeType type, int w, int h)
        {
            // Single-type form: one band with weight 100 receives the whole height.
            Init(new MapCubeType[]{type}, new int[]{100}, w, h);
        }

        /// <summary>
        /// Allocates fresh zeroed arrays of h rows by w columns and keeps types by reference.
        /// Array.Copy copies only the first types.Length weights: extra weights are ignored, and
        /// too few make Array.Copy throw an ArgumentException.
        /// </summary>
        public void Init(MapCubeType[] types, int[] weights, int w, int h)
        {
            this.w = w;
            this.h = h;
            this.types = types;
            this.weights = new int[types.Length];
            Array.Copy(weights, this.weights, types.Length);
            this.intensity = 1;

            terrainMap = new int[h, w];
            objectMap = new int[h, w];
            heightMap = new float[h, w];
        }

        /// <summary>
        /// Returns true once an attempt passes IsCorrectMap and has been trimmed. Returns false
        /// when types is null or all 10000 attempts fail. Inside the loop the order matters:
        /// TrimMap runs only on an accepted map, because it removes the footprint marks the path
        /// check depends on. A rejected attempt is cleared so the next GenerateOnce starts from
        /// zeroed arrays.
        /// </summary>
        public bool Generate()
        {
            if(types == null)
            {
                return false;
            }

            int i;
            for(i = 0; i < 10000; i++)
            {
                GenerateOnce();
                if(IsCorrectMap())
                {
                    TrimMap();
                    return true;
                }
            
                ClearMap();
            }

            // もし、インクリメント変数が10000に達したらすべて足場にして妥協
            if (i >= 10000)
            {
                // Reached only after every attempt failed. The last ClearMap has already zeroed
                // objects and heights, so the result is terrain 1 everywhere with no objects, and
                // TrimMap is not applied.
                Util.Fill(terrainMap, 1);
            }

            return false;
        }

        /// <summary>
        /// Runs once on an accepted map. The 5000 marks are cleared first so covered cells read as
        /// 0 and become eligible for wall objects; cells holding -1 are not 0 and keep it. The
        /// terrain rewrite runs after the wall fill, so wall objects 1 and 2 from WallObjectIds000
        /// also turn their terrain into 6.
        /// </summary>
        private void TrimMap()
        {
            // objectMapから使わないマスを抜く
            Util.Replace(objectMap, 5000, 0);

            //　植物・置物のセット
            var w = terrainMap.GetLength(1);
            // With px = 6 and the strict test below, dx from -5 to 5 is skipped. Example: for w =
            // 20 the center is 10, so columns 5 to 15 keep their objects, which covers the
            // pathfinder corridor of columns 7 to 12.
            var px = 6;
            for(var y = 0; y < terrainMap.GetLength(0); y++)
            {
                for(var x = 0; x < w; x++)
                {
                    var dx = x - w / 2;

                // 回避ルートに余計な障害物を置かないため、ルート経由地点付近はスキップする
                if (dx > -px && dx < px)
                {
                    continue;
                    }

                    var objectId = objectMap[y, x];
                    if (objectId == 0)
                    {
                        // Only cells holding 0 get a wall pick. The pick may be -1, which leaves
                        // the cell free of objects for later code that tests for positive ids.
                        objectMap[y, x] = GetWallObjectId(terrainMap[y, x]);
                    }
                }
            }

            for(var y = 0; y < terrainMap.GetLength(0); y++)
            {
                for(var x = 0; x < terrainMap.GetLength(1); x++)
                {
                    switch(objectMap[y, x])
                    {
                    // Objects 1, 2 and 3 force terrain 6, and objects 70 and 71 (placed by
                    // GenerateMushroom) force terrain 13. These are the terrain values left after
                    // trimming.
                    case 1: case 2: case 3:
                        terrainMap[y, x] = 6;
                        break;
                    case 70: case 71:
                        terrainMap[y, x] = 13;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns -1 when the terrain's OdsData Effect is nonzero or the id is in the fixed list
        /// below. Otherwise it makes a weighted pick from the WallObjectIds set of the world of
        /// types[0]. When that type maps to no world, the character id chooses the set instead.
        /// </summary>
        private int GetWallObjectId(int terrainId)
        {
            // 地形データを取得
            var data = OdsData.GetTerrain(terrainId);

            // 地形別効果を取得
            var terrainEffect = data.Effect;

            if(terrainEffect != 0)
            {
                return -1;
            }

            switch(terrainId)
            {
            // This list includes the road and railroad ids written by the world 0 to 7 band
            // generators, for example 3 and 4 from GenerateCar and GenerateTrain, and 13 and 14
            // from GeneratePot and GenerateCakeStand.
            case 3:
            case 4:
            case 13:
            case 14:
            case 23:
            case 24:
            case 33:
            case 34:
            case 43:
            case 44:
            case 53:
            case 54:
            case 63:
            case 64:
                return -1;

            default:
                //ステージデータのタイプから決める
                var stageId = MapCubeTypeToWorldId(types[0]);
                switch (stageId) {
            case 0:
            return WeightedChoice(WallObjectWeights, WallObjectIds000);

            case 1:
            return WeightedChoice(WallObjectWeights, WallObjectIds001);

            case 2:
            return WeightedChoice(WallObjectWeights, WallObjectIds002);

            case 3:
            return WeightedChoice(WallObjectWeights, WallObjectIds003);

            case 5:
            return WeightedChoice(WallObjectWeights, WallObjectIds005);

            case 6:
            return WeightedChoice(WallObjectWeights, WallObjectIds006);

            case 7:
            return WeightedChoice(WallObjectWeights, WallObjectIds007);

            default:
                // Reached when stageId is -1, which MapCubeTypeToWorldId returns for Start, Goal,
                // Empty and the numbered _008 types onward. Since world 4 is never returned,
                // character 4 is mapped here only, to the 003 set; any unlisted character gets the
                // 000 set.
                var charId = GameStatus.character;
                switch (charId) {
            case 0:
            return WeightedChoice(WallObjectWeights, WallObjectIds000);

            case 1:
            return WeightedChoice(WallObjectWeights, WallObjectIds001);

            case 2:
            return WeightedChoice(WallObjectWeights, WallObjectIds002);

            case 3:
            return WeightedChoice(WallObjectWeights, WallObjectIds003);

            case 4:
            return WeightedChoice(WallObjectWeights, WallObjectIds003);

            case 5:
            return WeightedChoice(WallObjectWeights, WallObjectIds005);

            case 6:
            return WeightedChoice(WallObjectWeights, WallObjectIds006);

            case 7:
            return WeightedChoice(WallObjectWeights, WallObjectIds007);

            default:
            return WeightedChoice(WallObjectWeights, WallObjectIds000);
                    }
                }
            }
        }

        /// <summary>
        /// Zeroes all three arrays in place without reallocating them, which is the starting state
        /// GenerateOnce expects. isSetLeft is not reset.
        /// </summary>
        private void ClearMap()
        {
            Util.Fill(terrainMap, 0);
            Util.Fill(objectMap, 0);
            Util.Fill(heightMap, 0.0f);
        }

        /// <summary>
        /// Depends only on whether types is set, returning 0 without it and 1 with it. The map
        /// contents are not read.
        /// </summary>
        public int GetDefaultTerrainId()
        {
            if(types == null)
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Accepts the map when pf.GreedySearch, started at the center of row 0, returns non-null
        /// with the goal at the center of the last row. Example: for a 20-column map, scx is 10 and
        /// only columns 7 to 12 pass the corridor test, since x must be at least 7 and below 13.
        /// The lambda captures objectMap, w, h and scx, so it reads the arrays as they are at
        /// search time.
        /// </summary>
        private bool IsCorrectMap()
        {
            var scx = terrainMap.GetLength(1)/2; // 中央のx座標
            var simx = 0;
            var psx = scx;
            var psy = terrainMap.GetLength(0) - 1;
            pf.Map = terrainMap;
            pf.SetGoal(psx, psy);
            var w = terrainMap.GetLength(1);
            var h = terrainMap.GetLength(0);

            // Rules in order. A cell outside the grid or the six-column corridor is blocked. Any
            // positive object id decides alone: passable only when its OdsData Tag is "Vehicle".
            // Otherwise, terrain with Effect 1 or 2 is passable only when its row holds a positive
            // object in column 0 or column w-1, and any other terrain is passable. Object values 0
            // and -1 fall through to the terrain check.
            pf.IsMovableCell = ((x, y) => {
                if(y < 0 || y >= h ) return false;
                if(x < 0 || x >= w ) return false;
                if (x < scx-3 || x >= scx+3) return false; // 通路は通らない

                var objectId = objectMap[y, x];
                if(objectId > 0)
                {
                    // Footprint marks of 5000 are positive as well, so covered cells are looked up
                    // through OdsData.GetObject(5000) like real objects.
                    var object_data = OdsData.GetObject(objectId);
                    if(object_data.Tag != "Vehicle")
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }

                var terrainId = terrainMap[y, x];
                var data = OdsData.GetTerrain(terrainId);

                switch(data.Effect)
                {
                // 線路か水路だったら
                case 1:
                case 2:
                    // Looks at the row's two edge cells, where SetObjectsOnRoadLine and
                    // SetObjectsOnWaterLine put their single edge object. The current cell's own
                    // object no longer matters here, since positive ids already returned above.
                    objectId = objectMap[y, 0];
                    if(objectId > 0)
                    {
                        break;
                    }
                    objectId = objectMap[y, w - 1];
                    if(objectId > 0)
                    {
                        break;
                    }
                    return false;
                }
                return true;
            });

            // Rejects at once when the start cell itself is blocked, before any search runs.
            if(!pf.IsMovableCell(scx, simx))
            {
                return false;
            }

            {
                var found = pf.GreedySearch(scx, simx);
                if(found == null)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Bands are stacked from row 0 downward in the order of types, each spanning the full
        /// width from x = 0. Example: if SplitQuantityByRatio returns {10, 20} for h = 30, band 0
        /// covers rows 0 to 9 and band 1 rows 10 to 29. Several generators find the center as w/2
        /// or (sx + w)/2, which gives the map's middle column only because x is always 0 here.
        /// </summary>
        public void GenerateOnce()
        {
            var heights = Util.SplitQuantityByRatio(h, weights).ToArray();
            var x = 0;
            var w = this.w;
            var y = 0;
            for(var i = 0; i < types.Length; i++)
            {
                var h = heights[i];
                GenerateOneType(types[i], x, y, w,h);
                y += heights[i];
            }
        }

        /// <summary>
        /// Hands one band to its generator. Types without a case, such as Empty, get
        /// GenerateDefault, which builds a tree band.
        /// </summary>
        public void GenerateOneType(MapCubeType type, int x, int y, int w, int h)
        {
            switch (type) {
            // ---- ---- ---- ---- ---- ---- ---- ----
            // 0000
            case MapCubeType._000_0_Tree:
                GenerateTree(x, y, w, h);
                break;
            case MapCubeType._000_1_FlowerBed:
                GenerateFlowerBed(x, y, w, h);
                break;
            case MapCubeType._000_2_Car:
                GenerateCar(x, y, w, h);
                break;
            case MapCubeType._000_3_Train:
                GenerateTrain(x, y, w, h);
                break;
            case MapCubeType._000_4_River:
                GenerateRiver(x, y, w, h);
                break;
            case MapCubeType._000_5_Apple:
                GenerateApple(x, y, w, h);
                break;

            // 0010
            case MapCubeType._001_0_Cutlery:
                GenerateCutlery(x, y, w, h);
                break;
            case MapCubeType._001_1_Key:
                GenerateKey(x, y, w, h);
                break;
            case MapCubeType._001_2_Pot:
                GeneratePot(x, y, w, h);
                break;
            case MapCubeType._001_3_CakeStand:
                GenerateCakeStand(x, y, w, h);
                break;
            case MapCubeType._001_4_Tea:
                GenerateTea(x, y, w, h);
                break;
            case MapCubeType._001_5_Mushroom:
                GenerateMushroom(x, y, w, h);
                break;

            // 0020
            case MapCubeType._002_0_CandyStick:
                GenerateCandyStick(x, y, w, h);
                break;
            case MapCubeType._002_1_Sweets:
                GenerateSweets(x, y, w, h);
                break;
            case MapCubeType._002_2_Cookie:
                GenerateCookie(x, y, w, h);
                break;
            case MapCubeType._002_3_Cake:
                GenerateCake(x, y, w, h);
                break;
            case MapCubeType._002_4_Chocolate:
                GenerateChocolate(x, y, w, h);
                break;
            case MapCubeType._002_5_Snack:
                GenerateSnack(x, y, w, h);
                break;

            // 0030
            case MapCubeType._003_0_CloudTree:
                GenerateCloudTree(x, y, w, h);
                break;
            case MapCubeType._003_1_Balloon:
                GenerateBalloon(x, y, w, h);
                break;
            case MapCubeType._003_2_Unicorn:
                GenerateUnicorn(x, y, w, h);
                break;
            case MapCubeType._003_3_MilkyWay:
                GenerateMilkyWay(x, y, w, h);
                break;
            case MapCubeType._003_4_Rainbow:
                GenerateRainbow(x, y, w, h);
                break;
            case MapCubeType._003_5_Meteorite:
                GenerateMeteorite(x, y, w, h);
                break;

            // 0050
            case MapCubeType._005_0_Furniture:
                GenerateFurniture(x, y, w, h);
                break;
            case MapCubeType._005_1_Interior:
                GenerateInterior(x, y, w, h);
                break;
            case MapCubeType._005_2_Packaging:
                GeneratePackaging(x, y, w, h);
                break;
            case MapCubeType._005_3_Cup:
                GenerateCup(x, y, w, h);
                break;
            case MapCubeType._005_4_Wagon:
                GenerateWagon(x, y, w, h);
                break;
            case MapCubeType._005_5_Roll:
                GenerateRoll(x, y, w, h);
                break;

            // 0060
            case MapCubeType._006_0_Drink:
                GenerateDrink(x, y, w, h);
                break;
            case MapCubeType._006_1_SideDish:
                GenerateSideDish(x, y, w, h);
                break;
            case MapCubeType._006_2_Vegetables:
                GenerateVegetables(x, y, w, h);
                break;
            case MapCubeType._006_3_Seasoning:
                GenerateSeasoning(x, y, w, h);
                break;
            case MapCubeType._006_4_Sink:
                GenerateSink(x, y, w, h);
                break;
            case MapCubeType._006_5_Kitchenware:
                GenerateKitchenware(x, y, w, h);
                break;

            // 0070
            case MapCubeType._007_0_BlackTree:
                GenerateBlackTree(x, y, w, h);
                break;
            case MapCubeType._007_1_Pumpkin:
                GeneratePumpkin(x, y, w, h);
                break;
            case MapCubeType._007_2_Ghost:
                GenerateGhost(x, y, w, h);
                break;
            case MapCubeType._007_3_Ghosts:
                GenerateGhosts(x, y, w, h);
                break;
            case MapCubeType._007_4_Bat:
                GenerateBat(x, y, w, h);
                break;
            case MapCubeType._007_5_Darkness:
                GenerateDarkness(x, y, w, h);
                break;

            // 0080
            case MapCubeType._008_0:
                Generate0080( x,  y,  w,  h);
                break;
            case MapCubeType._008_1:
                Generate0081( x,  y,  w,  h);
                break;
            case MapCubeType._008_2:
                Generate0082( x,  y,  w,  h);
                break;
            case MapCubeType._008_3:
                Generate0083( x,  y,  w,  h);
                break;
            case MapCubeType._008_4:
                Generate0084( x,  y,  w,  h);
                break;
            case MapCubeType._008_5:
                Generate0085( x,  y,  w,  h);
                break;
            // 0090
            case MapCubeType._009_0:
                Generate0090( x,  y,  w,  h);
                break;
            case MapCubeType._009_1:
                Generate0091( x,  y,  w,  h);
                break;
            case MapCubeType._009_2:
                Generate0092( x,  y,  w,  h);
                break;
            case MapCubeType._009_3:
                Generate0093( x,  y,  w,  h);
                break;
            case MapCubeType._009_4:
                Generate0094( x,  y,  w,  h);
                break;
            case MapCubeType._009_5:
                Generate0095( x,  y,  w,  h);
                break;
            // 010x
            case MapCubeType._010_0:
                Generate0100( x,  y,  w,  h);
                break;
            case MapCubeType._010_1:
                Generate0101( x,  y,  w,  h);
                break;
            case MapCubeType._010_2:
                Generate0102( x,  y,  w,  h);
                break;
            case MapCubeType._010_3:
                Generate0103( x,  y,  w,  h);
                break;
            case MapCubeType._010_4:
                Generate0104( x,  y,  w,  h);
                break;
            case MapCubeType._010_5:
                Generate0105( x,  y,  w,  h);
                break;
            // 011x
            case MapCubeType._011_0:
                Generate0110( x,  y,  w,  h);
                break;
            case MapCubeType._011_1:
                Generate0111( x,  y,  w,  h);
                break;
            case MapCubeType._011_2:
                Generate0112( x,  y,  w,  h);
                break;
            case MapCubeType._011_3:
                Generate0113( x,  y,  w,  h);
                break;
            case MapCubeType._011_4:
                Generate0114( x,  y,  w,  h);
                break;
            case MapCubeType._011_5:
                Generate0115( x,  y,  w,  h);
                break;
            // 012x
            case MapCubeType._012_0:
                Generate0120( x,  y,  w,  h);
                break;
            case MapCubeType._012_1:
                Generate0121( x,  y,  w,  h);
                break;
            case MapCubeType._012_2:
                Generate0122( x,  y,  w,  h);
                break;
            case MapCubeType._012_3:
                Generate0123( x,  y,  w,  h);
                break;
            case MapCubeType._012_4:
                Generate0124( x,  y,  w,  h);
                break;
            case MapCubeType._012_5:
                Generate0125( x,  y,  w,  h);
                break;
            // 013x
            case MapCubeType._013_0:
                Generate0130( x,  y,  w,  h);
                break;
            case MapCubeType._013_1:
                Generate0131( x,  y,  w,  h);
                break;
            case MapCubeType._013_2:
                Generate0132( x,  y,  w,  h);
                break;
            case MapCubeType._013_3:
                Generate0133( x,  y,  w,  h);
                break;
            case MapCubeType._013_4:
                Generate0134( x,  y,  w,  h);
                break;
            case MapCubeType._013_5:
                Generate0135( x,  y,  w,  h);
                break;
            // 014x
            case MapCubeType._014_0:
                Generate0140( x,  y,  w,  h);
                break;
            case MapCubeType._014_1:
                Generate0141( x,  y,  w,  h);
                break;
            case MapCubeType._014_2:
                Generate0142( x,  y,  w,  h);
                break;
            case MapCubeType._014_3:
                Generate0143( x,  y,  w,  h);
                break;
            case MapCubeType._014_4:
                Generate0144( x,  y,  w,  h);
                break;
            case MapCubeType._014_5:
                Generate0145( x,  y,  w,  h);
                break;
            // 015x
            case MapCubeType._015_0:
                Generate0150( x,  y,  w,  h);
                break;
            case MapCubeType._015_1:
                Generate0151( x,  y,  w,  h);
                break;
            case MapCubeType._015_2:
                Generate0152( x,  y,  w,  h);
                break;
            case MapCubeType._015_3:
                Generate0153( x,  y,  w,  h);
                break;
            case MapCubeType._015_4:
                Generate0154( x,  y,  w,  h);
                break;
            case MapCubeType._015_5:
                Generate0155( x,  y,  w,  h);
                break;
            // 016x
            case MapCubeType._016_0:
                Generate0160( x,  y,  w,  h);
                break;
            case MapCubeType._016_1:
                Generate0161( x,  y,  w,  h);
                break;
            case MapCubeType._016_2:
                Generate0162( x,  y,  w,  h);
                break;
            case MapCubeType._016_3:
                Generate0163( x,  y,  w,  h);
                break;
            case MapCubeType._016_4:
                Generate0164( x,  y,  w,  h);
                break;
            case MapCubeType._016_5:
                Generate0165( x,  y,  w,  h);
                break;

            // スタート地点とゴール地点
            case MapCubeType.Start:
                // The character id selects the floor ids only in Challenge mode. Otherwise id 0
                // gives the default floors 1 and 2.
                if (GameStatus.GuessGameMode() == GameMode.Challenge) {
                    GenerateStart(x, y, w, h, GameStatus.character);
                } else {
                    GenerateStart(x, y, w, h, 0);
                }
                break;
            case MapCubeType.Goal:
                if (GameStatus.GuessGameMode() == GameMode.Challenge) {
                    GenerateGoal(x, y, w, h, GameStatus.character);
                } else {
                    GenerateGoal(x, y, w, h, 0);
                }
                break;

            default: GenerateDefault(x, y, w, h); break;
            }
        }

        /// <summary>
        /// Primary floor terrain for a character: ids 3 and 4 share 31, and any other id, 0
        /// included, gets 1.
        /// </summary>
        private int GetFloorTerrainId1(int charId)
        {
            switch(charId)
            {
            case 1: return 11;
            case 2: return 21;
            case 3: return 31;
            case 4: return 31;
            case 5: return 41;
            case 6: return 51;
            case 7: return 61;
            default: return 1;
            }
        }
        /// <summary>
        /// Second floor terrain, one above GetFloorTerrainId1 in every case: 12, 22, 32 for ids 3
        /// and 4, 42, 52, 62, or 2 by default.
        /// </summary>
        private int GetFloorTerrainId2(int charId)
        {
            switch (charId)
            {
            case 1: return 12;
            case 2: return 22;
            case 3: return 32;
            case 4: return 32;
            case 5: return 42;
            case 6: return 52;
            case 7: return 62;
            default: return 2;
            }
        }

        /// <summary>
        /// Fills the band with floor 1, then draws floor 2 in an arrow shape. The stem is three
        /// cells wide over rows cy-5 to cy-1; the head narrows from seven cells at row cy to one at
        /// row cy+3. Object 1300 goes at (cy, cx). Example: sy = 0, h = 12, sx = 0 and w = 20 give
        /// cy = 6 and cx = 10, so the shape spans rows 1 to 9 and columns 7 to 13. The band must
        /// hold those rows and columns, or the writes go out of range.
        /// </summary>
        private void GenerateStart(int sx, int sy, int w, int h, int charId)
        {
            int terrainId1 = GetFloorTerrainId1(charId);
            int terrainId2 = GetFloorTerrainId2(charId);

            GenerateStartBase(sx, sy, w , h, terrainId1);

            var cy = (sy + h) / 2;
            var cx = (sx + w) / 2;

            terrainMap[cy + 3, cx] = terrainId2;

            for(var x = cx - 1; x <= cx + 1; x++)
            {
                terrainMap[cy + 2, x] = terrainId2;
            }
            for(var x = cx - 2; x <= cx + 2; x++)
            {
                terrainMap[cy + 1, x] = terrainId2;
            }
            for(var x = cx - 3; x <= cx + 3; x++)
            {
                terrainMap[cy, x] = terrainId2;
            }
            for(var y = cy - 5; y < cy; y++)
            {
                for(var x = cx - 1; x <= cx + 1; x++)
                {
                    terrainMap[y, x] = terrainId2;
                }
            }
            objectMap[cy, cx] = 1300;
        }
        /// <summary>
        /// Resets every cell of the band: terrain to the given id, and object and height to 0.
        /// </summary>
        private void GenerateStartBase(int sx, int sy, int w, int h, int terrainId)
        {
            for(var i = sy; i < sy + h; i++)
            {
                for(var j = sx; j < sx + w; j++)
                {
                    terrainMap[i, j] = terrainId;
                    objectMap[i, j] = 0;
                    heightMap[i, j] = 0.0f;
                }
            }
        }
        /// <summary>
        /// Row cy = sy + h/2 is all terrain 204. The other rows form a checkerboard, with floor 1
        /// where row and column share parity and floor 2 elsewhere. Example: sy = 20 and h = 6 give
        /// cy = 23, and cell (22, 4) gets floor 1 because both are even. Objects and heights are
        /// cleared, then object 1301 is placed at row cy, column (sx + w)/2.
        /// </summary>
        private void GenerateGoal(int sx, int sy, int w, int h, int charId)
        {
            int terrainId1 = GetFloorTerrainId1(charId);
            int terrainId2 = GetFloorTerrainId2(charId);

            var cy = sy + h / 2;
            for(var i = sy; i < sy + h; i++)
            {
                for(var j = sx; j < sx + w; j++)
                {
                    if (i == cy)
                    {
                        terrainMap[i, j] = 204;
                    }
                    else
                    {
                        if (j % 2 == i % 2)
                        {
                            terrainMap[i, j] = terrainId1;
                        }
                        else
                        {
                            terrainMap[i, j] = terrainId2;
                        }
                    }

                    objectMap[i, j] = 0;
                    heightMap[i, j] = 0.0f;
                }
            }
            objectMap[cy, (sx+w) / 2] = 1301;
        }

        /// <summary>
        /// Three random weights for objects 1, 2 and 3 against a fixed 85 for empty. Terrain comes
        /// from TreeTerrainWeights: 90 for 1 and 10 for 2.
        /// </summary>
        private void GenerateTree(int x, int y, int w, int h)
        {
            var weights = RandomWeights(15, 3);

            GenerateForestType
                (x, y, w, h,
                 TreeTerrainWeights,
                 TreeTerrainIds,
                 new int[]{ weights[0], weights[1], weights[2], 85 },
                 new int[]{ 1, 2, 3, 0});
        }

        private void GenerateFlowerBed(int x, int y, int w, int h)
        {
            var weights = RandomWeights(15, 3);

            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{1, 2},
                 new int[]{ weights[0], weights[1], weights[2], 85 },
                 new int[]{ 6, 7, 4, 0});
        }

        /// <summary>
        /// Fields 1 and 2 with road 3. GenerateLine adds one edge object from 30, 31, 32 on each
        /// road row.
        /// </summary>
        private void GenerateCar(int x, int y, int w, int h)
        {
            GenerateRoadType
                (x, y, w, h,
                 field1: 1, field2: 2, road: 3);
        }

        /// <summary>
        /// Railroad 4 rows get object 33 near the center through GenerateLine.
        /// </summary>
        private void GenerateTrain(int x, int y, int w, int h)
        {
            GenerateTrainType
                (x, y, w, h,
                 field1: 1, field2: 2, railroad: 4);
        }

        /// <summary>
        /// Water 5 rows get 34, 35 or 36 on an edge, or 17 scattered near the center.
        /// </summary>
        private void GenerateRiver(int x, int y, int w, int h)
        {
            GenerateRiverType
                (x, y, w, h,
                 field1: 1, field2: 2, water: 5);
        }

        /// <summary>
        /// The forest pass has the single object candidate 0, so it serves only to lay terrain 1 or
        /// 2 by weights 90 and 20. Then n + 1 apples (object 37) are placed, because i runs from 0
        /// to n inclusive. They are written directly, skipping SetObjectMap's footprint check, and
        /// repeated picks overwrite each other. Rows are drawn from y + 3 to y + h - 3, so the band
        /// needs enough height for that range.
        /// </summary>
        private void GenerateApple(int x, int y, int w, int h)
        {
            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 20},
                 new int[]{1, 2},
                 new int[]{1}, new int[1]{0});
            var n = RandomInt(4, 7);

            for(int i = 0; i <= n; i++)
            {
                var fx = RandomInt(x, x + w - 1);
                var fy = RandomInt(y + 3, y + h - 3);
                objectMap[fy, fx] = 37;
            }
        }

        private void GenerateCutlery(int x, int y, int w, int h)
        {
            var weights = RandomWeights(15, 3);

            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{11, 12},
                 new int[]{ weights[0], weights[1], weights[2], 85 },
                 new int[]{ 50, 51, 52, 0});
        }

        private void GenerateKey(int x, int y, int w, int h)
        {
            var weights = RandomWeights(15, 3);

            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{11, 12},
                 new int[]{ weights[0], weights[1], weights[2], 85 },
                 new int[]{ 53, 54, 55, 0});
        }

        /// <summary>
        /// Road id 13 is stored as terrain 42 by GenerateLine, while the row still receives road
        /// objects 80 to 82.
        /// </summary>
        private void GeneratePot(int x, int y, int w, int h)
        {
            GenerateRoadType
                (x, y, w, h,
                 field1: 11, field2: 12, road: 13);
        }

        private void GenerateCakeStand(int x, int y, int w, int h)
        {
            GenerateTrainType
                (x, y, w, h,
                 field1: 11, field2: 12, railroad: 14);
        }

        private void GenerateTea(int x, int y, int w, int h)
        {
            GenerateRiverType
                (x, y, w, h,
                 field1: 11, field2: 12, water: 15);
        }

        /// <summary>
        /// Two random object weights against 86 for empty. Objects 70 and 71 placed here make
        /// TrimMap change their terrain to 13.
        /// </summary>
        private void GenerateMushroom(int x, int y, int w, int h)
        {
            var weights = RandomWeights(14, 2);

            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{11, 12},
                 new int[]{ weights[0], weights[1], 86},
                 new int[]{ 70, 71, 0});
        }

        private void GenerateCandyStick(int x, int y, int w, int h)
        {
            var weights = RandomWeights(15, 3);

            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{21, 22},
                 new int[]{ weights[0], weights[1], weights[2], 85 },
                 new int[]{ 100, 101, 102, 0});
        }

        private void GenerateSweets(int x, int y, int w, int h)
        {
            var weights = RandomWeights(15, 3);

            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{21, 22},
                 new int[]{ weights[0], weights[1], weights[2], 85 },
                 new int[]{ 103, 104, 105, 0});
        }

        private void GenerateCookie(int x, int y, int w, int h)
        {
            GenerateRoadType
                (x, y, w, h,
                 field1: 21, field2: 22, road: 23);
        }

        private void GenerateCake(int x, int y, int w, int h)
        {
            GenerateRoadType
                (x, y, w, h,
                 field1: 21, field2: 22, road: 24);
        }

        private void GenerateChocolate(int x, int y, int w, int h)
        {
            GenerateRoadType
                (x, y, w, h,
                 field1: 21, field2: 22, road: 25);
        }

        /// <summary>
        /// Terrain is picked from 21, 22 or 25 by weights 90, 20 and 30; the forest pass places no
        /// objects. The scan that follows covers the whole terrainMap, not only this band. Every
        /// cell with terrain 25 at this point, including any from an earlier band, gets object 120
        /// written directly.
        /// </summary>
        private void GenerateSnack(int x, int y, int w, int h)
        {
            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 20, 30},
                 new int[]{21, 22, 25},
                 new int[]{1}, new int[1]{0});

            for (var terrainMapy = 0; terrainMapy < terrainMap.GetLength(0); terrainMapy++)
            {
                for (var terrainMapx = 0; terrainMapx < terrainMap.GetLength(1); terrainMapx++)
                {
                    int FloorCell = terrainMap[terrainMapy, terrainMapx];

                    if (FloorCell != 25)
                    {
                        continue;
                    }
                    
                    objectMap[terrainMapy, terrainMapx] = 120;
                }
            }
        }

        private void GenerateCloudTree(int x, int y, int w, int h)
        {
            var weights = RandomWeights(15, 3);

            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{31, 32},
                 new int[]{ weights[0], weights[1], weights[2], 85 },
                 new int[]{ 150, 151, 152, 0});
        }

        private void GenerateBalloon(int x, int y, int w, int h)
        {
            var weights = RandomWeights(15, 3);

            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{31, 32},
                 new int[]{ weights[0], weights[1], weights[2], 85 },
                 new int[]{ 153, 154, 155, 0});
        }

        private void GenerateUnicorn(int x, int y, int w, int h)
        {
            GenerateRoadType
                (x, y, w, h,
                 field1: 31, field2: 32, road: 33);
        }

        private void GenerateMilkyWay(int x, int y, int w, int h)
        {
            GenerateTrainType
                (x, y, w, h,
                 field1: 31, field2: 32, railroad: 34);
        }

        private void GenerateRainbow(int x, int y, int w, int h)
        {
            GenerateRiverType
                (x, y, w, h,
                 field1: 31, field2: 32, water: 35);
        }

        /// <summary>
        /// Objects 150 and 151 share two random weights, while 170 has a fixed 8 and empty has 90.
        /// </summary>
        private void GenerateMeteorite(int x, int y, int w, int h)
        {
            var weights = RandomWeights(4, 2);

            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{31, 32},
                 new int[]{ weights[0], weights[1], 8, 90},
                 new int[]{ 150, 151, 170, 0});
        }

        /// <summary>
        /// Four random weights for objects 200 to 203, against 80 for empty.
        /// </summary>
        private void GenerateFurniture(int x, int y, int w, int h)
        {
            var weights = RandomWeights(20, 4);

            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{41, 42},
                 new int[]{ weights[0], weights[1], weights[2], weights[3], 80 },
                 new int[]{ 200, 201, 202, 203, 0});
        }

        private void GenerateInterior(int x, int y, int w, int h)
        {
            var weights = RandomWeights(20, 4);

            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{41, 42},
                 new int[]{ weights[0], weights[1], weights[2], weights[3], 80 },
                 new int[]{ 204, 205, 206, 207, 0});
        }

        /// <summary>
        /// Two random weights for objects 208 and 209, against 80 for empty.
        /// </summary>
        private void GeneratePackaging(int x, int y, int w, int h)
        {
            var weights = RandomWeights(20, 2);

            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{41, 42},
                 new int[]{ weights[0], weights[1], 80},
                 new int[]{ 208, 209, 0});
        }

        private void GenerateCup(int x, int y, int w, int h)
        {
            GenerateRoadType
                (x, y, w, h,
                 field1: 41, field2: 42, road: 43);
        }

        private void GenerateWagon(int x, int y, int w, int h)
        {
            GenerateTrainType
                (x, y, w, h,
                 field1: 41, field2: 42, railroad: 44);
        }

        /// <summary>
        /// Same placement as GenerateApple: n + 1 direct writes on terrain 41 or 42, each choosing
        /// object 235 or 236 by a coin flip.
        /// </summary>
        private void GenerateRoll(int x, int y, int w, int h)
        {
            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{41, 42},
                 new int[]{1}, new int[1]{0});
            var n = RandomInt(4, 7);

            for(int i = 0; i <= n; i++)
            {
                var fx = RandomInt(x, x + w - 1);
                var fy = RandomInt(y + 3, y + h - 3);
                if (RandomTrue())
                {
                    objectMap[fy, fx] = 235; // たまご
                }
                else
                {
                    objectMap[fy, fx] = 236; // パン
                }
            }
        }

        private void GenerateDrink(int x, int y, int w, int h)
        {
            var weights = RandomWeights(15, 3);

            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{51, 52},
                 new int[]{ weights[0], weights[1], weights[2], 85 },
                 new int[]{ 250, 251, 252, 0});
        }

        private void GenerateSideDish(int x, int y, int w, int h)
        {
            var weights = RandomWeights(15, 3);

            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{51, 52},
                 new int[]{ weights[0], weights[1], weights[2], 85 },
                 new int[]{ 253, 254, 255, 0});
        }

        private void GenerateVegetables(int x, int y, int w, int h)
        {
            GenerateRoadType
                (x, y, w, h,
                 field1: 51, field2: 52, road: 53);
        }

        /// <summary>
        /// Railroad id 57, which GenerateLine maps to railroad object 283.
        /// </summary>
        private void GenerateSeasoning(int x, int y, int w, int h)
        {
            GenerateTrainType
                (x, y, w, h,
                 field1: 51, field2: 52, railroad: 57);
        }

        private void GenerateSink(int x, int y, int w, int h)
        {
            GenerateRiverType
                (x, y, w, h,
                 field1: 51, field2: 52, water: 55);
        }

        /// <summary>
        /// Uses the narrow forest generator, so objects 270 to 274 (weight 1 each against 90 for
        /// empty) appear only in the center columns.
        /// </summary>
        private void GenerateKitchenware(int x, int y, int w, int h)
        {
            GenerateForestTypeNarrowly
                (x, y, w, h,
                 terrainWeights: new int[]{90, 10},
                 terrains: new int[]{51, 52},
                 objectWeights: new int[]{ 1, 1, 1, 1, 1, 90 },
                 objects: new int[]{ 270, 271, 272, 273, 274, 0});
        }

        private void GenerateBlackTree(int x, int y, int w, int h)
        {
            var weights = RandomWeights(15, 3);

            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{61, 62},
                 new int[]{ weights[0], weights[1], weights[2], 85 },
                 new int[]{ 300, 301, 302, 0});
        }

        private void GeneratePumpkin(int x, int y, int w, int h)
        {
            var weights = RandomWeights(15, 3);

            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{61, 62},
                 new int[]{ weights[0], weights[1], weights[2], 85 },
                 new int[]{ 303, 304, 305, 0});
        }

        private void GenerateGhost(int x, int y, int w, int h)
        {
            GenerateRoadType
                (x, y, w, h,
                 field1: 61, field2: 62, road: 63);
        }

        private void GenerateGhosts(int x, int y, int w, int h)
        {
            GenerateTrainType
                (x, y, w, h,
                 field1: 61, field2: 62, railroad: 64);
        }

        private void GenerateBat(int x, int y, int w, int h)
        {
            GenerateRiverType
                (x, y, w, h,
                 field1: 61, field2: 62, water: 65);
        }

        /// <summary>
        /// Three random weights for objects 300 to 302, a fixed 2 for object 320, and 75 for empty.
        /// </summary>
        private void GenerateDarkness(int x, int y, int w, int h)
        {
            var weights = RandomWeights(30, 3);

            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{61, 62},
                 new int[]{ weights[0], weights[1], weights[2], 2, 75 },
                 new int[]{ 300, 301, 302, 320, 0});
        }



        /// <summary>
        /// The later worlds use fixed object weights of 5, 5, 5 against 85 instead of
        /// RandomWeights.
        /// </summary>
        private void Generate0080(int x, int y, int w, int h)
        {
            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{70, 71},
                 new int[]{5, 5, 5, 85},
                 new int[]{ 350, 351, 352, 0});
        }
        private void Generate0081(int x, int y, int w, int h)
        {
            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{70, 71},
                 new int[]{5, 5, 5, 85},
                 new int[]{ 353, 354, 355, 0});
        }
        private void Generate0082(int x, int y, int w, int h)
        {
            GenerateRoadType
                (x, y, w, h,
                 field1: 70, field2: 71, road: 72);
        }
        private void Generate0083(int x, int y, int w, int h)
        {
            GenerateTrainType
                (x, y, w, h,
                 field1: 70, field2: 71, railroad: 73);
        }
        private void Generate0084(int x, int y, int w, int h)
        {
            GenerateRiverType
                (x, y, w, h,
                 field1: 70, field2: 71, water: 73);
        }
        private void Generate0085(int x, int y, int w, int h)
        {
        }
        private void Generate0090(int x, int y, int w, int h)
        {
            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{80, 81},
                 new int[]{5, 5, 5, 85},
                 new int[]{ 400, 401, 402, 0});
        }
        private void Generate0091(int x, int y, int w, int h)
        {
            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{80, 81},
                 new int[]{5, 5, 5, 85},
                 new int[]{ 403, 404, 405, 0});
        }
        private void Generate0092(int x, int y, int w, int h)
        {
            GenerateRoadType
                (x, y, w, h,
                 field1: 80, field2: 81, road: 82);
        }
        private void Generate0093(int x, int y, int w, int h)
        {
            GenerateTrainType
                (x, y, w, h,
                 field1: 80, field2: 81, railroad: 83);
        }
        private void Generate0094(int x, int y, int w, int h)
        {
            GenerateRiverType
                (x, y, w, h,
                 field1: 80, field2: 81, water: 83);
        }
        private void Generate0095(int x, int y, int w, int h)
        {
        }
        private void Generate0100(int x, int y, int w, int h)
        {
            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{90, 91},
                 new int[]{5, 5, 5, 85},
                 new int[]{ 450, 451, 452, 0});
        }
        private void Generate0101(int x, int y, int w, int h)
        {
            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{90, 91},
                 new int[]{5, 5, 5, 85},
                 new int[]{ 453, 454, 455, 0});
        }
        private void Generate0102(int x, int y, int w, int h)
        {
            GenerateRoadType
                (x, y, w, h,
                 field1: 90, field2: 91, road: 92);
        }
        private void Generate0103(int x, int y, int w, int h)
        {
            GenerateTrainType
                (x, y, w, h,
                 field1: 90, field2: 91, railroad: 93);
        }
        private void Generate0104(int x, int y, int w, int h)
        {
            GenerateRiverType
                (x, y, w, h,
                 field1: 90, field2: 91, water: 94);
        }
        private void Generate0105(int x, int y, int w, int h)
        {
        }
        private void Generate0110(int x, int y, int w, int h)
        {
            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{100, 101},
                 new int[]{5, 5, 5, 85},
                 new int[]{ 500, 501, 502, 0});
        }
        private void Generate0111(int x, int y, int w, int h)
        {
            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{100, 101},
                 new int[]{5, 5, 5, 85},
                 new int[]{ 503, 504, 505, 0});
        }
        private void Generate0112(int x, int y, int w, int h)
        {
            GenerateRoadType
                (x, y, w, h,
                 field1: 100, field2: 101, road: 102);
        }
        private void Generate0113(int x, int y, int w, int h)
        {
            GenerateTrainType
                (x, y, w, h,
                 field1: 100, field2: 101, railroad: 103);
        }
        private void Generate0114(int x, int y, int w, int h)
        {
            GenerateRiverType
                (x, y, w, h,
                 field1: 100, field2: 101, water: 104);
        }
        private void Generate0115(int x, int y, int w, int h)
        {
        }
        private void Generate0120(int x, int y, int w, int h)
        {
            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{110, 111},
                 new int[]{5, 5, 5, 85},
                 new int[]{ 550, 551, 552, 0});
        }
        private void Generate0121(int x, int y, int w, int h)
        {
            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{110, 111},
                 new int[]{5, 5, 5, 85},
                 new int[]{ 553, 554, 555, 0});
        }
        private void Generate0122(int x, int y, int w, int h)
        {
            GenerateRoadType
                (x, y, w, h,
                 field1: 110, field2: 111, road: 112);
        }
        private void Generate0123(int x, int y, int w, int h)
        {
            GenerateTrainType
                (x, y, w, h,
                 field1: 110, field2: 111, railroad: 113);
        }
        private void Generate0124(int x, int y, int w, int h)
        {
            GenerateRiverType
                (x, y, w, h,
                 field1: 110, field2: 111, water: 114);
        }
        private void Generate0125(int x, int y, int w, int h)
        {
        }
        private void Generate0130(int x, int y, int w, int h)
        {
            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{120, 121},
                 new int[]{5, 5, 5, 85},
                 new int[]{ 600, 601, 602, 0});
        }
        private void Generate0131(int x, int y, int w, int h)
        {
            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{120, 121},
                 new int[]{5, 5, 5, 85},
                 new int[]{ 603, 604, 605, 0});
        }
        private void Generate0132(int x, int y, int w, int h)
        {
            GenerateRoadType
                (x, y, w, h,
                 field1: 120, field2: 121, road: 122);
        }
        private void Generate0133(int x, int y, int w, int h)
        {
            GenerateTrainType
                (x, y, w, h,
                 field1: 120, field2: 121, railroad: 123);
        }
        private void Generate0134(int x, int y, int w, int h)
        {
            GenerateRiverType
                (x, y, w, h,
                 field1: 120, field2: 121, water: 124);
        }
        private void Generate0135(int x, int y, int w, int h)
        {
        }
        private void Generate0140(int x, int y, int w, int h)
        {
            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{130, 131},
                 new int[]{5, 5, 5, 85},
                 new int[]{ 650, 651, 652, 0});
        }
        private void Generate0141(int x, int y, int w, int h)
        {
            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{130, 131},
                 new int[]{5, 5, 5, 85},
                 new int[]{ 653, 654, 655, 0});
        }
        private void Generate0142(int x, int y, int w, int h)
        {
            GenerateRoadType
                (x, y, w, h,
                 field1: 130, field2: 131, road: 132);
        }
        private void Generate0143(int x, int y, int w, int h)
        {
            GenerateTrainType
                (x, y, w, h,
                 field1: 130, field2: 131, railroad: 133);
        }
        private void Generate0144(int x, int y, int w, int h)
        {
            GenerateRiverType
                (x, y, w, h,
                 field1: 130, field2: 131, water: 134);
        }
        private void Generate0145(int x, int y, int w, int h)
        {
        }
        private void Generate0150(int x, int y, int w, int h)
        {
            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{140, 141},
                 new int[]{5, 5, 5, 85},
                 new int[]{ 700, 701, 702, 0});
        }
        private void Generate0151(int x, int y, int w, int h)
        {
            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{140, 141},
                 new int[]{5, 5, 5, 85},
                 new int[]{ 703, 704, 705, 0});
        }
        private void Generate0152(int x, int y, int w, int h)
        {
            GenerateRoadType
                (x, y, w, h,
                 field1: 140, field2: 141, road: 142);
        }
        private void Generate0153(int x, int y, int w, int h)
        {
            GenerateTrainType
                (x, y, w, h,
                 field1: 140, field2: 141, railroad: 143);
        }
        private void Generate0154(int x, int y, int w, int h)
        {
            GenerateRiverType
                (x, y, w, h,
                 field1: 140, field2: 141, water: 144);
        }
        private void Generate0155(int x, int y, int w, int h)
        {
        }
        private void Generate0160(int x, int y, int w, int h)
        {
            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{150, 151},
                 new int[]{5, 5, 5, 85},
                 new int[]{ 750, 751, 752, 0});
        }
        private void Generate0161(int x, int y, int w, int h)
        {
            GenerateForestType
                (x, y, w, h,
                 new int[]{90, 10},
                 new int[]{150, 151},
                 new int[]{5, 5, 5, 85},
                 new int[]{ 753, 754, 755, 0});
        }
        private void Generate0162(int x, int y, int w, int h)
        {
            GenerateRoadType
                (x, y, w, h,
                 field1: 150, field2: 151, road: 152);
        }
        private void Generate0163(int x, int y, int w, int h)
        {
            GenerateTrainType
                (x, y, w, h,
                 field1: 150, field2: 151, railroad: 153);
        }
        private void Generate0164(int x, int y, int w, int h)
        {
            GenerateRiverType
                (x, y, w, h,
                 field1: 150, field2: 151, water: 154);
        }
        private void Generate0165(int x, int y, int w, int h)
        {
        }

        /// <summary>
        /// Fallback for types that GenerateOneType does not list. It builds a tree band.
        /// </summary>
        private void GenerateDefault(int x, int y, int w, int h)
        {

            GenerateTree(x, y, w, h);
        }


        /// <summary>
        /// Gives every cell of the band a weighted terrain pick. Each cell's weighted object pick
        /// is offered to SetObjectMap, which drops it if the spot or its footprint is taken. Cells
        /// are visited row by row from the left, so earlier cells win when footprints overlap.
        /// Heights are set to 0.
        /// </summary>
        private void GenerateForestType(int sx, int sy, int w, int h,
                                        int[] terrainWeights, int[] terrains,
                                        int[] objectWeights, int[] objects)
        {
            for(var y = sy; y < sy + h; y++)
            {
                for(var x = sx; x < sx + w; x++)
                {
                    terrainMap[y, x] = WeightedChoice(terrainWeights, terrains);

                    // Picks are made even for cells already covered by a footprint or anchor.
                    // SetObjectMap discards those picks instead of overwriting.
                    var objectId = WeightedChoice(objectWeights, objects);
                    SetObjectMap(x, y, objectId);

                    heightMap[y, x] = 0.0f;
                }
            }

            // On every call, this clears row 0 of the whole map (not of this band) at columns
            // w/2-2 to w/2+2. That keeps the pathfinder's start cell (w/2, 0) and its neighbors
            // free of objects; with w = 20 it is columns 8 to 12. Marks 5000 that an object
            // anchored there left on other cells stay in place.
            objectMap[0, w/2]   = 0;
            objectMap[0, w/2-1] = 0;
            objectMap[0, w/2+1] = 0;
            objectMap[0, w/2-2] = 0;
            objectMap[0, w/2+2] = 0;

        }

        /// <summary>
        /// Like GenerateForestType, but objects are offered only where dx = x - w/2 lies from -5 to
        /// 5. Example: with w = 20 that is columns 5 to 15. Cells outside keep their current object
        /// value, which is 0 after ClearMap or Init.
        /// </summary>
        private void GenerateForestTypeNarrowly(int sx, int sy, int w, int h,
                                        int[] terrainWeights, int[] terrains,
                                        int[] objectWeights, int[] objects)
        {
            var px = 6;

            for(var y = sy; y < sy + h; y++)
            {
                for(var x = sx; x < sx + w; x++)
                {
                    terrainMap[y, x] = WeightedChoice(terrainWeights, terrains);
                    heightMap[y, x] = 0.0f;

                    var dx = x - w / 2;

                    // 中央付近にだけ障害物を置く
                    if (dx <= -px || dx >= px)
                    {
                        continue;
                    }

                    var objectId = WeightedChoice(objectWeights, objects);
                    SetObjectMap(x, y, objectId);
                }
            }

            objectMap[0, w/2]   = 0;
            objectMap[0, w/2-1] = 0;
            objectMap[0, w/2+1] = 0;
            objectMap[0, w/2-2] = 0;
            objectMap[0, w/2+2] = 0;
        }

        /// <summary>
        /// Places objectId and its footprint only if nothing positive occupies the anchor or any
        /// in-bounds cell that Map.IterObstacleXY yields. Footprint cells outside the grid are
        /// skipped, not treated as blocking. Cells holding 0 or -1 do not block.
        /// </summary>
        private void SetObjectMap(int x, int y, int objectId)
        {
            var existingObjectId = objectMap[y, x];
            if(existingObjectId > 0)
            {
                return;
            }

            // The whole footprint is checked before any write, so a rejected object leaves no
            // partial marks.
            var is_ok_all = true;
            foreach(var e in Map.IterObstacleXY(x, y, objectId))
            {
                if(!Util.IsValidIndex(objectMap, e.y, e.x))
                {
                    continue;
                }

                if(objectMap[e.y, e.x] > 0)
                {
                    is_ok_all = false;
                }
            }

            if(is_ok_all)
            {
                foreach(var e in Map.IterObstacleXY(x, y, objectId))
                {
                    if(!Util.IsValidIndex(objectMap, e.y, e.x))
                    {
                        continue;
                    }

                    objectMap[e.y, e.x] = 5000;
                }
                // The anchor is written after its footprint, so it keeps the real id even when
                // IterObstacleXY yields the anchor cell itself.
                objectMap[y, x] = objectId;
            }
        }

        /// <summary>
        /// Each row becomes a road row or a field row by a coin flip. Field rows use road1
        /// throughout the band when is_same_road_color holds; otherwise each field row draws field1
        /// at 80 or field2 at 20. count tracks road picks and is not reset by field rows, and every
        /// third road pick becomes a field row instead. So at most two road rows follow each other:
        /// road, road, then the next road pick turns into a field.
        /// </summary>
        private void GenerateRoadType(int sx, int sy, int w, int h,
                                       int field1, int field2, int road)
        {
            var is_same_road_color = RandomTrueByPercent(50);

            var road1 = field1;
            if(RandomTrueByPercent(50))
            {
                road1 = field2;
            }
            var count = 0;
            var road2 = field1; // デフォルト値は適当でよい
            for(var y = sy; y < sy + h; y++)
            {
                if(RandomTrueByPercent(50))
                {
                    if(is_same_road_color == false)
                    {
                        if(RandomTrueByPercent(80))
                        {
                            road2 = field1;
                        }
                        else
                        {
                            road2 = field2;
                        }
                    }
                    else
                    {
                        road2 = road1;
                    }
                }
                else
                {
                    road2 = road;
                    count += 1;
                    if(count > 2)
                    {
                        count = 0;
                        if(is_same_road_color == false)
                        {
                            if(RandomTrueByPercent(80))
                            {
                                road2 = field1;
                            }
                            else
                            {
                                road2 = field2;
                            }
                        }
                        else
                        {
                            road2 = road1;
                        }
                    }
                    // Row 0 of the map never becomes road; a road pick there is replaced by a
                    // field even though count was already raised.
                    if(y <= 0)
                    {
                        if(is_same_road_color == false)
                        {
                            if(RandomTrueByPercent(80))
                            {
                                road2 = field1;
                            }
                            else
                            {
                                road2 = field2;
                            }
                        }
                        else
                        {
                            road2 = road1;
                        }
                    }
                }
                // Passing y > 0 turns off decoration for row 0 of the map, while its terrain,
                // objects and heights are still overwritten.
                GenerateLine(sx, y, w, road2
                        , y > 0);
            }
        }

        /// <summary>
        /// Same row pattern as GenerateRoadType without the shared color. Field rows always draw
        /// field1 at 80 or field2 at 20, and every third railroad pick becomes field1 outright, so
        /// no more than two railroad rows are adjacent.
        /// </summary>
        private void GenerateTrainType(int sx, int sy, int w, int h,
                                       int field1, int field2, int railroad)
        {
            var count = 0;
            var road2 = field1; // デフォルト値は適当

            for(var y = sy; y < sy + h; y++)
            {
                if(RandomTrueByPercent(50))
                {
                    if(RandomTrueByPercent(80))
                    {
                        road2 = field1;
                    }
                    else
                    {
                        road2 = field2;
                    }
                }
                else
                {
                    road2 = railroad;
                    count += 1;
                    if(count > 2)
                    {
                        count = 0;
                        road2 = field1;
                    }
                    if(y <= 0)
                    {
                        if(RandomTrueByPercent(80))
                        {
                            road2 = field1;
                        }
                        else
                        {
                            road2 = field2;
                        }
                    }
                }
                GenerateLine(sx, y, w, road2
                        , y > 0);
            }
        }

        /// <summary>
        /// Like GenerateTrainType, but the reset threshold is count &gt; 3: up to three water rows
        /// can be adjacent, and the fourth water pick becomes field1. Every branch assigns road2
        /// before it is used, so its initial 1 is never written to the map.
        /// </summary>
        private void GenerateRiverType(int sx, int sy, int w, int h,
                                       int field1, int field2, int water)
        {
            var count = 0;
            var road2 = 1; // デフォルト値は適当
            for(var y = sy; y < sy + h; y++)
            {
                if(RandomTrueByPercent(50))
                {
                    if(RandomTrueByPercent(80))
                    {
                        road2 = field1;
                    }
                    else
                    {
                        road2 = field2;
                    }
                }
                else
                {
                    road2 = water;
                    count += 1;
                    if(count > 3)
                    {
                        count = 0;
                        road2 = field1;
                    }
                    if(y <= 0)
                    {
                        if(RandomTrueByPercent(80))
                        {
                            road2 = field1;
                        }
                        else
                        {
                            road2 = field2;
                        }
                    }
                }
                GenerateLine(sx, y, w, road2
                        , y > 0);
            }
        }

        /// <summary>
        /// Overwrites one whole row: terrain, object 0 and height 0, then decorates it by terrainId
        /// unless generateObject is false. Terrain 13 is stored as 42, but the switch below still
        /// sees 13, so such rows get road objects 80 to 82 on terrain 42. Id 45 and ids without a
        /// case, such as 80 and 81, get no decoration.
        /// </summary>
        private void GenerateLine(int sx, int y, int w, int terrainId, bool generateObject)
        {
                for(var x = sx; x < sx + w; x++)
                {
                    terrainMap[y, x] = terrainId;

                    switch(terrainId)
                    {
                    case 13:
                        terrainMap[y, x] = 42;
                        break;
                    }
                    objectMap[y, x] = 0;
                    heightMap[y, x] = 0.0f;
                }
            // The reset loop runs before this test, so even undecorated rows are fully
            // overwritten.
            if(generateObject == false) return;

            switch(terrainId)
            {
            case 1: case 2:
                // 森
                SetObjectsOnLine(sx, y, w, new int[]{3, 2, 95}, new int[]{1, 2, 0});
                break;

            case 11: case 12:
                SetObjectsOnLine(sx, y, w, new int[]{3, 2, 95}, new int[]{50, 51, 0});
                break;

            case 21: case 22:
                SetObjectsOnLine(sx, y, w, new int[]{3, 2, 95}, new int[]{100, 101, 0});
                break;

            case 31: case 32:
                SetObjectsOnLine(sx, y, w, new int[]{3, 2, 95}, new int[]{150, 151, 0});
                break;

            case 41: case 42:
                // Four candidates at weight 1 each against 95 for empty, one pick per cell.
                SetObjectsOnLine(sx, y, w, new int[]{1, 1, 1, 1, 95}, new int[]{202, 203, 204, 205, 0});
                break;

            case 51: case 52:
                SetObjectsOnLine(sx, y, w, new int[]{2, 2, 2, 94}, new int[]{250, 251, 252, 0});
                break;

            case 61: case 62:
                SetObjectsOnLine(sx, y, w, new int[]{3, 2, 95}, new int[]{300, 301, 0});
                break;

            // ------------------------------------------------------------
            case 70: case 71: SetObjectsOnLine(sx, y, w, new int[]{3, 2, 95}, new int[]{350, 351, 0});break;
            case 90: case 91: SetObjectsOnLine(sx, y, w, new int[]{3, 2, 95}, new int[]{450, 451, 0});break;
            case 100: case 101: SetObjectsOnLine(sx, y, w, new int[]{3, 2, 95}, new int[]{500, 501, 0});break;
            case 110: case 111: SetObjectsOnLine(sx, y, w, new int[]{3, 2, 95}, new int[]{550, 551, 0});break;
            case 120: case 121: SetObjectsOnLine(sx, y, w, new int[]{3, 2, 95}, new int[]{600, 601, 0});break;
            case 130: case 131: SetObjectsOnLine(sx, y, w, new int[]{3, 2, 95}, new int[]{650, 651, 0});break;
            case 140: case 141: SetObjectsOnLine(sx, y, w, new int[]{3, 2, 95}, new int[]{700, 701, 0});break;
            case 150: case 151: SetObjectsOnLine(sx, y, w, new int[]{3, 2, 95}, new int[]{750, 751, 0});break;


            // 道路
            case 3:
                // Road rows get exactly one object on an edge cell, picked by weights 60, 30 and
                // 10 from the three ids.
                SetObjectsOnRoadLine(sx, y, w, new int[]{60, 30, 10},
                                               new int[]{30, 31, 32});
                break;
            case 13:
                SetObjectsOnRoadLine(sx, y, w, new int[]{60, 30, 10},
                                               new int[]{80, 81, 82});
                break;
            case 23:
                SetObjectsOnRoadLine(sx, y, w, new int[]{60, 30, 10},
                                               new int[]{130, 131, 132});
                break;
            case 33:
                SetObjectsOnRoadLine(sx, y, w, new int[]{60, 30, 10},
                                               new int[]{180, 181, 182});
                break;
            case 43:
                SetObjectsOnRoadLine(sx, y, w, new int[]{60, 30, 10},
                                               new int[]{230, 231, 232});
                break;
            case 53:
                SetObjectsOnRoadLine(sx, y, w, new int[]{60, 30, 10},
                                               new int[]{280, 281, 282});
                break;
            case 63:
                SetObjectsOnRoadLine(sx, y, w, new int[]{60, 30, 10},
                                               new int[]{330, 331, 332});
                break;
            case 72:
                SetObjectsOnRoadLine(sx, y, w, new int[]{60, 30, 10},
                                               new int[]{380, 381, 384});
                break;
            case 90+2:
                SetObjectsOnRoadLine(sx, y, w, new int[]{60, 30, 10},
                                               new int[]{480, 481, 482});
                break;
            case 100+2:
                SetObjectsOnRoadLine(sx, y, w, new int[]{60, 30, 10},
                                               new int[]{530, 531, 532});
                break;
            case 110+2:
                SetObjectsOnRoadLine(sx, y, w, new int[]{60, 30, 10},
                                               new int[]{580, 581, 582});
                break;
            case 120+2:
                SetObjectsOnRoadLine(sx, y, w, new int[]{60, 30, 10},
                                               new int[]{630, 631, 632});
                break;
            case 130+2:
                SetObjectsOnRoadLine(sx, y, w, new int[]{60, 30, 10},
                                               new int[]{680, 681, 682});
                break;
            case 140+2:
                SetObjectsOnRoadLine(sx, y, w, new int[]{60, 30, 10},
                                               new int[]{730, 731, 732});
                break;
            case 150+2:
                SetObjectsOnRoadLine(sx, y, w, new int[]{60, 30, 10},
                                               new int[]{780, 781, 782});
                break;

            // 線路
            case 4:
                // Railroad rows get the given object within two columns of the center; see
                // SetObjectsOnRailroadLine.
                SetObjectsOnRailroadLine(sx, y, w, 33);
                break;
            case 14:
                SetObjectsOnRailroadLine(sx, y, w, 83);
                break;
            case 24:
                SetObjectsOnRailroadLine(sx, y, w, 133);
                break;
            case 34:
                SetObjectsOnRailroadLine(sx, y, w, 183);
                break;
            case 44:
                SetObjectsOnRailroadLine(sx, y, w, 234);
                break;
            case 57:
                SetObjectsOnRailroadLine(sx, y, w, 283);
                break;
            case 64:
                SetObjectsOnRailroadLine(sx, y, w, 333);
                break;
            case 73:
                SetObjectsOnRailroadLine(sx, y, w, 385);
                break;
            case 90+3:
                SetObjectsOnRailroadLine(sx, y, w, 483);
                break;
            case 100+3:
                SetObjectsOnRailroadLine(sx, y, w, 533);
                break;
            case 110+3:
                SetObjectsOnRailroadLine(sx, y, w, 583);
                break;
            case 120+3:
                SetObjectsOnRailroadLine(sx, y, w, 633);
                break;
            case 130+3:
                SetObjectsOnRailroadLine(sx, y, w, 683);
                break;
            case 140+3:
                SetObjectsOnRailroadLine(sx, y, w, 733);
                break;
            case 150+3:
                SetObjectsOnRailroadLine(sx, y, w, 783);
                break;

            // 水路
            case 5:
                // For water rows the fourth id, weighted 10, is the one SetObjectsOnWaterLine
                // scatters near the center. The other three go on an edge cell.
                SetObjectsOnWaterLine(sx, y, w, new int[]{40, 30, 20, 10},
                                               new int[]{34, 35, 36, 17});
                break;
            case 15:
                SetObjectsOnWaterLine(sx, y, w, new int[]{40, 30, 20, 10},
                                               new int[]{84, 85, 86, 67});
                break;
            case 25:
                SetObjectsOnWaterLine(sx, y, w, new int[]{40, 30, 20, 10},
                                               new int[]{134, 135, 136, 117});
                break;
            case 35:
                SetObjectsOnWaterLine(sx, y, w, new int[]{40, 30, 20, 10},
                                               new int[]{184, 185, 186, 167});
                break;
            case 45:
                break;
            case 55:
                SetObjectsOnWaterLine(sx, y, w, new int[]{40, 30, 20, 10},
                                               new int[]{284, 285, 286, 267});
                break;
            case 65:
                SetObjectsOnWaterLine(sx, y, w, new int[]{40, 30, 20, 10},
                                               new int[]{334, 335, 336, 317});
                break;
            case 90+4:
                SetObjectsOnWaterLine(sx, y, w, new int[]{40, 30, 20, 10},
                                               new int[]{484, 485, 486, 470});
                break;
            case 100+4:
                SetObjectsOnWaterLine(sx, y, w, new int[]{40, 30, 20, 10},
                                               new int[]{534, 535, 536, 520});
                break;
            case 110+4:
                SetObjectsOnWaterLine(sx, y, w, new int[]{40, 30, 20, 10},
                                               new int[]{584, 585, 586, 570});
                break;
            case 120+4:
                SetObjectsOnWaterLine(sx, y, w, new int[]{40, 30, 20, 10},
                                               new int[]{635, 636, 637, 620});
                break;
            case 130+4:
                SetObjectsOnWaterLine(sx, y, w, new int[]{40, 30, 20, 10},
                                               new int[]{684, 685, 686, 670});
                break;
            case 140+4:
                SetObjectsOnWaterLine(sx, y, w, new int[]{40, 30, 20, 10},
                                               new int[]{734, 735, 736, 720});
                break;
            case 150+4:
                SetObjectsOnWaterLine(sx, y, w, new int[]{40, 30, 20, 10},
                                               new int[]{784, 785, 786, 770});
                break;

            case 83:
                SetObjectsOnRailroadLine(sx, y, w, 437);
                break;
            }
        }

        /// <summary>
        /// Writes a weighted pick into every cell of the row directly, bypassing SetObjectMap, so
        /// no footprint marks are set and any earlier value is replaced.
        /// </summary>
        private void SetObjectsOnLine(int sx, int y, int w, int[] weights, int[] objectIds)
        {
            for(var  x = sx; x < sx + w; x++)
            {
                var objectId = WeightedChoice(weights, objectIds);
                objectMap[y, x] = objectId;
            }
        }

        /// <summary>
        /// Places exactly one object per row, on the left edge (sx) or right edge (sx + w - 1) by a
        /// coin flip. IsCorrectMap checks those same edge columns for rows whose terrain Effect is
        /// 1 or 2.
        /// </summary>
        private void SetObjectsOnRoadLine(int sx, int y, int w, int[] weights, int[] objectIds)
        {
            int x;
            if(RandomTrueByPercent(50))
            {
                x = sx;
            }
            else
            {
                x = sx + w - 1;
            }
            var objectId = WeightedChoice(weights, objectIds);
            objectMap[y, x] = objectId;
        }

        /// <summary>
        /// The first call picks 1 or 0 at random, and each later call flips the stored value, so
        /// successive water lines put their edge objects on opposite sides. Returns true for 1, the
        /// left edge.
        /// </summary>
        private bool IsSetLeft()
        {
            switch(isSetLeft)
            {
            case 0:
                isSetLeft = 1;
                break;
            case 1:
                isSetLeft = 0;
                break;
            default:
                if(RandomTrueByPercent(50))
                {
                    isSetLeft = 1;
                }
                else
                {
                    isSetLeft = 0;
                }
                break;
            }

            return isSetLeft != 0;
        }

        /// <summary>
        /// Edge picks go to the side chosen by IsSetLeft. When the pick is the last id in
        /// objectIds, that id is written at num random columns between w/2-3 and w/2+3, with num
        /// drawn by RandomInt(2, 4); repeated columns overwrite each other. In that case no edge
        /// object is placed on this row.
        /// </summary>
        private void SetObjectsOnWaterLine(int sx, int y, int w, int[] weights, int[] objectIds)
        {
            int x;
            if(IsSetLeft())
            {
                x = sx;
            }
            else
            {
                x = sx + w - 1;
            }
            var objectId = WeightedChoice(weights, objectIds);
            var octpusId = objectIds[objectIds.Length - 1];
            if(objectId == octpusId)
            {
                var num = RandomInt(2, 4);
                for(var i = 0; i < num; i++)
                {
                    x = RandomInt(w / 2 - 3, w / 2 + 3);
                    objectMap[y, x] = octpusId;
                    // Marks the cell above each scattered object with -1. That value is not
                    // positive, so the pathfinder tests terrain there and TrimMap's wall fill,
                    // which only fills zeros, leaves it alone.
                    if(y > 0) objectMap[y - 1, x] = -1;
                }
            }
            else
            {
                objectMap[y, x] = objectId;
            }
        }

        /// <summary>
        /// With sx = 0, center is the map's middle column. Example: w = 20 gives center 10, so
        /// RandomInt is called with 8 and 12.
        /// </summary>
        private void SetObjectsOnRailroadLine(int sx, int y, int w, int objectId)
        {
            var center = (sx + w) / 2;
            var x = RandomInt(center - 2, center + 2);
            objectMap[y, x] = objectId;
        }

        /// <summary>
        /// Every random helper below forwards to Util with GetRandom(), so all draws in this class
        /// go through Util.GetRandom(1).
        /// </summary>
        private int RandomInt(int min, int max)
        {
            return Util.RandomInt(GetRandom(),min, max);
        }

        private T RandomChoice<T>(T[] a)
        {
            return Util.RandomChoice<T>(GetRandom(), a);
        }

        private int WeightedChoice(int[] weights, int[] objectIds)
        {
            return Util.WeightedChoice(GetRandom(), weights, objectIds);
        }

        private int[] RandomWeights(int value, int count)
        {
            return Util.RandomWeights(GetRandom(), value, count);
        }

        private IEnumerable<int> EnumRandomWeights(int value, int count)
        {
            return Util.EnumRandomWeights(GetRandom(), value, count);
        }

        private bool RandomTrueByPercent(int percent)
        {
            return Util.RandomTrueByPercent(GetRandom(), percent);
        }

        private bool RandomTrue()
        {
            return Util.RandomTrue(GetRandom());
        }

        private Xorshift GetRandom()
        {
            return Util.GetRandom(1);
        }

        /// <summary>
        /// Item ids are one below MapCubeType values: itemId 4 becomes enum value 5 when that value
        /// is defined. Any value that MapCubeType does not define yields Empty.
        /// </summary>
        public static MapCubeType ItemIdToMapCubeType(int itemId)
        {
            var i = itemId + 1;
            if(Enum.IsDefined(typeof(MapCubeType), i))
            {
                return (MapCubeType)i;
            }
            else
            {
                return MapCubeType.Empty;
            }
        }

        /// <summary>
        /// Groups the named types six to a world: 0, 1, 2, 3, 5, 6 and 7. Every other value, such
        /// as Start, Goal, Empty and the numbered _008 types onward, gives -1, which
        /// GetWallObjectId resolves by character instead.
        /// </summary>
        public static int MapCubeTypeToWorldId(MapCubeType type)
        {
            switch(type)
            {
            // 0000
            case MapCubeType._000_0_Tree:
            case MapCubeType._000_1_FlowerBed:
            case MapCubeType._000_2_Car:
            case MapCubeType._000_3_Train:
            case MapCubeType._000_4_River:
            case MapCubeType._000_5_Apple:
                return 0;

            // 0010
            case MapCubeType._001_0_Cutlery:
            case MapCubeType._001_1_Key:
            case MapCubeType._001_2_Pot:
            case MapCubeType._001_3_CakeStand:
            case MapCubeType._001_4_Tea:
            case MapCubeType._001_5_Mushroom:
                return 1;

            // 0020
            case MapCubeType._002_0_CandyStick:
            case MapCubeType._002_1_Sweets:
            case MapCubeType._002_2_Cookie:
            case MapCubeType._002_3_Cake:
            case MapCubeType._002_4_Chocolate:
            case MapCubeType._002_5_Snack:
                return 2;

            // 0030
            case MapCubeType._003_0_CloudTree:
            case MapCubeType._003_1_Balloon:
            case MapCubeType._003_2_Unicorn:
            case MapCubeType._003_3_MilkyWay:
            case MapCubeType._003_4_Rainbow:
            case MapCubeType._003_5_Meteorite:
                return 3;

            // 0050
            case MapCubeType._005_0_Furniture:
            case MapCubeType._005_1_Interior:
            case MapCubeType._005_2_Packaging:
            case MapCubeType._005_3_Cup:
            case MapCubeType._005_4_Wagon:
            case MapCubeType._005_5_Roll:
                return 5;

            // 0060
            case MapCubeType._006_0_Drink:
            case MapCubeType._006_1_SideDish:
            case MapCubeType._006_2_Vegetables:
            case MapCubeType._006_3_Seasoning:
            case MapCubeType._006_4_Sink:
            case MapCubeType._006_5_Kitchenware:
                return 6;

            // 0070
            case MapCubeType._007_0_BlackTree:
            case MapCubeType._007_1_Pumpkin:
            case MapCubeType._007_2_Ghost:
            case MapCubeType._007_3_Ghosts:
            case MapCubeType._007_4_Bat:
            case MapCubeType._007_5_Darkness:
                return 7;

            default:
                return -1;
            }
        }
    } // MapCube
} // ZenmeVo
