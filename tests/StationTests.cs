/*
 * Covers the station flow driven by marker found and lost events and the game state machine. A
 * hard exit must restore the main menu camera and remove leftover objects and panels. Losing a
 * marker leaves the station only in the states asserted here. The dishwasher bubble game scores,
 * ranks against stored leaderboard stats and gates contact submission on input length and
 * agreement. PlayBubbleGame is shared by the washer tests and leaves the game finished.
 */
using System.Linq;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;

public class StationTests : AppTest
{
    [Fact]
    public void ScanningEntersStationsAndHardExitCleansUp()
    {
        Run("click OnArButtonClick");
        Assert.True(Game.IsIn(GameState.Instruction_Screen));
        // Entering AR disables the main menu camera.
        Assert.False(Gui.mainMenuPanel.mainMenuCamera.enabled);
        Assert.True(Active("S1"));

        Run("found S1");
        Assert.True(Game.IsIn(GameState.Ar_S1_Dishwasher));
        Assert.True(Active("WasherPanel"));
        Assert.True(Active("Finger"));
        // Losing the marker returns to the instruction screen and hides the washer panel.
        Run("lost S1");
        Assert.True(Game.IsIn(GameState.Instruction_Screen));
        Assert.False(Active("WasherPanel"));
        Run("found S3");
        Assert.True(Active("KitchenPanel"));
        Run("lost S3", "found S2");
        Assert.True(Game.IsIn(GameState.Ar_S2_Fridge));
        Assert.True(Active("FridgePanel"));
        // The fridge is reparented under the S2 marker once it is found.
        Assert.Equal("S2", GameObject.FindGameObjectWithTag("FridgeParent").transform.parent.name);

        // An extra unnamed object and an open browsing panel are left in place so the hard exit
        // has something to clean up.
        new GameObject();
        Gui.ShowProductBrowsingPanel();
        Run("click BackButtonHardExit");
        Assert.True(Game.IsIn(GameState.Main_Menu));
        Assert.True(Gui.mainMenuPanel.mainMenuCamera.enabled);
        Assert.False(Active("S1"));
        Assert.False(Active("New Game Object"));
        // After the hard exit, the main menu panel is the only remaining panel.
        Assert.Equal(new[] { "MainMenuPanel" }, UnityEngine.Object.FindObjectsOfType<GenericPanel>().Select(p => p.GetName()));
        Assert.Equal("GameManager", Game.GetFSMName());
        Assert.Equal("Main_Menu", Game.GetState());
        Assert.Equal("OnHardExit", Game.GetLastEvent());
        // The state machine exposes 12 states, and the last event records the hard exit.
        Assert.Equal(12, Game.GetStates().Length);
        Assert.Contains("OnVanClick", Game.GetEvents());

        Run("click OnArButtonClick", "click BackButtonExit");
        Assert.True(Game.IsIn(GameState.Main_Menu));
    }

    [Fact]
    public void LosingAMarkerExitsByWhereTheGameIs()
    {
        Run("click OnArButtonClick", "found S2", "tap VanTransform");
        Assert.True(Game.IsIn(GameState.Van_Simulation));
        // Losing the marker during the van simulation keeps that state; only after returning to
        // the fridge state does a loss go back to the instruction screen.
        Run("lost S2");
        Assert.True(Game.IsIn(GameState.Van_Simulation));
        Run("click BackButtonExit");
        Assert.True(Game.IsIn(GameState.Ar_S2_Fridge));
        Run("lost S2");
        Assert.True(Game.IsIn(GameState.Instruction_Screen));

        Run("found S3", "click RecipeButtonClicked 1");
        Assert.True(Game.IsIn(GameState.Cooking_Simulation));
        Assert.True(Active("Dough(Clone)"));
        // Losing the kitchen marker mid-recipe stops cooking and removes the spawned dough.
        Assert.Contains("Cooking stopped", Run("lost S3"));
        Assert.True(Game.IsIn(GameState.Instruction_Screen));
        Assert.False(Active("Dough(Clone)"));
    }

