using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Objects that come with a prop's step: each hidden original gets an active copy in its place.
/// </summary>
public class PropExtras : MonoBehaviour
{
    public List<GameObject> extraObjects;

    public void InstantiateExtras()
    {
        foreach (GameObject g in extraObjects)
        {
            GameObject copy = Instantiate(g);
            copy.transform.SetParent(g.transform.parent, false);
            copy.transform.localPosition = g.transform.localPosition;
            copy.transform.localRotation = g.transform.localRotation;
            copy.transform.localScale = g.transform.localScale;
            copy.SetActive(true);
            Debug.Log("Extra shown: " + g.name);
        }
    }
}
