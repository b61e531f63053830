/// <summary>
/// Kind of a GUI item. Each item class sets its own kind when it wakes; the animated images set
/// theirs in Start.
/// </summary>
public enum eGUI_ITEM_TYPE {
	Image,
	AnimatingImage,
	Button,
	Text
}
