using UnityEngine;

/// <summary>
/// A text item. Screens write its GUIText on the same GameObject.
/// </summary>
public class GUIItemText : GUIItem
{
	private void Awake()
	{
		meGUIItemType = eGUI_ITEM_TYPE.Text;
	}
}
