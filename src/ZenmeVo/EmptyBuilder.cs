namespace ZenmeVo
{
    using UnityEngine;

    /// <summary>
    /// Builder for the default empty prefab.
    /// </summary>
    public class EmptyBuilder : UIBuilder
    {
        public EmptyBuilder() : base(ResourceManager.GetPrefab("prefabs/ui/DefaultEmptyUi"))
        {
        }

        // UIBuilder setters that chains call, returning this builder so the chain can go on.
        public new EmptyBuilder SetPosition(float x, float y) { base.SetPosition(x, y); return this; }
        public new EmptyBuilder SetSize(float w, float h) { base.SetSize(w, h); return this; }
    }
}
