using UnityEngine;

public class MiddileOfScreen : MonoBehaviour
{
    public Camera camera;
    public float z = 0;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
