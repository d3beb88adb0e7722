using System.Collections.Generic;

/// <summary>
/// 存档数据: what StartUI writes to Json.json through LitJson and reads back, one field for each
/// saved AllManager field.
/// </summary>
public class Save
{
    public int Save_playerGold;
    public List<bool> Save_mapLockList;
    public int Save_signinDayNum;
    public int Save_day;
    public bool Save_isMaySignin;
    public bool Save_isPlayAudio;
    public bool Save_isPlayShake;
    public bool[] Save_siknLockArr;
    public bool[] Save_pedestalLockArr;
    public int Save_tornadoNum;
    public int Save_pedNum;
    public string Save_playerName;
    public bool Save_isShowImage;
    public int Save_addGold500Cuont;
    public int Save_addGold1000Count;
}
