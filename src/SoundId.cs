/// <summary>
/// Names each sound resource path as a constant and repeats all of them in the all array. Every
/// constant's name is exactly the part of its value after sound/, so a name and its path convert
/// into each other by adding or removing that prefix. Music paths start with bgm_ and effect paths
/// with se_.
/// </summary>
public static class SoundId
{
    /// <summary>
    /// The nine bgm_ entries sort before every se_ entry, so they are the first nine items of all.
    /// </summary>
    public const string bgm_edit = "sound/bgm_edit";
    public const string bgm_home = "sound/bgm_home";
    public const string bgm_main = "sound/bgm_main";
    /// <summary>
    /// bgm_main and bgm_main01 to bgm_main03 are four separate paths.
    /// </summary>
    public const string bgm_main01 = "sound/bgm_main01";
    public const string bgm_main02 = "sound/bgm_main02";
    public const string bgm_main03 = "sound/bgm_main03";
    public const string bgm_minigame = "sound/bgm_minigame";
    public const string bgm_play = "sound/bgm_play";
    public const string bgm_title = "sound/bgm_title";
    public const string se_ashiba = "sound/se_ashiba";
    public const string se_ball = "sound/se_ball";
    public const string se_bump = "sound/se_bump";
    public const string se_cancel = "sound/se_cancel";
    /// <summary>
    /// Car sounds are numbered 00 to 09 with two digits, and only 00, 02 and 08 also have a _2
    /// variant. Code building these names from a number must pad to two digits and cannot assume a
    /// _2 form exists for the others.
    /// </summary>
    public const string se_car_00 = "sound/se_car_00";
    public const string se_car_00_2 = "sound/se_car_00_2";
    public const string se_car_01 = "sound/se_car_01";
    public const string se_car_02 = "sound/se_car_02";
    public const string se_car_02_2 = "sound/se_car_02_2";
    public const string se_car_03 = "sound/se_car_03";
    public const string se_car_04 = "sound/se_car_04";
    public const string se_car_05 = "sound/se_car_05";
    public const string se_car_06 = "sound/se_car_06";
    public const string se_car_07 = "sound/se_car_07";
    public const string se_car_08 = "sound/se_car_08";
    public const string se_car_08_2 = "sound/se_car_08_2";
    public const string se_car_09 = "sound/se_car_09";
    public const string se_chakuti = "sound/se_chakuti";
    public const string se_charge = "sound/se_charge";
    public const string se_clear = "sound/se_clear";
    public const string se_coin = "sound/se_coin";
    public const string se_crane = "sound/se_crane";
    public const string se_down = "sound/se_down";
    public const string se_fall = "sound/se_fall";
    public const string se_found = "sound/se_found";
    public const string se_gameover = "sound/se_gameover";
    public const string se_goal = "sound/se_goal";
    public const string se_gorogoro = "sound/se_gorogoro";
    /// <summary>
    /// The humikiri and train numbers follow straight after the word, while miss and world put an
    /// underscore before the digits, so one formatting rule does not fit all numbered sounds.
    /// </summary>
    public const string se_humikiri00 = "sound/se_humikiri00";
    public const string se_humikiri01 = "sound/se_humikiri01";
    public const string se_humikiri02 = "sound/se_humikiri02";
    public const string se_humikiri03 = "sound/se_humikiri03";
    public const string se_item = "sound/se_item";
    public const string se_keihin = "sound/se_keihin";
    public const string se_kettei = "sound/se_kettei";
    public const string se_korokoro = "sound/se_korokoro";
    public const string se_load = "sound/se_load";
    public const string se_max = "sound/se_max";
    public const string se_menu = "sound/se_menu";
    public const string se_minigame = "sound/se_minigame";
    public const string se_miss_00 = "sound/se_miss_00";
    public const string se_miss_01 = "sound/se_miss_01";
    public const string se_miss_02 = "sound/se_miss_02";
    public const string se_miss_03 = "sound/se_miss_03";
    public const string se_mushroom = "sound/se_mushroom";
    public const string se_no = "sound/se_no";
    public const string se_nodamage = "sound/se_nodamage";
    public const string se_page = "sound/se_page";
    public const string se_rakka = "sound/se_rakka";
    public const string se_ready = "sound/se_ready";
    public const string se_record = "sound/se_record";
    public const string se_river = "sound/se_river";
    public const string se_satuei = "sound/se_satuei";
    /// <summary>
    /// se_shake_2 is the only _2 variant outside the car group.
    /// </summary>
    public const string se_shake = "sound/se_shake";
    public const string se_shake_2 = "sound/se_shake_2";
    public const string se_slow = "sound/se_slow";
    public const string se_stage = "sound/se_stage";
    public const string se_start = "sound/se_start";
    public const string se_symbol = "sound/se_symbol";
    public const string se_title = "sound/se_title";
    public const string se_train00 = "sound/se_train00";
    public const string se_wind = "sound/se_wind";
    public const string se_world_00 = "sound/se_world_00";
    public const string se_world_01 = "sound/se_world_01";

    /// <summary>
    /// Lists all 73 paths as literal strings, in the same order as the constants above. The list is
    /// kept by hand, so any change to a constant has to be copied here.
    /// </summary>
    public static readonly string[] all = new string[]{"sound/bgm_edit","sound/bgm_home","sound/bgm_main","sound/bgm_main01","sound/bgm_main02","sound/bgm_main03","sound/bgm_minigame","sound/bgm_play","sound/bgm_title","sound/se_ashiba","sound/se_ball","sound/se_bump","sound/se_cancel","sound/se_car_00","sound/se_car_00_2","sound/se_car_01","sound/se_car_02","sound/se_car_02_2","sound/se_car_03","sound/se_car_04","sound/se_car_05","sound/se_car_06","sound/se_car_07","sound/se_car_08","sound/se_car_08_2","sound/se_car_09","sound/se_chakuti","sound/se_charge","sound/se_clear","sound/se_coin","sound/se_crane","sound/se_down","sound/se_fall","sound/se_found","sound/se_gameover","sound/se_goal","sound/se_gorogoro","sound/se_humikiri00","sound/se_humikiri01","sound/se_humikiri02","sound/se_humikiri03","sound/se_item","sound/se_keihin","sound/se_kettei","sound/se_korokoro","sound/se_load","sound/se_max","sound/se_menu","sound/se_minigame","sound/se_miss_00","sound/se_miss_01","sound/se_miss_02","sound/se_miss_03","sound/se_mushroom","sound/se_no","sound/se_nodamage","sound/se_page","sound/se_rakka","sound/se_ready","sound/se_record","sound/se_river","sound/se_satuei","sound/se_shake","sound/se_shake_2","sound/se_slow","sound/se_stage","sound/se_start","sound/se_symbol","sound/se_title","sound/se_train00","sound/se_wind","sound/se_world_00","sound/se_world_01"};
}
