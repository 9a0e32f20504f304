/*
 * Drops a game-over image from above the main canvas to its center with a cubic ease-out,
 * replaying the drop on R and toggling pause on P.
 */
using UnityEngine;
using com.valmeto.lib.core;
using UnityEngine.UI;

namespace ZenmeVo
{
public class TestTween : MonoBehaviour
{
    Image image;
    LTDescr tween;

    void Start()
    {
        Vector2 size = Util.GetMainCanvasSize();
        ImageBuilder ib = new ImageBuilder("2d/image/system/txt_game_over");
        ib.SetPosition(0, 100 + size.y / 2);
        ib.SetSizeBySprite();

        image = ib.Show<Image>();
        RestartTween();
    }

    void RestartTween()
    {
        // Cancels every LeanTween tween, not only this one, so a replay does not run alongside the
        // previous drop.
        LeanTween.cancelAll();
        StartFallTween(image.gameObject);
    }

    void StartFallTween(GameObject go, float time = 1.0f)
    {
        Vector2 size = Util.GetMainCanvasSize();
        // The start y is half the canvas height plus 100; with a 1920-high canvas that is 1060,
        // above the top edge.
        go.transform.localPosition = new Vector3(0, 100 + size.y / 2);
        tween = LeanTween.moveLocalY(go, 0.0f, time).setEaseOutCubic();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            Pauser.Toggle();
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            RestartTween();
        }
    }

    void OnGUI()
    {
        LinearLayoutDrawer ld = LinearLayoutDrawer.Create();
    }
}
}
