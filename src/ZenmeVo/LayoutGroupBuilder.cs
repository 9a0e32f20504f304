/*
 * Builds a grid, horizontal or vertical layout group from a default prefab chosen by type, placed
 * under the main canvas unless a parent is set. Setters store alignment, child-size control,
 * spacing, cell size, padding and fitter modes. Show writes those that suit the chosen group onto
 * its component, then sets the content size fitter if the prefab has one. Child-size control
 * reaches only the horizontal and vertical groups, and cell size only the grid.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZenmeVo
{
    public class LayoutGroupBuilder : UIBuilder
    {
        LayoutGroupType type;
        /// <summary>
        /// Defaults to UpperLeft, the enum's first value, and Show always writes it, so the
        /// prefab's alignment never survives.
        /// </summary>
        TextAnchor childAlignment;
        bool childControlWidth;
        bool childControlHeight;
        /// <summary>
        /// Both fit modes start at Unconstrained, the enum's default, unless SetFitMode is called,
        /// and Show writes them to any fitter anyway.
        /// </summary>
        ContentSizeFitter.FitMode horizontalFit;
        ContentSizeFitter.FitMode verticalFit;
        float space;
        bool enableCellWidth;
        float cellWidth;
        bool enableCellHeight;
        float cellHeight;
        /// <summary>
        /// Null until SetPadding is called. Show then substitutes zero padding, which replaces the
        /// prefab's padding.
        /// </summary>
        RectOffset padding;

        public LayoutGroupBuilder(LayoutGroupType type) : base()
        {
            Init();
            this.type = type;
        }

        public LayoutGroupBuilder SetChildAlignment(TextAnchor ta)
        {
            childAlignment = ta;
            return this;
        }
        public void SetControlChildSize(bool willControlWidth=true, bool willControlHeight=true)
        {
            SetControlChildWidth( willControlWidth );
            SetControlChildHeight( willControlHeight );
        }
        public void SetControlChildWidth(bool willControlWidth=true)
        {
            childControlWidth = willControlWidth;
        }
        public void SetControlChildHeight(bool willControlHeight=true)
        {
            childControlHeight = willControlHeight;
        }

        /// <summary>
        /// With no arguments, both axes fit to preferred size.
        /// </summary>
        public LayoutGroupBuilder SetFitMode(
            ContentSizeFitter.FitMode hFit = ContentSizeFitter.FitMode.PreferredSize,
            ContentSizeFitter.FitMode vFit = ContentSizeFitter.FitMode.PreferredSize
            )
        {
            horizontalFit = hFit;
            verticalFit = vFit;
            return this;
        }

        public LayoutGroupBuilder SetSpace(float space)
        {
            this.space = space;
            return this;
        }

        // UIBuilder setters that chains call, returning this builder so the chain can go on.
        public new LayoutGroupBuilder SetOrigin(TextAnchor anchor) { base.SetOrigin(anchor); return this; }
        public new LayoutGroupBuilder SetParent(GameObject go) { base.SetParent(go); return this; }
        public new LayoutGroupBuilder SetPosition(float x, float y) { base.SetPosition(x, y); return this; }

        /// <summary>
        /// A negative width turns the override off and leaves the prefab's cell width. Zero or more
        /// is applied.
        /// </summary>
        public void SetCellWidth(float f)
        {
            if( f < 0)
            {
                enableCellWidth = false;
                return;
            }
            enableCellWidth = true;
            cellWidth = f;
        }
        public void SetCellHeight(float f)
        {
            if (f < 0)
            {
                enableCellHeight = false;
                return;
            }
            enableCellHeight = true;
            cellHeight = f;
        }
        public void SetCellSize(float w, float h)
        {
            SetCellWidth(w);
            SetCellHeight(h);
        }


        public void SetPadding(RectOffset padding)
        {
            this.padding = padding;
        }
        public void SetPadding(int l, int r, int t, int b)
        {
            padding = new RectOffset(l, r, t, b);
        }

        public override GameObject Show()
        {
            // The prefab is reassigned on every Show. Any type other than Horizontal or Vertical
            // gets the grid prefab, but only Grid configures a GridLayoutGroup below.
            switch (type)
            {
                default:
                    prefab = ResourceManager.GetPrefab("prefabs/ui/DefaultGridLayoutGroup");
                    break;
                case LayoutGroupType.Horizontal:
                    prefab = ResourceManager.GetPrefab("prefabs/ui/DefaultHorizontalLayoutGroup");
                    break;
                case LayoutGroupType.Vertical:
                    prefab = ResourceManager.GetPrefab("prefabs/ui/DefaultVerticalLayoutGroup");
                    break;
            }
            // Without a parent, the object goes under the main canvas before base.Show creates it.
            if( parent == null )
            {
                parent = Util.GetMainCanvas(true).transform;
            }
            base.Show();
            if( padding == null )
            {
                padding = new RectOffset(0, 0, 0, 0);
            }
            if (type == LayoutGroupType.Grid)
            {
                // Group components are not null-checked, so each prefab must carry the matching
                // layout group.
                var group = go.GetComponent<GridLayoutGroup>();
                group.childAlignment = childAlignment;
                if( enableCellWidth)
                {
                    // cellSize is rebuilt one axis at a time, so setting only one axis keeps the
                    // prefab's other dimension.
                    group.cellSize = new Vector2(cellWidth, group.cellSize.y);
                }
                if( enableCellHeight )
                {
                    group.cellSize = new Vector2(group.cellSize.x, cellHeight);
                }
                // The grid uses one value for both axes, so SetSpace(8) gives spacing (8, 8).
                group.spacing = new Vector2(space, space);
                group.padding = padding;
            }
            else if( type == LayoutGroupType.Horizontal)
            {
                var group = go.GetComponent<HorizontalLayoutGroup>();
                group.childAlignment = childAlignment;
                group.childControlWidth = childControlWidth;
                group.childControlHeight = childControlHeight;
                group.spacing = space;
                group.padding = padding;
            }
            else if (type == LayoutGroupType.Vertical)
            {
                var group = go.GetComponent<VerticalLayoutGroup>();
                group.childAlignment = childAlignment;
                group.childControlWidth = childControlWidth;
                group.childControlHeight = childControlHeight;
                group.spacing = space;
                group.padding = padding;
            }

            {
                // The fitter is optional. When it is present, both modes are written even if
                // SetFitMode was never called.
                var fitter = go.GetComponent<ContentSizeFitter>();
                if (fitter != null)
                {
                    fitter.horizontalFit = horizontalFit;
                    fitter.verticalFit = verticalFit;
                }
            }
            return go;
        }
    }
}
