/*
 * Streams map cubes ahead of the player along the world z axis and frees the ones left behind.
 * Each Update call fills rows one cube height (20) at a time until the filled frontier is 40 units
 * past the player's z, hands each cube to Map.Instance, and then rebuilds the mesh and objects and
 * releases distant blocks. The type of every cube comes from the nextCubeType delegate, which
 * defaults to NextCubeTypeGenerator.Default and can be replaced through the NextCubeType setter.
 * Every generator in NextCubeTypeGenerator returns Start for row y == 0.
 */
using UnityEngine;

namespace ZenmeVo
{
    class EndlessMapGenerator
    {
        /// <summary>
        /// Size passed to MapCube.Init for every cube; cubeH is also the step between rows, so rows
        /// sit at y = 0, 20, 40 and so on.
        /// </summary>
        int cubeW = 21;
        int cubeH = 20;
        /// <summary>
        /// Grid position of the next cube to create. mapGeneratedY is the frontier: every row below
        /// it has already been handed to the map. mapGeneratedX is never assigned here, so every
        /// cube is placed in column 0.
        /// </summary>
        int mapGeneratedX;
        int mapGeneratedY;
        PlayerController player;
        /// <summary>
        /// Chooses the cube type for a (x, y) cell; it is kept non-null because the setter swaps
        /// null for Default.
        /// </summary>
        System.Func<int, int, MapCubeType> nextCubeType;

        /// <summary>
        /// The player is looked up once here, so a player controller has to exist when the
        /// generator is built.
        /// </summary>
        public EndlessMapGenerator()
        {
            this.player = Util.GetPlayerController();
            this.nextCubeType = NextCubeTypeGenerator.Default;
            Init();
        }

        void Init()
        {
        }

        /// <summary>
        /// Has to be called repeatedly (for example once per frame); nothing is generated except
        /// through this call.
        /// </summary>
        public void Update()
        {
            GenerateMap();
        }

        /// <summary>
        /// The frontier is compared with the truncated player z plus 40. At z = 0 the target is 40,
        /// so rows y = 0 and y = 20 are created and mapGeneratedY ends at 40. Later, at z = 15.7
        /// the target is 15 + 40 = 55, so only row 40 is added and mapGeneratedY becomes 60.
        /// </summary>
        void GenerateMap()
        {
            bool hasUpdated = false;
            int toGenerateY = (int)this.player.transform.position.z + 40;
            // A single MapCube instance is re-initialised and regenerated for each row before it
            // is handed to SetCube.
            MapCube cube = new MapCube();
            while (mapGeneratedY < toGenerateY)
            {
                cube.Init(this.nextCubeType(mapGeneratedX, mapGeneratedY), cubeW, cubeH);
                cube.Generate();
                Map.Instance.SetCube(mapGeneratedX, mapGeneratedY, cube, 0.5f, 0.5f, 1);
                mapGeneratedY += cubeH;
                hasUpdated = true;
            }
            // The mesh, the objects and old blocks are only processed on calls that added at least
            // one row; otherwise the call does nothing.
            if (hasUpdated)
            {
                Map.Instance.UpdateMesh();
                Map.Instance.UpdateObject();
                DeleteUnusedMap();
            }
        }

        void DeleteUnusedMap()
        {
            // The predicate returns true for each block whose z lies more than 40 units behind the
            // player; those blocks are the ones passed to ReleaseMap for release. A block exactly
            // 40 behind is kept.
            Map.Instance.ReleaseMap((bx, by, block) =>
            {
                if (40f < player.transform.position.z - block.transform.position.z)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            });
        }

        /// <summary>
        /// Write-only: assigning null restores Default, so the delegate that GenerateMap calls is
        /// never null.
        /// </summary>
        public System.Func<int, int, MapCubeType> NextCubeType
        {
            set
            {
                if (value == null)
                {
                    this.nextCubeType = NextCubeTypeGenerator.Default;
                }
                else
                {
                    this.nextCubeType = value;
                }
            }
        }
    }

