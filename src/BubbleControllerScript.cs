/*
 * Popping a bubble destroys it and notifies the washer panel's game.
 */
using UnityEngine;

public class BubbleControllerScript : MonoBehaviour
{
    public void ClickedOn()
    {
        Debug.Log("Bubble popped");
        Destroy(gameObject);
        GUIManager.instance.washerPanel.BubblePopped();
    }
}
