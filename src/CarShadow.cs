/*
 * Moves this object around its starting local position on a circle of radius _shadowLenght, angled
 * by its yaw minus the yaw of the object tagged "directionalLight"; Start must run first, so
 * Update waits for is_initialized.
 */
using UnityEngine;

public class CarShadow : MonoBehaviour
{
    public float _shadowLenght = 5;

    float shadowX, shadowZ;

    Transform FollowShadowRotation;
    bool is_initialized =false;
    Vector3 initialPosition;

    // Use this for initialization
    void Start()
    {
        FollowShadowRotation = GameObject.FindGameObjectWithTag("directionalLight").transform;
        initialPosition = transform.localPosition;
        is_initialized = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (is_initialized)
        {
            // Degrees become radians; equal yaws give a zero angle, which keeps x and moves z
            // forward by _shadowLenght.
            shadowX = initialPosition.x - _shadowLenght * Mathf.Sin(((transform.eulerAngles.y - FollowShadowRotation.transform.eulerAngles.y) / 180.0f * Mathf.PI));
            shadowZ = initialPosition.z + _shadowLenght * Mathf.Cos(((transform.eulerAngles.y - FollowShadowRotation.transform.eulerAngles.y) / 180.0f * Mathf.PI));

            transform.localPosition = new Vector3(shadowX, transform.localPosition.y, shadowZ);
        }
    }    
}
