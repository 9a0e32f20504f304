/*
 * Keeps named sets of line segments and draws them with GL immediate-mode calls after the camera
 * renders. Set stores or, when given null vertices, removes the vertices, colours and drawing type
 * under one name in three dictionaries kept with the same keys. OnPostRender walks every name each
 * frame and draws each segment with the gl_line material. OnPostRender runs only when the script
 * sits on a camera's object, and DrawLine takes its projection from Camera.main.
 */
using UnityEngine;
using System.Collections.Generic;
using UniRx;

namespace ZenmeVo
{
    /**
     * GLを使って線分を描画するクラス
     */
    public class GlLineDrawer : MonoBehaviour
    {
        // 頂点列。names[i]に対応する点列がvers[i]
        private Dictionary<string, Vector3[]> verPool = new Dictionary<string, Vector3[]>();
        // 色。vers[i]の色がcols[i]
        private Dictionary<string, Color[]> colPool = new Dictionary<string, Color[]>();
        // 線の種類(点列の描画タイプ)。0：0-1, 2-3, ... 1：0-1, 1-2, 2-3, ...
        private Dictionary<string, int> typePool = new Dictionary<string, int>();

        /**
         * 要素の追加/削除
         * @param name 要素名
         * @param vers 点列
         * @param cols 色
         * @type 線の種類。0：vers[0]-vers[1], vers[2]-vers[3], ... 1：vers[0]-vers[1], vers[1]-vers[2], ...
         */
        public void Set(string name, Vector3[] vers, Color[] cols, int type)
        {
            // Passing null vertices is how an entry is removed: the name is dropped from all three
            // dictionaries.
            if (vers == null)
            {
                /** 削除処理 */
                verPool.Remove(name);
                colPool.Remove(name);
                typePool.Remove(name);
                return;
            }
            /** 追加処理 */
            verPool[name] = vers;
            colPool[name] = cols;
            typePool[name] = type;
        }

        /// <summary>
        /// Wraps the colour in a one-element array. Because j % 1 is always 0, every segment gets
        /// this colour.
        /// </summary>
        public void Set(string name, Vector3[] vers, Color col, int type)
        {
            var cs = new Color[1];
            cs[0] = col;
            Set(name, vers, cs, type);
        }

        /** 全削除 */
        public void Clear()
        {
            this.verPool.Clear();
            this.colPool.Clear();
        }

        void OnPostRender()
        {
            Material mat = ResourceManager.GetMaterial("materials/gl_line");
            // The material pass must be set before any GL.Begin so the lines are drawn with this
            // shader.
            mat.SetPass(0);

            foreach (string i in verPool.Keys)
            {
                Vector3[] ver = verPool[i];
                Color[] col = colPool[i];
                int type = typePool[i];

                if (type == 0)
                {
                    // Type 0 draws separate pairs. With 4 vertices, j takes 0 and 2, drawing 0-1
                    // and 2-3. The colour index is j % col.Length, so with 2 colours both segments
                    // take col[0].
                    for (int j = 0; j < ver.Length; j += 2)
                    {
                        var color = Color.white;
                        // A null or empty colour array falls back to white.
                        if (col != null && 0 < col.Length)
                        {
                            color = col[j % col.Length];
                        }
                        DrawLine(ver[j], ver[j + 1], color);
                    }
                }
                else
                {
                    // Type 1, and any value other than 0, draws a connected strip. With 4
                    // vertices, j runs 0 to 2, drawing 0-1, 1-2 and 2-3; with 2 colours they
                    // alternate col[0], col[1], col[0].
                    for (int j = 0; j < ver.Length - 1; j++)
                    {
                        var color = Color.white;
                        if (col != null && 0 < col.Length)
                        {
                            color = col[j % col.Length];
                        }
                        DrawLine(ver[j], ver[j + 1], color);
                    }
                }
            }
        }

        private void DrawLine(Vector3 v1, Vector3 v2, Color c)
        {
            GL.PushMatrix(); // Projection行列をPush

            // Converts Camera.main's projection into the form the graphics API expects, then loads
            // it for this segment. The push and pop keep this change from leaking into later GL
            // calls.
            Matrix4x4 matrix = GL.GetGPUProjectionMatrix(Camera.main.projectionMatrix, false);
            GL.LoadProjectionMatrix(matrix);

            GL.Begin(GL.LINES);
            GL.Color(c);
            GL.Vertex(v1);
            GL.Vertex(v2);
            GL.End();

            GL.PopMatrix(); // Projection行列をPop
        }
    }
}
