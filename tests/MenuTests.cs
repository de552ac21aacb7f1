/*
 * Checks the main menu flow from startup: the info overlay, the external link, the delayed
 * location selection that loads a stored placement, and the product catalogue. In the catalogue, a
 * scanned product scrolls the browser to its position, and backing out returns step by step to the
 * main menu.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : AppTest
{
    [Fact]
    public void StartShowsMainMenuAndLocationPanel_InfoOverlayAndLinks()
    {
        // No command is run first, because the app starts in the main menu with the location panel
        // open.
        Assert.True(Game.IsIn(GameState.Main_Menu));
        Assert.True(Active("MainMenuPanel"));
        Assert.True(Active("LocationSelectPanel"));
        Assert.Contains("LocationText plays FadeIn", Log);

        Assert.Contains("plays buttonSound", Run("click OnInfoButtonClick"));
        Assert.True(Active("InfoPanel"));
        // Any touch closes the info overlay.
        Run("touch");
        Assert.False(Active("InfoPanel"));

        Assert.Contains("opens http://studio.example/", Run("click openLink"));
        Assert.Contains("imgAnimator plays PlayAnim", Run("click StartLoading"));
    }

    [Fact]
    public void ConfirmedLocationFetchesItsStoredPlacement()
    {
        Assert.False(Active("LocationDropdown"));
        Run("wait 1");
        // The dropdown appears only after a 1 second delay.
        Assert.True(Active("LocationDropdown"));
        Button confirm = Find<LocationSelectPanel>().confirmButton;
        Run("set LocationDropdown 0");
        Assert.True(Active("ConfirmLocSelect"));
        // Confirming straight after selecting is rejected; the button becomes clickable only after
        // a further 0.5 seconds.
        Assert.Contains("not interactable", Run("click ConfirmLocSelect"));
        Run("wait 0.5");
        Assert.True(confirm.interactable);

        Assert.Contains("COUNTRY SELECTED sweden", Run("click ConfirmLocSelect"));
        // Confirming loads the placement stored for the chosen location and clears the first-time
        // flag.
        Assert.True(PlayFabManager.instance.HasPlacement);
        Assert.Equal(new Vector3(0.1f, 0, -0.2f), PlayFabManager.instance.PlacementPosition);
        Assert.Equal(1.3f, PlayFabManager.instance.PlacementScale);
        Assert.False(Active("LocationSelectPanel"));
        Assert.False(Game.firstTime);
    }

    [Fact]
    public void CatalogueBrowsesAndJumpsToTheScannedProduct()
    {
        Run("click OnCatalogueButtonClick");
        Assert.True(Game.IsIn(GameState.Product_Catalogue));
        Assert.True(Active("PreCataloguePanel"));
        Run("click OpenCatalogue");
        ScrollRect scroll = Gui.productBrowsingPanel.myScrollerController.scrollRect;
        scroll.horizontalNormalizedPosition = 0.7f;
        Run("click ResetCatalogue");
        // Resetting the catalogue scrolls it back to the start.
        Assert.Equal(0, scroll.horizontalNormalizedPosition);

        Run("click StartArCatalogue");
        Assert.True(Game.IsIn(GameState.AR_Product_Catalogue));
        Assert.True(Active("InstructionScreenPanel"));
        Run("found Product2");
        Assert.False(Active("InstructionScreenPanel"));
        Assert.True(Active("ProductBrowsingPanel"));
        // Detecting Product2 scrolls the browser to 2/3, compared to three decimals. With four
        // products (see the handler count below), the evenly spaced positions are 0, 1/3, 2/3 and
        // 1.
        Assert.Equal(2f / 3, scroll.horizontalNormalizedPosition, 3);

        Run("click BackButtonExit");
        Assert.True(Game.IsIn(GameState.Product_Catalogue));
        Run("click StartArCatalogue", "wait 0.2");
        // Entering the AR catalogue a second time still yields exactly four trackable handlers.
        Assert.Equal(4, UnityEngine.Object.FindObjectsOfType<CostumProuctTrackableEventHandler>().Length);
        // Two backs are needed: AR catalogue to catalogue, then catalogue to main menu.
        Run("click BackButtonExit", "click BackButtonExit");
        Assert.True(Game.IsIn(GameState.Main_Menu));
    }
}
