/*
 * Main menu panel that turns its camera on or off and passes AR and catalogue presses to
 * GameManager as events. It also shows an info panel that any new touch or left click closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuPanel : GenericPanel {

    public GameObject InfoPanel;
    private bool infoShowing = false;
    public Camera mainMenuCamera;
    public Dropdown countryDropdown;

	// Use this for initialization
	void Start () {
        
    }

    public void toggleCamera( bool toggle )
    {
        if( mainMenuCamera == null )
        {
            // When no camera is assigned, Camera.main is used and kept for later calls.
            mainMenuCamera = Camera.main;
        }

        mainMenuCamera.enabled = toggle;
    }

    public void OnArButtonClick()
    {
        Singleton<GameManager>.Instance.InvokeEvent(GameEvents.OnArClick);
    }

    public void OnCatalogueButtonClick()
    {
        Singleton<GameManager>.Instance.InvokeEvent(GameEvents.OnCatalogueClick);
    }

    public void OnInfoButtonClick()
    {
        infoShowing = true;
        InfoPanel.SetActive(true);
    }

    public void OnInfoBack()
    {
        InfoPanel.SetActive(false);
        infoShowing = false;
    }

    void Update () {
        // While the info panel is open, any touch that begins this frame, or a left-button press,
        // closes it, so a tap anywhere dismisses it.
        if( infoShowing )
        {
            foreach( Touch touch in Input.touches)
            {
                if( touch.phase == TouchPhase.Began )
                {
                    OnInfoBack();
                }
            }

            if( Input.GetMouseButtonDown(0) )
            {
                OnInfoBack();
            }
        }
        
    }
}
