// Stand-in for Vuforia's marker handler: the host's found/lost lines are the AR camera.
using UnityEngine;

namespace Vuforia
{
    public class DefaultTrackableEventHandler : MonoBehaviour
    {
        protected virtual void Start() { Show(false); }

        public virtual void OnTrackingFound() { Show(true); }

        public virtual void OnTrackingLost() { Show(false); }

        void Show(bool on)
        {
            foreach (var r in GetComponentsInChildren<Renderer>(true)) r.enabled = on;
            foreach (var c in GetComponentsInChildren<Collider>(true)) c.enabled = on;
        }
    }
}
