/*
 * Builds a list of three prop-less CookingSteps of types Swipe, DragAndDrop and Tap when the
 * component starts.
 */
using UnityEngine;
using System.Collections.Generic;

public class CookingTest : MonoBehaviour {

	void Start () {
        List<CookingStep> pomfry = new List<CookingStep>();

        pomfry.Add(new CookingStep(StepType.Swipe));
        pomfry.Add(new CookingStep(StepType.DragAndDrop));
        pomfry.Add(new CookingStep(StepType.Tap));
	}
	
	
}
