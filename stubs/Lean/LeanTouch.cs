// Stand-in for Lean Touch: raises OnFingerDown for each touch that begins this frame.
using System;
using UnityEngine;

namespace Lean
{
    public class LeanTouch : MonoBehaviour
    {
        public static event Action<LeanFinger> OnFingerDown;

        protected virtual void Update()
        {
            foreach (var t in Input.touches)
                if (t.phase == TouchPhase.Began)
                    OnFingerDown?.Invoke(new LeanFinger { ScreenPosition = t.position });
        }
    }

    public class LeanFinger
    {
        public Vector2 ScreenPosition;

        // No UI raycaster here: a touch is never over the GUI.
        public bool IsOverGui { get { return false; } }

        public Ray GetRay(Camera camera = null)
        {
            return (camera != null ? camera : Camera.main).ScreenPointToRay(new Vector3(ScreenPosition.x, ScreenPosition.y, 0));
        }
    }
}
