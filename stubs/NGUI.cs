// Stand-in for the NGUI widget kit (global namespace): not NGUI; widgets are plain data holders.
using UnityEngine;

/// <summary>
/// Setting depth, text or sortingOrder changes no rendering here, unlike in NGUI.
/// </summary>
public class UIWidget : MonoBehaviour
{
  public Color color = Color.white;
  public int width = 100;
  public int height = 100;
  public int depth;
  public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
  public enum Effect { None }
  public string text = string.Empty;
}

public class UISprite : UIWidget
{
  public string spriteName;
  public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
  public Texture mainTexture;
  public Shader shader;
  public Rect uvRect = new Rect(0, 0, 1, 1);
}

public class UIDrawCall : MonoBehaviour
{
  public enum Clipping { None, SoftClip }
}

public class UIPanel : MonoBehaviour
{
  public int sortingOrder;
  public UIDrawCall.Clipping clipping;
}

public class UIGrid : MonoBehaviour { }
public class UISlider : MonoBehaviour { }
public class UIFont : MonoBehaviour { }
public class UIDragScrollView : MonoBehaviour { }
