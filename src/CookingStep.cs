/*
 * Wraps one step of a cooking sequence: a StepType plus the PropParent that performs it. The prop
 * is either given directly or resolved in StartStep from a prefab, which is cloned under a spawn
 * transform or used as it is. StartStep plays the prop's instruction and activates it and any
 * optional props. StepFinished then polls the prop's PropFinishedStep flag, and EndStep hides
 * cloned props once their lifetime count has run down. For prefab steps, myProp is set only in
 * StartStep, so StartStep must run before StepFinished or EndStep.
 */
using UnityEngine;
using System.Collections.Generic;

public class CookingStep
{
    public StepType myType;
    public PropParent myProp;
    public GameObject myPropInstance;
    List<GameObject> optionalProps;
    Transform propSpawnPosition;
    GameObject myPropPrefab;
    /// <summary>
    /// True only for prefab steps that StartStep clones; EndStep hides a step's props only when
    /// this is set.
    /// </summary>
    bool instantiateMe;
    /// <summary>
    /// Copied from the prop's lifetime in StartStep and decremented by each EndStep.
    /// </summary>
    public int lifeTime;

    public CookingStep(StepType tip)
    {
        myType = tip;
    }


    public CookingStep(StepType tip, PropParent propT)
    {
        myType = tip;
        myProp = propT;
    }

    /// <summary>
    /// Optional props are shown together with the step in StartStep and hidden with it in EndStep.
    /// </summary>
    public CookingStep(StepType tip, PropParent propT, List<GameObject> oProps)
    {
        optionalProps = oProps;
        myType = tip;
        myProp = propT;

    }

    /// <summary>
    /// instantiateMe stays false, so StartStep uses propPrefab itself as the prop object instead of
    /// cloning it.
    /// </summary>
    public CookingStep(StepType tip, GameObject propPrefab, Transform propSpawnPos)
    {
        myPropPrefab = propPrefab;
        myType = tip;
        propSpawnPosition = propSpawnPos;

    }

    /// <summary>
    /// Neither this constructor nor the next sets myType, so those steps keep the enum's default
    /// value.
    /// </summary>
    public CookingStep(GameObject propPrefab, Transform propSpawnPos)
    {
     
        instantiateMe = true;
        myPropPrefab = propPrefab;
        propSpawnPosition = propSpawnPos;

    }

    public CookingStep(GameObject propPrefab, Transform propSpawnPos,bool instantiatME)
    {

        instantiateMe = instantiatME;
        myPropPrefab = propPrefab;
        propSpawnPosition = propSpawnPos;

    }

    public bool Instantiated()
    {
        return instantiateMe;
    }
    public bool StepFinished()
    {
        // A step without a prop never reports itself finished.
        if (myProp!=null && myProp.PropFinishedStep) return true;
        return false;
    }

    public void StartStep()
    {
        // Only prefab steps resolve myProp here, since the other constructors supply it directly.
        if (myPropPrefab != null)
        {
            if (instantiateMe)
            {
                Debug.Log("spawningPos :" + propSpawnPosition.position);
                myPropInstance = MonoBehaviour.Instantiate(myPropPrefab, propSpawnPosition.position, Quaternion.identity);
                Debug.Log("instantianting prop; " + myPropPrefab.name);
                myPropInstance.SetActive(true);
                myPropInstance.transform.SetParent(propSpawnPosition);
				Debug.Log ("setting my local position : " + myPropInstance.transform.localPosition + " to "+myPropPrefab.transform.position)	;
                Debug.Log("GLOBAL POS" + myPropInstance.transform.position);
                // The prefab's position, scale and rotation are applied as local values under
                // propSpawnPosition, so the spawn transform acts as the origin for the clone.
                myPropInstance.transform.localPosition = myPropPrefab.transform.position;
                myPropInstance.transform.localScale = myPropPrefab.transform.localScale;
                myPropInstance.transform.localRotation = myPropPrefab.transform.localRotation;
            }
            else
            {
                myPropInstance = myPropPrefab;
            }
            // Looks for the component on the object first, then in its children.
            myProp = myPropInstance.GetComponent<PropParent>();
            if (myProp == null) {
                myProp = myPropInstance.GetComponentInChildren<PropParent>();
            }
            if (myProp == null) {
                Debug.Log("------------------------------ Find PropPArent ---------------------------------");
            }
           
            if (myProp.extras != null)
            {
                myProp.extras.InstantiateExtras();
            }
            lifeTime = myProp.lifetime;
        }
        myProp.PlayStepInstruction();
        myProp.gameObject.SetActive(true);
        Debug.Log(myProp.GetType());

        // The comparison is an exact type match, so a subclass of AnimatedProp does not get this
        // extra StartStep call.
        if (myProp.GetType() == typeof(AnimatedProp))
        {
            Debug.Log("THIS IS ANIMATED PROP");
            (myProp as AnimatedProp).StartStep();
        }

        if (optionalProps != null)
        {
            foreach (GameObject g in optionalProps)
            {
                g.SetActive(true);
            }
        }
    }

    public void EndStep()
    {
        // The props are hidden only on the call that finds lifeTime at exactly 0. With a lifetime
        // of 2, they stay visible through two calls (2 to 1, then 1 to 0) and are hidden on the
        // third. Props that were not cloned are never hidden here.
        if (lifeTime == 0 && instantiateMe)
        {
            myProp.gameObject.SetActive(false);
            if (optionalProps != null)
            {
                foreach (GameObject g in optionalProps)
                {
                    g.SetActive(false);
                }
            }
        }

        lifeTime--;
    }
}
