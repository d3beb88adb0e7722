/*
 * Shop panel for unlocking and selecting skins and pedestals, paid with the gold kept in
 * AllManager. Child i of skinItems and pedestalItems, counting from 1, maps to entry i-1 of
 * siknLockArr and pedestalLockArr; child 0 has no lock entry. OnBuySkinButton and
 * OnBuyPedestalButton store the item number and write its price into a label. OnBuyButton and
 * OnBuyPedButton then parse that label back, deduct the gold, clear the lock flag, refresh
 * overlays and price labels, and save through StartUI. The selection toggles take tornadoNum and
 * pedNum from the last character of the child's name, and SetSkinSelectSave maps those numbers
 * back onto the toggles.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
public class ShopPanel : MonoBehaviour {
    /// <summary>
    /// Static handle assigned in Awake for access from other scripts.
    /// </summary>
    public static ShopPanel _instance;
    /// <summary>
    /// Each child is an item Toggle whose last child is its lock overlay. Children from 1 on also
    /// need priceImage/price and priceImage/PessessText.
    /// </summary>
    public Transform skinItems;
    public Transform pedestalItems;
    public GameObject buyPanel;
    public GameObject buyPedPanel;
    public Text cost_Text;
    public Text pedCost_Text;
    public Transform effectS;
    public GameObject tornadoEffectS;
    public GameObject pedestalEffectS;

    /// <summary>
    /// Item number given to OnBuySkinButton; OnBuyButton clears siknLockArr[index - 1].
    /// </summary>
    private int index;
    /// <summary>
    /// Item number given to OnBuyPedestalButton; OnBuyPedButton clears pedestalLockArr[index2 - 1].
    /// </summary>
    private int index2;
    public Transform canvas_overlay;
    /// <summary>
    /// Item whose toggle was found on in the latest selection callback.
    /// </summary>
    public Transform currentBuy;
    public Toggle tornadoToggle;
    public Toggle pedestalToggle;
    private void Awake()
    {
        _instance = this;
    }


// Use this for initialization
void Start () {
        skinItems.gameObject.SetActive(true);

        // Lock overlays and price labels are refreshed before the saved selection is restored.
        UpdateLockItem();//购买选定
        UpdateUnLockText();

        // With pedNum 0, the first pedestal selected, its BuyOkImage is shown.
        if (AllManager.pedNum == 0)
        {
            pedestalItems.GetChild(0).Find("BuyOkImage").gameObject.SetActive(true);
        }

        // Shows whichever preview matches the tornado toggle's current state: same logic as
        // OnToggerS, without the click sound.
        if (tornadoToggle.isOn)
        {
            tornadoEffectS.SetActive(true);
            pedestalEffectS.SetActive(false);
        }
        else
        {
            tornadoEffectS.SetActive(false);
            pedestalEffectS.SetActive(true);
        }

        // Restores the saved tornadoNum and pedNum selection onto the toggles.
        SetSkinSelectSave();//选中设置
    }
	
    /// <summary>
    /// Runs every time the panel is enabled: shows the effect root and, for adNum 1 to 3, calls
    /// ShowGG with "1".
    /// </summary>
    private void OnEnable()
    {
        effectS.gameObject.SetActive(true);
        if (AllManager.adNum == 1 || AllManager.adNum == 2 || AllManager.adNum == 3)
        {
            print("商店弹出广告");
            using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("ShowGG", "1");
                }
            }
        }
    }
    /// <summary>
    /// 更新购买text
    /// </summary>
    private void UpdateUnLockText()
    {
        // Starts at 1 because child i pairs with lock entry i-1. Both lists are walked with
        // skinItems' count, so pedestalItems needs at least as many children and both arrays need
        // childCount-1 entries. Unlocked items swap the price for the possession text. Locked
        // items are left alone, so a label is never switched back.
        for (int i = 1; i < skinItems.childCount; i++)
        {
            if (AllManager.siknLockArr[i - 1] == false)
            {
                skinItems.GetChild(i).Find("priceImage").Find("price").gameObject.SetActive(false);
                skinItems.GetChild(i).Find("priceImage").Find("PessessText").gameObject.SetActive(true);
            }
            if (AllManager.pedestalLockArr[i - 1] == false)
            {
                pedestalItems.GetChild(i).Find("priceImage").Find("price").gameObject.SetActive(false);
                pedestalItems.GetChild(i).Find("priceImage").Find("PessessText").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 更新物体锁定挡板
    /// </summary>
    private void UpdateLockItem()
    {
        for (int i = 1; i < skinItems.childCount; i++)
        {

            // An item's last child is its lock overlay, kept active while its flag is true.
            // Example: siknLockArr[0] true keeps child 1's overlay visible.
            skinItems.GetChild(i).GetChild(skinItems.GetChild(i).childCount - 1).gameObject.SetActive(AllManager.siknLockArr[i - 1]);
        }
        for (int i1 = 1; i1 < pedestalItems.childCount; i1++)
        {

            pedestalItems.GetChild(i1).GetChild(pedestalItems.GetChild(i1).childCount - 1).gameObject.SetActive(AllManager.pedestalLockArr[i1 - 1]);
        }
    }


    /// <summary>
    /// Switches the preview between the tornado and pedestal effects to match tornadoToggle.
    /// </summary>
    public void OnToggerS()
    {
        AudioManager._instance.ButtonAudio_Play();
        if (tornadoToggle.isOn)
        {
            tornadoEffectS.SetActive(true);
            pedestalEffectS.SetActive(false);
        }
        else
        {
            tornadoEffectS.SetActive(false);
            pedestalEffectS.SetActive(true);
        }
    }

    /// <summary>
    /// Besides hiding itself, closing hides the effect root and both buy dialogs and turns
    /// StartUI's effects back on.
    /// </summary>
    public void OnCloseButton()
    {
        AudioManager._instance.ButtonAudio_Play();
        StartUI._instance.goldEffect.gameObject.SetActive(true);
        StartUI._instance.lightningEffect.gameObject.SetActive(true);
        this.gameObject.SetActive(false);
        effectS.gameObject.SetActive(false);
        buyPanel.SetActive(false);
        buyPedPanel.SetActive(false);
       
    }

    /// <summary>
    /// Acts only when a toggle turns on. The loop takes whichever child is on, not necessarily the
    /// sender, and the save runs in both cases.
    /// </summary>
    public void OnSkinItemToggle(bool ison)
    {
        AudioManager._instance.ButtonAudio_Play();
        if (ison)
        {
            for (int i = 0; i < skinItems.childCount; i++)
            {
                if (skinItems.GetChild(i).GetComponent<Toggle>().isOn)
                {
                    // Example: a child whose name ends in '3' gives tornadoNum 3. The last
                    // character must be a digit, or int.Parse throws.
                    AllManager.tornadoNum = int.Parse(skinItems.GetChild(i).name[skinItems.GetChild(i).name.Length - 1] + "");
                    currentBuy = skinItems.GetChild(i);
                    print(AllManager.tornadoNum);
                }
            }
        }
        StartUI._instance.SaveJson();
    }
    public void OnpedItemToggle(bool ison)
    {
        AudioManager._instance.ButtonAudio_Play();
        if (ison)
        {
            for (int i = 0; i < pedestalItems.childCount; i++)
            {
                if (pedestalItems.GetChild(i).GetComponent<Toggle>().isOn)
                {
                    
                    // Shifted to zero-based: a name ending in '2' gives pedNum 1. This matches the
                    // direct child-index comparison in SetSkinSelectSave.
                    AllManager.pedNum = int.Parse(pedestalItems.GetChild(i).name[pedestalItems.GetChild(i).name.Length - 1] + "")- 1;
                    currentBuy = pedestalItems.GetChild(i);
                    print(AllManager.pedNum);
                }
            }
            // When pedNum is 0, the first child of pedestal child 0 is shown.
            if (AllManager.pedNum == 0)
            {
                pedestalItems.GetChild(0).GetChild(0).gameObject.SetActive(true);
            }

            
        }
        StartUI._instance.SaveJson();
    }

    public void OnBuySkinButton(int buyNum)
    {
        AudioManager._instance.ButtonAudio_Play();
        index = buyNum;
        // Prices run from 1→500 up to 7→18000. Any other number still records index but leaves the
        // label and dialog untouched.
        switch (buyNum)
        {
            case 1:cost_Text.text = 500+""; buyPanel.SetActive(true);break;
            case 2:cost_Text.text = 1200+""; buyPanel.SetActive(true); break;
            case 3:cost_Text.text = 3200+""; buyPanel.SetActive(true); break;
            case 4:cost_Text.text = 5600+""; buyPanel.SetActive(true); break;
            case 5:cost_Text.text = 8800+""; buyPanel.SetActive(true); break;
            case 6:cost_Text.text = 12000+""; buyPanel.SetActive(true); break;
            case 7:cost_Text.text = 18000+""; buyPanel.SetActive(true); break;
            default: break;
        }
    }
    /// <summary>
    /// Pedestal prices run from 1→300 up to 7→10000. Other numbers only record index2.
    /// </summary>
    public void OnBuyPedestalButton(int buyNum)
    {
        AudioManager._instance.ButtonAudio_Play();
        index2 = buyNum;
        switch (buyNum)
        {
            case 1: pedCost_Text.text = 300 + ""; buyPedPanel.SetActive(true); break;
            case 2: pedCost_Text.text = 800+""; buyPedPanel.SetActive(true); break;
            case 3: pedCost_Text.text = 1800+""; buyPedPanel.SetActive(true); break;
            case 4: pedCost_Text.text = 3000+""; buyPedPanel.SetActive(true); break;
            case 5: pedCost_Text.text = 5000+""; buyPedPanel.SetActive(true); break;
            case 6: pedCost_Text.text = 8000+""; buyPedPanel.SetActive(true); break;
            case 7: pedCost_Text.text = 10000+""; buyPedPanel.SetActive(true); break;
            default: break;
        }
    }

    /// <summary>
    /// 物体面板关闭按钮
    /// </summary>
    public void OnBuySkinPanelColseButton()
    {
        AudioManager._instance.ButtonAudio_Play();
        buyPanel.SetActive(false);
    }
    /// <summary>
    /// 基座面板关闭按钮
    /// </summary>
    public void OnBuyPedPanelColseButton()
    {
        AudioManager._instance.ButtonAudio_Play();
        buyPedPanel.SetActive(false);
    }

    /// <summary>
    /// 物体购买按钮
    /// </summary>
    public void OnBuyButton()
    {
        AudioManager._instance.ButtonAudio_Play();
        // The price is read back from the label OnBuySkinButton wrote, so the label must hold
        // digits only. Example: label 1200 and 1500 gold leave 300 gold, and index 2 clears
        // siknLockArr[1].
        int cost_Number = int.Parse(cost_Text.text);
        if (AllManager.playerGold>= cost_Number)
        {
            AllManager.playerGold -= cost_Number;
            AllManager.siknLockArr[index - 1] = false;
            UpdateLockItem();
            AudioManager._instance.UnlockAudio_Play();
            // The result popup is loaded from Resources, parented to the overlay canvas, centered,
            // and destroyed after 2 seconds.
            GameObject BuyResult0 = Resources.Load("UI/BuyResultImage") as GameObject;
            GameObject BuyResult  =Instantiate(BuyResult0);
            BuyResult.transform.SetParent(canvas_overlay);
            BuyResult.transform.GetChild(0).GetComponent<Text>().text = "解锁成功";
            buyPanel.SetActive(false);
            UpdateUnLockText();
            // Set after SetParent, so the zero position is relative to canvas_overlay.
            BuyResult.transform.localPosition = Vector3.zero;
            Destroy(BuyResult, 2f);
            // Saves only after the gold and the lock flag have both changed.
            StartUI._instance.SaveJson();
            print("购买成功");
        }
        else
        {
            // With too little gold, the dialog closes first and then the popup appears.
            buyPanel.SetActive(false);
            GoldInsShowPanel();
        }

    }
    /// <summary>
    /// Shows the "not enough gold" popup for 2 seconds and calls GameShake. The skin purchase path
    /// uses it.
    /// </summary>
    public void GoldInsShowPanel()
    {
        AudioManager._instance.GameShake();
        GameObject BuyResult0 = Resources.Load("UI/BuyResultImage") as GameObject;
        GameObject BuyResult = Instantiate(BuyResult0);
        BuyResult.transform.SetParent(canvas_overlay);
        BuyResult.transform.GetChild(0).GetComponent<Text>().text = "金币不足";
        BuyResult.transform.localPosition = Vector3.zero;
        Destroy(BuyResult, 2f);
        print("金币不足购买失败");
    }
    /// <summary>
    /// 购买基座按钮
    /// </summary>
    public void OnBuyPedButton()
    {
        AudioManager._instance.ButtonAudio_Play();
        // Same flow as OnBuyButton, using pedCost_Text, index2 and pedestalLockArr.
        int cost_Number = int.Parse(pedCost_Text.text);
        if (AllManager.playerGold >= cost_Number)
        {
            AllManager.playerGold -= cost_Number;
            AllManager.pedestalLockArr[index2 - 1] = false;
            UpdateLockItem();
            UpdateUnLockText();
            AudioManager._instance.UnlockAudio_Play();
            GameObject BuyResult0 = Resources.Load("UI/BuyResultImage") as GameObject;
            GameObject BuyResult = Instantiate(BuyResult0);
            BuyResult.transform.SetParent(canvas_overlay);
            BuyResult.transform.GetChild(0).GetComponent<Text>().text = "解锁成功";
            buyPedPanel.SetActive(false);
            BuyResult.transform.localPosition = Vector3.zero;
            Destroy(BuyResult, 2f);
            StartUI._instance.SaveJson();
            print("购买成功");

        }
        else
        {
            // Builds the same popup as GoldInsShowPanel, inline.
            GameObject BuyResult0 = Resources.Load("UI/BuyResultImage") as GameObject;
            GameObject BuyResult = Instantiate(BuyResult0);
            BuyResult.transform.SetParent(canvas_overlay);
            BuyResult.transform.GetChild(0).GetComponent<Text>().text = "金币不足";
            buyPedPanel.SetActive(false);
            BuyResult.transform.localPosition = Vector3.zero;
            AudioManager._instance.GameShake();
            Destroy(BuyResult, 2f);
            print("金币不足购买失败");

        }
    }



    /// <summary>
    /// 设置选择物体
    /// </summary>
    public void SetSkinSelectSave()
    {

        // Skin children are compared with tornadoNum - 1, pedestal children with pedNum directly,
        // because pedNum is already zero-based. Example: tornadoNum 1 turns on skin child 0 and
        // turns off every other skin child.
        for (int i = 0; i < skinItems.childCount; i++)
        {
            if (i == AllManager.tornadoNum - 1)
                skinItems.GetChild(i).GetComponent<Toggle>().isOn = true;
            else
                skinItems.GetChild(i).GetComponent<Toggle>().isOn = false;
        }
        for (int i = 0; i < pedestalItems.childCount; i++)
        {
            if (i == AllManager.pedNum)
                pedestalItems.GetChild(i).GetComponent<Toggle>().isOn = true;
            else
                pedestalItems.GetChild(i).GetComponent<Toggle>().isOn = false;
        }
    }
    /// <summary>
    /// 免费获得1000金币广告按钮
    /// </summary>
    public void OnFreeGold1000AdButton()
    {
        // Only calls ShowGG with "4" on the activity. No gold is added within this method, and no
        // click sound plays.
        print("免费金币1000");
        using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("ShowGG", "4");
            }
        }
    }
}
