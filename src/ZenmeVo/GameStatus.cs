/*
 * Holds process-wide play state in static fields shared between scenes. The mode is carried by
 * three groups: story (worldId, stageIndex, stageId), challenge (challengeCharId) and QR
 * (qrStageData, qrImage). Each Ready method fills one group and clears the other two, and
 * GuessGameMode infers the mode from which group is set. Init resets the per-play flags and map
 * markers but leaves the mode groups as they are.
 */
using UnityEngine;

namespace ZenmeVo
{
    public static class GameStatus
    {
        /// <summary>
        /// Used for map generation; reset to 0 when story mode is cleared.
        /// </summary>
        private static int stageId = 0;

        private static int worldId;
        private static int stageIndex;

        /// <summary>
        /// -1 means no challenge. Until the first Ready or Clear call this holds 0, so
        /// GuessGameMode reports Challenge at that point.
        /// </summary>
        private static int challengeCharId;

        private static QrStageData qrStageData;
        private static Texture2D qrImage;


        public static bool isPause;
        public static bool isGameEnd;
        public static bool isGameOver;

        public static bool isNewStage;
        public static bool isWorldClear;
        public static bool isRunningDebugMenu;
        public static int character;
        public static int map;
        public static int bgmId = 2;
        //	キャラクター座標
        public static Vector3 playerPos;
        public static Vector3 playerMinPos;
        public static Vector3 playerMaxPos;

        public static bool hasStart;
        public static float startX;
        public static float startY;

        public static bool hasGoalLine;
        public static float goalLineX;
        public static float goalLineY;

        public static float bgX;
        public static float bgY;

        public static string previousSceneName;

        //　敵の速さ
        public static float enemySpeed;

        /// <summary>
        /// Priority order: QR data present, then challengeCharId of 0 or more, then worldId of 0 or
        /// more. Since each Ready method clears the other groups, normally only one of these is
        /// set.
        /// </summary>
        public static GameMode GuessGameMode()
        {
            if (qrStageData != null)
            {
                return GameMode.Qr;
            }
            if (0 <= challengeCharId)
            {
                return GameMode.Challenge;
            }
            if (0 <= worldId)
            {
                return GameMode.Story;
            }
            return GameMode.Unknown;
        }

        /// <summary>
        /// マップ生成時に用いているのでイベントの進行度を表すIdではない
        /// </summary>
        public static int StageId
        {
            get { return stageId; }
            set { stageId = value; }
        }

        #region Story

        public static int WorldId
        {
            get { return worldId; }
        }

        public static int StageIndex
        {
            get { return stageIndex; }
        }

        /// <summary>
        /// Clearing QR mode here also calls FileUtil.DeleteOriginalSticker, so entering story mode
        /// runs that call too.
        /// </summary>
        public static void ReadyToStoryGameMode(int _worldId, int _stageIndex, int _stageId)
        {
            worldId = _worldId;
            stageIndex = _stageIndex;
            stageId = _stageId;

            ClearChallengeGameMode();
            ClearQrGameMode();
        }

        public static void ClearStoryGameMode()
        {
            // worldId is reset to -1, so after this call GuessGameMode no longer reports Story.
            worldId = -1;
            stageId = 0;
            stageIndex = -1;
        }

        /// <summary>
        /// Stage indexes 4 and above are hard and 0–3 are easy. An index of -1, as set after
        /// ClearStoryGameMode, is neither.
        /// </summary>
        public static bool IsHardModeStage(int stageIndex)
        {
            return 4 <= stageIndex;
        }

        public static bool IsHardModeStage()
        {
            return IsHardModeStage(stageIndex);
        }

        public static bool IsEasyModeStage(int stageIndex)
        {
            return 0 <= stageIndex && stageIndex < 4;
        }

        public static bool IsEasyModeStage()
        {
            return IsEasyModeStage(stageIndex);
        }
        #endregion

        #region Challenge
        public static int ChallengeCharId
        {
            get { return challengeCharId; }
        }

        /// <summary>
        /// Resets story state to worldId -1 and stageIndex -1 and clears QR state, so GuessGameMode
        /// reports Challenge unless the id is negative.
        /// </summary>
        public static void ReadyToChallengeGameMode(int _challengeCharId)
        {
            challengeCharId = _challengeCharId;

            ClearStoryGameMode();
            ClearQrGameMode();
        }

        public static void ClearChallengeGameMode()
        {
            challengeCharId = -1;
        }
        #endregion

        #region QR
        public static QrStageData QrStageData
        {
            get { return qrStageData; }
        }


        public static Texture2D QrImage
        {
            get { return qrImage; }
        }

        /// <summary>
        /// Also overwrites the global character with charId. image is optional and stays null when
        /// omitted.
        /// </summary>
        public static void ReadyToQrGameMode(QrStageData _qrStageData, int charId, Texture2D image = null)
        {
            qrStageData = _qrStageData;
            qrImage = image;
            character = charId;

            ClearStoryGameMode();
            ClearChallengeGameMode();
        }

        /// <summary>
        /// Keeps the current global character.
        /// </summary>
        public static void ReadyToQrGameMode(QrStageData _qrStageData)
        {
            ReadyToQrGameMode(_qrStageData, character);
        }

        /// <summary>
        /// qrImage is set to null here, not destroyed.
        /// </summary>
        public static void ClearQrGameMode()
        {
            qrStageData = null;
            qrImage = null;

            FileUtil.DeleteOriginalSticker();
        }
        #endregion

        /// <summary>
        /// Afterwards GuessGameMode returns Unknown.
        /// </summary>
        public static void ClearStage()
        {
            ClearStoryGameMode();
            ClearChallengeGameMode();
            ClearQrGameMode();
        }

        public static void Init()
        {
            InitFlags();
            ClearMapStatus();
        }

        public static void InitFlags()
        {
            isPause = false;
            isGameEnd = false;
            isGameOver = false;
            isRunningDebugMenu = false;
            isNewStage = false;
            isWorldClear = false;
        }

        /// <summary>
        /// Only the has-flags are reset; startX/startY and goalLineX/goalLineY keep their old
        /// values, so readers must check hasStart and hasGoalLine first.
        /// </summary>
        public static void ClearMapStatus()
        {
            hasStart = false;
            hasGoalLine = false;

            playerPos = Vector3.zero;
            playerMinPos = Vector3.zero;
            playerMaxPos = Vector3.zero;
        }

        /// <summary>
        /// Integer grid coordinates are stored as floats and mark that a start exists.
        /// </summary>
        public static void SetStart(int x, int y)
        {
            hasStart = true;
            startX = x;
            startY = y;
        }

        public static void SetGoal(int x, int y)
        {
            hasGoalLine = true;
            goalLineX = x;
            goalLineY = y;
        }
    }
}
