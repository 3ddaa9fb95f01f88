/*
 * Picks the scene's weather once at start and publishes it through the static NightLights flag.
 * Above level 4 a random draw chooses a sunny, night or rainy overcast skybox, and sets the
 * directional light intensity and the Rain object to match. Lower levels only dim the light and
 * turn night lights on.
 */
using UnityEngine;

public class WeatherScript : MonoBehaviour {
    public Material night,sunny,overcast;
    public GameObject Rain;
    /// <summary>
    /// Static, so it holds the value last written by any instance and survives scene loads.
    /// </summary>
    public static bool NightLights; 
    public GameObject NightDirectionalLight;
	// Use this for initialization
	void Start () {
        // Overwrites any inspector value; an object tagged directionalLight must exist, or the
        // light lookups below fail.
        NightDirectionalLight = GameObject.FindGameObjectWithTag("directionalLight");
        // The float overload gives any value from 0 to 3: sunny up to 1, night up to 2, and
        // overcast with rain above that.
        float Weather = Random.Range(0f,3f);
        // For example, a draw of 1.5 on level 5 gives the night skybox, intensity 0.1 and no rain.
        if (Constants.Selected_Level > 4)
        {
            if (Weather <= 1)
            {
                NightLights = false;
                RenderSettings.skybox = sunny;
                Rain.SetActive(false);
                NightDirectionalLight.GetComponent<Light>().intensity = 1;
            }
            else if (Weather > 1 && Weather <= 2)
            {
                RenderSettings.skybox = night;
                NightDirectionalLight.GetComponent<Light>().intensity = 0.1f;
                NightLights = true;
                Rain.SetActive(false);
            }
            else if (Weather > 2 && Weather <= 3)
            {
                RenderSettings.skybox = overcast;
                NightDirectionalLight.GetComponent<Light>().intensity = 1;
                Rain.SetActive(true);
                NightLights = false;
            }
        }
        else {
            // The skybox and the Rain object are left as they were.
            NightDirectionalLight.GetComponent<Light>().intensity = 0.1f;
            NightLights = true;
        }
	}
}
