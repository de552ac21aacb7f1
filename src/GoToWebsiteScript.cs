/*
 * Opens a fixed web address through Application.OpenURL whenever openLink is called.
 */
using UnityEngine;

public class GoToWebsiteScript : MonoBehaviour {

    public void openLink()
    {
        Application.OpenURL("http://studio.example/");
    }
}
