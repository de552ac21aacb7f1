using UnityEngine;

public class PropMessenger : MonoBehaviour
{
    public PropParent myProp;
    public GameObject bowl;
   
    // Start is called before the first frame update
    void Start()
    {
       
    }

    public void PlayBeep()
    {
        SoundPlayer.instance.PlaySimpleBeep();
    }

    /// <summary>
    /// Method invoked by animation to tell system the 
    /// prop is no longer animating.
    /// </summary>
    public void FinishStep()
    {
        myProp.PropFinishedStep = true; 
    }

    /// <summary>
    /// Only valid when myProp is a TappableProp; otherwise the cast throws.
    /// </summary>
    public void StopAnimating()
    {
        ((TappableProp)myProp).StoppedAnimating();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void HideBowl()
    {
        bowl.SetActive(false);
    }

    public void ResetStoveMaterial()
    {
        // Searches the scene on every call; with no active StationThreeController the call throws.
        FindObjectOfType<StationThreeController>().ResetMaterials();
    }
}
