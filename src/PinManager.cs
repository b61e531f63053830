using System;
using UnityEngine;

//This class is holder class for pin related data

[Serializable]
public class PinManager
{
	public GameObject pin; //pin initialization
	public bool isActive; //Is pin active
	public bool isCollisionHappened;//Is collision happened or not
	public Vector3 defaultPostion;// Default position of pin
}

/// <summary>
/// Serializable so Unity shows and saves these fields in the Inspector.
/// </summary>
[Serializable]
public class AvailablePins
{
	public Transform availPin;
	public bool isActive;
	public Vector3 defaultPos; 
}

/// <summary>
/// Pairs a game type with its sub type; the leaderboard places the loser only for OnDevice.
/// </summary>
[Serializable]
public class GameState
{
	public GameType gameType;
	public GameSubType gameSubType;
}
