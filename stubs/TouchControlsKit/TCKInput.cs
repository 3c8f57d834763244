// Stand-in for the Touch Controls Kit asset (TouchControlsKit): the touch canvas and its controls.
// The host sets a control's axis as a finger on the screen would. Not the asset's code.
using UnityEngine;

namespace TouchControlsKit
{
    public class TCKInput : MonoBehaviour
    {
        /// <summary>The axis of the touch canvas's control of that name; zero when there is none.</summary>
        public static Vector2 GetAxis(string controllerName)
        {
            var input = FindObjectOfType<TCKInput>();
            if (input == null)
            {
                return Vector2.zero;
            }

            foreach (var control in input.GetComponentsInChildren<TCKJoystick>())
            {
                if (control.name == controllerName)
                {
                    return control.axis;
                }
            }

            return Vector2.zero;
        }
    }

    /// <summary>A joystick or touchpad control holding its axis.</summary>
    public class TCKJoystick : MonoBehaviour
    {
        public Vector2 axis;
    }
}