    /// <summary>
    /// Waits pops + 1 seconds (4 for 3 pops), then taps a bubble pops times, each tap having to log
    /// a pop sound. The 20 second wait then runs past the end of the game, after which no bubble is
    /// left and the timer image is full.
    /// </summary>
    ARS1WasherGuiScript PlayBubbleGame(int pops)
    {
        Run("click OpenWasher", "click StartBubbleGame", "wait " + (pops + 1));
        for (int i = 0; i < pops; i++) Assert.Contains("plays bubblePopSound", Run("tap Bubble(Clone)"));
        Run("wait 20");
        return Gui.washerPanel;
    }

    [Fact]
    public void BubbleGameScoresRanksAndSubmits()
    {
        Run("click OnArButtonClick", "found S1");
        Assert.Contains("Dishwasher features shown", Run("tap Dishwasher"));
        Assert.True(Active("features"));
        Assert.False(Active("Finger"));
        Assert.True(Game.IsIn(GameState.Ar_S1_Dishwasher));
        // A second click moves to the second configuration and highlights its dot.
        Run("click ConfigurationButtonClicked", "click ConfigurationButtonClicked");
        Assert.True(Active("configurations1"));
        Assert.False(Active("configurations0"));
        Assert.NotEqual(Color.white, Gui.washerPanel.navDots[1].color);

        ARS1WasherGuiScript washer = PlayBubbleGame(3);
        Assert.False(Active("Bubble(Clone)"));
        Assert.Equal(1, washer.timerImg.fillAmount, 3);
        Assert.Equal("3", washer.bubblesPoppedText.text);
        // The score of 3 is the only one stored, so it ranks first.
        Assert.Equal("1", washer.dailyRankingtext.text);
        Assert.True(Active("wowText"));

        Run("click NextButtonClicked", "set eMailorPhone anna@example.com", "set agreementToggle on", "click SubmitButtonClicked");
        Assert.True(Active("ThanksText"));
        // The submitted contact is stored as the single contact email.
        Assert.Equal("anna@example.com", PlayFabTitle.ContactEmails.Values.Single());
        PlayFabManager.instance.GetStats();
        // The leaderboard always has five slots, padded with zeros.
        Assert.Equal(new[] { 3, 0, 0, 0, 0 }, PlayFabManager.instance.getLeaderboard);
        Run("click CloseFinishPanel");
        Assert.True(Active("OpenWasher"));
    }

    [Fact]
    public void RankPastTheFifthBestShowsMoreThanFive()
    {
        // Seeds five players with scores 50 down to 10, so that a later score of 2 ranks sixth.
        foreach (int score in new[] { 50, 40, 30, 20, 10 })
        {
            PlayFabManager.instance.Login("player" + score);
            PlayFabManager.instance.StoreStats(score);
        }
        Run("click OnArButtonClick", "found S1");
        ARS1WasherGuiScript washer = PlayBubbleGame(2);
        Assert.Equal(">5", washer.dailyRankingtext.text);
        Assert.True(Active("almostText"));
        Assert.StartsWith("1. ", washer.leaderbordsText.text);
        // The board lists the top five, ending with the lowest seeded score of 10.
        Assert.EndsWith(" 10\n", washer.leaderbordsText.text);
    }

    [Fact]
    public void SubmitNeedsMoreThanTwoCharactersAndTheAgreement()
    {
        Run("click OnArButtonClick", "found S1");
        PlayBubbleGame(1);
        // Two characters are rejected even with the agreement on, and three characters are
        // rejected with it off. Both conditions must hold before the stats are published.
        Run("click NextButtonClicked", "set eMailorPhone ab", "set agreementToggle on", "click SubmitButtonClicked");
        Assert.False(PlayFabManager.instance.LoggedIn);
        Run("set eMailorPhone abc", "set agreementToggle off", "click SubmitButtonClicked");
        Assert.False(PlayFabManager.instance.LoggedIn);
        Run("set agreementToggle on", "click SubmitButtonClicked");
        Assert.True(PlayFabManager.instance.publishedStats);
        Assert.True(Active("ThanksText"));
    }
}
