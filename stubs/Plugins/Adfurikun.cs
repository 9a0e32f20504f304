// Stand-in for the Adfurikun video ad SDK (rewarded, interstitial and native-view movie ads): ads
// are always prepared, and a play reports StartPlaying, FinishedPlaying, then AdClose at once to the
// observer GameObject (method MovieRewardCallback / MovieInterstitialCallback, an ArrayList whose
// element 0 is the status), so the game's reward paths run.
using System.Collections;
using UnityEngine;

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
    public enum ADF_MovieStatus { NotPrepared, PrepareSuccess, StartPlaying, FinishedPlaying, FailedPlaying, AdClose }

    static AdfurikunMovieRewardUtility live;
    GameObject observer;

    /// <summary>The live utility (a prefab's or one made on first use, kept across scenes).</summary>
    public static AdfurikunMovieRewardUtility Instance
    {
        get
        {
            if (live == null)
            {
                var go = new GameObject("AdfurikunMovieRewardUtility");
                DontDestroyOnLoad(go);
                live = go.AddComponent<AdfurikunMovieRewardUtility>();
            }
            return live;
        }
    }

    void Awake() { live = this; }

    public void SetObserver(GameObject observer) { this.observer = observer; }

    public bool IsPrepared() { return true; }

    public void Play()
    {
        foreach (var status in new[] { ADF_MovieStatus.StartPlaying, ADF_MovieStatus.FinishedPlaying, ADF_MovieStatus.AdClose })
            if (observer != null) observer.SendMessage("MovieRewardCallback", new ArrayList { status });
    }
}

public class AdfurikunMovieInterstitialUtility : MonoBehaviour
{
    public enum ADF_MovieStatus { NotPrepared, PrepareSuccess, StartPlaying, FinishedPlaying, FailedPlaying, AdClose }

    static AdfurikunMovieInterstitialUtility live;
    GameObject observer;

    /// <summary>The live utility (a prefab's or one made on first use, kept across scenes).</summary>
    public static AdfurikunMovieInterstitialUtility Instance
    {
        get
        {
            if (live == null)
            {
                var go = new GameObject("AdfurikunMovieInterstitialUtility");
                DontDestroyOnLoad(go);
                live = go.AddComponent<AdfurikunMovieInterstitialUtility>();
            }
            return live;
        }
    }

    void Awake() { live = this; }

    public void SetObserver(GameObject observer) { this.observer = observer; }

    public bool IsPrepared() { return true; }

    public void Play()
    {
        foreach (var status in new[] { ADF_MovieStatus.StartPlaying, ADF_MovieStatus.FinishedPlaying, ADF_MovieStatus.AdClose })
            if (observer != null) observer.SendMessage("MovieInterstitialCallback", new ArrayList { status });
    }
}

/// <summary>Named by the game only for its status enum.</summary>
public class AdfurikunMovieNativeAdViewUtility : MonoBehaviour
{
    public enum ADF_MovieStatus { NotPrepared, PrepareSuccess, StartPlaying, FinishedPlaying, FailedPlaying, AdClose }
}
