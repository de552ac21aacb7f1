/*
 * Draws a small sphere of color c at this object's position in the editor.
 */
using UnityEngine;

public class GizmoShower : MonoBehaviour {
    public Color c = Color.red;
    void OnDrawGizmos() {
        Gizmos.color = c;
        Gizmos.DrawSphere(transform.position, 0.05f);
    }
}
