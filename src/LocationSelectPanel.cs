/*
 * Reveals a location-selection panel in steps: enabling it fades in the text, public methods
 * activate and fade in the dropdown and confirm button, and the button's interactivity is switched
 * on separately.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocationSelectPanel : MonoBehaviour
{
		public Animator dropdownAnimator;
		public Animator textAnimator;

		public Button confirmButton;

		/// <summary>
		/// Only sets interactable; the button stays hidden until ShowConfirmButton activates it.
		/// </summary>
		public void EnableConfirmButton ()
	{
		confirmButton.interactable = true;
	}

	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{
	}

	void OnEnable ()
	{
		textAnimator.gameObject.SetActive (true);
		// The object is activated before the trigger is set, so its Animator is active when
		// "FadeIn" is requested.
		textAnimator.SetTrigger ("FadeIn");
	}

	public void ShowDropDown ()
	{
		dropdownAnimator.gameObject.SetActive (true);
		dropdownAnimator.SetTrigger ("FadeIn");
	}

	public void ShowConfirmButton ()
	{
		confirmButton.gameObject.SetActive (true);
		confirmButton.GetComponent<Animator> ().SetTrigger ("FadeIn");
	}



}
