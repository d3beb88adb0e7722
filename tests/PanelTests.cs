/*
 * Drives the settings and sign-in panels through Game's helpers. Each case calls Launch to write a
 * save of today with a few members overridden, or none, then sends click and toggle commands
 * through Play. The assertions read the scene, the AllManager statics, the Engine.Calls log and
 * the JSON the game wrote back. Restart reloads from whatever the game saved, so an assertion
 * after it checks what persisted rather than what stayed in memory.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class SettingTests
{
    /// <summary>
    /// Gives the alpha of a toggle's Background image, or of its Checkmark child when checkmark is
    /// true; an off toggle reads (1, 0) and an on one (0, 1).
    /// </summary>
    private static float Alpha(string toggle, bool checkmark)
    {
        Transform background = Find(toggle).transform.Find("Background");
        return (checkmark ? background.Find("Checkmark") : background).GetComponent<Image>().color.a;
    }

    [Fact]
    public void OpeningShowsTheSavedStatesAndAppliesTheOnesThatDiffer()
    {
        // Only sound is saved off, so its toggle and the camera's listener must follow the save,
        // while vibration keeps its default of true and opening must not vibrate.
        Launch("'Save_isPlayAudio':false");
        Play("click Canvas OnSettingButton");
        Assert.Equal((1f, 0f), (Alpha("AudioToggle", false), Alpha("AudioToggle", true)));
        Assert.Equal((0f, 1f), (Alpha("ShakeToggle", false), Alpha("ShakeToggle", true)));
        Assert.False(Find("AudioToggle").GetComponent<Toggle>().isOn);
        Assert.False(Find("Main Camera").GetComponent<AudioListener>().enabled);
        Assert.DoesNotContain("Vibrate", Engine.Calls);
    }

    [Fact]
    public void TheSoundToggleMutesAndUnmutesAndOutlivesARestart()
    {
        Launch();
        // Turning sound off pauses the music as the last engine call and writes false to the save
        // at once, without closing the panel.
        Play("click Canvas OnSettingButton", "toggle AudioToggle");
        Assert.False(Find("Main Camera").GetComponent<AudioListener>().enabled);
        Assert.Equal("Pause Music", Engine.Calls.Last());
        Assert.Contains("\"Save_isPlayAudio\":false", Saved);
        // Restart reloads from the file written above, so the flag and the stopped music come from
        // Json.json.
        Restart();
        Assert.False(AllManager.isPlayAudio);
        Assert.False(Find("Music").GetComponent<AudioSource>().isPlaying);
        Play("click Canvas OnSettingButton", "toggle AudioToggle");
        Assert.True(Find("Main Camera").GetComponent<AudioListener>().enabled);
        // Turning sound back on resumes the music and then plays the button sound, in that order.
        Assert.Equal(new[] { "Play Music", "PlayOneShot Button" }, Engine.Calls.TakeLast(2));
        Assert.Contains("\"Save_isPlayAudio\":true", Saved);
    }

    [Fact]
    public void TheVibrationToggleGivesASampleAndOffStopsVibration()
    {
        Launch();
        Play("click Canvas OnSettingButton", "toggle ShakeToggle");
        Assert.Contains("\"Save_isPlayShake\":false", Saved);
        // The save of today holds 0 gold, so buying skin 1 fails; a failed buy vibrates in the
        // shop, so no Vibrate here shows the off switch is obeyed.
        Play("click Setting_Panel OnCloseButton", "click Canvas OnShopButton", "click Shop_Panel OnBuySkinButton 1", "click Shop_Panel OnBuyButton");
        Assert.DoesNotContain("Vibrate", Engine.Calls);
        Play("click Shop_Panel OnCloseButton", "click Canvas OnSettingButton", "toggle ShakeToggle");
        // Switching vibration back on gives one sample vibration as the last call.
        Assert.Equal("Vibrate", Engine.Calls.Last());
        Assert.Contains("\"Save_isPlayShake\":true", Saved);
    }

    [Theory]
    [InlineData(0, new[] { "Java_QuitGame" })]
    [InlineData(3, new[] { "ShowGG 1", "Java_QuitGame" })]
    public void QuitShowsAnAdFirstOnlyInAnAdMode(int adNum, string[] calls)
    {
        Launch();
        Play("adnum " + adNum, "click Canvas OnSettingButton");
        // Clear drops the calls from launch and from opening the panel; Skip(1) then drops the
        // first call of the quit click, leaving either the quit call alone or an ad request before
        // it.
        Engine.Calls.Clear();
        Play("click Setting_Panel OnQuitGame");
        Assert.Equal(calls, Engine.Calls.Skip(1));
    }

    [Theory]
    [InlineData("OnSettingButton", "Setting_Panel")]
    [InlineData("OnSingIn", "Signin_Panel")]
    public void CloseHidesThePanelAndBringsTheEffectsBack(string button, string panel)
    {
        Launch();
        Play("click Canvas " + button, $"click {panel} OnCloseButton");
        // Find sees only active objects, so null holds whether the panel is hidden or destroyed.
        Assert.Null(Find(panel));
        Assert.NotNull(Find("GoldEffect"));
        Assert.NotNull(Find("LightningEffect"));
    }
}

public class SigninTests
{
    [Fact]
    public void OpeningMarksTodayAndTheClaimedDays()
    {
        // With 2 days claimed, day 3 carries the Today marker, days 1 and 2 show the claimed
        // image, and ad mode 2 shows both the plain and the double button.
        Launch("'Save_signinDayNum':2");
        Play("adnum 2", "click Canvas OnSingIn");
        Assert.True(Shown("Day3", "Today"));
        Assert.True(Shown("Day1", "signinOkImg") && Shown("Day2", "signinOkImg") && !Shown("Day3", "signinOkImg"));
        Assert.NotNull(Find("Signin_Button"));
        Assert.NotNull(Find("DoubleSignin_Button"));
        Assert.Null(Find("YetSignin_Image"));

        // Today already claimed with a count of 0 puts the marker on day 7 and swaps the sign-in
        // button for the already-signed image.
        Launch("'Save_signinDayNum':0,'Save_isMaySignin':false");
        Play("click Canvas OnSingIn");
        Assert.True(Shown("Day7", "Today"));
        Assert.False(Shown("Day1", "Today") || Shown("Day1", "signinOkImg"));
        Assert.Null(Find("Signin_Button"));
        Assert.NotNull(Find("YetSignin_Image"));
    }

    [Fact]
    public void SigningInPaysTheDayOnceAndWrapsAfterTheSeventh()
    {
        // From a count of 6 the claim is day 7: 50 + 1000 = 1050 gold, and the saved count wraps
        // to 0.
        Launch("'Save_signinDayNum':6,'Save_playerGold':50");
        Play("click Canvas OnSingIn", "click Signin_Panel OnSigninButton");
        Assert.Equal(1050, AllManager.playerGold);
        Assert.Equal("1050", Find("Signin_Panel").transform.Find("Gold_Text").GetComponent<Text>().text);
        Assert.True(Shown("Day7", "signinOkImg"));
        Assert.NotNull(Find("SigninOk_Image"));
        Assert.Null(Find("Signin_Button"));
        Assert.Contains("\"Save_playerGold\":1050,\"Save_mapLockList\":[],\"Save_signinDayNum\":0,", Saved);
        // DoubleAward after a plain sign-in pays nothing more.
        Play("click Signin_Panel DoubleAward");
        Assert.Equal(1050, AllManager.playerGold);
    }

    [Fact]
    public void TheDoubleRewardComesAfterTheAdOnlyOnce()
    {
        Launch("'Save_signinDayNum':1");
        // The double button only requests ad 2; DoubleAward sent twice pays once, 0 becoming 400
        // and not 800.
        Play("adnum 3", "click Canvas OnSingIn", "click Signin_Panel OnDoubleSigninButton");
        Assert.Equal("ShowGG 2", Engine.Calls.Last());
        Assert.Equal(0, AllManager.playerGold);
        Play("click Signin_Panel DoubleAward", "click Signin_Panel DoubleAward");
        Assert.Equal(400, AllManager.playerGold);
        Assert.Null(Find("DoubleSignin_Button"));
        Assert.Contains("\"Save_playerGold\":400,", Saved);
    }

    [Fact]
    public void ANewDayLetsTheStreakGoOn()
    {
        // A save dated a month back allows signing in again, so the claim pays day 4, 400 gold,
        // and the count goes from 3 to 4 rather than restarting.
        Launch($"'Save_day':{OtherDay},'Save_signinDayNum':3,'Save_isMaySignin':false");
        Play("click Canvas OnSingIn", "click Signin_Panel OnSigninButton");
        Assert.Equal(400, AllManager.playerGold);
        Assert.Equal(4, AllManager.signinDayNum);
    }
}
