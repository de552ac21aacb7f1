using UnityEngine;

/// <summary>
/// Scene load and unload hooks that only write to the log.
/// </summary>
public class CleanerScript : MonoBehaviour {

    private void OnEnable()
    {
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
