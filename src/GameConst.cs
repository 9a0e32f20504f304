/*
 * Shared constants for drawing sizes and game rules, all read as static GameConst members with no
 * instance state.
 */
using UnityEngine;
public class GameConst {
    #region param of drawing
    public const int AlbumPhotoMax = 120;
    public const int QrImageMax = 100;
    public const int StagePhotoMax = 10;

    /// <summary>
    /// Holds the same 856 by 676 size as StageQrImageWidth and StageQrImageHeight below, so
    /// changing one set without the other makes them disagree.
    /// </summary>
    public static readonly Vector2 StageQrImageSize = new Vector2(856, 676);

    public const string HashTag = "#ころこれ";

    /// <summary>
    /// 246 by 164 matches the region AlbumPhotoTaker crops from its render texture when it takes a
    /// photo.
    /// </summary>
    public const int PhotoImageWidth = 246;
    public const int PhotoImageHeight = 164;
    public const int PostPhotoImageWidth = 300;
    public const int PostPhotoImageHeight = 300;
    public const int StageQrImageWidth = 856;
    public const int StageQrImageHeight = 676;
    public const int OriginalStickerImageWidth = 256;
    public const int OriginalStickerImageHeight = 256;
    public const int MapCubeWidth = 21;
    public const int MapCubeHeight = 20;

    public const int StageQrStickerOffsetX = 33;
    public const int StageQrStickerOffsetY = 32;
    public const int StageQrImageOffset = 32;
    #endregion

    #region param of game
    public const int MaxContinueCountByCoin = 3;
    public const int MaxContinueCountByMovie = 3;
    public const int PlayerMovableWidth = 5;
    public const float GameShortBlankTime = 2f;
    public const float GameLongBlankTime = 4f;
    public const float GameSlowModeTime = 10f;
    public const float GameInvincibleTime = 10f;
    #endregion
}
