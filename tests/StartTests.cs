/*
 * Covers the start screen: what Launch shows from a save, the reset when the saved day is not
 * today, and recovery from an empty or broken save. It also covers the name checks behind the
 * start button, the panel buttons, the ad button and reloading under each ad mode. Timed behaviour
 * is checked on both sides of its limit, such as a wait of 2.4 seconds and then 0.1 for the name
 * message.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class StartTests
{
    [Fact]
    public void LaunchShowsTheSavedGameAndHidesUsedUpRewards()
    {
        // Reward counts of 5 and 3 hide Ad_Button, put buySkinOkButton at x 0 and hide
        // buyPedFreeGoldButton.
        Launch("'Save_playerGold':750,'Save_playerName':'阿木','Save_isMaySignin':false,'Save_addGold500Cuont':5,'Save_addGold1000Count':3");
        Assert.Equal("750", Text("Gold_Text"));
        Assert.Equal("阿木", Text("Placeholder"));
        Assert.False(AllManager.isMaySignin);
        Assert.Null(Find("Ad_Button"));
        Assert.Equal(0, StartUI._instance.buySkinOkButton.localPosition.x);
        Assert.False(StartUI._instance.buyPedFreeGoldButton.activeSelf);
    }

    [Fact]
    public void ANewDayResetsTheDailyCountsAndSavesAtOnce()
    {
        // A save dated a month back resets on launch: sign-in is allowed again, the streak of 7
        // drops to 0 and both reward counts go to 0. The save already carries today's day number
        // before any command.
        Launch($"'Save_day':{OtherDay},'Save_isMaySignin':false,'Save_signinDayNum':7,'Save_addGold500Cuont':5,'Save_addGold1000Count':3");
        Assert.True(AllManager.isMaySignin);
        Assert.Equal(0, AllManager.signinDayNum);
        Assert.Contains($"\"Save_day\":{Day(DateTime.Today)},", Saved);
        Assert.Contains("\"Save_addGold500Cuont\":0,\"Save_addGold1000Count\":0", Saved);
        Assert.NotNull(Find("Ad_Button"));
    }

    [Fact]
    public void AFirstLaunchKeepsTheDefaults()
    {
        Launch();
        Assert.Equal("0", Text("Gold_Text"));
        Assert.Equal(AllManager.playerName, Text("Placeholder"));
        // With no save file, launch still writes one.
        Assert.True(System.IO.File.Exists(SaveFile));
        // A save cut short when the game closed mid-write: empty, or broken off.
        foreach (string cut in new[] { "", "{\"Save_playerGold\":75" })
        {
            System.IO.File.WriteAllText(SaveFile, cut);
            // Each cut save must load as the defaults and be replaced by a whole one, so gold
            // reads 0 and the file again holds that member.
            Restart();
            Assert.Equal("0", Text("Gold_Text"));
            Assert.Contains("\"Save_playerGold\":0,", Saved);
        }
    }

    [Theory]
    [InlineData("一二三四五六七八", "昵称过长")]
    [InlineData("Tom", "此昵称已被使用")]
    [InlineData("GM", "含有敏感词汇")]
    [InlineData("a b", "不能含有空格")]
    [InlineData("", "名字不能为空")]
    public void ABadNameShowsItsMessageForTwoAndAHalfSeconds(string name, string message)
    {
        Launch();
        // A rejected name opens no select panel, and its message is still up at 2.4 seconds and
        // gone at 2.5.
        Play("type " + name, "click Canvas OnStartGameButton");
        Assert.Equal(message, Find("MsgResult_Panel(Clone)").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Null(Find("Select_Panel(Clone)"));
        Play("wait 2.4");
        Assert.NotNull(Find("MsgResult_Panel(Clone)"));
        Play("wait 0.1");
        Assert.Null(Find("MsgResult_Panel(Clone)"));
    }

    [Fact]
    public void StartGameOpensTheSelectPanelOnceAndSavesTheName()
    {
        Launch("'Save_playerGold':300");
        Play("type 新名字", "click Canvas OnStartGameButton");
        Assert.Equal("300", Text("PlayerGoldCount_Text"));
        Assert.Contains("PlayOneShot Teat", Engine.Calls);
        Assert.Null(Find("LightningEffect"));
        Assert.Contains("\"Save_playerName\":\"\\u65B0\\u540D\\u5B57\"", Saved);
        // Marking the panel's animator as open makes the second start reuse the single
        // Select_Panel clone and set SelectPanel back to 0.
        SelectGrid._instance.atr.SetInteger("SelectPanel", 1);
        Play("type 别名", "click Canvas OnStartGameButton");
        Assert.Contains("\"Save_playerName\":\"\\u522B\\u540D\"", Saved);
        Transform canvas = StartUI._instance.transform;
        Assert.Single(Enumerable.Range(0, canvas.childCount), i => canvas.GetChild(i).name == "Select_Panel(Clone)");
        Assert.Equal(0, SelectGrid._instance.atr.GetInteger("SelectPanel"));
    }

    [Theory]
    [InlineData("OnSingIn", "Signin_Panel")]
    [InlineData("OnHelpCenterButton", "HelpCenter_Panel")]
    [InlineData("OnShopButton", "Shop_Panel")]
    [InlineData("OnSettingButton", "Setting_Panel")]
    public void APanelButtonOpensItsPanelAndHidesTheEffects(string button, string panel)
    {
        Launch();
        Play("click Canvas " + button);
        Assert.NotNull(Find(panel));
        Assert.Null(Find("GoldEffect"));
        Assert.Null(Find("LightningEffect"));
        Assert.Contains("PlayOneShot Button", Engine.Calls);
    }

    [Fact]
    public void TheAdButtonAsksForAdThreeAndSlowsItsAnimationForFourSeconds()
    {
        Launch();
        Play("click Canvas OnAdButton");
        Assert.Equal("ShowGG 3", Engine.Calls.Last());
        // The animation runs at 0.1 through 3.9 seconds and returns to 1 at 4.
        Assert.Equal(0.1f, StartUI._instance.adButtonAtr.speed);
        Play("wait 3.9");
        Assert.Equal(0.1f, StartUI._instance.adButtonAtr.speed);
        Play("wait 0.1");
        Assert.Equal(1f, StartUI._instance.adButtonAtr.speed);
    }

    [Fact]
    public void OpeningAgainShowsRewardButtonsAndAdsByAdMode()
    {
        Launch();
        // Each tuple is an ad mode, whether reloading requests ad 1, and whether both reward
        // buttons show; mode 2 gives a different ad result on its second reload, so a mode's
        // outcome can depend on earlier reloads.
        foreach ((int adNum, bool ad, bool buttons) in new[] { (2, true, true), (2, false, true), (1, true, false), (3, true, true), (3, true, true), (0, false, false) })
        {
            Engine.Calls.Clear();
            Play("adnum " + adNum, "reload");
            Assert.Equal(ad, Engine.Calls.Contains("ShowGG 1"));
            Assert.Equal(buttons, StartUI._instance.mainPanelAdButton.activeSelf);
            Assert.Equal(buttons, StartUI._instance.doubelSiginpanButton.activeSelf);
        }
        // After six reloads exactly one active ManagerClass root may exist.
        Assert.Single(Engine.Roots, r => r.name == "ManagerClass" && r.activeSelf);
    }
}
