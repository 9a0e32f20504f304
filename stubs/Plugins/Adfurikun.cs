// Stand-in for the Adfurikun video ad SDK (rewarded, interstitial and native-view movie ads): ads
// are always prepared, and a play reports StartPlaying, FinishedPlaying, then AdClose at once to the
// observer GameObject (method MovieRewardCallback / MovieInterstitialCallback, an ArrayList whose
// element 0 is the status), so the game's reward paths run.
using System.Collections;
using UnityEngine;

/// <summary>What the rewarded and the interstitial utility share; each has its own status enum.</summary>
public abstract class AdfurikunMovieUtility<T> : MonoBehaviour where T : AdfurikunMovieUtility<T>
{
    public enum ADF_MovieStatus { NotPrepared, PrepareSuccess, StartPlaying, FinishedPlaying, FailedPlaying, AdClose }

    static T live;
    GameObject observer;

    /// <summary>The live utility (a prefab's or one made on first use, kept across scenes).</summary>
    public static T Instance
    {
        get
        {
            if (live == null)
            {
                var go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                live = go.AddComponent<T>();
            }
            return live;
        }
    }

    /// <summary>The observer's method that receives the statuses.</summary>
    protected abstract string Callback { get; }

    void Awake() { live = (T)this; }

    public void SetObserver(GameObject observer) { this.observer = observer; }

    public bool IsPrepared() { return true; }

    public void Play()
    {
        foreach (var status in new[] { ADF_MovieStatus.StartPlaying, ADF_MovieStatus.FinishedPlaying, ADF_MovieStatus.AdClose })
            if (observer != null) observer.SendMessage(Callback, new ArrayList { status });
    }
}

public class AdfurikunMovieRewardUtility : AdfurikunMovieUtility<AdfurikunMovieRewardUtility>
{
    protected override string Callback => "MovieRewardCallback";
}

public class AdfurikunMovieInterstitialUtility : AdfurikunMovieUtility<AdfurikunMovieInterstitialUtility>
{
    protected override string Callback => "MovieInterstitialCallback";
}

/// <summary>Named by the game only for its status enum.</summary>
public class AdfurikunMovieNativeAdViewUtility : MonoBehaviour
{
    public enum ADF_MovieStatus { NotPrepared, PrepareSuccess, StartPlaying, FinishedPlaying, FailedPlaying, AdClose }
}
