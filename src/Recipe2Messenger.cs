/*
 * Forwards oven open, close and turn-on calls to the StationThreeController that Start finds in
 * the scene.
 */
using UnityEngine;

public class Recipe2Messenger : MonoBehaviour
{
   private StationThreeController stc;
    void Start()
    {
        stc = FindObjectOfType<StationThreeController>(); 
    }

    public void OpenOven()
    {
        stc.OpenOven();
    }

    public void CloseOven()
    {
        stc.CloseOven();
    }

    public void TurnOnOven()
    {
        stc.TurnOnOven();
    }
}
