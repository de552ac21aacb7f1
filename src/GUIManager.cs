/*
 * Gives the rest of the app one static entry point, set in OnEnable, for showing and hiding the UI
 * panels and for routing calls to the fridge, kitchen and main-menu panels. It also adds a click
 * sound to every button beneath it and records the chosen location. GenericPanel is the base for
 * those panels. Show and Hide switch the GameObject and an IsPanelActive flag, the back-exit
 * methods stop sounds and raise a game event, and Initialize and OnDestroy keep the static
 * LOADED_PANELS list up to date.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class GUIManager : MonoBehaviour
{

    List<GenericPanel> allPanels;
    static GUIManager _instance;
    public static GUIManager instance { get { return _instance; } }
    public MainMenuPanel mainMenuPanel;
    public InstructionScreenPanel instructionScreenPanel;
    public ProductBrowsingPanel productBrowsingPanel;
    public ARS1WasherGuiScript washerPanel;
    public ARS2FridgeGuiPanel fridgePanel;
    public ARS3KitchenGuiScript kitchenPanel;
    public PreCataloguePanel preCatPanel;
    public GameObject LocationSelectPanel;
    public Dropdown locSelectDropdown;

    // Use this for initialization
    private void OnEnable()
    {
        // The most recently enabled GUIManager becomes the instance, and nothing clears it on
        // disable.
        _instance = this;
    }


    //Main camera stop rendering for main menu when Ar button is hitted to save memory and speed

    public void ToggleMainMenuCamera( bool toggle )
    {
        mainMenuPanel.toggleCamera(toggle);
    }

    // Refresh scoll list
    public void ResetCatalogue()
    {
        productBrowsingPanel.myScrollerController.ResetScrollPos();
    }

    void Start()
    {
        // Passing true includes buttons on inactive panels, so hidden panels get the sound too.
        // Buttons created after Start do not get it.
        Button[] buttons = GetComponentsInChildren<Button>(true);
        foreach (Button button in buttons)
        {

            button.onClick.AddListener(delegate { PlayClickAudio(); });
        }
    }

    public void PlayClickAudio()
    {
        SoundPlayer.instance.PlayButtonSound();
    }

    void Update()
    {

    }

    public void ShowPreCatalogue(bool toggle)
    {

        if( toggle )
        {
            preCatPanel.ShowPanel();
        }
        else
        {
            preCatPanel.HidePanel();
        }
    }

    public void ShowStartCookingPanel( bool toggle )
    {
        kitchenPanel.ToggleStartCookingPanel(toggle);
    }

    public void ShowStopCookingPanel( bool toggle )
    {
        kitchenPanel.ToggleStopCookingPanel(toggle);
    }

    public void ShowKitchenPanel()
    {
        kitchenPanel.ShowPanel();
    }

    public void HideKitchenPanel()
    {
        kitchenPanel.HidePanel();
    }

    public void ShowPhotoIcon()
    {
        fridgePanel.ShowPhotoIcon(true);
    }

    public void HidePhotoIcon()
    {
        fridgePanel.ShowPhotoIcon(false);
    }

    public void HideAllPanels()
    {
        // Panels are collected again on each call, inactive ones included, so panels added since
        // the last call are hidden as well.
        allPanels = new List<GenericPanel>(GetComponentsInChildren<GenericPanel>(true));
        foreach (GenericPanel panel in allPanels)
        {
            panel.HidePanel();
        }
    }

    public void ShowWasherPanel()
    {
        washerPanel.ShowPanel();
    }

    public void HideWasherPanel()
    {
        washerPanel.HidePanel();
    }

    //Product Browsing Panel
    public void ShowProductBrowsingPanel()
    {
        productBrowsingPanel.ShowPanel();
    }

    public void HideProductBrowsingPanel()
    {
        productBrowsingPanel.HidePanel();
    }

    //Instruction Screen Panel
    public void ShowInstructionScreen()
    {
        instructionScreenPanel.ShowPanel();
    }

    public void HideInstructionScreen()
    {
        instructionScreenPanel.HidePanel();
    }

    public void ShowFridgePanel()
    {
        fridgePanel.ShowPanel();
        // The fridge placement is reloaded from the cloud each time the fridge panel opens.
        fridgePanel.admin.LoadCloud();
    }

    public void HideFridgePanel()
    {
        fridgePanel.HidePanel();
    }


    public void ShowMainMenu()
    {

        // Falls back to the first MainMenuPanel in the scene when none was assigned.
        // FindObjectOfType skips inactive objects.
        if( mainMenuPanel == null )
        {
            mainMenuPanel = FindObjectOfType<MainMenuPanel>();
        }
        mainMenuPanel.ShowPanel();
    }

    public void HideMainMenu()
    {
        mainMenuPanel.HidePanel();
    }

    public void ShowLocSelectionPanel()
    {
        LocationSelectPanel.SetActive(true);
    }

    public void ConfirmLocSelect()
    {
        Singleton<GameManager>.Instance.firstTime = false;
        // The dropdown caption is lowercased before use, so "Germany" is sent as "germany".
        PlayFabManager.instance.SelectLocationPos(locSelectDropdown.captionText.text.ToLower());
        Debug.Log("COUNTRY SELECTED " + locSelectDropdown.captionText.text.ToLower());
        LocationSelectPanel.SetActive(false);
    }



}
public class PanelManagerFacade
{
    /// <summary>
    /// Panels join this shared list only when Initialize is called, and they leave it in OnDestroy.
    /// </summary>
    public static List<PanelManagerInterface> LOADED_PANELS = new List<PanelManagerInterface>();
}

public abstract class GenericPanel : MonoBehaviour, PanelManagerInterface
{
    /// <summary>
    /// Set only by ShowPanel and HidePanel, so it can disagree with IsActive if the GameObject is
    /// toggled some other way.
    /// </summary>
    public bool IsPanelActive
    {
        get;
        private set;
    }

    public Animator panelAnimator;

    public virtual void Awake()
    {
    }

    public virtual void Initialize()
    {
        PanelManagerFacade.LOADED_PANELS.Add(this);
    }

    public virtual void OnDestroy()
    {
        PanelManagerFacade.LOADED_PANELS.Remove(this);
    }

    public virtual void BackButtonExit()
    {
        // Playing clips are stopped before GameManager receives OnExit. The hard variant below
        // does the same but raises OnHardExit.
        SoundPlayer.instance.StopClips();
        Singleton<GameManager>.Instance.InvokeEvent(GameEvents.OnExit);
    }

    public virtual void BackButtonHardExit()
    {
        SoundPlayer.instance.StopClips();
        Singleton<GameManager>.Instance.InvokeEvent(GameEvents.OnHardExit);
    }

    public virtual void ShowPanel()
    {
        IsPanelActive = true;
        gameObject.SetActive(true);
    }

    public virtual void HidePanel()
    {
        IsPanelActive = false;
        gameObject.SetActive(false);
    }

    //Not required, but safety precaution to keep active panels clean
    public virtual void ResetPanel()
    {
    }

    public string GetName()
    {
        return name;
    }

    public bool IsActive()
    {
        return this.gameObject.activeSelf;
    }
}
