/*
 * Places photo events on the map ahead of a moving position. UpdateRandomForwardSet waits until
 * the position's z passes autoSetPoint, then tries one random cell a few rows ahead and moves
 * autoSetPoint forward by Util.RandomInt(40, 60). SetRandomLine instead retries up to 50 random
 * columns on one row. Both placement paths go through CanSetPhotoEvent and write the event through
 * Set.
 */
using UnityEngine;
using com.valmeto.lib.core;
namespace ZenmeVo {
    public class PhotoEventSetter : Singleton<PhotoEventSetter> {
        int count = 0;
        bool isInitialized = false;
        PlayerController player;
        const int IntervalMin = 40;
        const int IntervalMax = 60;
        const int ForwardOffset = 5;
        const int ForwardMin = 0;
        const int ForwardMax = 5;
        float autoSetPoint = 0f;
        void Start () {
            Init();
        }
        void Init () {
            count = 0;
            UpdateAutoSetPoint();
            this.isInitialized = true;
        }
        void Update() {
            if(!this.isInitialized) {
                return;
            }
        }
        public float AutoSetPoint {
            get {
                return this.autoSetPoint;
            }
            set {
                this.autoSetPoint = value;
            }
        }
        /// <summary>
        /// While v.z is still below autoSetPoint, nothing happens.
        /// </summary>
        public void UpdateRandomForwardSet(Vector3 v) {
            float diffZ = this.autoSetPoint - v.z;
            if(0f < diffZ) {
                return;
            }
            // SetRandomForward returns true whether or not an event was placed, so the point
            // always advances once it is reached.
            if(SetRandomForward(v)) {
                UpdateAutoSetPoint();
            }
        }
        public void UpdateAutoSetPoint() {
            autoSetPoint += Util.RandomInt(IntervalMin, IntervalMax);
        }
        public static bool SetRandomLine(float y) {
            int _y = Mathf.RoundToInt(y);
            for(int i = 0; i < 50; i++) {
                int _x = Util.RandomInt(-5, 5);
                if(CanSetPhotoEvent(_x, _y)) {
                    Set(_x, _y);
                    return true;
                }
            }
            return false;
        }
        public static bool SetRandomForward(Vector3 v) {
            int randomX = Util.RandomInt(-5, 5);
            // For example, v.z of 12.4 rounds to 12, so the row is 12 + 5 + Util.RandomInt(0, 5).
            int randomY = Mathf.RoundToInt(v.z) + ForwardOffset + Util.RandomInt(ForwardMin, ForwardMax);
            if(CanSetPhotoEvent(randomX, randomY)) {
                Set(randomX, randomY);
            }
            return true;
        }
        /// <summary>
        /// Rejects rows before startY + 5 when a start exists and rows at or past goalLineY when a
        /// goal line exists; with goalLineY 100, z may be at most 99. Also rejects cells missing
        /// from the map and any obstacle in the three columns x - 1 to x + 1 on rows z and z + 1.
        /// </summary>
        public static bool CanSetPhotoEvent(int x, int z) {
            if(GameStatus.hasStart && z < (GameStatus.startY + ForwardOffset)) {
                return false;
            }
            if(GameStatus.hasGoalLine && GameStatus.goalLineY - 1 < z) {
                return false;
            }
            if(!Map.Instance.Exists(x, z)) {
                return false;
            }
            if(MapUtil.ObstacleExists(x, z)) {
                return false;
            }
            if(MapUtil.ObstacleExists(x + 1, z)) {
                return false;
            }
            if(MapUtil.ObstacleExists(x - 1, z)) {
                return false;
            }
            if(MapUtil.ObstacleExists(x, z + 1)) {
                return false;
            }
            if(MapUtil.ObstacleExists(x + 1, z + 1)) {
                return false;
            }
            if(MapUtil.ObstacleExists(x - 1, z + 1)) {
                return false;
            }
            return true;
        }
        public static bool Set(float x, float y) {
            Map.Instance.SetEvent(Mathf.RoundToInt(x), Mathf.RoundToInt(y), MapEvent.Photo);
            return true;
        }
    }
}