    /// <summary>
    /// Provides cube-type choosers that fit the EndlessMapGenerator.NextCubeType signature.
    /// </summary>
    class NextCubeTypeGenerator
    {
        /// <summary>
        /// One row of six cube types per character id; CreateGeneratorByCharId indexes this array
        /// by charId, and Kitty always uses row 0.
        /// </summary>
        static MapCubeType[][] cubeTypes = new MapCubeType[][]
        {
            new MapCubeType[]
            {
                MapCubeType._000_0_Tree,
                MapCubeType._000_1_FlowerBed,
                MapCubeType._000_2_Car,
                MapCubeType._000_3_Train,
                MapCubeType._000_4_River,
                MapCubeType._000_5_Apple,
            },
            new MapCubeType[]
            {
                MapCubeType._001_0_Cutlery,
                MapCubeType._001_1_Key,
                MapCubeType._001_2_Pot,
                MapCubeType._001_3_CakeStand,
                MapCubeType._001_4_Tea,
                MapCubeType._001_5_Mushroom,
            },
            new MapCubeType[]
            {
                MapCubeType._002_0_CandyStick,
                MapCubeType._002_1_Sweets,
                MapCubeType._002_2_Cookie,
                MapCubeType._002_3_Cake,
                MapCubeType._002_4_Chocolate,
                MapCubeType._002_5_Snack,
            },
            new MapCubeType[]
            {
                MapCubeType._003_0_CloudTree,
                MapCubeType._003_1_Balloon,
                MapCubeType._003_2_Unicorn,
                MapCubeType._003_3_MilkyWay,
                MapCubeType._003_4_Rainbow,
                MapCubeType._003_5_Meteorite,
            },
            new MapCubeType[]
            {
                MapCubeType._003_0_CloudTree,
                MapCubeType._003_1_Balloon,
                MapCubeType._003_2_Unicorn,
                MapCubeType._003_3_MilkyWay,
                MapCubeType._003_4_Rainbow,
                MapCubeType._003_5_Meteorite,
            },
            new MapCubeType[]
            {
                MapCubeType._005_0_Furniture,
                MapCubeType._005_1_Interior,
                MapCubeType._005_2_Packaging,
                MapCubeType._005_3_Cup,
                MapCubeType._005_4_Wagon,
                MapCubeType._005_5_Roll,
            },
            new MapCubeType[]
            {
                MapCubeType._006_0_Drink,
                MapCubeType._006_1_SideDish,
                MapCubeType._006_2_Vegetables,
                MapCubeType._006_3_Seasoning,
                MapCubeType._006_4_Sink,
                MapCubeType._006_5_Kitchenware,
            },
            new MapCubeType[]
            {
                MapCubeType._007_0_BlackTree,
                MapCubeType._007_1_Pumpkin,
                MapCubeType._007_2_Ghost,
                MapCubeType._007_3_Ghosts,
                MapCubeType._007_4_Bat,
                MapCubeType._007_5_Darkness,
            },
            new MapCubeType[]
            {
                MapCubeType._008_0,
                MapCubeType._008_1,
                MapCubeType._008_2,
                MapCubeType._008_3,
                MapCubeType._008_4,
                MapCubeType._008_5,
            },
            new MapCubeType[]
            {
                MapCubeType._009_0,
                MapCubeType._009_1,
                MapCubeType._009_2,
                MapCubeType._009_3,
                MapCubeType._009_4,
                MapCubeType._009_5,
            },
            new MapCubeType[]
            {
                MapCubeType._010_0,
                MapCubeType._010_1,
                MapCubeType._010_2,
                MapCubeType._010_3,
                MapCubeType._010_4,
                MapCubeType._010_5,
            },
            new MapCubeType[]
            {
                MapCubeType._011_0,
                MapCubeType._011_1,
                MapCubeType._011_2,
                MapCubeType._011_3,
                MapCubeType._011_4,
                MapCubeType._011_5,
            },
            new MapCubeType[]
            {
                MapCubeType._012_0,
                MapCubeType._012_1,
                MapCubeType._012_2,
                MapCubeType._012_3,
                MapCubeType._012_4,
                MapCubeType._012_5,
            },
            new MapCubeType[]
            {
                MapCubeType._013_0,
                MapCubeType._013_1,
                MapCubeType._013_2,
                MapCubeType._013_3,
                MapCubeType._013_4,
                MapCubeType._013_5,
            },
            new MapCubeType[]
            {
                MapCubeType._014_0,
                MapCubeType._014_1,
                MapCubeType._014_2,
                MapCubeType._014_3,
                MapCubeType._014_4,
                MapCubeType._014_5,
            },
            new MapCubeType[]
            {
                MapCubeType._015_0,
                MapCubeType._015_1,
                MapCubeType._015_2,
                MapCubeType._015_3,
                MapCubeType._015_4,
                MapCubeType._015_5,
            },
            new MapCubeType[]
            {
                MapCubeType._016_0,
                MapCubeType._016_1,
                MapCubeType._016_2,
                MapCubeType._016_3,
                MapCubeType._016_4,
                MapCubeType._016_5,
            },
        };


        /// <summary>
        /// Row y == 0 is always Start. Other rows draw any MapCubeType value at random and draw
        /// again whenever the result is _000_0_Tree.
        /// </summary>
        public static MapCubeType Default(int x, int y)
        {
            if (y == 0)
            {
                return MapCubeType.Start;
            }
            MapCubeType res;
            //　0番目はKittyが使う予想の場面なので除く
            do
            {
                res = Util.RandomEnumValue<MapCubeType>();
            } while (res == MapCubeType._000_0_Tree);
            return res;
        }

        /// <summary>
        /// Same Start rule for y == 0; every other row picks uniformly from the six types in
        /// cubeTypes[0].
        /// </summary>
        public static MapCubeType Kitty(int x, int y)
        {
            if (y == 0)
            {
                return MapCubeType.Start;
            }
            return Util.RandomChoice(cubeTypes[0]);
        }


        /// <summary>
        /// The returned closure captures charId and only reads cubeTypes[charId] when called for a
        /// row other than 0. A charId outside 0–16 is therefore not rejected here; it throws
        /// IndexOutOfRangeException on the first such call.
        /// </summary>
        public static System.Func<int, int, MapCubeType> CreateGeneratorByCharId(int charId)
        {
            return (x, y) => {
                if (y == 0)
                {
                    return MapCubeType.Start;
                }
                return Util.RandomChoice(cubeTypes[charId]);
            };
        }
    }
}
