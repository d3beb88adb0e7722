/*
 * Drives the shop panel: opening it on saved lock arrays and selections, choosing owned skins and
 * pedestals, buying with coins, the previews and closing. Each purchase is checked three ways,
 * through AllManager.playerGold, the item's Lock and owned markers, and the JSON the game wrote
 * back. The result message sits under Canvas_Overlay until a wait of 2 seconds clears it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class ShopTests
{
    private static bool Owned(string item) => Find(item).transform.Find("priceImage").Find("PessessText").gameObject.activeSelf;

    private static bool IsOn(string toggle) => Find(toggle).GetComponent<Toggle>().isOn;

    /// <summary>
    /// Expects a result message to be up: the text of the first child's first child under
    /// Canvas_Overlay.
    /// </summary>
    private static string Result => Find("Canvas_Overlay").transform.GetChild(0).GetChild(0).GetComponent<Text>().text;

    [Fact]
    public void OpeningShowsLocksOwnedItemsAndTheSavedSelection()
    {
        // Lock arrays run one behind the item names: false at index 0 of the skin array unlocks
        // Skin2, and at index 1 of the pedestal array unlocks Ped3. Saved selections 2 and 1 turn
        // on Skin2 and Ped2, so the tornado number matches the skin name while the pedestal number
        // is one less.
        Launch("'Save_siknLockArr':[false,true,true,true,true,true,true],'Save_pedestalLockArr':[true,false,true,true,true,true,true],'Save_tornadoNum':2,'Save_pedNum':1");
        Play("adnum 1", "click Canvas OnShopButton");
        Assert.False(Shown("Skin2", "Lock"));
        Assert.True(Owned("Skin2") && !Owned("Skin3") && Owned("Ped3") && !Owned("Ped2"));
        Assert.True(Shown("Skin3", "Lock") && !Shown("Ped3", "Lock"));
        Assert.True(IsOn("Skin2") && !IsOn("Skin1") && IsOn("Ped2") && !IsOn("Ped1"));
        Assert.False(Shown("Ped1", "BuyOkImage"));
        Assert.NotNull(Find("TornadoEffect"));
        Assert.Null(Find("PedestalEffect"));
        Assert.Contains("ShowGG 1", Engine.Calls);
    }

    [Fact]
    public void SelectingOwnedItemsIsSavedAndShownNextTime()
    {
        Launch("'Save_siknLockArr':[false,true,true,true,true,true,true],'Save_pedestalLockArr':[true,false,true,true,true,true,true]");
        // Skin3 is still locked, so toggling it leaves Skin2 selected: tornadoNum stays 2, and
        // Ped3 gives pedNum 2.
        Play("click Canvas OnShopButton", "toggle Skin2", "toggle Ped3", "toggle Skin3");
        Assert.Equal((2, 2), (AllManager.tornadoNum, AllManager.pedNum));
        Assert.Contains("\"Save_tornadoNum\":2,\"Save_pedNum\":2,", Saved);
        Restart();
        Play("click Canvas OnShopButton");
        Assert.True(IsOn("Skin2") && IsOn("Ped3") && !IsOn("Skin1") && !IsOn("Ped1"));
    }

    [Fact]
    public void BuyingASkinTakesTheCoinsAndUnlocksIt()
    {
        Launch("'Save_playerGold':1000");
        // Button index 8 opens no buy panel; index 1 opens it for Skin2 at a cost of 500.
        Play("click Canvas OnShopButton", "click Shop_Panel OnBuySkinButton 8");
        Assert.Null(Find("BuySkin_Panel"));
        Play("click Shop_Panel OnBuySkinButton 1");
        Assert.Equal("500", Text("Cost_Text"));
        // 1000 − 500 leaves 500, the buy panel closes, and the message stays until wait 2 empties
        // Canvas_Overlay.
        Play("click Shop_Panel OnBuyButton");
        Assert.Equal(500, AllManager.playerGold);
        Assert.True(!Shown("Skin2", "Lock") && Owned("Skin2"));
        Assert.Equal("解锁成功", Result);
        Assert.Contains("PlayOneShot Unlock", Engine.Calls);
        Assert.Contains("\"Save_playerGold\":500,", Saved);
        Assert.Null(Find("BuySkin_Panel"));
        Play("wait 2");
        Assert.Equal(0, Find("Canvas_Overlay").transform.childCount);

        // Index 2 is Skin3; with 500 coins the buy fails, so gold is unchanged, a vibration is
        // given and Skin3 keeps its lock.
        Play("click Shop_Panel OnBuySkinButton 2", "click Shop_Panel OnBuyButton");
        Assert.Equal(500, AllManager.playerGold);
        Assert.Equal("金币不足", Result);
        Assert.Contains("Vibrate", Engine.Calls);
        Assert.True(Shown("Skin3", "Lock"));
        Play("click Shop_Panel OnBuySkinButton 3", "click Shop_Panel OnBuySkinPanelColseButton");
        Assert.Null(Find("BuySkin_Panel"));
    }

    [Fact]
    public void BuyingAPedestalTakesTheCoinsAndUnlocksIt()
    {
        Launch("'Save_playerGold':1000");
        // Index 2 is Ped3 at 800, so 1000 − 800 leaves 200 and the save's pedestal array begins
        // true,false.
        Play("click Canvas OnShopButton", "click Shop_Panel OnBuyPedestalButton 2");
        Assert.Equal("800", Text("PedCost_Text"));
        Play("click Shop_Panel OnBuyPedButton");
        Assert.Equal(200, AllManager.playerGold);
        Assert.True(!Shown("Ped3", "Lock") && Owned("Ped3"));
        Assert.Equal("解锁成功", Result);
        Assert.Contains("\"Save_pedestalLockArr\":[true,false,", Saved);
        // With 200 coins, index 1 fails, and a failed buy closes the buy panel as well.
        Play("wait 2", "click Shop_Panel OnBuyPedestalButton 1", "click Shop_Panel OnBuyPedButton");
        Assert.Equal(200, AllManager.playerGold);
        Assert.Equal("金币不足", Result);
        Assert.Null(Find("BuyPed_Panel"));
        Assert.Contains("Vibrate", Engine.Calls);
        Play("click Shop_Panel OnBuyPedestalButton 1", "click Shop_Panel OnBuyPedPanelColseButton");
        Assert.Null(Find("BuyPed_Panel"));
    }

    [Fact]
    public void PreviewsFreeCoinsAndClose()
    {
        Launch();
        // The two preview toggles swap which effect exists; only one of the two is found at a
        // time.
        Play("click Canvas OnShopButton", "toggle PedestalToggle");
        Assert.True(Find("PedestalEffect") != null && Find("TornadoEffect") == null);
        Play("toggle TornadoToggle");
        Assert.True(Find("TornadoEffect") != null && Find("PedestalEffect") == null);
        Play("click Shop_Panel OnFreeGold1000AdButton");
        Assert.Equal("ShowGG 4", Engine.Calls.Last());
        // The buy panel is opened before closing so the close must hide it too; buyPanel is read
        // through ShopPanel._instance because Find cannot reach inactive objects.
        Play("click Shop_Panel OnBuySkinButton 1", "click Shop_Panel OnCloseButton");
        Assert.Null(Find("Shop_Panel"));
        Assert.Null(Find("EffectS"));
        Assert.False(ShopPanel._instance.buyPanel.activeSelf);
        Assert.NotNull(Find("GoldEffect"));
        Assert.NotNull(Find("LightningEffect"));
    }

    [Fact]
    public void TheGoldEffectTurnsTwelveDegreesAFrame()
    {
        Launch();
        Transform effect = Find("GoldEffect").transform;
        float before = effect.localEulerAngles.z;
        // One step adds 12 to the z angle; the modulo keeps the expected value in the 0 to 360
        // range localEulerAngles reports, so 354 becomes 6.
        Engine.Step();
        Assert.Equal((before + 12) % 360, effect.localEulerAngles.z);
    }
}
