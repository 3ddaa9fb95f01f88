// Stand-in for the touch joystick plug-ins: they hold what touch input sets, which the host gives.
using UnityEngine;

public class UMJDemo_Joystick : MonoBehaviour
{
    public float JSK_TouchForce;
    public Vector2 JSK_Direction;
}

namespace JoyStickNew
{
    public class CNThrowableTouchpad : MonoBehaviour
    {
        public float SpeedDecay;
    }

    public class CameraFollowExample : MonoBehaviour
    {
        public bool isFirstTutorial;
    }
}
