/*
 * Seven-day sign-in panel driven by AllManager.signinDayNum and isMaySignin. Start marks earlier
 * days as signed and highlights the current day. If today's sign-in is already done, it highlights
 * the previous day instead, wrapping to the last child, and then sets the buttons. OnSigninButton
 * and DoubleAward both mark the day, advance signinDayNum (wrapping to 0 at 7), add the day's
 * AwayGoldText value (doubled in DoubleAward) and save through StartUI. OnDoubleSigninButton
 * itself grants nothing; it only calls ShowGG with "2".
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
public class SigninPanel : MonoBehaviour {

    public static SigninPanel _instance;
    public Text playerGoldCount_Text;
    public Transform days;
    /// <summary>
    /// Set in Start to the child at signinDayNum. It is not moved when signinDayNum advances.
    /// </summary>
    private Transform CurrentDay;

    public GameObject signinButton;
    public GameObject doubleSigninButton;
    public GameObject yetSigninImage;
    public GameObject signinOkImg;

    private void Awake()
    {
        _instance = this;
    }
 
    void Start()
    {
        for (int i = 0; i < days.childCount; i++)
        {
            if (i == AllManager.signinDayNum)
            {
                CurrentDay = days.GetChild(i);
                if (AllManager.isMaySignin)
                {
                    CurrentDay.GetChild(0).gameObject.SetActive(true);
                }
                else
                {
                    // Already signed today, so the previous day is highlighted. At index 0 this
                    // wraps to the last child. Example: with 7 children and signinDayNum 0, child
                    // 6 is highlighted.
                    days.GetChild(i == 0 ? days.childCount - 1 : i - 1).GetChild(0).gameObject.SetActive(true);
                }
            }
            // Every day before signinDayNum shows its signed mark.
            if (i < AllManager.signinDayNum)
                days.GetChild(i).transform.Find("signinOkImg").gameObject.SetActive(true);
        }
        SetSigninButton();

    }

    private void OnEnable()
    {
        signinOkImg.SetActive(false);
    }

    public void OnCloseButton()
    {
        StartUI._instance.goldEffect.gameObject.SetActive(true);
        StartUI._instance.lightningEffect.gameObject.SetActive(true);
        AudioManager._instance.ButtonAudio_Play();
        gameObject.SetActive(false);
    }
    public void OnSigninButton()
    {
        AudioManager._instance.ButtonAudio_Play();
        AllManager.isMaySignin = false;
        CurrentDay.transform.Find("signinOkImg").gameObject.SetActive(true);
        AllManager.signinDayNum++;
        // Example: signing at day index 6 gives 7, which wraps to 0.
        if (AllManager.signinDayNum >= 7)
        {
            AllManager.signinDayNum = 0;
        }
        // The reward comes from the day's AwayGoldText label, which must parse as an int.
        AllManager.playerGold += int.Parse(CurrentDay.Find("AwayGoldText").GetComponent<Text>().text);
        playerGoldCount_Text.text = AllManager.playerGold.ToString();
        SetSigninButton();
        signinOkImg.SetActive(true);
        StartUI._instance.SaveJson();

    }
    /// <summary>
    /// 双倍领取
    /// </summary>
    public void OnDoubleSigninButton()
    {
        AudioManager._instance.ButtonAudio_Play();
        print("双倍签到广告");
        using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("ShowGG", "2");
            }
        }
    }

    public void DoubleAward()
    {
        // Grants only while sign-in is still allowed, so repeated calls give the doubled reward at
        // most once.
        if (AllManager.isMaySignin)
        {
            AllManager.isMaySignin = false;
            CurrentDay.transform.Find("signinOkImg").gameObject.SetActive(true);
            AllManager.signinDayNum++;
            if (AllManager.signinDayNum >= 7)
            {
                AllManager.signinDayNum = 0;
            }

            AllManager.playerGold += int.Parse(CurrentDay.Find("AwayGoldText").GetComponent<Text>().text) * 2;
            playerGoldCount_Text.text = AllManager.playerGold.ToString();
            SetSigninButton();
            signinOkImg.SetActive(true);
            StartUI._instance.SaveJson();
        }
    }

    /// <summary>
    /// 将不同的签到状态赋予不同的签到状态图片
    /// </summary>
    private void SetSigninButton()
    {
        if (AllManager.isMaySignin)
        {
            signinButton.SetActive(true);
            // The double button is only switched when adNum is 2 or 3. Otherwise its active state
            // is left as it is.
            if (AllManager.adNum == 2 || AllManager.adNum == 3)
            {
                doubleSigninButton.SetActive(true);
            }
            yetSigninImage.SetActive(false);
        }
        else
        {
            signinButton.SetActive(false);
            if (AllManager.adNum == 2 || AllManager.adNum == 3)
            {
                doubleSigninButton.SetActive(false);
            }
            yetSigninImage.SetActive(true);
        }
    }
}
