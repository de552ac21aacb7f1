/*
 * Shows a loading animation on demand by activating the animator's object and setting its trigger.
 */
using UnityEngine;

public class LoadingController : MonoBehaviour
{
    public Animator imgAnimator;

	void Start ()
    {
		
	}
	
	
	void OnDisable()
    {

	}

    void Update ()
    {
		
	}

    public void StartLoading()
    {
        imgAnimator.gameObject.SetActive(true);
        // The animator's controller needs a trigger parameter with this exact name.
        imgAnimator.SetTrigger("PlayAnim");
    }
}
