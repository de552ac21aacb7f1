/*
 * Drives the kitchen recipe panel. A recipe press locks all recipe buttons, hides both cooking
 * panels and passes the index to the StationThreeController on the object tagged AR_S3. Showing or
 * hiding the stop-cooking panel unlocks the buttons again and writes a fresh six-digit code.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ARS3KitchenGuiScript : GenericPanel {

    public List<Button> RecipeButtons;
    public GameObject StartCookingPanel;
    public GameObject StopCookingPanel;
    public Text cuponText;

    private void DisableButtons()
    {
        foreach(Button b in RecipeButtons)
        {
            b.interactable = false;
        }
    }

    public void EnableButtons()
    {
        foreach (Button b in RecipeButtons)
        {
            b.interactable = true;
        }
    }

    private void EnableButton(int i)
    {
        RecipeButtons[i].interactable = true;
    }
	void Start () {
	}

    public void RecipeButtonClicked(int i)
    {
        // ToggleStopCookingPanel re-enables every button, so DisableButtons must run after it, or
        // the lock would be undone.
        ToggleStopCookingPanel(false);
        DisableButtons();
        ToggleStartCookingPanel(false);
        StationThreeController sc = GameObject.FindGameObjectWithTag("AR_S3").GetComponent<StationThreeController>();
        sc.RecipeButtonClicked(i);
    }

    public void ToggleStartCookingPanel(bool toggle)
    {
        StartCookingPanel.SetActive(toggle);
    }

    public void ToggleStopCookingPanel(bool toggle)
    {
        // The int upper bound is exclusive, so the code runs from 100000 to 999998, always six
        // digits. It changes even when the panel is being hidden.
        cuponText.text = Random.Range(100000, 999999).ToString();
        StopCookingPanel.SetActive(toggle);
        EnableButtons();
    }



    // Update is called once per frame
    void Update () {
	
	}
}
