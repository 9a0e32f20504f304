/*
 * Graphic that draws nothing: its mesh is cleared and dirty calls do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class NonDrawingGraphic : Graphic
{
    public override void SetMaterialDirty() { }
    public override void SetVerticesDirty() { }
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
    }
}
