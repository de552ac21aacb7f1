using UnityEngine;

/// <summary>
/// The finger hint that points at the dishwasher once its marker is found.
/// </summary>
public class FingerController : MonoBehaviour
{
    public GameObject finger;

    public void PlayFinger()
    {
        finger.SetActive(true);
        Animator anim = finger.GetComponent<Animator>();
        if (anim != null)
        {
            anim.SetTrigger("Play");
        }
        Debug.Log("Finger hint shown");
    }

    public void StopFinger()
    {
        finger.SetActive(false);
        Debug.Log("Finger hint hidden");
    }
}
