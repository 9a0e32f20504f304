// Stand-ins for outside libraries the game imports but never uses (DOTween, MiniJSON, the ootii
// message dispatcher): one internal type each, so the `using` lines compile and no name leaks.
namespace DG.Tweening { internal static class Unused { } }
namespace MiniJSON { internal static class Unused { } }
namespace com.ootii.Messages { internal static class Unused { } }
