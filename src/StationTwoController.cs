/*
 * Handles the fridge station's buttons: showing a fridge or van environment by index, cycling the
 * fridge's colour, triggering the fridge-to-van animation, swapping the models, and moving the
 * fridge parent under a found marker. Showing never hides other environments; only HideAllEnv
 * turns them off. Awake puts the component in the static instance field.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fridge station (tag AR_S2): environments, fridge colour, the fridge-to-van transform and the
/// fridge parent that follows the found marker.
/// </summary>
public class StationTwoController : MonoBehaviour
{
    public static StationTwoController instance;

    public List<GameObject> fridgeEnvironments;
    public List<GameObject> vanEnvironments;
    public GameObject fridgeModel;
    public GameObject vanModel;
    public Renderer fridgeRenderer;
    public List<Color> colours;
    public Animator transformAnimator;
    public GameObject fridgeParent;

    /// <summary>
    /// Starts at 0, so the first ChangeColor applies colours[1]; with three colours the order is 1,
    /// 2, 0.
    /// </summary>
    int colourIndex;

    void Awake()
    {
        instance = this;
    }

    public void HideAllEnv()
    {
        foreach (GameObject g in fridgeEnvironments)
        {
            g.SetActive(false);
        }
        foreach (GameObject g in vanEnvironments)
        {
            g.SetActive(false);
        }
    }

    public void ShowEnvironment(int i)
    {
        Show(fridgeEnvironments, i);
    }

    public void ShowVanEnvironment(int i)
    {
        Show(vanEnvironments, i);
    }

    void Show(List<GameObject> envs, int i)
    {
        // Out-of-range indexes, negative ones included, do nothing.
        if (i >= 0 && i < envs.Count)
        {
            envs[i].SetActive(true);
            Debug.Log("Environment shown: " + envs[i].name);
        }
    }

    public void ChangeColor()
    {
        if (colours.Count == 0)
        {
            return;
        }
        colourIndex = (colourIndex + 1) % colours.Count;
        // Renderer.material gives this renderer its own material instance, so other objects
        // sharing that material keep their colour.
        fridgeRenderer.material.color = colours[colourIndex];
        Debug.Log("Fridge colour " + colourIndex + ": " + colours[colourIndex]);
    }

    public void FridgeToVan()
    {
        transformAnimator.SetTrigger("Transform");
        Debug.Log("Fridge turning into van");
        Singleton<GameManager>.Instance.InvokeEvent(GameEvents.OnVanClick);
    }

    public void SwapModels()
    {
        fridgeModel.SetActive(false);
        vanModel.SetActive(true);
        Debug.Log("Fridge model swapped for van");
    }

    public void SwitchFridgeParent(Transform marker)
    {
        if (fridgeParent == null)
        {
            // Only an active object with this tag is found, and once found it is kept in the field
            // for later calls.
            fridgeParent = GameObject.FindGameObjectWithTag("FridgeParent");
        }
        if (fridgeParent != null)
        {
            fridgeParent.transform.SetParent(marker, false);
            Debug.Log("Fridge parent moved under " + marker.name);
        }
    }
}
