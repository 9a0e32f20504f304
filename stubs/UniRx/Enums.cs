// Stand-in for the UniRx enums that the game's generated ZeroFormatter code names
// (src/ZeroFormatter/DynamicObjectSegments/UniRx). They are cast to and from int there and never serialized.
namespace UniRx
{
    /// <summary>The three kinds of notification an observer receives.</summary>
    public enum NotificationKind
    {
        OnNext,
        OnError,
        OnCompleted,
    }

    /// <summary>The engine loop phase a piece of main-thread work runs in.</summary>
    public enum MainThreadDispatchType
    {
        Update,
        FixedUpdate,
        EndOfFrame,
        LateUpdate,
    }

    /// <summary>Holder of <see cref="TaskStatus"/>; lazily started tasks are not part of this stand-in.</summary>
    public abstract class LazyTask
    {
        public enum TaskStatus
        {
            WaitingToRun,
            Running,
            Completed,
            Canceled,
            Faulted,
        }
    }
}
