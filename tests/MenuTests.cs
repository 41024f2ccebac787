/*
 * Drives the menu scenes through Play and checks scene loads, saved prefs and the lines Play
 * records for device calls, URLs, ads and billing. Scene 0 is the main menu, 1 level selection, 2
 * car selection and 3 the store; level scenes start at 4. Billing results are fed in by invoking
 * the billing manager's event handlers directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MainMenuButtonsLeadToTheirScreensAndCalls()
    {
        // Play reaches level selection, scene 1, after a short wait.
        new Play().Run("click PlayButton", "wait 1");
        Assert.Equal(1, Application.loadedLevel);

        // Feedback calls the device email activity, More opens a market search URL, Top apps opens
        // the ad offer wall and Store loads scene 3.
        Play play = new Play().Run("click FeedbackButton", "click MoreButton", "click TopappsButton", "click StoreButton");
        Assert.Contains(play.output, l => l.StartsWith("Device: com.oas.emailcompose.EmailActivity.sendEmail("));
        Assert.Contains("Open URL: market://search?q=pub:Example+Publisher", play.output);
        Assert.Contains("Ads: LeadBolt offer wall", play.output);
        Assert.Equal(3, Application.loadedLevel);
        play.Run("wait 0.1", "click skin_button_back");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void RateUsDialogAfterTwoReturnsFromALevel()
    {
        Play play = new Play(4);
        for (int i = 0; i < 2; i++)
        {
            play.host.Start(4);
            // Each pass starts level 4 and returns to the menu through pause and a confirmed Menu.
            play.Run("wait 6", "click Button_Pause", "click Button_Menu", "click Button_Yes", "wait 0.1");
        }
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(play.Drawn("Dialog_Rateus"));
        // While the rate-us dialog is up, Play does not leave the menu.
        play.Run("click PlayButton", "wait 1");
        Assert.Equal(0, Application.loadedLevel);
        play.Run("click Button_Sure");
        // Sure sets rateus to -1 and opens the app's market page.
        Assert.Equal(-1, Play.Pref("rateus"));
        Assert.Contains("Open URL: market://details?id=" + AdNetworkID_Android.PACKAGE_NAME, play.output);
    }

    [Fact]
    public void BackOnAndroidShowsTheExitDialog()
    {
        // On Android, Escape in the main menu asks the device for its exit dialog.
        Play play = new Play(0, RuntimePlatform.Android).Run("key Escape");
        Assert.Contains("Device: com.unity.exitdialog.MainActivity.ShowExitDialog()", play.output);
    }

    [Fact]
    public void LevelSelectionShowsALevelsRecordAndPlaysOnlyUnlockedLevels()
    {
        // levels=2 unlocks the first two levels; the saved record of level index 1 is shown when
        // it is picked.
        Play play = new Play(1, RuntimePlatform.WindowsEditor, "levels=2", "time_level1=40", "cash_level1=1500", "level_star1=2");
        // 100,230 picks the second level, 100,290 the third, which is still locked.
        play.Run("click 100 230", "wait 0.1");
        Assert.True(play.Drawn("40 Sec") && play.Drawn("1500"));
        Assert.Equal(2, Engine.draws.FindAll(d => d.name == "smallstar").Count);
        play.Run("click 100 290", "click skin_button_play");
        Assert.True(play.Drawn("Dialog_Level_Locked"));
        Assert.Equal(1, Application.loadedLevel);
        play.Run("click Button_Ok", "click 100 230", "click skin_button_play");
        // The picked level is stored as a scene number, level index 1 as 5, and car selection,
        // scene 2, loads next.
        Assert.Equal(5, Play.Pref("level"));
        Assert.Equal(2, Application.loadedLevel);
        play.host.Start(1);
        play.Run("click skin_button_back");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void CarSelectionPlayStoresTheCarAndLoadsTheLevel()
    {
        Play play = new Play(2, RuntimePlatform.WindowsEditor, "level=6", "car2=1");
        // Next moves to the unlocked car2, whose stats are copied into prefs; Play then loads the
        // scene held in level.
        play.Run("click skin_button_next", "click skin_button_play");
        Assert.Equal("car2", PlayerPrefs.GetString("selected_car"));
        Assert.Equal(new[] { 21, 12, 500, 0 }, new[] { Play.Pref("steer"), Play.Pref("engine"), Play.Pref("carscore"), Play.Pref("fourwheeldrive") });
        Assert.Equal(6, Application.loadedLevel);
        play.host.Start(2);
        // Escape in car selection goes back to level selection.
        play.Run("key Escape");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Theory]
    [InlineData(30000, 0, 1, "Dialog_Not_Enough_Cash")]
    [InlineData(100000, 1000, 2, "Dialog_NoCoins")]
    public void UnlockingALockedCarNeedsItsCashAndCoins(int cash, int coins, int car, string refusal)
    {
        Play play = new Play(2, RuntimePlatform.WindowsEditor, "cash=" + cash, "coins=" + coins);
        // Pressing Next car times reaches the car stored as car plus 1 in prefs.
        for (int i = 0; i < car; i++) play.Run("click skin_button_next", "wait 0.1");
        // 30000 cash falls short for car2; for car3 the cash is enough but 1000 coins are not.
        play.Run("click skin_tapToUnlock", "click Button_Yes", "wait 0.1");
        Assert.True(play.Drawn(refusal));
        Assert.Equal(0, Play.Pref("car" + (car + 1)));

        // With 100000 more cash and 1000 more coins the unlock goes through and takes exactly that
        // car's cash and coin prices.
        play = new Play(2, RuntimePlatform.WindowsEditor, "cash=" + (cash + 100000), "coins=" + (coins + 1000));
        for (int i = 0; i < car; i++) play.Run("click skin_button_next", "wait 0.1");
        play.Run("click skin_tapToUnlock", "click Button_Yes");
        Assert.Equal(1, Play.Pref("car" + (car + 1)));
        Assert.Equal(cash + 100000 - CarSelectionSceneScript.cashValues[car], Play.Pref("cash"));
        Assert.Equal(coins + 1000 - CarSelectionSceneScript.coinValues[car], Play.Pref("coins"));
    }

    [Fact]
    public void StoreAnswersUnpaid()
    {
        Play play = new Play(3, RuntimePlatform.Android, "coins=70", "cash=900");
        Assert.True(play.Drawn("70") && play.Drawn("900"));
        // Only the purchase request is logged; coins and unlock_all stay unchanged because no
        // success callback arrives.
        play.Run("click skin_strip1", "click skin_strip6");
        Assert.Contains("Billing: purchase purchase1", play.output);
        Assert.Equal(70, Play.Pref("coins"));
        Assert.Equal(0, Play.Pref("unlock_all"));
        play.Run("click skin_button_back");
        Assert.Equal(0, Application.loadedLevel);
    }

    // The store's success callbacks, delivered as the billing service would for a paid purchase.
    static void Deliver(string billingEvent, params object[] args)
    {
        // Reads the static non-public field behind the named event, which holds its subscribed
        // handlers, and invokes them with args.
        Delegate handlers = (Delegate)typeof(GoogleIABManager).GetField(billingEvent, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
        handlers.DynamicInvoke(args);
    }

    [Fact]
    public void PaidPurchasesUnlockAllOrAddTheirCoins()
    {
        Play play = new Play(3, RuntimePlatform.Android, "coins=70");
        // Owning unlock_all sets 20 levels and unlocks car4; an owned purchase2 is sent for
        // consumption.
        Deliver("queryInventorySucceededEvent", new List<GooglePurchase> { new GooglePurchase { productId = "unlock_all" }, new GooglePurchase { productId = "purchase2" } }, new List<GoogleSkuInfo>());
        Assert.Equal(20, Play.Pref("levels"));
        Assert.Equal(1, Play.Pref("car4"));
        Assert.Contains("Billing: consume purchase2", play.output);
        play.Run("wait 0.1");
        // After a frame the $4.99 label is no longer drawn.
        Assert.False(play.Drawn("$4.99"));
        // Consuming purchase2 adds 1000 coins, so 70 becomes 1070.
        Deliver("consumePurchaseSucceededEvent", new GooglePurchase { productId = "purchase2" });
        Assert.Equal(1070, Play.Pref("coins"));
    }
}
