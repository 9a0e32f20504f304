/*
 * Builds one Unity mesh out of line segments, each drawn as a thin rod with a square
 * cross-section. Every AddVectorMesh overload ends in the four-argument version. That version
 * appends eight vertices, eight colors and seventy-two triangle indices to the shared lists, then
 * copies all three lists into the mesh and recalculates normals. ClearMesh swaps in a new mesh and
 * empty lists, dropping every segment added so far.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZenmeVo
{
	class VectorMesh
	{
		/// <summary>
		/// This stays null until ClearMesh or the first AddVectorMesh runs.
		/// </summary>
		private Mesh mesh;
		/// <summary>
		/// These lists grow together: each segment adds eight vertices and eight colors, so vers
		/// and cols stay the same length.
		/// </summary>
		private List<Vector3> vers = new List<Vector3>();
		private List<int> tris = new List<int>();
		private List<Color> cols = new List<Color>();

		/// <summary>
		/// メッシュ
		/// </summary>
		public Mesh Mesh
		{
			get { return mesh; }
		}

		/// <summary>
		/// meshを初期化。メッシュ化されているVectorを削除したい場合に使います。
		/// </summary>
		public void ClearMesh()
		{
			mesh = new Mesh();
			vers = new List<Vector3>();
			tris = new List<int>();
			cols = new List<Color>();

			mesh.vertices  = vers.ToArray();
			mesh.triangles = tris.ToArray();
		}
		/// <summary>
		/// ベクトルのメッシュ化を行う
		/// </summary>
		public void AddVectorMesh( Vector3 v )
		{
			// Overloads with one vector draw from the origin, and color defaults to white.
			AddVectorMesh(Vector3.zero, v, Color.white);
		}
		public void AddVectorMesh( Vector3 v , Color c )
		{
			AddVectorMesh(Vector3.zero, v , c);
		}
		public void AddVectorMesh( Vector3 v1 , Vector3 v2 )
		{
			AddVectorMesh(v1, v2, Color.white);
		}
		public void AddVectorMesh( Vector3 v1 , Vector3 v2, Color c )
		{
			// ベクトルのメッシュデータを作成する
			CreateVectorMesh(v1, v2, c, vers, tris, cols);
			if (mesh == null) mesh = new Mesh();
			// Vertices are set before triangles, so every index already refers to an existing
			// vertex. The full lists are copied on each call, so the cost grows with the number of
			// segments.
			mesh.vertices  = vers.ToArray();
			mesh.triangles = tris.ToArray();
			mesh.colors    = cols.ToArray();
			mesh.RecalculateNormals();
		}

		/// <summary>
		/// This overload takes no color list and appends colors to the cols field.
		/// </summary>
		private void CreateVectorMesh(Vector3 v, Color c, List<Vector3> vers, List<int> tris)
		{
			CreateVectorMesh (Vector3.zero, v, c, vers, tris, cols);
		}
		/// <summary>金属ロッドがその先端間を結ぶように見えるメッシュを生成します</summary>
		/// <param name="v1">    1 つ目の頂点の位置</param>
		/// <param name="v2">    2 つ目の頂点の位置</param>
		/// <param name="vers">  頂点座標リスト</param>
		/// <param name="tris">  トライアングルのインデックスのリスト</param>
		private void CreateVectorMesh(Vector3	v1,
		                              Vector3	v2,
		                              Color 	c,
		                              List<Vector3> vers,
		                              List<int> tris,
		                              List<Color> cols)
		{
			// ロッドの中心軸（1辺の長さ）
			const float ROD_SIZE = 0.1f;

			// 法線、軸、ロッド半径ベクトル
			Vector3 vec = v2 - v1;
			Vector3 normal;

			// 法線
			if (vec.z != 0) {
				Vector3 v = new Vector3(0, 1, -vec.y/vec.z);
				normal = v.normalized * ROD_SIZE;
			} else if (vec.y != 0) {
				Vector3 v = new Vector3(0, -vec.z/vec.y, 1);
				normal = v.normalized * ROD_SIZE;
			} else if (vec.x != 0) {
				Vector3 v = new Vector3(-vec.z/vec.x, 0, 1);
				normal = v.normalized * ROD_SIZE;
			} else {
				// A zero-length segment adds no vertices, colors or indices.
				return;
			}
			// r is perpendicular to both vec and normal, so the four offsets ±normal and ±r form
			// the rod's square cross-section.
			Vector3 r = Vector3.Cross(vec, normal).normalized * ROD_SIZE;

			// 始点
			int start = vers.Count;

			vers.AddRange(new Vector3[] {
				// 一方の頂点
				v1 + normal,
				v1 + r,
				v1 - r,
				v1 - normal,
				
				// もう一方の頂点
				v2 + normal,
				v2 + r,
				v2 - r,
				v2 - normal,
				
			});
			cols.AddRange(new Color[] {
				c,c,c,c,
				c,c,c,c,
			});
			
			// Each triangle is listed in both windings, so the two end caps and four side faces
			// render from either side. That makes 24 triangles.
			tris.AddRange(new int[] {
				// 一方の頂点
				0, 1, 2,
				0, 2, 1,
				1, 2, 3,
				1, 3, 2,
				
				// もう一方の頂点
				4, 5, 6,
				4, 6, 5,
				5, 6, 7,
				5, 7, 6,
				
				// 間を結んで
				0, 2, 4,
				0, 4, 2,
				2, 4, 6,
				2, 6, 4,

				1, 3, 5,
				1, 5, 3,
				3, 5, 7,
				3, 7, 5,

				2, 3, 6,
				2, 6, 3,
   				3, 6, 7,
   				3, 7, 6,

				0, 1, 4,
				0, 4, 1,
				1, 4, 5,
				1, 5, 4,
				
			}.Select(x=>x + start)); // tris.AddRange
			
		}

				
	}
}
