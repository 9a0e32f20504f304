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
    }
}
