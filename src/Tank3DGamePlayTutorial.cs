using UnityEngine;

public class Tank3DGamePlayTutorial : MonoBehaviour
{
    /// True while the tutorial holds the tank's rotation.
    public static bool HaltRotation;
}
