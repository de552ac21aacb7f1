/*
 * Turns a tap on this object into a color change. While enabled, it listens for LeanTouch
 * finger-down events and casts a ray from the finger. It calls the controller's ChangeColor only
 * if the nearest collider hit belongs to this object.
 */
using UnityEngine;

public class FridgeColorScript : MonoBehaviour {
    public StationTwoController myController;

    protected virtual void OnEnable()
    {
        // Hook into the OnFingerDown event
        Lean.LeanTouch.OnFingerDown += OnFingerDown;
    }

    /// <summary>
    /// Unsubscribing here keeps a disabled object from still reacting to touches, so it must stay
    /// paired with OnEnable.
    /// </summary>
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
        
        if (!finger.IsOverGui)
        {
            if (Physics.Raycast(ray, out hit, Mathf.Infinity))
            {
                Debug.Log("Hit Object " + hit.collider.gameObject.name);
                // Every instance receives every touch, so this check ignores taps that landed on
                // other objects.
                if (hit.collider.gameObject == this.gameObject)
                {
                    Debug.Log("CHANGE COLOR");
                    this.myController.ChangeColor();
                }
            }
        }
    }
}
