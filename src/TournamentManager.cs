using UnityEngine;
using System;

[Serializable]
public class TournamentManager
{
	public string tournamentName;		// Name
	public string description;			// Tournament description text
	public int targetScore;				// Target score
	public bool isAchived;				// Earlier achived or not
	public int reward;					// Coins to be rewarded
	public int getReward()
	{
		// Repeat wins pay a tenth, truncated: reward 95 gives 9, under 10 gives 0.
		if(isAchived)
			return (int)(reward * .1f);
		else
			return reward;
	}
}
