using UnityEngine;

/// <summary>
/// A button item. Its manager hit-tests the GUITexture on the same GameObject and calls the
/// methods below as the pointer hovers, presses and releases; each shows the matching texture.
/// Screens may swap the state textures or set the GUITexture themselves: a hover only undoes
/// itself, so a texture a screen set stays after the pointer leaves.
/// </summary>
public class GUIItemButton : GUIItem
{
	#region Public
	public Texture2D _texNormalState;
	public Texture2D _texHoverState;
	public Texture2D _texSelectedState;
	public Texture2D _texDisabledState;
	public Texture2D _texLockedState;
	/// <summary>
	/// Shown when a press is released over the button; the normal texture when none is set.
	/// </summary>
	public Texture2D _OnCurrentButtonSelection;
	#endregion

	#region Private
	private Texture mTexBeforeHover;
	private Texture mTexBeforePress;
	#endregion

	private void Awake()
	{
		meGUIItemType = eGUI_ITEM_TYPE.Button;
	}

	public void OnHoverEnter()
	{
		mTexBeforeHover = GetComponent<GUITexture>().texture;
		ShowTexture(_texHoverState);
	}

	public void OnHoverExit()
	{
		// Only puts back what the hover covered; a texture set since then stays.
		if(_texHoverState != null && GetComponent<GUITexture>().texture == _texHoverState)
		{
			GetComponent<GUITexture>().texture = mTexBeforeHover;
		}
	}

	public void OnPress()
	{
		mTexBeforePress = GetComponent<GUITexture>().texture;
		ShowTexture(_texSelectedState);
	}

	/// <summary>
	/// Called before the manager's OnSelectedEvent, so textures the screen sets there win.
	/// </summary>
	public void OnRelease(bool isOverButton)
	{
		if(!isOverButton)
		{
			GetComponent<GUITexture>().texture = mTexBeforePress;
		}
		else if(_OnCurrentButtonSelection != null)
		{
			ShowTexture(_OnCurrentButtonSelection);
		}
		else
		{
			ShowTexture(_texNormalState);
		}
	}

	/// <summary>
	/// A state without a texture leaves the current one on screen.
	/// </summary>
	void ShowTexture(Texture2D pTexture)
	{
		if(pTexture != null)
		{
			GetComponent<GUITexture>().texture = pTexture;
		}
	}
}
