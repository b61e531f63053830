/*
 * Three easing directions; EaseIn is zero, so it is the default value.
 */
using UnityEngine;

public enum EaseType
{
	EaseIn = 0, 
	EaseOut,
	EaseInOut
}
