/*
 * Covers the fridge station and the kitchen station after their markers are found. Fridge tests
 * check colour changes, the switch to the van with a screenshot and Facebook post, cycling of the
 * environments and their dots, and placement loaded from the chosen location, including admin
 * slider changes and reset. Kitchen tests follow a recipe through timed steps, tap-gated steps,
 * the oven and the final coupon. Timings come from explicit "wait" commands, so the asserted
 * states hold only after the stated delays.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class FridgeKitchenTests : AppTest
{
    [Fact]
    public void FridgeChangesColourTurnsIntoVanAndPostsAPhoto()
    {
        Run("click OnArButtonClick", "found S2");
        StationTwoController two = StationTwoController.instance;
        Run("click ChangeColorButton");
        // The button turns the fridge red, and tapping the fridge then turns it blue.
        Assert.Equal(Color.red, two.fridgeRenderer.material.color);
        Run("tap Fridge");
        Assert.Equal(Color.blue, two.fridgeRenderer.material.color);

        Run("tap VanTransform");
        Assert.True(Game.IsIn(GameState.Van_Simulation));
        Assert.True(Active("PhotoIcon"));
        // The model swap happens after a delay, so the fridge is still visible until this 2 second
        // wait.
        Run("wait 2");
        Assert.False(two.fridgeModel.activeSelf);
        Assert.True(two.vanModel.activeSelf);

        Run("click TakeScreenShot", "wait 5");
        Assert.True(Active("ScreenShotPanel"));
        Assert.Equal(1, Files("Gallery"));
        // The screenshot frame is sized to 70% of the screen in each dimension.
        Assert.Equal(new Vector2(Screen.width * .7f, Screen.height * .7f), Gui.fridgePanel.cpImageFrame.rectTransform.sizeDelta);
        Assert.Contains("SoldetorLifeSimplified.png", Run("click PostToFacebook"));
        Assert.Equal(1, Files("Facebook"));

        Run("click BackButtonExit");
        Assert.True(Game.IsIn(GameState.Ar_S2_Fridge));
        Assert.False(Active("PhotoIcon"));
    }

    [Fact]
    public void SwitchEnvironmentCyclesEnvironmentsAndDots()
    {
        Run("click OnArButtonClick", "found S2");
        StationTwoController two = StationTwoController.instance;
        // The fourth click wraps back to index 0, so the cycle runs through three environments in
        // order.
        foreach (int expected in new[] { 0, 1, 2, 0 })
        {
            Run("click SwitchEnvironment");
            Assert.Equal(expected, two.fridgeEnvironments.FindIndex(e => e.activeSelf));
            Assert.Single(two.fridgeEnvironments, e => e.activeSelf);
            // The home button takes the sprite at the same index as the active environment, and
            // exactly one dot is coloured.
            Assert.Equal(Gui.fridgePanel.FridgeEnvButtons[expected], Gui.fridgePanel.HomeButton.GetComponent<UnityEngine.UI.Image>().sprite);
            Assert.Single(Gui.fridgePanel.dots, d => d.color != Color.white);
        }
    }

    /// <summary>
    /// Waits 1 second for the dropdown to appear, picks an option, then waits 0.5 seconds for the
    /// confirm button to become clickable before confirming, entering AR and finding the fridge
    /// marker. Returns the transform tagged FridgeParent.
    /// </summary>
    Transform ChooseLocationAndOpenFridge(int option)
    {
        Run("wait 1", "set LocationDropdown " + option, "wait 0.5", "click ConfirmLocSelect", "click OnArButtonClick", "found S2");
        return GameObject.FindGameObjectWithTag("FridgeParent").transform;
    }

    [Fact]
    public void FridgePanelLoadsTheStoredPlacementAndAdminResetsToIt()
    {
        Transform fridge = ChooseLocationAndOpenFridge(0);
        // Option 0 has a stored placement of (0.1, 0, -0.2) at scale 1.3.
        Assert.Equal(new Vector3(0.1f, 0, -0.2f), fridge.localPosition);
        Assert.Equal(Vector3.one * 1.3f, fridge.localScale);

        Run("click ShowAdminPanel", "click ShowControlls", "set widthSlider 0.5", "set scaleSlider 2");
        // The width slider sets only x, so z keeps its stored -0.2, and the scale slider sets a
        // uniform scale.
        Assert.Equal(new Vector3(0.5f, 0, -0.2f), fridge.localPosition);
        Assert.Equal(Vector3.one * 2, fridge.localScale);
        Run("click Reset");
        // Reset goes back to the stored placement, not to the origin.
        Assert.Equal(new Vector3(0.1f, 0, -0.2f), fridge.localPosition);
        Assert.Equal(Vector3.one * 1.3f, fridge.localScale);

        Run("click HideAdminPanel", "click BackButtonExit");
        // Leaving the station puts the fridge back at the origin.
        Assert.Equal(Vector3.zero, fridge.localPosition);
    }

    [Fact]
    public void LocationWithoutPlacementLeavesTheFridgeAsItIs()
    {
        // Option 3 has no stored placement, so a message is logged and the default position and
        // scale are kept.
        Transform fridge = ChooseLocationAndOpenFridge(3);
        Assert.Contains("No stored placement for finland", Log);
        Assert.Equal(Vector3.zero, fridge.localPosition);
        Assert.Equal(Vector3.one, fridge.localScale);
    }

    [Fact]
    public void RecipeRunsStepByStepAndEndsWithACoupon()
    {
        Run("click OnArButtonClick", "found S3");
        ARS3KitchenGuiScript kitchen = Gui.kitchenPanel;
        // Choosing recipe 0 plays its instruction, hides the kitchen panel and spawns only the pan
        // for the first step.
        Assert.Contains("plays instruction", Run("click RecipeButtonClicked 0"));
        Assert.True(Game.IsIn(GameState.Cooking_Simulation));
        Assert.False(Active("KitchenPanel"));
        Assert.True(Active("Pan(Clone)"));
        Assert.False(Active("Bowl(Clone)"));

        // The next step begins 1.2 seconds later with a beep and adds the bowl next to the pan.
        Assert.Contains("plays beepSound", Run("wait 1.2"));
        Assert.True(Active("Pan(Clone)"));
        Assert.True(Active("Bowl(Clone)"));

        // After another 1.2 seconds the recipe finishes. The stove is reset, the spawned items are
        // hidden, a six-digit coupon is shown and every recipe button is enabled again.
        string log = Run("wait 1.2");
        Assert.Contains("Stove materials reset", log);
        Assert.True(Game.IsIn(GameState.Ar_S3_Kitchen));
        Assert.False(Active("Pan(Clone)"));
        Assert.False(Active("Bowl(Clone)"));
        Assert.True(Active("StopCookingPanel"));
        Assert.Matches(new Regex("^[0-9]{6}$"), kitchen.cuponText.text);
        Assert.All(kitchen.RecipeButtons, b => Assert.True(b.interactable));
    }

    [Fact]
    public void TappedStepWaitsForItsTapsThenTheOvenRuns()
    {
        // Recipe 1 stops on a step that waits for taps on the dough.
        Run("click OnArButtonClick", "found S3", "click RecipeButtonClicked 1", "wait 2");
        Assert.True(Game.IsIn(GameState.Cooking_Simulation));
        Assert.False(Active("Tray(Clone)"));
        // Two taps, each followed by a 1.2 second step delay, are needed before the tray and oven
        // mitt appear.
        Run("tap Dough(Clone)", "wait 1.2", "tap Dough(Clone)", "wait 1.2");
        Assert.True(Active("Tray(Clone)"));
        Assert.True(Active("OvenMitt(Clone)"));

        string log = Run("wait 1.2");
        Assert.True(log.IndexOf("Oven opened") < log.IndexOf("Oven closed"));
        Assert.True(Active("OvenLight"));
        Assert.True(Game.IsIn(GameState.Ar_S3_Kitchen));
    }
}
