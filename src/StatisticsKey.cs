/// <summary>
/// Holds string constants for analytics. C_ constants name categories and E_ constants name events,
/// grouped into regular and special categories and into special, hint, clock, music, difficulty,
/// game-end, connection and common-result events. Each value is usually its constant name in lower
/// case, though C_ONLINE_DISCONNCT and C_ONLINE_EXITROOM differ from theirs. VERSION is kept as a
/// string. Because these are const, their values are copied into calling code at compile time, so a
/// changed value reaches callers only when they are rebuilt.
/// </summary>
public class StatisticsKey
{

    /// <summary>
    /// 版本号： 20
    /// </summary>
    public const string VERSION = "20";

    /////---------分类接口---------//
    ////常规分类
    public const string C_SYSTEM = "c_system";
    public const string C_BATTLE = "c_battle";
    public const string C_RESULT = "c_result";
    public const string C_AD = "c_ad";
    ////特殊接口
    public const string C_NEW = "c_new";  //唯一新用户接口
    public const string C_NEW_USER = "c_new_user";    //人头——新增用户
    public const string C_OLD_USER = "c_old_user";    //人头——旧用户
    public const string C_NEW_ONLINE = "c_new_online";  //在线——新用户
    public const string C_CREATE_ROOM = "c_create_room";   //在线——创建房间
    public const string C_ENTER_ROOM = "c_enter_room";   //在线——进入房间
    public const string C_ENTER_ROOM_INVALID = "c_enter_room_invalid";  //在线——未知房间号
    public const string C_LOAD = "c_load";  //存档——关卡
    public const string C_ENTER = "c_enter";    //存档——方块
    public const string C_DEBUG = "c_debug";    //debug分类，某个需求
    public const string C_LOAD_AD_CONFIG = "c_load_ad_config";    //广告配置表
    public const string C_MORE_DIFF = "c_more_diff"; //电量续航对比测试
    public const string C_CONNECT = "c_connect"; //联网行为统计
    public const string C_ONLINE_DISCONNCT = "c_online_disconnect"; //在线模式  掉线统计
    public const string C_ONLINE_EXITROOM = "c_online_exit_room"; //在线模式  掉线统计
    public const string C_HINT_MOVE = "c_hint_move"; //提示移动统计


    /////-----------公共接口------------//
    ////特殊
    public const string E_OPEN_OUTLOG = "e_open_outlog";  //开启追查数据log
    public const string E_NEW = "e_new";    //唯一新用户接口
    public const string E_NEW_FIRST = "e_new_first"; //安装之后第一次启动游戏
    public const string E_PLAY_1S = "e_play_1s";    //玩够1秒计入启动数
    public const string E_LOAD = "e_load";  //存盘读盘，读盘
    public const string E_LOAD_FOR_REPLAY = "e_load_for_replay";  //存盘读盘，读盘用于回放
    public const string E_SAVE = "e_save";  //存盘读盘，存盘
    public const string E_REPLAY = "e_replay";  //回放统计
    public const string E_FULL_AD = "e_full_ad";    //全屏广告（进入游戏播放的第一个广告）
    public const string E_FULL_AD_REFUSE = "e_full_ad_refuse";  //全屏广告（拒绝安装）
    public const string E_FULL_AD_RECOMMAND = "e_full_ad_recommand";    //全屏广告（广告推荐）
    public const string E_NATIVE_AD = "e_native_ad";    //原生广告位,随机播放广告
    public const string E_USER_MOVE_CHESS_FIRST = "e_user_move_chess_first";    //用户移动方块的第一次数据
    public const string E_PLAYER_ENTER_COUNT = "e_player_enter_count";    //用户多次进入游戏统计-------如4次以上
    /////温馨提示
    public const string E_ENABLE_HINT = "e_enable_hint";    //开启温馨提示
    public const string E_DISABLE_HINT = "e_disable_hint";  //关闭温馨提示
    public const string E_SET_GAME_TIMMER = "e_set_game_timmer";    //设置游戏计时器
    public const string E_ENTER_SETTING = "e_enter_setting";    //进入设置页面
    /////计时器
    public const string E_ENABLE_CLOCK = "e_enable_clock";  //开启计时器
    public const string E_DISABLE_CLOCK = "e_disable_clock";    //关闭计时器
    /////音乐
    public const string E_ENABLE_SOUND = "e_enable_sound";  //开启游戏音乐
    public const string E_DISABLE_SOUND = "e_disable_sound";    //关闭游戏音乐
    /////难度设置
    public const string E_SET_VERY_WEAK = "e_set_very_weak"; //很弱
    public const string E_SET_WEAK = "e_set_weak";  //有点弱
    public const string E_SET_NORMAL = "e_set_normal";  //正常
    public const string E_SET_STRONG = "e_set_strong";  //强
    public const string E_SET_ULTIMATE = "e_set_ultimate";  //巅峰
    /////游戏结束
    public const string E_UNDO = "e_undo";
    public const string E_CHANGE = "e_change";
    public const string E_REDO = "e_redo";
    /////联网行为统计
    public const string E_CONNECT = "e_connect";

    ////--------通用行为------//

    public const string E_NORMAL_END_WIN = "e_normal_end_win";
    public const string E_NORMAL_END_LOSE = "e_normal_end_lose";
    public const string E_NORMAL_END_DRAW = "e_normal_end_draw";

}
