/*
 * Turns mouse clicks and touches that begin this frame into raycasts from RaycastCamera, then acts
 * on the tag of the collider hit: a Bubble is told it was clicked, and Dishwasher calls the
 * station-one controller.
 */
using UnityEngine;

public class SimpleTouchScript : MonoBehaviour {

    public StationOneControllerScript stationOneControllerScript;
    public StationTwoController stationTwoControllerScript;
	public Camera RaycastCamera;

    // Use this for initialization
    void Start ()
{
		
	}

	private void HandleInput(RaycastHit hit){
        // The only case in this kitchen-state switch is empty, so every hit also reaches the
        // second switch.
        if(GameManager.Instance.IsIn(GameState.Ar_S3_Kitchen) || GameManager.Instance.IsIn(GameState.Cooking_Simulation))
        {
            switch (hit.collider.tag)
            {
                case "CookingPan":

                    break;

            }

        }
        switch (hit.collider.tag)
        {
            case "Bubble":
                // The tagged object must carry a BubbleControllerScript.
                hit.collider.gameObject.GetComponent<BubbleControllerScript>().ClickedOn();

                break;
            case "Dishwasher":
                stationOneControllerScript.OnMarkerClick();
                    break;

            case "VanTransform":

                break;
        }
      
	}

	void Update()
		{
		// The mouse counts only when no touch is down, as a device that emulates mouse from touch
		// reports each tap both ways.
		if ( Input.touchCount == 0 && Input.GetMouseButtonDown(0 ) )
		{
			Ray raycast = RaycastCamera.ScreenPointToRay( Input.mousePosition );
			RaycastHit raycastHit;
			if ( Physics.Raycast( raycast, out raycastHit ) )
			{
				HandleInput(raycastHit);
			}
		}

		// Each touch starting this frame casts its own ray, so two fingers landing together can
		// trigger two handlers.
		foreach ( Touch touch in Input.touches )
		{
			if ( touch.phase == TouchPhase.Began)
			{
				RaycastHit raycastHit;
				Ray raycast = RaycastCamera.ScreenPointToRay( touch.position );
				if ( Physics.Raycast( raycast, out raycastHit ) )
				{
					HandleInput(raycastHit);
				}
			}
		}
	}
        
}
