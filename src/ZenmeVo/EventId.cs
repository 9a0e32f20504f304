/*
 * Maps game progress onto integer event ids kept in SaveManager.Instance.Data, and reads and
 * writes that progress. EventId fixes the id ranges: tutorials 1–5, world stage flags at 100 +
 * worldId, world comic progress at 200 + worldId, and achievements at 1000 + achievementId. Event
 * wraps each kind: tutorial counters resolved from the current scene, per-world stage bit flags,
 * comic progress, and achievements with their rewards. Most writers take doSave, which calls
 * SaveManager.Instance.Save right after the change; passing false leaves saving to the caller.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZenmeVo
{
    public class EventId
    {

        /// <summary>
        /// Tutorial progress id per scene. The four edit-related scenes all map to 5, so they share
        /// one tutorial counter. Scenes missing from this table resolve to -1 in
        /// Event.GetTutorialId.
        /// </summary>
        public static readonly Dictionary<UnityScene, int> TutorialId = new Dictionary<UnityScene, int>()
        {
            { UnityScene.StoryMode, 1 },
            { UnityScene.ChallengeMode, 2 },
            { UnityScene.QrMode, 3 },
            { UnityScene.ShopGame, 4 },
            { UnityScene.StageEditMode, 5 },
            { UnityScene.OriginalStickerMaking, 5 },
            { UnityScene.EditGame, 5 },
            { UnityScene.StickerEdit, 5 },
        };

        /// <summary>
        /// The stage and comic ids stay distinct from each other only while worldId is below 100,
        /// because 100 + 100 equals the first comic id.
        /// </summary>
        public const int WorldStageProgressStart = 100;
        public const int WorldComicProgressStart = 200;
        public static int WorldIdToEventIdForStage(int worldId)
        {
            return WorldStageProgressStart + worldId;
        }

        public static int WorldIdToEventIdForComic(int worldId)
        {
            return WorldComicProgressStart + worldId;
        }

        /// <summary>
        /// Achievement ids from 0 to 999 land in 1000–1999, which is below EventIdMax.
        /// </summary>
        public const int AchievementStart = 1000;
        public const int EventIdMax = 2000;

        internal static int AchievementIdToEventId(int achievementId)
        {
            return AchievementStart + achievementId;
        }
    }

    /// <summary>
    /// Stage progress for a world is a single int used as bit flags. Bits 0–3 (NormalStageMask)
    /// hold the normal stages, and bits 4–7 (HardStageMask) hold the hard stages.
    /// </summary>
    public class Event
    {
        public const int WorldStageProgressMax = 4;

        public const int WorldProgressMax = 6;

        private const int NormalStageMask = 0b00001111;
        private const int HardStageMask = 0b11110000;

        public const int WorldComicProgressMax = 3;

        /// <summary>
        /// Score thresholds for the challenge achievements 400–404, in ascending order;
        /// GetAchievementItem also derives the coin reward from them.
        /// </summary>
        public static readonly int[] challengeMission = new int[] { 10, 50, 100, 500, 1000 };

        /// <summary>
        /// An achievement counts as cleared only when its progress equals this value.
        /// </summary>
        public const int AchievementProgressMax = 2;

        #region チュートリアル用

        /// <summary>
        /// The generic Game scene is resolved to its mode scene via GameStatus.GuessGameMode; when
        /// the guess is Unknown, scene stays Game, which has no table entry. Any scene missing from
        /// the table gives -1.
        /// </summary>
        static int GetTutorialId(UnityScene scene)
        {
            if (scene == UnityScene.Game)
            {
                switch (GameStatus.GuessGameMode())
                {
                    case GameMode.Story:
                        scene = UnityScene.StoryMode;
                        break;
                    case GameMode.Challenge:
                        scene = UnityScene.ChallengeMode;
                        break;
                    case GameMode.Qr:
                        scene = UnityScene.QrMode;
                        break;
                }
            }

            return EventId.TutorialId.ContainsKey(scene) ? EventId.TutorialId[scene] : -1;
        }

        /// <summary>
        /// Finds the UnityScene value whose enum name equals the active scene's name. If no enum
        /// value matches, the result is -1.
        /// </summary>
        static int GetTutorialId()
        {
            var name = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

            foreach (UnityScene scene in System.Enum.GetValues(typeof(UnityScene)))
            {
                if (name == scene.ToString())
                {
                    return GetTutorialId(scene);
                }
            }

            return -1;
        }

        /// <summary>
        /// Reads progress for the id found above; when that id is -1, the progress stored under -1
        /// is read.
        /// </summary>
        public static int GetTutorialProgress(UnityScene scene)
        {
            return SaveManager.Instance.Data.GetProgress(GetTutorialId(scene));
        }

        public static int GetTutorialProgress()
        {
            return SaveManager.Instance.Data.GetProgress(GetTutorialId());
        }

        /// <summary>
        /// Uses the active scene to find the tutorial and returns whatever AdvanceProgress returns;
        /// saving happens after the advance.
        /// </summary>
        public static int AdvanceTutorialProgress(bool doSave = true)
        {
            var n = SaveManager.Instance.Data.AdvanceProgress(GetTutorialId());
            if (doSave)
            {
                SaveManager.Instance.Save();
            }
            return n;
        }

        public static int AdvanceTutorialProgress(UnityScene scene, bool doSave = true)
        {
            var n = SaveManager.Instance.Data.AdvanceProgress(GetTutorialId(scene));
            if (doSave)
            {
                SaveManager.Instance.Save();
            }
            return n;
        }

        /// <summary>
        /// Overwrites the counter for the active scene's tutorial with n.
        /// </summary>
        public static void SetTutorialProgress(int n, bool doSave = true)
        {
            SaveManager.Instance.Data.SetProgress(GetTutorialId(), n);
            if (doSave)
            {
                SaveManager.Instance.Save();
            }
        }

        public static void SetTutorialProgress(UnityScene scene, int n, bool doSave = true)
        {
            SaveManager.Instance.Data.SetProgress(GetTutorialId(scene), n);
            if (doSave)
            {
                SaveManager.Instance.Save();
            }
        }

        #endregion

        #region ステージ用

        /// <summary>
        /// Returns -1 for a world that is not currently playable; otherwise returns how many of its
        /// normal stages (0–4) are set.
        /// </summary>
        public static int GetWorldStageProgress(int worldId)
        {
            if (!IsWorldPlayable(worldId))
            {
                return -1;
            }
            return CountNormalStageCompleted(worldId);
        }

        /// <summary>
        /// Rebuilds the whole playable list on every call, so each check reads world data and save
        /// data again.
        /// </summary>
        public static bool IsWorldPlayable(int worldId)
        {
            return 0 <= System.Array.IndexOf(GetPlayableWorldIds(), worldId);
        }

        public static bool IsStagePlayable(int worldId, int stageIndex, int mode = 0)
        {
            return true;
        }

        /// <summary>
        /// Only the normal stages count: a world is complete once all four normal bits are set,
        /// whatever the hard bits hold.
        /// </summary>
        public static bool IsWorldCompletion(int worldId)
        {
            return Event.WorldStageProgressMax <= CountNormalStageCompleted(worldId);
        }

        /// <summary>
        /// A world whose Condition is 0 or more unlocks once the world with that id is complete. A
        /// negative Condition unlocks it once the player owns the item for the world's CharId.
        /// Because of the else-if, owning that item does not unlock a world that has a non-negative
        /// Condition.
        /// </summary>
        public static int[] GetPlayableWorldIds()
        {
            var list = new List<int>();
            foreach (var worldId in OdsData.GetWorldIds())
            {
                var world = OdsData.GetWorld(worldId);
                if (0 <= world.Condition)
                {
                    if (Event.IsWorldCompletion(world.Condition))
                    {
                        list.Add(worldId);
                    }
                }
                else if (SaveUtil.HasItem(CharIdToItemId(world.CharId)))
                {
                    list.Add(worldId);
                }
            }
            // When nothing is unlocked, world 0 is returned, so the result is never empty.
            if (list.Count == 0)
            {
                list.Add(0);
            }

            return list.ToArray();
        }

        /// <summary>
        /// Item id that stands for owning a character, for example charId 3 becomes item 503.
        /// </summary>
        public static int CharIdToItemId(int charId)
        {
            return charId + 500;
        }

        /// <summary>
        /// Returns the first world, in GetWorldIds order, whose CharIds list contains charId; when
        /// no world lists it, returns -1.
        /// </summary>
        public static int CharIdToWorldId(int charId)
        {
            var worldIds = OdsData.GetWorldIds();
            for (int i = 0; i < worldIds.Length; ++i)
            {
                if (0 <= System.Array.IndexOf(OdsData.GetWorld(worldIds[i]).CharIds, charId))
                {
                    return worldIds[i];
                }
            }
            return -1;
        }

        /// <summary>
        /// After the player owns the item for the world's main CharId, the world grants no more
        /// character rewards and an empty array is returned.
        /// </summary>
        public static int[] WorldIdToRewardCharIds(int worldId)
        {
            var world = OdsData.GetWorld(worldId);
            if (SaveManager.Instance.Data.IsHaveItem(Event.CharIdToItemId(world.CharId), 1))
            {
                return new int[0];
            }
            return world.CharIds;
        }

        /// <summary>
        /// ワールドの通常プレイ済みのステージ数を返す
        /// </summary>
        public static int CountNormalStageCompleted(int worldId)
        {
            var id = EventId.WorldIdToEventIdForStage(worldId);
            var stageFlags = SaveManager.Instance.Data.GetProgress(id);
            // Example: flags 0b00100111 masked with 0b00001111 leave 0b0111, so three normal
            // stages count as completed; the hard count for the same flags uses 0b00100000 and
            // gives 1.
            return Util.NumberOfSetBits(stageFlags & NormalStageMask);
        }

        /// <summary>
        /// ワールドのハードモードでプレイ済みのステージ数を返す
        /// </summary>
        public static int CountHardStageCompleted(int worldId)
        {
            var id = EventId.WorldIdToEventIdForStage(worldId);
            var stageFlags = SaveManager.Instance.Data.GetProgress(id);
            return Util.NumberOfSetBits(stageFlags & HardStageMask);
        }

        /// <summary>
        /// ワールドのステージをプレイ済みであるかを判定する
        /// </summary>
        public static bool IsStageCompleted(int worldId, int stageIndex)
        {
            //　スタッフロールからメニューに戻った時に世界地図とステージを開く時の処理に対応する．
            if (worldId < 0 || stageIndex < 0)
            {
                return false;
            }

            var id = EventId.WorldIdToEventIdForStage(worldId);
            var stageFlags = SaveManager.Instance.Data.GetProgress(id);
            // stageIndex is the bit position in the world's flag word.
            return Util.IsFlagOn(stageFlags, stageIndex);
        }

        public static void SetStageCompletion(int worldId, int stageIndex, bool doSave = true)
        {
            //　スタッフロールからメニューに戻った時に世界地図とステージを開く時の処理に対応する．
            if (worldId < 0 || stageIndex < 0)
            {
                return;
            }

            var id = EventId.WorldIdToEventIdForStage(worldId);
            var stageFlags = SaveManager.Instance.Data.GetProgress(id);
            // Progress is written only when the bit was off. Repeated completions therefore raise
            // no flags and trigger no save.
            if (!Util.IsFlagOn(stageFlags, stageIndex))
            {
                SaveManager.Instance.Data.SetProgress(id, Util.FlagOn(stageFlags, stageIndex));

                //　ノーマルモード（0〜3）を初めてクリアしたなら，ステージ獲得演出を再生する
                if (GameStatus.IsEasyModeStage())
                {
                    GameStatus.isNewStage = true;

                    //　ワールドのステージ全てがクリア済みの場合は，ワールドコンプリート獲得演出を再生する．
                    if (IsWorldCompletion(worldId))
                    {
                        GameStatus.isWorldClear = true;
                    }
                }

                if (doSave)
                {
                    SaveManager.Instance.Save();
                }
            }
        }

        /// <summary>
        /// Clears a single stage bit and leaves the others as they are. It writes and saves even
        /// when the bit was already off.
        /// </summary>
        public static void ResetStageCompletion(int worldId, int stageIndex, bool doSave = true)
        {
            //　スタッフロールからメニューに戻った時に世界地図とステージを開く時の処理に対応する．
            if (worldId < 0 || stageIndex < 0)
            {
                return;
            }

            var id = EventId.WorldIdToEventIdForStage(worldId);
            var stageFlags = SaveManager.Instance.Data.GetProgress(id);
            stageFlags = Util.FlagOff(stageFlags, stageIndex);
            SaveManager.Instance.Data.SetProgress(id, stageFlags);
            if (doSave)
            {
                SaveManager.Instance.Save();
            }
        }

        /// <summary>
        /// Returns the completion state the stage should have after the call: true when it was
        /// marked, false when it was cleared.
        /// </summary>
        public static bool ToggleStageCompletion(int worldId, int stageIndex, bool doSave = true)
        {
            if (IsStageCompleted(worldId, stageIndex))
            {
                ResetStageCompletion(worldId, stageIndex, doSave);
                return false;
            }
            else
            {
                SetStageCompletion(worldId, stageIndex, doSave);
                return true;
            }
        }

        /// <summary>
        /// Sets the whole flag word to 0, which resets both the normal and hard stages of the
        /// world.
        /// </summary>
        public static void ClearStageCompletion(int worldId, bool doSave = true)
        {
            var id = EventId.WorldIdToEventIdForStage(worldId);
            SaveManager.Instance.Data.SetProgress(id, 0);
            if (doSave)
            {
                SaveManager.Instance.Save();
            }
        }
        #endregion

        #region ワールドカットシーン用
        /// <summary>
        /// Returns the raw stored comic progress for the world.
        /// </summary>
        public static int GetWorldComicProgress(int worldId)
        {
            var id = EventId.WorldIdToEventIdForComic(worldId);
            return SaveManager.Instance.Data.GetProgress(id);
        }

        public static void SetWorldComicProgress(int worldId, int progress, bool doSave = true)
        {
            var id = EventId.WorldIdToEventIdForComic(worldId);
            SaveManager.Instance.Data.SetProgress(id, progress);
            if (doSave)
            {
                SaveManager.Instance.Save();
            }
        }

        /// <summary>
        /// Uses ClearProgress rather than storing 0 through SetProgress.
        /// </summary>
        public static void ClearWoldComicProress(int worldId, bool doSave = true)
        {
            var id = EventId.WorldIdToEventIdForComic(worldId);
            SaveManager.Instance.Data.ClearProgress(id);
            if (doSave)
            {
                SaveManager.Instance.Save();
            }
        }
        #endregion

        #region アチーブメント用
        public static int GetAchievementProgress(int achievementId)
        {
            var id = EventId.AchievementIdToEventId(achievementId);
            return SaveManager.Instance.Data.GetProgress(id);
        }

        /// <summary>
        /// AchievementProgressMax is passed to AdvanceProgress along with the id.
        /// </summary>
        public static int AdvanceAchievementProgress(int achievementId, bool doSave = true)
        {
            var id = EventId.AchievementIdToEventId(achievementId);
            var n = SaveManager.Instance.Data.AdvanceProgress(id, Event.AchievementProgressMax);
            if (doSave)
            {
                SaveManager.Instance.Save();
            }
            return n;
        }

        public static void SetAchievementProgress(int achievementId, int n, bool doSave = true)
        {
            var id = EventId.AchievementIdToEventId(achievementId);
            SaveManager.Instance.Data.SetProgress(id, n);
            if (doSave)
            {
                SaveManager.Instance.Save();
            }
        }

        /// <summary>
        /// アチーブメントをクリア済みか
        /// </summary>
        public static bool IsAchievementCleared(int achievementId)
        {
            // Cleared means progress exactly 2; progress 1 counts as not cleared.
            return GetAchievementProgress(achievementId) == Event.AchievementProgressMax;
        }

        /// <summary>
        /// Item key 1000 means coins: achievements 0–199 give 3 coins. Other keys are added as
        /// items. Progress is then set to the maximum, so the achievement reads as cleared
        /// afterwards. No save happens here.
        /// </summary>
        public static void GetAchievementReward(int achievementId)
        {
            var item = GetAchievementItem(achievementId);
            if (item.Key == 1000)
            {
                SaveUtil.AddCoin(item.Value);
            }
            else
            {
                SaveUtil.AddItem(item.Key, item.Value);
            }
            SetAchievementProgress(achievementId, Event.AchievementProgressMax);
        }

        /// <summary>
        /// 達成しているアチーブメントを返す．
        /// </summary>
        public static List<int> CheckAchievements()
        {
            // Returns achievements that are met but not yet recorded, and only builds a list;
            // nothing is written to progress. In the ChallengeMode scene only the challenge
            // achievements are checked.
            var mode = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
            if (mode == UnityScene.ChallengeMode.ToString())
            {
                return CheckChallengeAchievement();
            }

            var list = new List<int>();

            var worldIds = OdsData.GetWorldIds();
            int i, j;

            for (i = 0; i < worldIds.Length; ++i)
            {
                // Achievement ids used below: each stage's own StageIds entry when it is
                // completed, 200 + CharId for all normal stages, 250 + CharId for all hard stages,
                // 300/350 + CharId for complete stickers in normal/hard stages, and 500 + worldId
                // for world completion.
                WorldData world = OdsData.GetWorld(worldIds[i]);

                // Starts with all eight bits set; the bit for every stage whose sticker is
                // incomplete is cleared. A mask that keeps four bits therefore means all four of
                // those stages have complete stickers.
                int count = 255;

                for (j = 0; j < world.StageIds.Length; ++j)
                {
                    //　ステージプレイ済みなら
                    if (Event.IsStageCompleted(worldIds[i], j))
                    {
                        // Progress 0 means this stage achievement has not been reported yet, so it
                        // is listed and an analytics clear event is posted. Calling this again
                        // before progress changes posts the event again.
                        if (GetAchievementProgress(world.StageIds[j]) == 0)
                        {
                            list.Add(world.StageIds[j]);
                            AnalyticsUtil.PostStageClearEvent(worldIds[i], j);
                        }
                    }

                    if (!UIUtil.IsCompleteStageSticker(worldIds[i], j))
                    {
                        count = Util.FlagOff(count, j);
                    }
                }

                //　ワールドの全通常ステージをプレイ済みなら，そのワールドのコンプリートのアチーブメントを獲得する．
                if (Event.CountNormalStageCompleted(worldIds[i]) == 4 && !Event.IsAchievementCleared(200 + world.CharId))
                {
                    list.Add(200 + world.CharId);
                }

                //　ワールドの全ハードステージをプレイ済みなら，そのワールドのコンプリートのアチーブメントを獲得する．
                if (Event.CountHardStageCompleted(worldIds[i]) == 4 && !Event.IsAchievementCleared(250 + world.CharId))
                {
                    list.Add(250 + world.CharId);
                }

                //　ワールドの全通常ステージをピクチャーモードでクリア済みなら，そのワールドのコンプリートのアチーブメントを獲得する．
                if (Util.NumberOfSetBits(count & NormalStageMask) == 4 && !Event.IsAchievementCleared(300 + world.CharId))
                {
                    list.Add(300 + world.CharId);
                }

                //　ワールドの全ハードステージをピクチャーモードでクリア済みなら，そのワールドのコンプリートのアチーブメントを獲得する．
                if (Util.NumberOfSetBits(count & HardStageMask) == 4 && !Event.IsAchievementCleared(350 + world.CharId))
                {
                    list.Add(350 + world.CharId);
                }
            }

            // A world's goal achievement depends only on IsWorldCompletion, which counts normal
            // stages.
            var worldIdx = OdsData.GetWorldIds();
            for (int m = 0; m < worldIdx.Length; m++)
            {
                if (Event.IsWorldCompletion(worldIdx[m]))
                {
                    var goalAchievement = 500 + worldIdx[m];
                    if (!Event.IsAchievementCleared(goalAchievement))
                    {
                        list.Add(goalAchievement);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Checks missions from lowest to highest and skips the ones already cleared. At the first
        /// uncleared mission it looks for any character whose top score is strictly above the
        /// threshold. If one is found, the mission is listed and the next one is tried; if none is,
        /// the loop stops. Example: mission 400 is cleared and the best score is 120, so 401 (50)
        /// and 402 (100) are listed and the check stops at 403 (500).
        /// </summary>
        private static List<int> CheckChallengeAchievement()
        {
            var list = new List<int>();

            var cleared = true;
            for (int i = 0; cleared && i < Event.challengeMission.Length; ++i)
            {
                if (Event.IsAchievementCleared(400 + i))
                {
                    continue;
                }

                cleared = false;
                var charIds = OdsData.GetCharIds();
                for (int j = 0; !cleared && j < charIds.Length; ++j)
                {
                    // The comparison is strict: a score of exactly 100 does not meet the threshold
                    // of 100.
                    if (SaveUtil.GetTopScore(charIds[j]) > Event.challengeMission[i])
                    {
                        list.Add(400 + i);
                        cleared = true;
                    }
                }
            }
            return list;
        }


        /// <summary>
        /// Picks the reward from the hundreds digit of id. Ids outside 0–499 match no case and
        /// return (-1, -1).
        /// </summary>
        public static KeyValuePair<int, int> GetAchievementItem(int id)
        {
            int itemId = -1, amount = -1;
            switch (id / 100)
            {
                case 0:
                case 1:
                    itemId = 1000;
                    amount = 3;
                    break;
                // Example: id 203 gives 104100 + 3 * 10000 + 0 = 134100, and id 253 gives 104100 +
                // 30000 + 53 / 50 = 134101. The tens and units (id % 50) choose the 10000 block,
                // and the second half of the range adds 1.
                case 2:
                    //104100　＝　コーディネートトビラ，月のモンスター
                    itemId = 104100 + id % 50 * 10000 + id % 200 / 50;
                    amount = 1;
                    break;
                // Same layout shifted by 10: 303 gives 134110 and 353 gives 134111.
                case 3:
                    itemId = 104110 + id % 50 * 10000 + id % 300 / 50;
                    amount = 1;
                    break;
                // One coin per ten points of the threshold: id 402 uses challengeMission[2] = 100
                // and gives 10 coins. Ids 405–499 fall outside the five-entry array and throw.
                case 4:
                    itemId = 1000;
                    amount = Event.challengeMission[id % 400] / 10;
                    break;
            }
            return new KeyValuePair<int, int>(itemId, amount);
        }
        #endregion
    }
}
