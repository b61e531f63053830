using UnityEngine;

/// <summary>
/// A still image item. Screens show, hide or retexture its GUITexture on the same GameObject.
/// </summary>
public class GUIItemImage : GUIItem
{
	private void Awake()
	{
		meGUIItemType = eGUI_ITEM_TYPE.Image;
	}
}
