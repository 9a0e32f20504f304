/*
 * Answers movement queries against the current map for the player and map objects. Each check
 * reads stage bounds from GameStatus and then the tile and object ids that the Map singleton
 * stores at the rounded position. Obstacles count as passable only when their FadeMesh allows it.
 */
using UnityEngine;
using com.valmeto.lib.core;
using ZenmeVo;

namespace ZenmeVo {
public class MapUtil {

		/// <summary>
		/// A bound whose component is 0 is ignored. At or past a bound, only the move back inward
		/// is allowed: with min x -4 and pos.x -4, Right returns true and Left or Empty returns
		/// false.
		/// </summary>
		public static bool IsInMovableRange(Vector3 pos, Arrow moveDirection = Arrow.Empty) {

			if (GameStatus.playerMinPos.x != 0) {
				if (pos.x <= GameStatus.playerMinPos.x) {
					if (moveDirection != Arrow.Right) {
						return false;
					}
				}
			}

			if (GameStatus.playerMaxPos.x != 0) {
				if (GameStatus.playerMaxPos.x <= pos.x) {
					if (moveDirection != Arrow.Left) {
						return false;
					}
				}
			}

			if (GameStatus.playerMinPos.z != 0) {
				if (pos.z <= GameStatus.playerMinPos.z) {
					if (moveDirection != Arrow.Up) {
						return false;
					}
				}
			}

			if (GameStatus.playerMaxPos.z != 0) {
				if (GameStatus.playerMaxPos.z <= pos.z) {
					if (moveDirection != Arrow.Down) {
						return false;
					}
				}
			}
			return true;
		}

		public static bool IsPassiblePosition(Vector3 pos, Arrow moveDirection = Arrow.Empty, bool isBlink = false, bool isInvincible = false) {
			if (!IsInMovableRange(pos, moveDirection)) {
				return false;
			}
			//タイルによる移動可能範囲
			var rx = Mathf.RoundToInt(pos.x);
			var rz = Mathf.RoundToInt(pos.z);
			var tid = Singleton<Map>.Instance.GetTerrainId(rx, rz);
			if (!IsPassibleTile(tid)) {
				return false;
			}
			var td = Singleton<Map>.Instance.GetTerrain(pos);
			//オブジェクトによる移動可能範囲
			var oid = Singleton<Map>.Instance.GetObjectId(rx, rz);
			// A negative object id means the cell is empty, and id 5000 always blocks.
			if (oid < 0) {
				return true;
			}
			if (oid == 5000) {
				return false;
			}
			var od = OdsData.GetObject(oid);
			// An obstacle is passable only if its GameObject exists, carries a FadeMesh and that
			// FadeMesh's CanPass returns true.
			if (od.Tag == "Obstacle") {
				var obj = Singleton<Map>.Instance.GetGameObject(rx, rz);
				if (obj == null) {
					return false;
				}
				var fade = obj.GetComponent<FadeMesh>();
				if (fade == null) {
					return false;
				}
				if (!fade.CanPass()) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Uses the same id rules as IsPassiblePosition but ignores FadeMesh, so a fading obstacle
		/// still counts here.
		/// </summary>
		public static bool ObstacleExists(int x, int z) {
			var oid = Singleton<Map>.Instance.GetObjectId(x, z);
			if (oid < 0) {
				return false;
			}
			if (oid == 5000) {
				return true;
			}
			var od = OdsData.GetObject(oid);
			if (od.Tag == "Obstacle") {
				return true;
			}
			return false;
		}

		public static bool IsSafeTile(int x, int z) {
			var td = Singleton<Map>.Instance.GetTerrain(x, z);
			// Any nonzero terrain Effect makes the tile unsafe.
			if (td.Effect != 0) {
				return false;
			}
			return true;
		}

		public static bool IsPassibleTile(int tileId) {
			if (tileId < 0) {
				return false;
			}
			return true;
		}
	}
}
