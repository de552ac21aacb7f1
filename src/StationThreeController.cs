/*
 * Cooks a chosen recipe as a coroutine. Each prop in the recipe becomes a CookingStep at the spawn
 * point, and the steps start in order, each one after the previous step reports finished. Leaving
 * the Cooking_Simulation state mid-step hides every started prop and ends the recipe without the
 * exit event. Finishing raises OnExit and shows the stop-cooking panel. The oven and stove methods
 * are separate handlers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Kitchen station (tag AR_S3): runs a recipe step by step and drives the oven and the stove.
/// </summary>
public class StationThreeController : MonoBehaviour
{
    public List<Recipe> recipes;
    public Transform spawnPoint;
    public Animator ovenAnimator;
    public GameObject ovenLight;
    public Renderer stove;

    Material[] stoveMaterials;

    void Awake()
    {
        if (stove != null)
        {
            // Renderer.materials hands back instanced copies, and this cloned array is what
            // ResetMaterials restores.
            stoveMaterials = (Material[])stove.materials.Clone();
        }
    }

    public void RecipeButtonClicked(int i)
    {
        Debug.Log("Cooking recipe " + i);
        Singleton<GameManager>.Instance.InvokeEvent(GameEvents.OnCookbookClick);
        StartCoroutine(Cook(recipes[i]));
    }

    IEnumerator Cook(Recipe recipe)
    {
        List<CookingStep> started = new List<CookingStep>();
        foreach (GameObject prop in recipe.steps)
        {
            CookingStep step = new CookingStep(prop, spawnPoint);
            started.Add(step);
            step.StartStep();
            while (!step.StepFinished())
            {
                yield return null;
                if (!GameManager.Instance.IsIn(GameState.Cooking_Simulation))
                {
                    foreach (CookingStep s in started)
                    {
                        s.myPropInstance.SetActive(false);
                    }
                    Debug.Log("Cooking stopped");
                    yield break;
                }
            }
            // Every step started so far gets EndStep, not only the current one, so with three
            // steps the first is ended three times.
            foreach (CookingStep s in started)
            {
                s.EndStep();
            }
        }
        Debug.Log("Recipe finished");
        Singleton<GameManager>.Instance.InvokeEvent(GameEvents.OnExit);
        GUIManager.instance.ShowStopCookingPanel(true);
    }

    public void OpenOven()
    {
        ovenAnimator.SetTrigger("Open");
        Debug.Log("Oven opened");
    }

    public void CloseOven()
    {
        ovenAnimator.SetTrigger("Close");
        Debug.Log("Oven closed");
    }

    public void TurnOnOven()
    {
        ovenLight.SetActive(true);
        Debug.Log("Oven turned on");
    }

    public void ResetMaterials()
    {
        stove.materials = stoveMaterials;
        Debug.Log("Stove materials reset");
    }
}
