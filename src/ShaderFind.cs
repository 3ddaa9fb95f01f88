/*
 * Keeps its object alive across scene loads and starts one coroutine from Start. The coroutine
 * scans the scene twice, at 2 seconds and again 5 seconds later (7 seconds after start). Each scan
 * logs, as an error, the name of every material on any Renderer whose shader name exactly matches
 * one of the three strings below.
 */
using UnityEngine;
using System.Collections;

public class ShaderFind : MonoBehaviour {

    string shader1 = "Reflective/Bumped Diffuse";
    string shader2 = "Reflective Bumped Additive";
    string shader3 = "Hidden/CameraMotionBlur";

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);

        StartCoroutine(FindShaderTwice());
    }
    IEnumerator FindShaderTwice()
    {
        yield return new WaitForSeconds(2);

        FindShader();

        yield return new WaitForSeconds(5);

        FindShader();
    }
    // Update is called once per frame
    void Update () {
	
	}

    void FindShader()
    {
        object[] renderers = FindObjectsOfType(typeof(Renderer));
        // Caches the renderer count in j so the bound is read once per scan.
        for (int j = renderers.Length, i = 0; i < j; i++)
        {
            Renderer singleRenderer = (Renderer)renderers[i];
            Material[] mats = singleRenderer.materials;
            for (int k = mats.Length, l = 0; l < k; l++)
            {
                Material singleMat = mats[l];
                // Exact, case-sensitive comparison against the full shader name, including its
                // path prefix.
                if (singleMat.shader.name.Equals(shader1) || singleMat.shader.name.Equals(shader2) || singleMat.shader.name.Equals(shader3))
                {
                    Debug.LogError(singleMat.name + string.Empty);
                }
            }
        }
    }
}
