// Stand-in for the NGUI plug-in: the widgets hold what the scripts set. NGUI sends OnClick to a clicked
// button's object; the host does that with SendMessage("OnClick").
using UnityEngine;

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UISprite : MonoBehaviour
{
    public float fillAmount = 1f;
}

public class UILabel : MonoBehaviour
{
    public string text;
}
