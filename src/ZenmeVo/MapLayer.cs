/*
 * Layer indices that Map passes to MapBlock. Terrain and Object hold ids, and Param1 and Param2
 * store an obstacle cell's anchor coordinates.
 */
using System;
using UnityEngine;
using com.valmeto.lib.core;

namespace ZenmeVo
{
    public class MapLayer
    {
        public const int Terrain = 0;
        public const int Object = 1;
        public const int Param1 = 2;
        public const int Param2 = 3;
        public const int Max = 4;
    }
}
