// Stand-in for NGUI's widgets: UISprite, UILabel, UITexture, UIPopupList, UISlider, UIDragDropItem.
// Components that hold what the scripts set and draw nothing.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1f;
	public int depth;
	public int width;
	public int height;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget
{
	public Color color = new Color(1, 1, 1, 1);
}

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public string value = "";
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIDragDropItem : MonoBehaviour { }
