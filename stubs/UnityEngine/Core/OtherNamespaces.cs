// Stand-in for engine namespaces the game imports but does not use (Networking, Profiling, Assertions):
// one type each, under the engine's names, so the `using` directives compile.
namespace UnityEngine.Networking
{
    /// <summary>No network in the stand-in; nothing is sent.</summary>
    public class UnityWebRequest
    {
        public UnityWebRequest(string url) { this.url = url; }
        public string url { get; set; }
        public bool isNetworkError => true;
        public string error => "no network";
    }
}

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static void BeginSample(string name) { }
        public static void EndSample() { }
    }
}

namespace UnityEngine.Assertions
{
    public static class Assert
    {
        public static void IsTrue(bool condition) { if (!condition) Debug.LogError("Assertion failed"); }
        public static void IsTrue(bool condition, string message) { if (!condition) Debug.LogError("Assertion failed: " + message); }
        public static void IsFalse(bool condition) { if (condition) Debug.LogError("Assertion failed"); }
        public static void IsNotNull(object value) { if (value == null || (value is Object o && o == null)) Debug.LogError("Assertion failed: value is null"); }
        public static void IsNull(object value) { if (!(value == null || (value is Object o && o == null))) Debug.LogError("Assertion failed: value is not null"); }
        public static void AreEqual<T>(T expected, T actual) { if (!Equals(expected, actual)) Debug.LogError("Assertion failed: " + expected + " != " + actual); }
    }
}
