/*
 * After each frame's movement, shows SmoothFollow's static localHeight and distance in two labels,
 * rounded to one decimal (4.567 becomes 45.67, then 46, then 4.6).
 */
using UnityEngine;

public class tmpCamControl : MonoBehaviour {
    public GameObject heightLabel;
    public GameObject distanceLabel;

    void LateUpdate()
    {
        heightLabel.GetComponent<UILabel>().text = "height: " + Mathf.Round(SmoothFollow.localHeight*10)/10;
        distanceLabel.GetComponent<UILabel>().text = "dist: " + Mathf.Round(SmoothFollow.distance*10)/10;
    }
}
