/*
 * Builds the start menu's object tree inside Engine.Load, so no script wakes until the whole tree
 * and every field is wired. Once the build ends, the engine wakes only the active objects. Obj and
 * Add place each object under its parent with its active flag, and CheckToggle and Items build the
 * repeated toggle layouts of the settings and shop panels. Panels that start hidden are made
 * inactive, and each toggle gets its starting value before any group or handler is attached, so
 * building raises no handler.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start scene as the editor's scene holds it: its objects, with the scripts' fields and the
/// toggles' handlers wired. Art and sound clips are blank placeholders.
/// </summary>
public static class StartScene
{
    public static void Build()
    {
        AudioListener listener = Add<AudioListener>("Main Camera", null);

        // ManagerClass starts inactive, so its AudioManager gets no Awake on load; it wakes only
        // when something activates the object.
        GameObject manager = Obj("ManagerClass", null, false);
        manager.AddComponent<AudioSource>();
        AudioManager audio = manager.AddComponent<AudioManager>();
        audio.buttonAudio = new AudioClip { name = "Button" };
        audio.unlockAudio = new AudioClip { name = "Unlock" };
        audio.teatAudio = new AudioClip { name = "Teat" };

        Transform overlay = Obj("Canvas_Overlay", null).transform;
        // EffectS is a root of its own and starts inactive; the shop gets its two effect children
        // below.
        Transform effectS = Obj("EffectS", null, false).transform;

        GameObject canvas = Obj("Canvas", null);
        Transform c = canvas.transform;
        StartUI ui = canvas.AddComponent<StartUI>();
        ui.managerClass = manager;
        Obj("Bg_Panel", c);
        ui.playerGold_Text = Add<Text>("Gold_Text", c);
        ui.inptuField = Add<InputField>("Name_InputField", c);
        Add<Text>("Placeholder", ui.inptuField.transform);
        ui.goldEffect = Obj("GoldEffect", c);
        ui.goldEffect.AddComponent<WinCanRot>();
        ui.lightningEffect = Obj("LightningEffect", c);
        ui.rain = Obj("Rain", c, false);
        ui.snow = Obj("Snow", c, false);
        ui.audioSource = Add<AudioSource>("Music", c);
        ui.adButtonAtr = Add<Animator>("Ad_Button", c);
        ui.mainPanelAdButton = ui.adButtonAtr.gameObject;

        SettingPanel setting = Add<SettingPanel>("Setting_Panel", c, false);
        ui.settingPanel = setting.gameObject;
        setting.audioToggle = CheckToggle("AudioToggle", setting.transform, setting.OnAudioTogger);
        setting.shakeToggle = CheckToggle("ShakeToggle", setting.transform, setting.OnShakeTogger);
        // The settings panel and StartUI share the one Music source, and the settings panel gets
        // the Main Camera's listener.
        setting.audioSource = ui.audioSource;
        setting.audioListener = listener;

        SigninPanel signin = Add<SigninPanel>("Signin_Panel", c, false);
        Transform s = signin.transform;
        ui.signinPanel = signin.gameObject;
        signin.playerGoldCount_Text = Add<Text>("Gold_Text", s);
        signin.days = Obj("Days", s).transform;
        // One reward per day for Day1 to Day7, so Day7's AwayGoldText reads "1000"; each day's
        // Today and signinOkImg marks start hidden.
        int[] coins = { 100, 200, 300, 400, 500, 600, 1000 };
        for (int i = 0; i < coins.Length; i++)
        {
            Transform day = Obj("Day" + (i + 1), signin.days).transform;
            Obj("Today", day, false);
            Obj("signinOkImg", day, false);
            Add<Text>("AwayGoldText", day).text = coins[i].ToString();
        }
        signin.signinButton = Obj("Signin_Button", s);
        signin.doubleSigninButton = Obj("DoubleSignin_Button", s, false);
        signin.yetSigninImage = Obj("YetSignin_Image", s, false);
        signin.signinOkImg = Obj("SigninOk_Image", s, false);
        ui.siginpanButton = signin.signinButton.transform;
        ui.doubelSiginpanButton = signin.doubleSigninButton;

        ui.helpCenterPanel = Obj("HelpCenter_Panel", c, false);

        ShopPanel shop = Add<ShopPanel>("Shop_Panel", c, false);
        Transform p = shop.transform;
        ui.shopPanel = shop.gameObject;
        shop.skinItems = Items("SkinItems", "Skin", p, shop.OnSkinItemToggle);
        shop.pedestalItems = Items("PedItems", "Ped", p, shop.OnpedItemToggle);
        // Ped1, the free item, has no price or lock, so this inactive BuyOkImage is its only
        // child; Skin1 gets none.
        Obj("BuyOkImage", shop.pedestalItems.GetChild(0), false);
        shop.buyPanel = Obj("BuySkin_Panel", p, false);
        shop.cost_Text = Add<Text>("Cost_Text", shop.buyPanel.transform);
        ui.buySkinOkButton = Obj("BuyOk_Button", shop.buyPanel.transform).transform;
        ui.buySkinFreeGoldButton = Obj("FreeGold_Button", shop.buyPanel.transform);
        shop.buyPedPanel = Obj("BuyPed_Panel", p, false);
        shop.pedCost_Text = Add<Text>("PedCost_Text", shop.buyPedPanel.transform);
        ui.buyPedOkButton = Obj("BuyPedOk_Button", shop.buyPedPanel.transform).transform;
        ui.buyPedFreeGoldButton = Obj("PedFreeGold_Button", shop.buyPedPanel.transform);
        ToggleGroup tabs = Add<ToggleGroup>("Tabs", p);
        shop.tornadoToggle = Add<Toggle>("TornadoToggle", tabs.transform);
        shop.pedestalToggle = Add<Toggle>("PedestalToggle", tabs.transform);
        // After wiring, a tap on PedestalToggle turns it on, and the group turns TornadoToggle
        // off, whose handler runs first. PedestalToggle's handler runs next, so OnToggerS runs
        // twice per switch, both times with the new states already set.
        shop.tornadoToggle.isOn = true;
        foreach (Toggle tab in new[] { shop.tornadoToggle, shop.pedestalToggle })
        {
            tab.group = tabs;
            // The lambda drops the new value, so OnToggerS is not told which tab changed.
            tab.onValueChanged += on => shop.OnToggerS();
        }
        shop.effectS = effectS;
        shop.tornadoEffectS = Obj("TornadoEffect", effectS);
        shop.pedestalEffectS = Obj("PedestalEffect", effectS);
        shop.canvas_overlay = overlay;
    }

    /// <summary>A toggle drawn by hand: a Background image holding a Checkmark image.</summary>
    private static Toggle CheckToggle(string name, Transform parent, Action<bool> handler)
    {
        Toggle toggle = Add<Toggle>(name, parent);
        // The toggle is set on before the handler is added, so building does not call the settings
        // handler.
        toggle.isOn = true;
        toggle.onValueChanged += handler;
        Image background = Add<Image>("Background", toggle.transform);
        Add<Image>("Checkmark", background.transform);
        return toggle;
    }

    /// <summary>Eight items in a toggle group, the first one on and free; each other one has its price and a lock cover last.</summary>
    private static Transform Items(string name, string item, Transform parent, Action<bool> handler)
    {
        // The toggles are direct children of the group object, which is where the stub's
        // ToggleGroup looks for the others to turn off.
        ToggleGroup group = Add<ToggleGroup>(name, parent);
        for (int i = 0; i < 8; i++)
        {
            Toggle toggle = Add<Toggle>(item + (i + 1), group.transform);
            toggle.isOn = i == 0;
            toggle.group = group;
            toggle.onValueChanged += handler;
            if (i == 0) continue;
            Transform price = Obj("priceImage", toggle.transform).transform;
            Obj("price", price);
            Obj("PessessText", price, false);
            // Lock is added after priceImage, so it is the item's last child; Program.Tap finds it
            // by name and refuses a tap while it is active. Items 2 to 8 give seven locked items.
            Obj("Lock", toggle.transform);
        }
        return group.transform;
    }

    private static GameObject Obj(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        // While the scene is loading, SetActive only records the flag; no Awake, OnEnable or
        // OnDisable runs.
        go.SetActive(active);
        return go;
    }

    private static T Add<T>(string name, Transform parent, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, active).AddComponent<T>();
    }
}
