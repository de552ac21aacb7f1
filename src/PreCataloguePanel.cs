using UnityEngine;

public class PreCataloguePanel : GenericPanel
{
    public GUIManager mainGui;

    // Start is called before the first frame update
    private void Start()
    {
       
    }
    
    public void StartArCatalogue()
    {
        GUIManager.instance.ShowInstructionScreen();
        // The instruction screen is shown before OnArCatalogueClick is raised to GameManager
        // listeners.
        GameManager.Instance.InvokeEvent(GameEvents.OnArCatalogueClick);
    }

    public void OpenCatalogue()
    {
        GUIManager.instance.ShowProductBrowsingPanel();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
