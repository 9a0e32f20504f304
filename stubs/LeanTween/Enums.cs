// Stand-in for LeanTween: the enums the game names. LeanTweenType and TweenAction drive this
// stand-in's tweens; LTGUI.Element_Type and LeanAudioOptions.LeanAudioWaveStyle are only named by
// the game's generated ZeroFormatter code (cast to and from int, no member used), so they are
// int-backed holders with no members.

/// <summary>Easing and loop kinds of a tween.</summary>
public enum LeanTweenType
{
    linear,
    easeInQuad,
    easeOutQuad,
    easeInOutQuad,
    easeInCubic,
    easeOutCubic,
    easeInOutCubic,
    easeInQuart,
    easeShake,
    once,
    clamp,
    pingPong,
}

/// <summary>What a tween changes on its target.</summary>
public enum TweenAction
{
    MOVE,
    MOVE_Y,
    MOVE_LOCAL,
    MOVE_LOCAL_X,
    MOVE_LOCAL_Y,
    CANVAS_MOVE_X,
    SCALE,
    SCALE_X,
    SCALE_Y,
    ROTATE,
    ROTATE_X,
    ROTATE_AROUND,
    CANVAS_COLOR,
    CANVAS_ALPHA,
    CANVAS_SIZEDELTA,
    COLOR,
    VALUE3,
    CALLBACK_COLOR,
    CALLBACK,
}

public class LTGUI
{
    /// <summary>Named by the game's generated formatters only.</summary>
    public enum Element_Type
    {
    }
}

public class LeanAudioOptions
{
    /// <summary>Named by the game's generated formatters only.</summary>
    public enum LeanAudioWaveStyle
    {
    }
}
