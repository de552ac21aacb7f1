// The host's part: the scenes that the editor would have saved, built in code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Lean;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Facebook.Unity;

/// <summary>
/// Builds every scene in code. Register maps each scene name to a builder. The builders create
/// objects, set fields by hand first, and then let Fill create whatever public engine references
/// are still null.
/// </summary>
public static class Scenes
{
    /// <summary>Ends an animator state by calling what the editor wired to it.</summary>
    class OnStateEnd : StateMachineBehaviour
    {
        public Action act;
        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) => act();
    }

    public static void Register()
    {
        // These names must be exactly the ones passed to SceneManager.LoadScene, both by
        // Program.Boot and by the load command.
        SceneManager.Register("Boot", Boot);
        SceneManager.Register("GUI_SCENE", Gui);
        SceneManager.Register("Ar_Scene_P", Ar);
        SceneManager.Register("Ar_Catalogue_Scene", Catalogue);
        SceneManager.Register("FBTestScene", FbTest);
    }

    /// <summary>
    /// The object is parented with worldPositionStays false, so the local transform it is given
    /// later is taken relative to the parent. The active flag is applied last, so an object asked
    /// to be inactive is built hidden.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent, false);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The active flag applies to the new object, so a panel can be built hidden together with its
    /// component already attached.
    /// </summary>
    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component => Obj(name, parent, active).AddComponent<T>();

    /// <summary>A box with a renderer and a collider, as a model in the AR scene.</summary>
    static GameObject Model(string name, Transform parent, float x, float y, float z, float size, bool active = true)
    {
        // The box is scaled uniformly by size and gets a material named after the object. The
        // BoxCollider gives ray casts from the touch scripts something to hit.
        GameObject g = Obj(name, parent, active);
        g.transform.localPosition = new Vector3(x, y, z);
        g.transform.localScale = Vector3.one * size;
        g.AddComponent<MeshRenderer>().material = new Material(name);
        g.AddComponent<BoxCollider>();
        return g;
    }

    /// <summary>A button named after the method (and argument) it calls, as the editor saves onClick.</summary>
    static Button Btn(Transform parent, Component target, string method, string arg = null, bool active = true)
    {
        // The name is "Method" or "Method arg", and this is the name Program.Click matches
        // against.
        Button b = Add<Button>(arg == null ? method : method + " " + arg, parent, active);
        // The method is looked up on the target's runtime type, so it must be public and the only
        // one with that name.
        MethodInfo m = target.GetType().GetMethod(method);
        // The argument is converted once, here, to the type of the method's first parameter: "0"
        // becomes int 0 for a method that takes an int. Parameterless methods get null arguments.
        object[] args = arg == null ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
        // Every click calls the method through reflection with the captured target and arguments,
        // so anything it throws arrives wrapped, which is why Program.Run unwraps it.
        b.onClick.AddListener(() => m.Invoke(target, args));
        return b;
    }

    static Slider Slide(string name, Transform parent, float min, float max, UnityEngine.Events.UnityAction changed)
    {
        // The slider starts hidden. The listener drops the new value, so the handler is called
        // with no arguments and gets no value from it.
        Slider s = Add<Slider>(name, parent, false);
        s.minValue = min;
        s.maxValue = max;
        s.onValueChanged.AddListener(v => changed());
        return s;
    }

    /// <summary>
    /// The assembly that holds GameObject. Makeable uses it to decide which field types Fill may
    /// create, so types from other assemblies are left null.
    /// </summary>
    static readonly Assembly engine = typeof(GameObject).Assembly;

    /// <summary>Fills the public engine-typed fields left null with children named after the field,
    /// as the editor's saved references would: lists get three each, art a blank placeholder.</summary>
    static void Fill(Component c)
    {
        // Only public instance fields are visited, so private or serialized fields are never
        // filled.
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Fields that are already set are skipped, so anything a builder wires before calling
            // Fill wins. For example, washer.navDots already holds four images and is not
            // replaced.
            if (f.GetValue(c) != null) continue;
            Type t = f.FieldType;
            // A generic field whose first type argument can be made is treated as a list. A
            // List<GameObject> named configurations gets configurations0, configurations1 and
            // configurations2 as children of the component's object.
            if (t.IsGenericType && Makeable(t.GetGenericArguments()[0]))
            {
                var list = (IList)Activator.CreateInstance(t);
                for (int i = 0; i < 3; i++) list.Add(Make(t.GetGenericArguments()[0], f.Name + i, c.transform));
                f.SetValue(c, list);
            }
            else if (Makeable(t)) f.SetValue(c, Make(t, f.Name, c.transform));
        }
    }

    /// <summary>
    /// GameObject itself, or any concrete UnityEngine.Object type from the engine assembly.
    /// Abstract types cannot be instantiated and are skipped.
    /// </summary>
    static bool Makeable(Type t) => t == typeof(GameObject) || (t.Assembly == engine && !t.IsAbstract && typeof(UnityEngine.Object).IsAssignableFrom(t));

    static object Make(Type t, string name, Transform parent)
    {
        // Assets are created without any GameObject. The sprite covers a 4×4 texture with a
        // centred pivot, and the clip has 44100 samples, one channel at 44100 Hz, so it is one
        // second of sound.
        if (t == typeof(Sprite)) return Sprite.Create(new Texture2D(4, 4) { name = name }, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
        if (t == typeof(Texture2D)) return new Texture2D(8, 8) { name = name };
        if (t == typeof(AudioClip)) return AudioClip.Create(name, 44100, 1, 44100, false);
        if (t == typeof(Material)) return new Material(name);
        // Every other type gets a child object. Transform fields receive that child's transform,
        // and component fields get the component added to it.
        GameObject g = Obj(name, parent);
        if (t == typeof(GameObject)) return g;
        return typeof(Transform).IsAssignableFrom(t) ? g.transform : g.AddComponent(t);
    }

    static void Boot()
    {
        Add<GameManager>("GameManager");
        Add<CleanerScript>("Cleaner");
    }

    static void Gui()
    {
        // Looked up by name later: by ProbeDisabler while the AR scene is built, and by
        // Program.State.
        Obj("GeneralReflectionProbe");
        Add<PlayFabManager>("PlayFabManager");
        SoundPlayer sound = Add<SoundPlayer>("SoundPlayer");
        // The AudioSource is assigned before Fill, so Fill does not create a separate child object
        // for it.
        sound.audioSource = sound.gameObject.AddComponent<AudioSource>();
        Fill(sound);
        Camera menuCamera = Add<Camera>("MenuCamera");
        // The MainCamera tag is what makes Camera.main return this camera, which Program uses to
        // aim taps.
        menuCamera.tag = "MainCamera";
        menuCamera.transform.position = new Vector3(0, 0, -10);

        GameObject canvas = Obj("Canvas");
        canvas.AddComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
        GUIManager gui = canvas.AddComponent<GUIManager>();
        Transform cv = canvas.transform;

        MainMenuPanel menu = Add<MainMenuPanel>("MainMenuPanel", cv, false);
        menu.mainMenuCamera = menuCamera;
        Fill(menu);
        // Fill has just created InfoPanel, and it is hidden so the menu opens without it. State
        // reports it only while it is active.
        menu.InfoPanel.SetActive(false);
        Btn(menu.transform, menu, "OnArButtonClick");
        Btn(menu.transform, menu, "OnCatalogueButtonClick");
        Btn(menu.transform, menu, "OnInfoButtonClick");
        GoToWebsiteScript web = Add<GoToWebsiteScript>("Website", menu.transform);
        Btn(web.transform, web, "openLink");
        LoadingController loading = Add<LoadingController>("Loading", menu.transform);
        Fill(loading);
        // The loading image animator is filled first and then given its one state. Its object
        // starts hidden.
        loading.imgAnimator.AddState("PlayAnim", 1);
        loading.imgAnimator.gameObject.SetActive(false);
        Btn(loading.transform, loading, "StartLoading");
        gui.mainMenuPanel = menu;

        GameObject locPanel = Obj("LocationSelectPanel", cv, false);
        LocationSelectPanel loc = locPanel.AddComponent<LocationSelectPanel>();
        loc.textAnimator = Add<Animator>("LocationText", locPanel.transform, false);
        // The location panel is a chain of steps. When the text's FadeIn ends, ShowDropDown runs.
        // Choosing a value calls ShowConfirmButton. When the button's own FadeIn ends,
        // EnableConfirmButton runs. Until then the button is not interactable, and the click
        // command refuses it.
        loc.textAnimator.AddState("FadeIn", 1, new OnStateEnd { act = loc.ShowDropDown });
        Dropdown dropdown = Add<Dropdown>("LocationDropdown", locPanel.transform, false);
        dropdown.captionText = Add<Text>("Label", dropdown.transform);
        // Four countries are added, and RefreshShownValue writes the selected option, index 0
        // (Sweden), into the caption label.
        foreach (string country in new[] { "Sweden", "Norway", "Denmark", "Finland" }) dropdown.options.Add(new Dropdown.OptionData(country));
        dropdown.RefreshShownValue();
        dropdown.onValueChanged.AddListener(i => loc.ShowConfirmButton());
        loc.dropdownAnimator = dropdown.gameObject.AddComponent<Animator>();
        loc.dropdownAnimator.AddState("FadeIn", 0.5f);
        // The confirm button calls ConfirmLocSelect on the GUI manager, not on the location panel.
        loc.confirmButton = Btn(locPanel.transform, gui, "ConfirmLocSelect", null, false);
        loc.confirmButton.interactable = false;
        loc.confirmButton.gameObject.AddComponent<Animator>().AddState("FadeIn", 0.5f, new OnStateEnd { act = loc.EnableConfirmButton });
        gui.LocationSelectPanel = locPanel;
        gui.locSelectDropdown = dropdown;

        InstructionScreenPanel instruction = Add<InstructionScreenPanel>("InstructionScreenPanel", cv, false);
        Btn(instruction.transform, instruction, "BackButtonExit");
        gui.instructionScreenPanel = instruction;

        PreCataloguePanel pre = Add<PreCataloguePanel>("PreCataloguePanel", cv, false);
        pre.mainGui = gui;
        Btn(pre.transform, pre, "OpenCatalogue");
        Btn(pre.transform, pre, "StartArCatalogue");
        Btn(pre.transform, pre, "BackButtonExit");
        gui.preCatPanel = pre;

        ProductBrowsingPanel browse = Add<ProductBrowsingPanel>("ProductBrowsingPanel", cv, false);
        ProductCatalogueController scroller = Add<ProductCatalogueController>("ProductScroller", browse.transform);
        scroller.products = new List<Button>();
        // Four product cards are added before Fill, so Fill only supplies the fields still empty,
        // such as the scroll rect.
        for (int i = 0; i < 4; i++) scroller.products.Add(Add<Button>("ProductCard" + i, scroller.transform));
        Fill(scroller);
        browse.myScrollerController = scroller;
        Btn(browse.transform, browse, "ResetCatalogue");
        Btn(browse.transform, browse, "BackButtonExit");
        gui.productBrowsingPanel = browse;

        ARS1WasherGuiScript washer = Add<ARS1WasherGuiScript>("WasherPanel", cv, false);
        Transform wt = washer.transform;
        washer.homeButtons = Obj("homeButtons", wt);
        Btn(washer.homeButtons.transform, washer, "ConfigurationButtonClicked");
        Btn(washer.homeButtons.transform, washer, "BackButtonExit");
        Btn(washer.homeButtons.transform, washer, "BackButtonHardExit");
        washer.bubbleGameButton = Btn(wt, washer, "OpenWasher").gameObject;
        washer.startGameButton = Btn(wt, washer, "StartBubbleGame", null, false).gameObject;
        washer.finishPanel = Obj("finishPanel", wt, false);
        Transform fin = washer.finishPanel.transform;
        washer.nextButton = Btn(fin, washer, "NextButtonClicked", null, false).gameObject;
        washer.submitButton = Btn(fin, washer, "SubmitButtonClicked", null, false).gameObject;
        washer.closeButton = Btn(fin, washer, "CloseFinishPanel", null, false).gameObject;
        washer.winPrizes = Obj("winPrizes", fin, false);
        Btn(washer.winPrizes.transform, washer, "AgreementLink", "https://studio.example/terms");
        washer.navDots = new List<Image>();
        for (int i = 0; i < 4; i++) washer.navDots.Add(Add<Image>("navDot" + i, washer.homeButtons.transform));
        Fill(washer);
        // These objects were created by Fill just above, so they exist only because the fields
        // were null. They are all hidden so the washer panel starts without them.
        foreach (GameObject g in new[] { washer.instruction, washer.scoreHolder, washer.timer, washer.ThanksText, washer.almostText, washer.wowText, washer.inputStuff })
            g.SetActive(false);
        gui.washerPanel = washer;

        ARS2FridgeGuiPanel fridge = Add<ARS2FridgeGuiPanel>("FridgePanel", cv, false);
        Transform ft = fridge.transform;
        fridge.admin = Add<AdminActivator>("admin", ft);
        // A back reference, so the admin component can apply a stored placement through the fridge
        // panel.
        fridge.admin.fridgePanel = fridge;
        fridge.HomeButton = Add<Image>("HomeButton", ft).gameObject;
        fridge.bottomPanel = Obj("bottomPanel", ft);
        Transform bottom = fridge.bottomPanel.transform;
        Btn(bottom, fridge, "SwitchEnvironment");
        fridge.ChangeColor = Btn(bottom, fridge, "ChangeColorButton");
        Btn(bottom, fridge, "ShowAdminPanel");
        Btn(bottom, fridge, "BackButtonExit");
        Btn(bottom, fridge, "BackButtonHardExit");
        fridge.PhotoIcon = Obj("PhotoIcon", ft, false);
        Btn(fridge.PhotoIcon.transform, fridge, "TakeScreenShot");
        fridge.ScreenShotPanel = Obj("ScreenShotPanel", ft, false);
        fridge.cpImageFrame = Add<Image>("cpImageFrame", fridge.ScreenShotPanel.transform);
        Btn(fridge.ScreenShotPanel.transform, fridge, "PostToFacebook");
        Btn(fridge.ScreenShotPanel.transform, fridge, "closeScreenShootPanel");
        fridge.AdminPanel = Obj("AdminPanel", ft, false);
        Transform admin = fridge.AdminPanel.transform;
        Btn(admin, fridge, "ShowControlls");
        Btn(admin, fridge, "HideAdminPanel");
        Btn(admin, fridge, "ShowCloudInput");
        fridge.resetButton = Btn(admin, fridge, "Reset", null, false).gameObject;
        // The width and height sliders range from -1 to 1 and the scale slider from 0.1 to 3. All
        // three start hidden inside the admin panel.
        fridge.widthSlider = Slide("widthSlider", admin, -1, 1, fridge.ChangeHeight);
        fridge.heightSlider = Slide("heightSlider", admin, -1, 1, fridge.ChangeHeight);
        fridge.scaleSlider = Slide("scaleSlider", admin, 0.1f, 3, fridge.ChangeScale);
        fridge.loadButton = Add<Button>("loadButton", admin, false);
        fridge.saveButton = Add<Button>("saveButton", admin, false);
        fridge.cloudSaveButton = Add<Button>("cloudSaveButton", admin, false);
        fridge.inputPanel = Obj("inputPanel", admin, false);
        Fill(fridge);
        // FramePanel comes from Fill and is hidden right after it is created.
        fridge.FramePanel.SetActive(false);
        gui.fridgePanel = fridge;

        ARS3KitchenGuiScript kitchen = Add<ARS3KitchenGuiScript>("KitchenPanel", cv, false);
        Transform kt = kitchen.transform;
        // The recipe buttons carry the arguments "0" and "1", which Btn converts to the type of
        // the method's parameter.
        kitchen.RecipeButtons = new List<Button> { Btn(kt, kitchen, "RecipeButtonClicked", "0"), Btn(kt, kitchen, "RecipeButtonClicked", "1") };
        Btn(kt, kitchen, "BackButtonExit");
        Btn(kt, kitchen, "BackButtonHardExit");
        kitchen.StopCookingPanel = Obj("StopCookingPanel", kt, false);
        kitchen.cuponText = Add<Text>("cuponText", kitchen.StopCookingPanel.transform);
        Fill(kitchen);
        kitchen.StartCookingPanel.SetActive(false);
        gui.kitchenPanel = kitchen;
    }

    /// <summary>
    /// Each station's marker is placed along x, at -2, 0 and 2 for S1, S2 and S3, so the three
    /// models do not overlap.
    /// </summary>
    static CostumTrackableEventHandler Marker(string name, Stations station, float x)
    {
        CostumTrackableEventHandler marker = Add<CostumTrackableEventHandler>(name);
        marker.myStations = station;
        marker.transform.position = new Vector3(x, 0, 0);
        return marker;
    }

    /// <summary>A kitchen prop kept hidden at the origin: each step shows a copy at the spawn point.</summary>
    static T Prop<T>(string name, int lifetime, params string[] events) where T : PropParent
    {
        // The prop is built hidden at the world origin at scale 0.4, with no parent.
        GameObject g = Model(name, null, 0, 0, 0, 0.4f, false);
        T prop = g.AddComponent<T>();
        prop.lifetime = lifetime;
        Animator animator = g.AddComponent<Animator>();
        // Tappable props get a "Tap" state and all other props a "Play" state. The listed names
        // are attached to that state as its events.
        animator.AddState(prop is TappableProp ? "Tap" : "Play", 1, null, events);
        // The messenger needs its prop, because the animation events arrive on this same object.
        g.AddComponent<PropMessenger>().myProp = prop;
        if (prop is AnimatedProp animated) animated.propAnimator = animator;
        if (prop is TappableProp tappable) tappable.propAnimator = animator;
        Fill(prop);
        return prop;
    }

    static void Ar()
    {
        Camera camera = Add<Camera>("ARCamera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        Add<LeanTouch>("LeanTouch");
        Add<CaptureAndSave>("CaptureAndSave");
        // GeneralReflectionProbe is looked up at build time, so it is found only if GUI_SCENE was
        // loaded first and its probe is still active. Otherwise GeneralRefl stays null.
        Add<ProbeDisabler>("ProbeDisabler").GeneralRefl = GameObject.Find("GeneralReflectionProbe");
        Add<GizmoShower>("GizmoShower").transform.position = new Vector3(0, 1, 0);
        SimpleTouchScript touch = Add<SimpleTouchScript>("TouchInput");
        touch.RaycastCamera = camera;

        CostumTrackableEventHandler s1 = Marker("S1", Stations.S1, -2);
        StationOneControllerScript one = Add<StationOneControllerScript>("StationOne", s1.transform);
        one.tag = "AR_S1";
        GameObject dishwasher = Model("Dishwasher", s1.transform, 0, 0, -0.2f, 1);
        dishwasher.tag = "Dishwasher";
        one.doorAnimator = Add<Animator>("Door", dishwasher.transform);
        one.doorAnimator.AddState("Open", 1);
        one.fingerController = Add<FingerController>("FingerController", s1.transform);
        one.fingerController.finger = Obj("Finger", one.fingerController.transform, false);
        one.fingerController.finger.AddComponent<Animator>().AddState("Play", 1);
        one.bubble = Model("Bubble", s1.transform, 0, 0.3f, -1, 0.15f, false);
        one.bubble.tag = "Bubble";
        one.bubble.AddComponent<BubbleControllerScript>();
        Fill(one);
        one.features.SetActive(false);
        // One more configuration object is added after the ones Fill made, and then every
        // configuration is hidden.
        one.configurations.Add(Obj("configurations3", one.transform));
        foreach (GameObject g in one.configurations) g.SetActive(false);
        s1.fc = one.fingerController;
        touch.stationOneControllerScript = one;

        CostumTrackableEventHandler s2 = Marker("S2", Stations.S2, 0);
        StationTwoController two = Add<StationTwoController>("StationTwo", s2.transform);
        two.tag = "AR_S2";
        two.fridgeParent = Obj("FridgeParent", s2.transform);
        two.fridgeParent.tag = "FridgeParent";
        Transform fp = two.fridgeParent.transform;
        two.fridgeModel = Model("Fridge", fp, 0, 0, 0, 1);
        two.fridgeModel.AddComponent<FridgeColorScript>().myController = two;
        two.fridgeRenderer = two.fridgeModel.GetComponent<Renderer>();
        two.vanModel = Model("Van", fp, 0, 0, 0, 1, false);
        GameObject vanTransform = Model("VanTransform", fp, 0.7f, 0.7f, -0.6f, 0.3f);
        vanTransform.tag = "VanTransform";
        vanTransform.AddComponent<FridgeTransformScript>().myController = two;
        two.transformAnimator = two.fridgeParent.AddComponent<Animator>();
        // The Transform state lasts 1.5 and carries a DeleteMeScript as its state behaviour.
        two.transformAnimator.AddState("Transform", 1.5f, new DeleteMeScript());
        two.colours = new List<Color> { Color.white, Color.red, Color.blue };
        Fill(two);
        // Called after Fill, so any fields Fill created are already in place when it runs.
        two.HideAllEnv();
        touch.stationTwoControllerScript = two;

        CostumTrackableEventHandler s3 = Marker("S3", Stations.S3, 2);
        StationThreeController three = Add<StationThreeController>("StationThree", s3.transform);
        three.tag = "AR_S3";
        three.spawnPoint = Obj("SpawnPoint", s3.transform).transform;
        three.spawnPoint.localPosition = new Vector3(0, 0, -1);
        three.ovenAnimator = Add<Animator>("Oven", s3.transform);
        three.ovenAnimator.AddState("Open", 0.5f);
        three.ovenAnimator.AddState("Close", 0.5f);
        three.ovenLight = Obj("OvenLight", three.ovenAnimator.transform, false);
        three.stove = Model("Stove", s3.transform, 0, -0.8f, 0, 0.5f).GetComponent<Renderer>();
        three.stove.materials = new[] { new Material("StoveIron"), new Material("StoveGlass") };
        // The lifetimes differ: the pan, with lifetime 1, stays shown through the step after its
        // own, the bowl step, while the other props have lifetime 0.
        AnimatedProp pan = Prop<AnimatedProp>("Pan", 1, "PlayBeep", "FinishStep");
        AnimatedProp bowl = Prop<AnimatedProp>("Bowl", 0, "HideBowl", "ResetStoveMaterial", "FinishStep");
        bowl.GetComponent<PropMessenger>().bowl = Obj("BowlContents", bowl.transform);
        TappableProp dough = Prop<TappableProp>("Dough", 0, "StopAnimating");
        // The dough takes two taps.
        dough.tapsNeeded = 2;
        AnimatedProp tray = Prop<AnimatedProp>("Tray", 0, "OpenOven", "CloseOven", "TurnOnOven", "FinishStep");
        tray.gameObject.AddComponent<Recipe2Messenger>();
        tray.extras = tray.gameObject.AddComponent<PropExtras>();
        // The oven mitt stays hidden under the tray. PropExtras.InstantiateExtras shows an active
        // copy of it in the same place.
        tray.extras.extraObjects = new List<GameObject> { Obj("OvenMitt", tray.transform, false) };
        // Recipe 0 is the pan and then the bowl. Recipe 1 is the dough and then the tray.
        three.recipes = new List<Recipe>
        {
            new Recipe { steps = new List<GameObject> { pan.gameObject, bowl.gameObject } },
            new Recipe { steps = new List<GameObject> { dough.gameObject, tray.gameObject } }
        };
    }

    static void Catalogue()
    {
        for (int i = 0; i < 4; i++)
        {
            // Product markers get ids 0 to 3, the same count as the four ProductCard buttons built
            // in GUI_SCENE.
            CostumProuctTrackableEventHandler marker = Add<CostumProuctTrackableEventHandler>("Product" + i);
            marker.buttonId = i;
            Model("ProductModel" + i, marker.transform, 0, 0, 0, 0.5f);
        }
    }

    static void FbTest()
    {
        Add<CaptureAndSave>("TestCaptureAndSave");
        GameObject canvas = Obj("TestCanvas");
        FBTestingScript fb = Add<FBTestingScript>("FBTesting", canvas.transform);
        Fill(fb);
        CSSaveTest save = Add<CSSaveTest>("CSSaveTest", canvas.transform);
        Fill(save);
        // Each test method gets a button with the same name, so "click CallFBLogin" and similar
        // commands reach them.
        foreach (string m in new[] { "CallFBLogin", "ShareLinkFb", "NewShare", "NewPublishWay", "SaveImageToGallery" }) Btn(canvas.transform, fb, m);
        Btn(canvas.transform, save, "SaveImageToDict");
    }
}
