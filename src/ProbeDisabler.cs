/*
 * Hides GeneralRefl while this component is enabled and shows it again when disabled.
 */
using UnityEngine;

public class ProbeDisabler : MonoBehaviour
{
    public GameObject GeneralRefl;

    private void OnEnable()
    {
        GeneralRefl.SetActive(false);
       
    }

    void OnDisable()
    {
        GeneralRefl.SetActive(true);
    }
}
