using UnityEngine;

/// <summary>
/// Sub screen with no behaviour of its own; Start only runs the base Init.
/// </summary>
public class EmptyScreenGUIItemsanager : GUIItemsManager {

    // Use this for initialization
    void Start() {
        Init();
    }
}
