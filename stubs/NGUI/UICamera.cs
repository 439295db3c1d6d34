// Replaces NGUI's UICamera: the event system of the UI. While it hands an input event to a
// handler, currentTouch is the touch (or mouse) of the event and currentCamera the camera that saw
// it. There is no input device here, so no event comes and both stay unset unless set by a caller.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        // Screen position.
        public Vector2 pos;
    }

    public static MouseOrTouch currentTouch;
    public static Camera currentCamera;
}
