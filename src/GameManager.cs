/*
 * Runs the app's screens as a state machine. Awake keeps one persistent manager, loads the GUI
 * scene and builds the transition table in InitFSM; Start then fires OnInit once GUIManager
 * exists, which moves from Inited to Main_Menu. After that, events arrive through InvokeEvent,
 * including those raised by OnScanFound and OnScanLost for marker stations. Each transition runs
 * the old state's exit callback before the new state's enter callback. Those callbacks show and
 * hide GUIManager panels, stop sounds and load AR scenes additively, while ArLoaded and
 * ArCatalogueLoaded record which scenes were requested so none is loaded twice.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// This is the "master" script in the game. It manages the states using a finite state machine solution
/// makes sure events are called into the right states 
/// <see cref="GenericFSM.cs"/>
/// </summary>
public class GameManager : GenericFSM<GameState, GameEvents, GameManager>
{



    #region States

    /// <summary>
    /// True from the first Instruction_Screen entry until Main_Menu unloads Ar_Scene_P, so only the
    /// first scanning visit after the menu loads the AR scene.
    /// </summary>
    private bool ArLoaded;
    /// <summary>
    /// Set on the first AR_Product_Catalogue entry, and nothing in this class clears it, so
    /// Ar_Catalogue_Scene is requested at most once.
    /// </summary>
    private bool ArCatalogueLoaded;


    #endregion

    /// <summary>
    /// Set only by the first manager to wake; later copies see it and destroy themselves.
    /// </summary>
    public static GameManager Ins;

    //Used to decern if user needs to see the location selection menu
    public bool firstTime = true;

    // Use this for initialization
    private void Awake()
    {
        Debug.Log("DATA PATH" +Application.dataPath);

        if (Ins)
        {
          
            // Returning before base.Awake means the copy never registers with Singleton or builds
            // a state table. When it is destroyed, Singleton.OnDestroy sees it is not the
            // registered instance and leaves the live manager in place.
            DestroyImmediate(gameObject);
            return;
        }
        Debug.Log("IN AWAKE GAME MANAGER");
        // The GUI scene is loaded only by the first manager; GUIManager.instance is used by every
        // state callback, so Start waits for it before firing OnInit.
        SceneManager.LoadScene("GUI_SCENE", LoadSceneMode.Additive);
            DontDestroyOnLoad(gameObject);
            Ins = this;
            // Registers the singleton, creates an FSMState for every GameState value, calls
            // InitFSM and runs the Inited enter callback. No Inited callback is registered, so
            // nothing visible happens yet.
            base.Awake();
       
    }

    /// <summary>
    /// Set up the FSM 
    /// <see cref="GenericFSM.cs"/>
    /// </summary>
    /// <returns>Initial state of our game </returns>
    protected override GameState InitFSM()
    {
     

        #region Main Menu

        // AddEventConsequence uses Dictionary.Add, so listing the same event twice for one state
        // throws during Awake. An event with no entry for the current state is only logged by
        // InvokeEvent.
        GetFSMState(GameState.Inited).AddEventConsequence(GameEvents.OnInit, GameState.Main_Menu);
        GetFSMState(GameState.Main_Menu).AddEventConsequence(GameEvents.OnArClick, GameState.Instruction_Screen);
        GetFSMState(GameState.Main_Menu).AddEventConsequence(GameEvents.OnCatalogueClick, GameState.Product_Catalogue);
       




        GetFSMState(GameState.Product_Catalogue).AddEventConsequence(GameEvents.OnExit, GameState.Main_Menu);
        GetFSMState(GameState.Instruction_Screen).AddEventConsequence(GameEvents.OnExit, GameState.Main_Menu);

        // The scan events only lead anywhere from Instruction_Screen. In any other state,
        // OnScanFound's event is logged and ignored.
        GetFSMState(GameState.Instruction_Screen).AddEventConsequence(GameEvents.OnFirstStationScan, GameState.Ar_S1_Dishwasher);
        GetFSMState(GameState.Instruction_Screen).AddEventConsequence(GameEvents.OnSecondStationScan, GameState.Ar_S2_Fridge);
        GetFSMState(GameState.Instruction_Screen).AddEventConsequence(GameEvents.OnThirdStationScan, GameState.Ar_S3_Kitchen);

        GetFSMState(GameState.Product_Catalogue).AddEventConsequence(GameEvents.OnArCatalogueClick, GameState.AR_Product_Catalogue);
        GetFSMState(GameState.AR_Product_Catalogue).AddEventConsequence(GameEvents.OnExit, GameState.Product_Catalogue);


        #endregion

        #region Dishwasher

        // OnExit from a station returns to scanning with the AR scene still loaded. OnHardExit
        // goes to Main_Menu, whose enter callback unloads it.
        GetFSMState(GameState.Ar_S1_Dishwasher).AddEventConsequence(GameEvents.OnExit, GameState.Instruction_Screen);
        GetFSMState(GameState.Ar_S1_Dishwasher).AddEventConsequence(GameEvents.OnHardExit, GameState.Main_Menu);

        GetFSMState(GameState.Ar_S1_Dishwasher).AddEventConsequence(GameEvents.OnDishwasherClick, GameState.Dishwasher_Inspection);

        GetFSMState(GameState.Dishwasher_Inspection).AddEventConsequence(GameEvents.OnExit, GameState.Ar_S1_Dishwasher);
        GetFSMState(GameState.Dishwasher_Inspection).AddEventConsequence(GameEvents.OnBubbleStartClick, GameState.Bubble_Pop_Game);
        // From the inner screens, a hard exit skips the station and lands on Instruction_Screen.
        // For example, losing the marker during Bubble_Pop_Game goes straight back to scanning.
        GetFSMState(GameState.Dishwasher_Inspection).AddEventConsequence(GameEvents.OnHardExit, GameState.Instruction_Screen);

        GetFSMState(GameState.Bubble_Pop_Game).AddEventConsequence(GameEvents.OnExit, GameState.Instruction_Screen);
        GetFSMState(GameState.Bubble_Pop_Game).AddEventConsequence(GameEvents.OnHardExit, GameState.Instruction_Screen);
        #endregion

        #region Refrigerator Game

        GetFSMState(GameState.Ar_S2_Fridge).AddEventConsequence(GameEvents.OnExit, GameState.Instruction_Screen);
        GetFSMState(GameState.Ar_S2_Fridge).AddEventConsequence(GameEvents.OnHardExit, GameState.Main_Menu);

        GetFSMState(GameState.Ar_S2_Fridge).AddEventConsequence(GameEvents.OnVanClick, GameState.Van_Simulation);

        // Van_Simulation has only OnExit, and OnScanLost ignores this state, so losing the marker
        // here changes nothing.
        GetFSMState(GameState.Van_Simulation).AddEventConsequence(GameEvents.OnExit, GameState.Ar_S2_Fridge);
        #endregion

        #region Kitchen Game

        GetFSMState(GameState.Ar_S3_Kitchen).AddEventConsequence(GameEvents.OnExit, GameState.Instruction_Screen);
        GetFSMState(GameState.Ar_S3_Kitchen).AddEventConsequence(GameEvents.OnHardExit, GameState.Main_Menu);

        GetFSMState(GameState.Ar_S3_Kitchen).AddEventConsequence(GameEvents.OnCookbookClick, GameState.Cooking_Simulation);

        GetFSMState(GameState.Cooking_Simulation).AddEventConsequence(GameEvents.OnExit, GameState.Ar_S3_Kitchen);

        GetFSMState(GameState.Cooking_Simulation).AddEventConsequence(GameEvents.OnHardExit, GameState.Instruction_Screen);
        #endregion

        #region State Callbacks
        /// <summary>
        /// Main Menu State
        /// </summary>
        GetFSMState(GameState.Main_Menu).onStateExit += OnStateMainMenuExit;
        // Callbacks are delegate fields combined with +=, so another handler could be added
        // alongside these. InvokeEvent runs exit before enter, which lets an enter callback
        // re-show a panel the previous exit hid.
        GetFSMState(GameState.Main_Menu).onStateEnter += OnStateMainMenuEnter;

        /// <summary>
        /// User Scanning Phase
        /// </summary>
        GetFSMState(GameState.Instruction_Screen).onStateExit += OnInstructionScreenExit;
        GetFSMState(GameState.Instruction_Screen).onStateEnter += OnInstructionScreenEnter;

        //AR_Catalogue
        GetFSMState(GameState.AR_Product_Catalogue).onStateExit += ArCatalogueExit;
        GetFSMState(GameState.AR_Product_Catalogue).onStateEnter += ArCatalogueEnter;

        //Product_Catalogue
        GetFSMState(GameState.Product_Catalogue).onStateEnter += OnProductCatalogueEnter;
        GetFSMState(GameState.Product_Catalogue).onStateExit += OnProductCatalogueExit;

        /// <summary>
        /// Main Game Loop Stage 1: Dishwasher
        /// </summary>
        GetFSMState(GameState.Ar_S1_Dishwasher).onStateExit += S1WasherExit;
        GetFSMState(GameState.Ar_S1_Dishwasher).onStateEnter += S1WasherEnter;

        /// <summary>
        /// Main Game Loop Stage 2: Fridge
        /// </summary>
        GetFSMState(GameState.Ar_S2_Fridge).onStateExit += S2FridgeExit;
        GetFSMState(GameState.Ar_S2_Fridge).onStateEnter += S2FridgeEnter;

        /// <summary>
        /// Main Game Loop Stage 3: Kitchen
        /// </summary>
        GetFSMState(GameState.Ar_S3_Kitchen).onStateExit += S3KitchenExit;
        GetFSMState(GameState.Ar_S3_Kitchen).onStateEnter += S3KitchenEnter;


        /// <summary>
        /// van simulation
        /// </summary>
        GetFSMState(GameState.Van_Simulation).onStateEnter += VanSimulationEnter;
        GetFSMState(GameState.Van_Simulation).onStateExit += VanSimulationExit;


        #endregion

        // Start's OnInit is the first transition away from Inited.
        return GameState.Inited;
    }

    private void ArCatalogueEnter()
    {
        // The instruction screen stays up through the catalogue AR view. OnProductCatalogueExit
        // hides it only once Product_Catalogue itself is left.
        GUIManager.instance.ShowInstructionScreen(); 
        if (!ArCatalogueLoaded)
        {
            SceneManager.LoadSceneAsync("Ar_Catalogue_Scene", LoadSceneMode.Additive);
        }
        // Set right after the async request rather than on completion, so re-entering before the
        // load finishes does not request the scene again.
        ArCatalogueLoaded = true;

    }

    /// <summary>
    /// Leaving AR_Product_Catalogue can only go back to Product_Catalogue, whose enter callback
    /// restores the pre-catalogue view.
    /// </summary>
    private void ArCatalogueExit()
    {
    
        GUIManager.instance.HideProductBrowsingPanel();

    }

    /// <summary>
    /// Also runs when moving into Cooking_Simulation, which has no callbacks of its own. Returning
    /// via OnExit reruns S3KitchenEnter, so the start-cooking panel reappears.
    /// </summary>
    private void S3KitchenExit()
    {
        GUIManager.instance.HideKitchenPanel();
        GUIManager.instance.ShowStopCookingPanel(false);
        SoundPlayer.instance.StopClips();


    }

    private void S3KitchenEnter()
    {
        GUIManager.instance.ShowKitchenPanel();
        GUIManager.instance.ShowStartCookingPanel(true);

    }

    private void S1WasherEnter()
    {
        GUIManager.instance.ShowWasherPanel();

    }

    /// <summary>
    /// Also runs on the way into Dishwasher_Inspection. Neither that state nor Bubble_Pop_Game
    /// registers callbacks here.
    /// </summary>
    private void S1WasherExit()
    {
        GUIManager.instance.HideWasherPanel();
        SoundPlayer.instance.StopClips();

    }

    private void VanSimulationEnter()
    {
        // Entering from Ar_S2_Fridge, S2FridgeExit has just hidden the fridge panel, so it is
        // shown again here together with the photo icon.
        GUIManager.instance.ShowFridgePanel();
        GUIManager.instance.ShowPhotoIcon();
    }

    /// <summary>
    /// Afterwards, S2FridgeEnter shows the fridge panel again, because the only exit from
    /// Van_Simulation leads back to Ar_S2_Fridge.
    /// </summary>
    private void VanSimulationExit()
    {
        SoundPlayer.instance.StopClips();
        GUIManager.instance.HideFridgePanel();
        GUIManager.instance.HidePhotoIcon();

    }

    private void S2FridgeExit()
    {
        GUIManager.instance.HideFridgePanel();
    }

    private void S2FridgeEnter()
    {
        GUIManager.instance.ShowFridgePanel();

    }

    private void OnProductCatalogueEnter()
    {
        GUIManager.instance.ShowPreCatalogue(true);
    }

    private void OnProductCatalogueExit()
    {
        GUIManager.instance.HideInstructionScreen();
        GUIManager.instance.ShowPreCatalogue(false);
        GUIManager.instance.HideProductBrowsingPanel();
    }

    private void OnInstructionScreenExit()
    {
        GUIManager.instance.HideInstructionScreen();

    }

    private void OnInstructionScreenEnter()
    {
        // Returning from a station keeps the AR scene loaded; only the first entry after Main_Menu
        // turns off the menu camera and loads it.
        if (!ArLoaded)
        {
            GUIManager.instance.ToggleMainMenuCamera(false);           
               SceneManager.LoadSceneAsync("Ar_Scene_P", LoadSceneMode.Additive);
         ArLoaded = true;
        }

        GUIManager.instance.ShowInstructionScreen();

    }

    private void OnStateMainMenuExit()
    {
        GUIManager.instance.HideMainMenu();
        
    }

    private void OnStateMainMenuEnter()
    {
        // firstTime is public and not cleared in this class, so the location panel appears on
        // every Main_Menu entry until other code sets it false.
        if(firstTime)
        {
            GUIManager.instance.ShowLocSelectionPanel();
        }
        GUIManager.instance.HideInstructionScreen();
        // Reverses OnInstructionScreenEnter: it restores the menu camera, unloads the AR scene,
        // removes leftover objects and clears the flag so the next scan visit loads the scene
        // afresh.
        if (ArLoaded)
        {
           
            GUIManager.instance.ToggleMainMenuCamera(true);
            SceneManager.UnloadScene("Ar_Scene_P");
            GUIManager.instance.HideInstructionScreen();
            SceneCleanup();
            ArLoaded = false;
            GUIManager.instance.HideAllPanels();

        }
        GUIManager.instance.ShowMainMenu();
       
    }
    private void SceneCleanup()
    {
        var trackerObject = GameObject.Find("New Game Object");
        // DestroyImmediate removes the object at once; deferred Destroy would leave it findable
        // this frame and the loop would never end.
        while (trackerObject != null)
        {
            DestroyImmediate(trackerObject);
            trackerObject = GameObject.Find("New Game Object");
        }

    }

    /// <summary>
    /// Logic for deciding what to do when a tracking station is lost
    /// </summary>
    /// <param name="stat"></param>
    public void OnScanLost(Stations stat)
    {
        Debug.Log("Lost station " + stat);
        // Losing a marker on a station screen falls back to scanning. On an inner screen,
        // OnHardExit also goes to Instruction_Screen. In every other state, nothing happens.
        if (IsIn(GameState.Ar_S1_Dishwasher) || IsIn(GameState.Ar_S2_Fridge) || IsIn(GameState.Ar_S3_Kitchen))
        {
            InvokeEvent(GameEvents.OnExit);
        }
        else if (IsIn(GameState.Dishwasher_Inspection) || IsIn(GameState.Bubble_Pop_Game) || IsIn(GameState.Cooking_Simulation))
        {
            InvokeEvent(GameEvents.OnHardExit);
        }
       
    }

    /// <summary>
    /// Logic  for progression for when a tracking station is found
    /// </summary>
    /// <param name="stat"></param>
    public void OnScanFound(Stations stat)
    {
        Debug.Log("Found station " + stat);
        // Stations values other than S1, S2 and S3 raise no event.
        switch (stat)
        {
            case Stations.S1:
                InvokeEvent(GameEvents.OnFirstStationScan);
                break;
            case Stations.S2:
                InvokeEvent(GameEvents.OnSecondStationScan);
                break;
            case Stations.S3:
                InvokeEvent(GameEvents.OnThirdStationScan);
                break;
        }
      
    }

    // Use this for initialization
    private IEnumerator Start()
    {
        DontDestroyOnLoad(this);
        // Runs after Awake has built the state table and requested GUI_SCENE, which may finish
        // loading only in a later frame; the main menu enter callbacks need its GUIManager.
        while (GUIManager.instance == null)
        {
            yield return null;
        }
        // Inited has no exit callback, so this only runs OnStateMainMenuEnter.
        InvokeEvent(GameEvents.OnInit);
    }

    // Update is called once per frame
    private void Update()
    {

    }


}
