/*
 * Moves a volume slider knob horizontally between two marker textures and keeps the knob position
 * and the SoundManager volume in step. Start places the knob from the stored volume; Update lets a
 * press on the knob drag it and writes the new fraction back on every held frame. Knob x and
 * marker x are compared directly, so both are read as screen fractions.
 */
using UnityEngine;

public class HorozontalSlider : MonoBehaviour
{
	public enum SliderType
	{
		music,
		sfx
	}

	public SliderType sliderType;

	public bool touchActive;

	public GUITexture rightTexture;

	public GUITexture leftTexture;

	/// <summary>
	/// Working copy of the knob position; the drag code edits only its x and then pushes it to the
	/// transform.
	/// </summary>
	private Vector3 currentButtonPos;

	public float slidervalue;

	private float swipediff;

	private float swipenegativediff;

	private void Awake()
	{
	}

	private void Start()
	{
		switch (sliderType)
		{
		case SliderType.music:
			slidervalue = SoundManager.instance.BGVolume;
			currentButtonPos = base.transform.position;
			// Linear map from volume to x: with the left marker at 0.2, the right at 0.8 and a
			// volume of 0.5, the knob sits at 0.5.
			currentButtonPos.x = leftTexture.transform.position.x + slidervalue * (rightTexture.transform.position.x - leftTexture.transform.position.x);
			base.transform.position = currentButtonPos;
			break;
		case SliderType.sfx:
			slidervalue = SoundManager.instance.FXVolume;
			currentButtonPos = base.transform.position;
			currentButtonPos.x = leftTexture.transform.position.x + slidervalue * (rightTexture.transform.position.x - leftTexture.transform.position.x);
			base.transform.position = currentButtonPos;
			break;
		}
	}

	private void Update()
	{
		if (Input.GetMouseButtonDown(0) && GetComponent<GUITexture>().HitTest(Input.mousePosition, Camera.main))
		{
			touchActive = true;
		}
		// A release anywhere ends the drag and calls UpdateVolume(true), even if the press began
		// off this knob.
		if (Input.GetMouseButtonUp(0))
		{
			touchActive = false;
			SoundManager.instance.UpdateVolume(true);
		}
		if (touchActive && Input.GetMouseButton(0))
		{
			if (currentButtonPos.x >= leftTexture.transform.position.x && currentButtonPos.x <= rightTexture.transform.position.x)
			{
				// Pixel x over screen width gives a 0..1 fraction, e.g. 540 / 1080 = 0.5, matching
				// the marker coordinates.
				currentButtonPos.x = Input.mousePosition.x / Screen.width;
				if (currentButtonPos.x >= rightTexture.transform.position.x)
				{
					currentButtonPos.x = rightTexture.transform.position.x;
				}
				if (currentButtonPos.x <= leftTexture.transform.position.x)
				{
					currentButtonPos.x = leftTexture.transform.position.x;
				}
				base.transform.position = currentButtonPos;
				// The exit animation's end point is updated too, so leaving the screen does not
				// snap the knob back.
				base.transform.GetComponent<MenuItemExitAnim>()._EndPos = currentButtonPos;
				// Inverse of the Start mapping: (0.5 - 0.2) / 0.6 gives a volume of 0.5.
				slidervalue = (currentButtonPos.x - leftTexture.transform.position.x) / (rightTexture.transform.position.x - leftTexture.transform.position.x);
			}
			switch (sliderType)
			{
			case SliderType.music:
				SoundManager.instance.BGVolume = slidervalue;
				SoundManager.instance.UpdateVolume(false);
				break;
			case SliderType.sfx:
				SoundManager.instance.FXVolume = slidervalue;
				SoundManager.instance.UpdateVolume(false);
				break;
			}
		}
	}

	/// <summary>
	/// Same volume write as the drag branch of Update, for the current slidervalue.
	/// </summary>
	private void SetSoundValue()
	{
		switch (sliderType)
		{
		case SliderType.music:
			SoundManager.instance.BGVolume = slidervalue;
			SoundManager.instance.UpdateVolume(false);
			break;
		case SliderType.sfx:
			SoundManager.instance.FXVolume = slidervalue;
			SoundManager.instance.UpdateVolume(false);
			break;
		}
	}
}
