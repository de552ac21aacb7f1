/*
 * When the animator leaves the state this behaviour sits on, it asks the StationTwoController on
 * the object tagged AR_S2 to swap models.
 */
using UnityEngine;

public class DeleteMeScript : StateMachineBehaviour {

    public GameObject RealVan;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameObject.FindGameObjectWithTag("AR_S2").GetComponent<StationTwoController>().SwapModels();
    }

}
