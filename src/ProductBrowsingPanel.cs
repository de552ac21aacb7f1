using UnityEngine;

/// <summary>
/// Catalogue panel that holds the scroll controller.
/// </summary>
public class ProductBrowsingPanel : GenericPanel {

    public ProductCatalogueController myScrollerController;
	// Use this for initialization
	void Start () {
	
	}

    public void ResetCatalogue()
    {
        myScrollerController.ResetScrollPos();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
