/*
 * Reacts to a tap on this object. While enabled, it listens for LeanTouch finger-down events and
 * raycasts from the finger. When the nearest hit is this object, it calls the controller's
 * FridgeToVan and then shows the photo icon through the GUIManager instance.
 */
using UnityEngine;

public class FridgeTransformScript : MonoBehaviour {
    public StationTwoController myController;

    protected virtual void OnEnable()
    {
        // Hook into the OnFingerDown event
        Lean.LeanTouch.OnFingerDown += OnFingerDown;
    }

    protected virtual void OnDisable()
    {
        // Unhook the OnFingerDown event
        Lean.LeanTouch.OnFingerDown -= OnFingerDown;
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnFingerDown(Lean.LeanFinger finger)
    {
        Debug.Log("DETECTED CLICK");
        Ray ray = finger.GetRay();
        RaycastHit hit = new RaycastHit();

        // Touches over GUI elements are skipped so that taps on interface controls never reach
        // scene objects.
        if (!finger.IsOverGui)
        {
            if (Physics.Raycast(ray, out hit, Mathf.Infinity))
            {
                Debug.Log("Hit Object " + hit.collider.gameObject.name);
                if (hit.collider.gameObject == this.gameObject)
                {
                    this.myController.FridgeToVan();
                    GUIManager.instance.ShowPhotoIcon();
                }
            }
        }
    }
}
