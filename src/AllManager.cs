using System.Collections.Generic;

/// <summary>
/// 全局数据: the game's shared state. The first block is saved to Json.json by StartUI; the values
/// here are those of a first launch.
/// </summary>
public class AllManager
{
    public static int playerGold = 0;
    public static List<bool> mapLockList = new List<bool>();
    public static int signinDayNum = 0;
    public static int day = 0;
    public static bool isMaySignin = true;
    public static bool isPlayAudio = true;
    public static bool isPlayShake = true;
    // Seven skins and seven pedestals for sale (item 0 of each list is free); true = locked.
    public static bool[] siknLockArr = { true, true, true, true, true, true, true };
    public static bool[] pedestalLockArr = { true, true, true, true, true, true, true };
    public static int tornadoNum = 1;
    public static int pedNum = 0;
    public static string playerName = "玩家";
    public static bool isShowImage = false;
    public static int addGold500Cuont = 0;
    public static int addGold1000Count = 0;

    // Not saved. The Android side sets adNum to its ad mode, 1, 2 or 3; 0 shows no ads.
    public static int adNum = 0;
    public static int StartPanelOpenCount = 0;
    public static int SelectPanelOpenCount = 0;
    public static string[] enemyNameArray = { "小明", "阿强", "Tom", "Lucy" };
    public static string[] sensitivityArray = { "管理员", "admin", "GM" };
}
