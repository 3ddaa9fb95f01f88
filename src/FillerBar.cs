/*
 * Fills an image by value over maxValue: 50 of 100 fills half.
 */
using UnityEngine;
using UnityEngine.UI;

public class FillerBar : MonoBehaviour
{
    public Image bar;
    public float maxValue = 100f;

    public void updateBar(float value)
    {
        bar.fillAmount = value / maxValue;
    }
}
