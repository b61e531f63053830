using UnityEngine;

/// <summary>
/// Base of every item a GUIItemsManager finds under its screen. The manager tells buttons from the
/// other items by meGUIItemType.
/// </summary>
public class GUIItem : MonoBehaviour
{
	public eGUI_ITEM_TYPE meGUIItemType;
}
