/*
 * Runs the start screen. Awake loads the saved game into AllManager's static fields through
 * LoadJson and SetSaveData, resets the daily counters when the calendar day has changed, and
 * writes the result back with SaveJson. Start and SetJlButtonActivity show or hide the extra
 * buttons from those counters and from AllManager.adNum. OnEnable and OnStartGameButton count
 * panel openings and, on some counts, call ShowGG on the current Android activity. The remaining
 * handlers open child panels, and most state changes end with SaveJson so the file keeps up with
 * AllManager.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class StartUI : MonoBehaviour
{
    /// <summary>
    /// Set to this component in Awake. Awake, Start and OnStartGameButton also reach their own
    /// members through it.
    /// </summary>
    public static StartUI _instance;

    private Transform bg_Panel;
    public GameObject managerClass;
    public Text playerGold_Text;
    public GameObject settingPanel;
    public GameObject signinPanel;
    public GameObject helpCenterPanel;
    public GameObject shopPanel;
    public GameObject rain, snow;  

    /// <summary>
    /// Name entry field. Start fills it from AllManager.playerName, and OnStartGameButton reads it
    /// back.
    /// </summary>
    public InputField inptuField;
    /// <summary>
    /// Found in Start under the input field's child named "Placeholder", and kept equal to the
    /// typed text by Update.
    /// </summary>
    [HideInInspector]
    public Text Placeholder_Text;

    public GameObject goldEffect;
    public GameObject lightningEffect;
    public AudioSource audioSource;

    
    /// <summary>
    /// Animator on the button wired to OnAdButton. That handler slows it for four seconds.
    /// </summary>
    public Animator adButtonAtr;
    public GameObject mainPanelAdButton;
    public GameObject doubelSiginpanButton;
    public GameObject buySkinFreeGoldButton;
    public GameObject buyPedFreeGoldButton;
    /// <summary>
    /// When the free gold buttons are hidden, these three transforms have their local x set to 0
    /// and keep their y.
    /// </summary>
    public Transform  buySkinOkButton;
    public Transform buyPedOkButton;
    public Transform siginpanButton;

    
    private void Awake()
    {

        // Set before SetManager and LoadJson, so the _instance.SaveJson call later in Awake
        // already refers to this object.
        _instance = this;
        // Must run before anything else looks up ManagerClass by name.
        SetManager();
        // Loads before the day check, so the check compares against the saved day and not a
        // default.
        LoadJson();
        // day holds the date as a count of days, so a return on the same day of a later month is a
        // new day too.
        int today = (System.DateTime.Today - System.DateTime.MinValue).Days;
        // For example, a saved day of 738000 and a today of 738001 unlock sign-in again and zero
        // both gold counters. A return on the same day changes nothing and skips the save.
        if (AllManager.day != today)
        {
            AllManager.isMaySignin = true;
            AllManager.day = today;
            AllManager.addGold500Cuont = 0;
            AllManager.addGold1000Count = 0;
            // A seven-day sign-in run starts over only on the first launch of a new day after it
            // was reached.
            if (AllManager.signinDayNum >= 7)
            {
                AllManager.signinDayNum = 0;
            }
            _instance.SaveJson();
        }

    }

    // Start is called before the first frame update
    void Start()
    {

        // Uses the same limits of 5 and 3 as SetJlButtonActivity, but these tests are exact
        // matches, not "at least".
        if (AllManager.addGold500Cuont == 5)
        {
            mainPanelAdButton.SetActive(false);
        }
        if(AllManager.addGold1000Count == 3)
        {
            _instance.buyPedFreeGoldButton.SetActive(false);
            _instance.buySkinFreeGoldButton.SetActive(false);
            // Moving each OK button's x to 0 fills the gap left by the hidden free gold button
            // beside it.
            _instance.buySkinOkButton.localPosition = new Vector3(0, _instance.buySkinOkButton.localPosition.y, 0);
            _instance.buyPedOkButton.localPosition = new Vector3(0, _instance.buyPedOkButton.localPosition.y, 0);
        }
        // Range with int bounds excludes the upper bound, so count is 1, 2 or 3 with equal odds: 1
        // shows no weather, 2 rain and 3 snow.
        int count = UnityEngine.Random.Range(1, 4);
        if(count == 2)
        {
            rain.SetActive(true);
        }
        else if(count == 3)
        {
            snow.SetActive(true);
        }
      
        if (AllManager.isPlayAudio == true)
        {
            audioSource.Play();
            // Looks the object up by name, and GameObject.Find only returns active objects. If
            // none is named ManagerClass, GetComponent is called on null and throws.
            GameObject.Find("ManagerClass").GetComponent<AudioSource>().enabled = true;
        }
        else
        {
            audioSource.Pause();
        }

        playerGold_Text.text = AllManager.playerGold.ToString();
        bg_Panel = transform.Find("Bg_Panel");
        inptuField.text = AllManager.playerName;
        // Start runs after the first OnEnable and before the first Update, so Update never sees
        // this field unset.
        Placeholder_Text = inptuField.transform.Find("Placeholder").GetComponent<Text>();
        Placeholder_Text.text = AllManager.playerName;

        print(AllManager.playerName);
    }

    /// <summary>
    /// Chooses button visibility from adNum. Values 2 and 3 show the buttons, limited by the day's
    /// counters: the main button while addGold500Cuont is below 5, the shop buttons while
    /// addGold1000Count is below 3. Any other adNum hides them all and centres the three remaining
    /// buttons.
    /// </summary>
    public void SetJlButtonActivity()
    {
        if (AllManager.adNum == 2 || AllManager.adNum == 3)
        {
            
            print("显示激励按钮");
            if (AllManager.addGold500Cuont < 5)
            {
                mainPanelAdButton.SetActive(true);
            }
            else
            {
                mainPanelAdButton.SetActive(false);
            }
            
            doubelSiginpanButton.SetActive(true);
            if(AllManager.addGold1000Count < 3)
            {
                buySkinFreeGoldButton.SetActive(true);
                buyPedFreeGoldButton.SetActive(true);
            }
            else
            {
                buySkinFreeGoldButton.SetActive(false);
                buyPedFreeGoldButton.SetActive(false);
            }
            
        }
        else
        {
            mainPanelAdButton.SetActive(false);
            doubelSiginpanButton.SetActive(false);
            buySkinFreeGoldButton.SetActive(false);
            buyPedFreeGoldButton.SetActive(false);
           buySkinOkButton.localPosition = new Vector3(0, buySkinOkButton.localPosition.y, 0);
           buyPedOkButton.localPosition = new Vector3(0, buyPedOkButton.localPosition.y, 0);
           siginpanButton.localPosition = new Vector3(0, siginpanButton.localPosition.y, 0);
        }
    }

    /// <summary>
    /// Unity calls this after Awake and again on each re-enable, and StartPanelOpenCount counts
    /// every call. The first enable skips SetJlButtonActivity and never reaches ShowGG. With adNum
    /// 1 or 2 the call happens on even counts, for example the 2nd and 4th enables. With adNum 3 it
    /// happens on every enable after the first.
    /// </summary>
    void OnEnable()
    {
        AllManager.StartPanelOpenCount++;
        if (AllManager.StartPanelOpenCount>1)
        {
            SetJlButtonActivity();
        }
        if (AllManager.adNum == 1 || AllManager.adNum == 2)
        {
            if (AllManager.StartPanelOpenCount % 2 == 0)
            {
                print("主界面两次弹出");
                using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject activity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        activity.Call("ShowGG", "1");
                    }
                }

            }
        }
        if (AllManager.adNum == 3 && AllManager.StartPanelOpenCount!=1)
        {
            print("主界面一次弹出");
            using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("ShowGG", "1");
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Compares the shown text with the formatted gold every frame, so changes made to
        // AllManager.playerGold anywhere appear without a callback.
        if (playerGold_Text.text != AllManager.playerGold.ToString())
        {
            playerGold_Text.text = AllManager.playerGold.ToString();
        }
        if (Placeholder_Text.text != inptuField.text)
        {
            Placeholder_Text.text = inptuField.text;
        }
    }

    //进入选择界面
    public void OnStartGameButton()
    {
        // The name is only checked when it differs from the stored one, so an unchanged name goes
        // straight on.
        if (AllManager.playerName != inptuField.text)
        {
            string yourName = inptuField.text;
            // Each rejected check puts a MsgResult_Panel clone under this object, sets its Text
            // child, destroys it after 2.5 seconds, and returns without opening the select panel
            // or saving.
            if (yourName.Length > 7)
            {
                GameObject mesPanel = Resources.Load("UI/MsgResult_Panel") as GameObject;
                GameObject mesClone = Instantiate(mesPanel, transform);
                mesClone.transform.Find("Text").GetComponent<Text>().text = "昵称过长";
                Destroy(mesClone, 2.5f);
                return;
            }
            // Equals compares whole strings, so only an exact match with an entry is rejected, not
            // a name that merely contains it.
            for (int i = 0; i < AllManager.enemyNameArray.Length; i++)
            {
                if (yourName.Equals(AllManager.enemyNameArray[i]))
                {
                    GameObject mesPanel = Resources.Load("UI/MsgResult_Panel") as GameObject;
                    GameObject mesClone = Instantiate(mesPanel, transform);
                    mesClone.transform.Find("Text").GetComponent<Text>().text = "此昵称已被使用";
                    Destroy(mesClone, 2.5f);
                    return;
                }
            }
            for (int i = 0; i < AllManager.sensitivityArray.Length; i++)
            {
                if (yourName.Equals(AllManager.sensitivityArray[i]))
                {
                    GameObject mesPanel = Resources.Load("UI/MsgResult_Panel") as GameObject;
                    GameObject mesClone = Instantiate(mesPanel, transform);
                    mesClone.transform.Find("Text").GetComponent<Text>().text = "含有敏感词汇";
                    Destroy(mesClone, 2.5f);
                    return;
                }
            }
            // Only the ASCII space is tested here. The empty check comes last, so an empty name
            // passes the earlier checks unless an array holds an empty string.
            if (yourName.IndexOf(" ") >= 0)
            {
                GameObject mesPanel = Resources.Load("UI/MsgResult_Panel") as GameObject;
                GameObject mesClone = Instantiate(mesPanel, transform);
                mesClone.transform.Find("Text").GetComponent<Text>().text = "不能含有空格";
                Destroy(mesClone, 2.5f);
                return;
            }
            if (yourName == String.Empty)
            {
                GameObject mesPanel = Resources.Load("UI/MsgResult_Panel") as GameObject;
                GameObject mesClone = Instantiate(mesPanel, transform);
                mesClone.transform.Find("Text").GetComponent<Text>().text = "名字不能为空";
                Destroy(mesClone, 2.5f);
                return;
            }
            AllManager.playerName = yourName;
        }
        AudioManager._instance.TeatAudio_Play();
        // A select panel that already exists is reused by resetting its animator rather than
        // creating a second clone.
        if (transform.Find("Select_Panel(Clone)") != null)
        {
            lightningEffect.SetActive(false);
            SelectGrid._instance.atr.SetInteger("SelectPanel", 0);
            SelectGrid._instance.playerGoldCount_Text.text = AllManager.playerGold.ToString();
            // Counted on both the reuse path and the create path, so the modulo tests below see
            // every opening.
            AllManager.SelectPanelOpenCount++;
            if (AllManager.adNum == 1 || AllManager.adNum == 2)
            {
                // With adNum 1 or 2, the 3rd, 6th and later multiples of three call ShowGG. Only
                // this reuse path also has the every-second-opening rule for adNum 3.
                if (AllManager.SelectPanelOpenCount % 3 == 0)
                {
                    print("选择界面3次弹出");
                    using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        using (AndroidJavaObject activity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            activity.Call("ShowGG", "1");
                        }
                    }
                }
            }
            if (AllManager.adNum == 3)
            {
                if (AllManager.SelectPanelOpenCount % 2 == 0)
                {
                    print("选择界面2次弹出");
                    using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                    {
                        using (AndroidJavaObject activity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            activity.Call("ShowGG", "1");
                        }
                    }
                }
            }
            _instance.SaveJson();
            return;
        }
        lightningEffect.SetActive(false);
        // Instantiate names the copy "Select_Panel(Clone)", which is the name the Find above looks
        // for on the next press.
        GameObject selectPanel = Resources.Load("UI/Select_Panel") as GameObject;
        GameObject selectClone = Instantiate(selectPanel, transform);
        // Uses SelectGrid._instance right after Instantiate, so it depends on Awake in the new
        // panel setting that field during Instantiate.
        SelectGrid._instance.playerGoldCount_Text.text = AllManager.playerGold.ToString();
        
        AllManager.SelectPanelOpenCount++;
        if (AllManager.adNum == 1 || AllManager.adNum == 2)
        {
            if (AllManager.SelectPanelOpenCount % 3 == 0)
            {
                print("选择界面3次弹出");
                using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject activity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        activity.Call("ShowGG", "1");
                    }
                }
            }
        }
        _instance.SaveJson();
    }

    /// <summary>
    /// The panel buttons share one pattern: hide the lightning and gold effects, play the button
    /// sound, then activate their panel.
    /// </summary>
    public void OnSingIn()
    {
        lightningEffect.SetActive(false);
        goldEffect.gameObject.SetActive(false);
        AudioManager._instance.ButtonAudio_Play();
        signinPanel.SetActive(true);
    }
    //帮助中心按钮
    public void OnHelpCenterButton()
    {
        lightningEffect.SetActive(false);
        goldEffect.gameObject.SetActive(false);
        AudioManager._instance.ButtonAudio_Play();
        helpCenterPanel.SetActive(true);
    }
    //商店按钮
    public void OnShopButton()
    {
        lightningEffect.SetActive(false);
        goldEffect.gameObject.SetActive(false);
        AudioManager._instance.ButtonAudio_Play();
        shopPanel.SetActive(true);
    }
    //广告按钮
    public void OnAdButton()
    {
        AudioManager._instance.ButtonAudio_Play();
        print("双倍签到广告");
        using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Passes "3", where every other ShowGG call in this class passes "1".
                activity.Call("ShowGG", "3");
            }
        }
        adButtonAtr.speed = 0.1f;
        // Invoke finds the method by its name string, so renaming ReturnAdButtonAtrSpeed leaves
        // the animator at 0.1 with no compile error.
        Invoke("ReturnAdButtonAtrSpeed", 4);
    }

    private void ReturnAdButtonAtrSpeed()
    {
        adButtonAtr.speed = 1;
    }

    public void OnSettingButton()
    {
        lightningEffect.SetActive(false);
        goldEffect.gameObject.SetActive(false);
        AudioManager._instance.ButtonAudio_Play();
        settingPanel.SetActive(true);

    }

    private void SetManager()
    {
        // Find skips inactive objects, so a manager kept alive from an earlier load is found. The
        // inactive managerClass in a reloaded scene then stays inactive, which avoids a second
        // persistent copy.
        if (GameObject.Find("ManagerClass") == null)
        {
            managerClass.SetActive(true);
            DontDestroyOnLoad(managerClass);
        }
    }

    /// <summary>
    /// Lists the same fifteen AllManager fields that SetSaveData restores. A field added to only
    /// one of them is either never written or never read back.
    /// </summary>
    private Save SaveData()
    {
        Save save = new Save
        {
            Save_playerGold = AllManager.playerGold,
            Save_mapLockList = AllManager.mapLockList,
            Save_signinDayNum = AllManager.signinDayNum,
            Save_day = AllManager.day,
            Save_isMaySignin = AllManager.isMaySignin,
            Save_isPlayAudio = AllManager.isPlayAudio,
            Save_isPlayShake = AllManager.isPlayShake,
            Save_siknLockArr = AllManager.siknLockArr,
            Save_pedestalLockArr = AllManager.pedestalLockArr,
            Save_tornadoNum = AllManager.tornadoNum,
            Save_pedNum = AllManager.pedNum,
            Save_playerName = AllManager.playerName,
            Save_isShowImage = AllManager.isShowImage,
            Save_addGold500Cuont = AllManager.addGold500Cuont,
            Save_addGold1000Count = AllManager.addGold1000Count
        };
        return save;
    }

    //存储json数据到文件
    public void SaveJson()
    {
        Save save = SaveData();
        // The save file is a single file in persistentDataPath. Each save is written beside it and
        // then put in its place, so a game closed mid-save keeps the last whole save.
        string dataPath = Application.persistentDataPath + "/Json.json";
        string jData = LitJson.JsonMapper.ToJson(save);
        StreamWriter streamWriter = new StreamWriter(dataPath + ".tmp");
        streamWriter.Write(jData);
        streamWriter.Close();
        if (File.Exists(dataPath))
        {
            // Passing null as the backup path means no backup copy of the old save is kept.
            File.Replace(dataPath + ".tmp", dataPath, null);
        }
        else
        {
            File.Move(dataPath + ".tmp", dataPath);
        }
    }

    //读取文件转换为json再转换为对象
    public void LoadJson()
    {
        string dataPath = Application.persistentDataPath + "/Json.json";
        // A missing file and an unreadable one both leave every AllManager field as it was.
        if (File.Exists(dataPath))
        {
            StreamReader streamReader = new StreamReader(dataPath);
            string jData = streamReader.ReadToEnd();
            streamReader.Close();
            Save save = null;
            try
            {
                // Only LitJson.JsonException is caught. Other exceptions from reading or mapping
                // propagate to Awake.
                save = LitJson.JsonMapper.ToObject<Save>(jData);
            }
            catch (LitJson.JsonException)
            {
                // A save cut short by a crash reads as broken JSON, or as nothing when empty.
            }
            // Without a readable save AllManager keeps its defaults, as with no file.
            if (save != null)
            {
                SetSaveData(save);
                print("读取成功");
            }
        }
        else
        {
            print("没有存储文件");
        }

    }


    /// <summary>
    /// Overwrites all fifteen fields at once, including the day and counters that Awake then
    /// compares with today.
    /// </summary>
    private void SetSaveData(Save save)
    {
        AllManager.playerGold = save.Save_playerGold;
        AllManager.mapLockList = save.Save_mapLockList;
        AllManager.signinDayNum = save.Save_signinDayNum;
        AllManager.day = save.Save_day;
        AllManager.isMaySignin = save.Save_isMaySignin;
        AllManager.isPlayAudio = save.Save_isPlayAudio;
        AllManager.isPlayShake = save.Save_isPlayShake;
        AllManager.siknLockArr = save.Save_siknLockArr;
        AllManager.pedestalLockArr = save.Save_pedestalLockArr;
        AllManager.tornadoNum = save.Save_tornadoNum;
        AllManager.pedNum = save.Save_pedNum;
        AllManager.playerName = save.Save_playerName;
        AllManager.isShowImage = save.Save_isShowImage;
        AllManager.addGold500Cuont = save.Save_addGold500Cuont;
        AllManager.addGold1000Count = save.Save_addGold1000Count;
    }
}
