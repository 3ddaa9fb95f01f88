// Stand-in for the 2D Toolkit plug-in: a sprite that holds its colour and the name of the sprite shown.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color = Color.white;
    public string spriteName;

    public void SetSprite(string name) { spriteName = name; }
}
