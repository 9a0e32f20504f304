using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZenmeVo
{
    /// <summary>
    /// エディットモードシーンのうちのステージ生成担当。
    /// Has no screen: makes a stage from the player's own stage cubes and hands it to StickerEdit.
    /// </summary>
    public class EditGameScene : MonoBehaviour
    {
        void Start()
        {
            // The photo step (tutorial progress 1) is over; StickerEdit's progress-2 tutorial
            // greets the generated stage.
            if (Event.GetTutorialProgress() == 1)
            {
                Event.AdvanceTutorialProgress();
            }

            // One entry per owned cube, so no id is drawn more often than it is owned; the save
            // in StickerEdit uses up each listed cube once.
            var owned = new List<int>();
            foreach (var itemId in OdsData.IterItemIds(ItemData.TypeStage))
            {
                owned.AddRange(Enumerable.Repeat(itemId, SaveUtil.GetItemCount(itemId)));
            }
            var cubes = Util.Shuffle(owned.ToArray()).Take(3).ToArray();

            // A row of one cube each, weight 1. Seeds are never 0 (an all-zero seed is degenerate).
            var qrStageData = new QrStageData();
            qrStageData.SetSeed(Util.RandomInt(1, int.MaxValue), Util.RandomInt(1, int.MaxValue), Util.RandomInt(1, int.MaxValue), Util.RandomInt(1, int.MaxValue));
            qrStageData.stageCubes = cubes.Select(id => new[] { id }).ToArray();
            qrStageData.stageCubeWeights = cubes.Select(id => new[] { 1 }).ToArray();

            GameStatus.ReadyToQrGameMode(qrStageData);
            SceneLoader.Instance.LoadScene(UnityScene.StickerEdit);
        }
    }
}
