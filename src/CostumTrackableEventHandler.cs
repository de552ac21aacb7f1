/*
 * Reports station markers to GameManager. When a marker is found, it plays the finger hint if one
 * is set, hands this target's transform to StationTwoController, then reports the scan for
 * myStations. When a marker is lost, it reports the loss before the base handling runs.
 */
using UnityEngine;
using Vuforia;

public class CostumTrackableEventHandler : DefaultTrackableEventHandler {

    public Stations myStations;
    public FingerController fc;
    public override void OnTrackingLost()
    {
        Debug.Log("COSTUM TRACKING LOST");
        Singleton<GameManager>.Instance.OnScanLost(myStations);
        base.OnTrackingLost();
    }

    public override void OnTrackingFound()
    {
        if(fc!=null){            
            fc.PlayFinger();
        }

        StationTwoController.instance.SwitchFridgeParent(transform);

        Debug.Log("COSTUM TRACKING FOUND");
        Singleton<GameManager>.Instance.OnScanFound(myStations);
        base.OnTrackingFound();
    }

}
