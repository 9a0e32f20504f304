/*
 * Event ids that Map.SetEvent switches on. Each value from 1300 to 1310 selects one action there,
 * and only Photo and GoalPoint end up stored for GetEvent.
 */
using UnityEngine;
using com.valmeto.lib.core;

namespace ZenmeVo
{
    public class MapEvent
    {
        public const int Start = 1300;
        public const int GoalLine = 1301;
        public const int DefaultTerrain = 1302;
        public const int Item = 1303;
        public const int Photo = 1304;
        public const int GoalPoint = 1305;
        public const int ItemGoldApple = 1306;
        public const int ItemClock = 1307;
        public const int ItemHeart = 1308;
        public const int ItemSticker = 1309;
        public const int SpecialItem = 1310;
        public const int EventEnd = 1499;
    }
}
