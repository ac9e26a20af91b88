// Replacement (not TouchControlsKit's input class): GetAxis gives the touchpad's movement, the
// summed movement of the engine stand-in's touches in this frame.
using UnityEngine;

namespace TouchControlsKit
{
    public static class TCKInput
    {
        public static Vector2 GetAxis(string axisName)
        {
            var sum = Vector2.zero;
            if (axisName != "Touchpad") return sum;
            foreach (var t in Input.touches)
                if (t.phase == TouchPhase.Moved) sum += t.deltaPosition;
            return sum;
        }
    }
}
