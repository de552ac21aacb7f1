using UnityEngine;

/// <summary>
/// A prop whose step is one animation; its FinishStep event (PropMessenger) ends the step.
/// </summary>
public class AnimatedProp : PropParent
{
    public Animator propAnimator;

    public void StartStep()
    {
        propAnimator.SetTrigger("Play");
        Debug.Log("Animating prop " + name);
    }
}
