using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Serializable so Unity saves and shows these fields inside a component's list.
/// </summary>
[Serializable]
public class BallsManager
{
    public Texture2D ball;
    public Texture2D ball3DTexture;//Used for 3d object only
    public bool isLocked;    // locked flag
    public int weight;
    public int cost;         // Sale Price
    public int ballavailability;
    public int freeballonwatchvideo;
    public int TempBallused;
    public int _VideoWatched;
    public int _RequiredVideoToUnlock;
}
