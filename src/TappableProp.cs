using UnityEngine;

/// <summary>
/// A prop the user taps: each tap plays its animation, and tapsNeeded finished taps end the step.
/// </summary>
public class TappableProp : PropParent
{
    public Animator propAnimator;
    public int tapsNeeded = 1;

    int taps;
    bool animating;

    void OnEnable()
    {
        Lean.LeanTouch.OnFingerDown += OnFingerDown;
    }

    void OnDisable()
    {
        Lean.LeanTouch.OnFingerDown -= OnFingerDown;
    }

    public void OnFingerDown(Lean.LeanFinger finger)
    {
        if (finger.IsOverGui || animating || PropFinishedStep)
        {
            return;
        }
        RaycastHit hit;
        if (Physics.Raycast(finger.GetRay(), out hit, Mathf.Infinity) && hit.collider.gameObject == gameObject)
        {
            animating = true;
            propAnimator.SetTrigger("Tap");
            Debug.Log("Tapped prop " + name);
        }
    }

    /// <summary>
    /// Called by PropMessenger.StopAnimating when a tap's animation ends.
    /// </summary>
    public void StoppedAnimating()
    {
        animating = false;
        taps++;
        Debug.Log("Prop " + name + " tap " + taps + "/" + tapsNeeded);
        if (taps >= tapsNeeded)
        {
            PropFinishedStep = true;
        }
    }
}
