using UnityEngine;

public class Tank3DSAMCannon : MonoBehaviour
{
    /// <summary>Stops the cannon of a destroyed SAM.</summary>
    public void Deactivate()
    {
        enabled = false;
    }
}
