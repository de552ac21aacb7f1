using UnityEngine;

/// <summary>
/// Test script that saves an inspector-assigned texture to the gallery.
/// </summary>
public class CSSaveTest : MonoBehaviour {

    public Texture2D tex;
    private CaptureAndSave snapShot;

	// Use this for initialization
	void Start () {
        snapShot = FindObjectOfType<CaptureAndSave>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SaveImageToDict()
    {
        // Needs a CaptureAndSave in the scene at Start.
        snapShot.SaveTextureToGallery(tex);
    }


}
