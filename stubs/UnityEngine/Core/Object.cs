// Stand-in for UnityEngine's object model (placeholder until the engine stand-in is written).
namespace UnityEngine
{
    public class Object { }
    public class Component : Object { }
    public class Behaviour : Component { }
    public class MonoBehaviour : Behaviour { }
}
