/*
 * Logs each scene load and unload. Every OnEnable adds another pair of handlers, so an object
 * enabled twice logs each event twice.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CleanerScript : MonoBehaviour {

    private void OnEnable()
    {
        SceneManager.sceneLoaded += (scene, mode) => SceneLoaded();
        SceneManager.sceneUnloaded += scene => SceneUnloaded();
    }

    void CleanNewGameObjects()
    {

    }

    void SceneLoaded()
    {
        Debug.Log("SceneLoaded Called");
    }


    void SceneUnloaded()
    {
        Debug.Log("SceneUnloaded Called");
    }

}
