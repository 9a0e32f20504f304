// Stand-in for engine namespaces the game imports but does not use (Networking, Profiling, Assertions):
// one internal type each, so the `using` directives compile and no name leaks.
namespace UnityEngine.Networking { internal static class Unused { } }
namespace UnityEngine.Profiling { internal static class Unused { } }
namespace UnityEngine.Assertions { internal static class Unused { } }
