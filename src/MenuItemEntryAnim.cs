using UnityEngine;

/// <summary>
/// Moves its item to _EndPos each time its screen enters.
/// </summary>
public class MenuItemEntryAnim : MenuItemAnim
{
}
