/*
 * Drives the fridge and van AR panel. It cycles environments on the scene object tagged AR_S2,
 * marking the current one with dots and a home-button sprite, and lets an admin move and scale the
 * object tagged FridgeParent with sliders. It also captures a framed screenshot that is shown,
 * saved to the gallery and can be posted to Facebook. The station controller and FridgeParent are
 * looked up by tag when needed rather than kept from the start. isFridge and environmentID are
 * shared by ShowPhotoIcon and SwitchEnvironment, and the texture stored by waitAndShow is the one
 * PostToFacebook uploads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

using Facebook.Unity;



public class ARS2FridgeGuiPanel : GenericPanel
{
   
    public AdminActivator admin;
    public List<Image> dots;
    public List<Sprite> FridgeEnvButtons;
    public List<Sprite> VanEnvButtons;
    public Image cpImageFrame;
    public GameObject ScreenShotPanel;
    public GameObject FramePanel;
    public GameObject PhotoIcon;
    public GameObject HomeButton;

    private Texture2D ScreenShot;

    private CaptureAndSave snapShot;

    private StationTwoController stationController;


    //Admin funcitons
    public Button ChangeColor;
    public GameObject resetButton;
    public GameObject AdminPanel;
    public Slider widthSlider;
    public Slider heightSlider;
    public Slider scaleSlider;
    private GameObject fridgeParent;
    private Vector3 originalPosition;
    private Vector3 originalScale;

    public Button cloudSaveButton;
    public Button saveButton;
    public Button loadButton;

    public GameObject bottomPanel;
    public GameObject inputPanel;

    /// <summary>
    /// isFridge picks the fridge or van sprite list and environment call. environmentID starts at
    /// -1, meaning no environment has been chosen yet, and the first SwitchEnvironment moves it to
    /// 0.
    /// </summary>
    bool isFridge = true;
    int environmentID = -1;


    void Start()
    {
        Debug.Log("DATA PATH" + Application.dataPath);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The lookup runs by tag on every call, so it throws if no active object is tagged AR_S2.
    /// </summary>
    StationTwoController FindStationController()
    {
        return GameObject.FindGameObjectWithTag("AR_S2").GetComponent<StationTwoController>();
    }

    void Awake()
    {
        // The Facebook SDK is initialised here with no callbacks, before any PostToFacebook call
        // can happen.
        FB.Init(null, null, null);
        base.Awake();
    }

    public override void BackButtonExit()
    {
        // FridgeParent is put back at its parent's origin, dropping any admin offset. The panel is
        // then reset, and the base exit stops clips and raises OnExit.
        GameObject.FindGameObjectWithTag("FridgeParent").transform.localPosition = Vector3.zero;
        ResetPanel();
        base.BackButtonExit();
    }

    public override void BackButtonHardExit()
    {
        GameObject.FindGameObjectWithTag("FridgeParent").transform.localPosition = Vector3.zero;
        ResetPanel();
        base.BackButtonHardExit();
    }

    private static Color32 SoldetorGreen = new Color32(0, 177, 170, 255);

    void WhiteDots()
    {
        foreach (Image i in dots)
        {
            i.color = Color.white;
        }
    }


    /// <summary>
    /// Passing true switches to van mode and shows the photo icon; passing false returns to fridge
    /// mode. Once an environment has been chosen, fridge mode shows it again with its sprite. Van
    /// mode hides all environments, clears the dots and uses the first van sprite, whatever
    /// environmentID is.
    /// </summary>
    public void ShowPhotoIcon( bool show )
    {
        stationController = FindStationController();
        isFridge = !show;
        if (environmentID > -1)
        {
            if (isFridge)
            {
                stationController.HideAllEnv();
                stationController.ShowEnvironment(environmentID);
                HomeButton.GetComponent<Image>().sprite = FridgeEnvButtons[environmentID];
            }
            else
            {
                Debug.Log("AUDIO TESTING - ShowPhotoIcon");
                stationController.HideAllEnv();
                WhiteDots();
                HomeButton.GetComponent<Image>().sprite = VanEnvButtons[0];
            }
        }

        PhotoIcon.SetActive(show);
    }

    public void HideHomeButton()
    {
        HomeButton.SetActive(false);
    }

    public void ChangeColorButton()
    {
        stationController = FindStationController();
        stationController.ChangeColor();
    }

    /// <summary>
    /// Advances cyclically: with 3 dots, environmentID goes -1, 0, 1, 2, 0. FridgeEnvButtons and
    /// VanEnvButtons are indexed by the same value, so each needs at least dots.Count sprites.
    /// </summary>
    public void SwitchEnvironment()
    {
        Debug.Log("AUDI TESTING - Swithc");
        stationController = FindStationController();
        environmentID++;
        environmentID %= dots.Count;
        WhiteDots();
        if (isFridge)
        {
            HomeButton.GetComponent<Image>().sprite = FridgeEnvButtons[environmentID];
        }
        else
        {
            HomeButton.GetComponent<Image>().sprite = VanEnvButtons[environmentID];
        }

        // Only the current dot turns green, because WhiteDots above cleared the others.
        dots[environmentID].color = SoldetorGreen;
        if (isFridge)
        {
            stationController.HideAllEnv();
            stationController.ShowEnvironment(environmentID);
        }
        else
        {
            stationController.HideAllEnv();
            stationController.ShowVanEnvironment(environmentID);
        }
    }

    //Admin function
    public void ShowAdminPanel()
    {
        Debug.Log("////SHOWADMINPANEL");
        fridgeParent = GameObject.FindGameObjectWithTag("FridgeParent");
        // Keeps the object's position and scale as they were when the admin panel opened.
        originalPosition = fridgeParent.transform.localPosition;
        originalScale = fridgeParent.transform.localScale;
        AdminPanel.SetActive(true);
    }

    //Admin funciton
    public void ShowControlls()
    {
        // The width slider's active state stands for the whole control set. Hiding the controls
        // also closes the admin panel and brings back the bottom panel.
        if (widthSlider.IsActive())
        {
            SoundPlayer.instance.PlayButtonSound();
            widthSlider.gameObject.SetActive(false);
            scaleSlider.gameObject.SetActive(false);
            heightSlider.gameObject.SetActive(false);
            loadButton.gameObject.SetActive(false);
            saveButton.gameObject.SetActive(false);
            resetButton.SetActive(false);
            cloudSaveButton.gameObject.SetActive(false);
            AdminPanel.SetActive(false);
            bottomPanel.SetActive(true);
        }
        else
        {
            SoundPlayer.instance.PlayButtonSound();
            widthSlider.gameObject.SetActive(true);
            scaleSlider.gameObject.SetActive(true);
            heightSlider.gameObject.SetActive(true);
            loadButton.gameObject.SetActive(true);
            cloudSaveButton.gameObject.SetActive(true);
            saveButton.gameObject.SetActive(true);
            resetButton.SetActive(true);
            bottomPanel.SetActive(false);
        }
    }

    //Admin Function
    public void SetPos(Vector3 pos)
    {
        // x goes to the width slider and z to the height slider. ChangeHeight then rebuilds the
        // position with y forced to 0, so (1.5, 2, -0.5) becomes (1.5, 0, -0.5).
        fridgeParent = GameObject.FindGameObjectWithTag("FridgeParent");
        widthSlider.value = pos.x;
        heightSlider.value = pos.z;
        ChangeHeight();
    }

    //Admin Function
    public void SetScale(float scale)
    {
        // Unlike SetPos, this does no lookup, so fridgeParent must already be set by
        // ShowAdminPanel or SetPos.
        scaleSlider.value = scale;
        ChangeScale();
    }

    //Admin Function
    public void ChangeScale()
    {
        // The single slider value is applied to all three axes, so scaling stays uniform.
        fridgeParent.transform.localScale = new Vector3(scaleSlider.value, scaleSlider.value, scaleSlider.value);
    }

    //Admin Function
    public void ChangeHeight()
    {
        fridgeParent.transform.localPosition = new Vector3(widthSlider.value, 0, heightSlider.value);
    }



    //Admin Function
    public void Reset()
    {
        // Resets by reloading the stored placement through admin.LoadCloud.
        admin.LoadCloud();
    }

    public void TakeScreenShot()
    {
        // The frame is shown first so that the one-second wait in waitAndShot lets it render into
        // the capture.
        FramePanel.SetActive(true);
        Debug.Log("BEFORE SAVE");
        StartCoroutine(waitAndShot());
    }

    void FindSnapShot()
    {

        if (snapShot == null)
        {
            Debug.Log("Is null");
        }

        snapShot = FindObjectOfType<CaptureAndSave>();
        if (snapShot == null)
        {
            Debug.Log("Is null");
        }
    }

    IEnumerator waitAndShot()
    {
        yield return new WaitForSeconds(1);
        // The file name is relative. The waits around this call give the capture time to be
        // written before waitAndShow reads it back from persistentDataPath.
        Application.CaptureScreenshot("LifeSim.png");
        yield return new WaitForSeconds(1);
        Debug.Log(Application.persistentDataPath);
        Debug.Log("AFTER SAVE, BEFORE READ");
        StartCoroutine(waitAndShow());
        yield return null;
    }

    IEnumerator waitAndShow()
    {
        // The frame is hidden before the preview appears, so it shows only in the captured image.
        FramePanel.SetActive(false);
        yield return new WaitForSeconds(2);

        ScreenShotPanel.SetActive(true);

        if (File.Exists(Application.persistentDataPath + "/LifeSim.png"))
        {
        }

        byte[] fileData = File.ReadAllBytes(Application.persistentDataPath + "/LifeSim.png");


        Debug.Log("Data dimensions:" + fileData.Length);
        // LoadImage replaces the 1200x1200 size with the decoded image's own dimensions, and the
        // sprite rect below uses those.
        Texture2D tex = new Texture2D(1200, 1200, TextureFormat.RGB24, false);
        tex.LoadImage(fileData);

        FindSnapShot();
        // Saves the texture to the device gallery through the CaptureAndSave found in the scene.
        snapShot.SaveTextureToGallery(tex);
        // The previous screenshot and its preview sprite are released before they are replaced.
        if (ScreenShot != null)
        {
            Destroy(cpImageFrame.sprite);
            Destroy(ScreenShot);
        }
        // This texture stays as ScreenShot, and it is what PostToFacebook encodes and uploads.
        ScreenShot = tex;


        cpImageFrame.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height),
            new Vector2(0.5f, 0.5f));


        //Dynamically set size of screenshot panel / image to match the ratio of aspect ratio based on render size
        Vector2 canvasSize = cpImageFrame.rectTransform.root.gameObject.GetComponent<RectTransform>().sizeDelta;
        // The preview takes 70% of the root canvas size on each axis, so a 1080x1920 canvas gives
        // 756x1344.
        cpImageFrame.rectTransform.sizeDelta = new Vector2(canvasSize.x * .7f, canvasSize.y * .7f);

        yield return null;
    }

    public void closeScreenShootPanel()
    {
        ScreenShotPanel.SetActive(false);
        FramePanel.SetActive(false);
    }

    public void PostToFacebook()
    {
        List<string> permissions = new List<string>();
        permissions.Add("publish_actions");
        // Login is asynchronous, so the upload is sent from its callback, and only once the
        // publish permission is granted.
        FB.LogInWithPublishPermissions(permissions, loginResult =>
        {
            HandleResult(loginResult);

            // Stops here if login failed or was cancelled, or if publish_actions was not granted.
            if (AccessToken.CurrentAccessToken == null || !AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions"))
            {
                return;
            }

            byte[] screenshot = ScreenShot.EncodeToPNG();
            WWWForm wwwForm = new WWWForm();
            wwwForm.AddBinaryData("image", screenshot, "SoldetorLifeSimplified.png");

            FB.API("/me/photos", HttpMethod.POST, HandleResult, wwwForm);

            Debug.Log("Finished function");
        });
    }

    /// <summary>
    /// Only a missing result and errors are logged; cancelled and successful results are ignored.
    /// </summary>
    protected void HandleResult(IResult result)
    {
        if (result == null)
        {
            Debug.LogError("Facebook gave no result");
            return;
        }

        if (!String.IsNullOrEmpty(result.Error))
        {
            Debug.LogError("Facebook error: " + result.Error);
        }
        else if (result.Cancelled)
        {
        }
        else if (!String.IsNullOrEmpty(result.RawResult))
        {
        }
        else
        {
        }
    }



    public override void ResetPanel()
    {
        // Resetting returns the panel to fridge mode and hides the photo icon.
        ShowPhotoIcon(false);
    }


    public void HideAdminPanel()
    {
        AdminPanel.SetActive(false);
        bottomPanel.SetActive(true);
        SoundPlayer.instance.PlayButtonSound();
    }

    public void ShowCloudInput()
    {
        // Flips the cloud input panel between shown and hidden on each call.
        if (inputPanel.activeSelf)
        {
            inputPanel.SetActive(false);
        }
        else
        {
            inputPanel.SetActive(true);
        }
    }

}
