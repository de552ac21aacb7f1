using UnityEngine;

/// <summary>
/// Applies the selected location's stored placement to the fridge through the fridge panel.
/// </summary>
public class AdminActivator : MonoBehaviour
{
    public ARS2FridgeGuiPanel fridgePanel;

    public void LoadCloud()
    {
        PlayFabManager pf = PlayFabManager.instance;
        if (pf == null || !pf.HasPlacement)
        {
            Debug.Log("No stored placement, fridge left as is");
            return;
        }
        Debug.Log("Stored placement: " + pf.PlacementPosition + " scale " + pf.PlacementScale);
        fridgePanel.SetPos(pf.PlacementPosition);
        fridgePanel.SetScale(pf.PlacementScale);
    }
}
