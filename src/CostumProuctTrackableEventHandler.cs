/*
 * When a product marker is found, it hides the instructions, opens the product browsing panel and
 * scrolls its list to this marker's buttonId. Losing the marker only logs.
 */
using UnityEngine;
using Vuforia;

public class CostumProuctTrackableEventHandler : DefaultTrackableEventHandler
{
    public int buttonId;
    ProductCatalogueController pcController;

    public override void OnTrackingLost()
    {
        base.OnTrackingLost();
        Debug.Log("ON TRACKING LOST AR MARKERS");
    }

    public override void OnTrackingFound()
    {
        base.OnTrackingFound();
        GUIManager.instance.HideInstructionScreen();
        GUIManager.instance.ShowProductBrowsingPanel();
        Debug.Log("ON TRACKING FOUND AR MARKERS");
        GUIManager.instance.productBrowsingPanel.myScrollerController.JumpToFromAR(buttonId);
    }
}
