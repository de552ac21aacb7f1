using UnityEngine;

/// <summary>
/// Base of the kitchen props: a step ends when PropFinishedStep turns true.
/// </summary>
public class PropParent : MonoBehaviour
{
    public bool PropFinishedStep;
    public PropExtras extras;
    /// <summary>Steps after its own that the prop stays shown (see CookingStep.EndStep).</summary>
    public int lifetime;
    public AudioClip instruction;

    public void PlayStepInstruction()
    {
        Debug.Log("Step instruction: " + name);
        if (instruction != null)
        {
            SoundPlayer.instance.PlayClip(instruction);
        }
    }
}
