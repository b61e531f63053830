using UnityEngine;

/// <summary>
/// Moves its item to _EndPos each time its screen exits.
/// </summary>
public class MenuItemExitAnim : MenuItemAnim
{
}
