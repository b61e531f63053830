/*
 * Raises the game's lifecycle events to whatever listeners have subscribed, reads and writes
 * single values in PlayerPrefs, and keeps a ten-slot leaderboard in PlayerPrefs. Other code
 * reaches it through the static instance set in Awake, so it must wake before any trigger or
 * storage call is made. Each leaderboard slot is two strings, "User{n}" for the name and
 * "User{n}Score" for the score, with n from 1 to 10. Inserting a winner shifts the lower slots
 * down by one, and for on-device games the loser is then placed from the winner's slot onward.
 */
using UnityEngine;

//This class manages all the event and the events for callback

public class EventManager : MonoBehaviour
{
	//Singleton instance
	[HideInInspector] public static EventManager instance = null;

	void Awake()
	{
		// Each Awake overwrites the reference, so if several EventManager objects exist, the last
		// one to wake is the one all callers use.
		instance = this;
	}

	//Event initialization
	public delegate void GameState();
	public event GameState GameStart;
	public event GameState GameOver;
	public event GameState GamePause;
	public event GameState GameResume;
	public event GameState GameRestart;

	/// <summary>
	/// GameOverTrigger sets this whether or not anyone listens, and it is cleared only when a start
	/// is actually raised.
	/// </summary>
	public bool isGameoverHappened;

	//Calling event trigger

	public void GameStartTrigger()
	{
		// Nothing happens, not even the flag reset, unless something has subscribed to GameStart.
		if (GameStart != null)
		{
			isGameoverHappened=false;
			// Dropping every pause and resume listener here means components must subscribe to
			// those two events again after each start to keep receiving them.
			GamePause = null;
			GameResume = null;
			GameStart();
		}
	}

	public void GameOverTrigger()
	{
		isGameoverHappened=true;
		if (GameOver != null)
		{
			GameOver();
		}
	}

	public void GamePauseTrigger()
	{
		if (GamePause != null)
		{
			GamePause();
		}
	}

	public void GameResumeTrigger()
	{
		if (GameResume != null)
		{
			GameResume();
		}
	}

	public void GameReStartTrigger()
	{
		if (GameRestart != null)
		{
			GameRestart();
		}
	}

	/// <summary>
	/// With isFromDevice true, data is ignored and the stored value for key is returned; otherwise
	/// data is saved and 0 is returned. The float and string overloads follow the same pattern and
	/// return 0f or an empty string after a save, and the string overload saves by default.
	/// </summary>
	public int DataStorage(string key, int data, bool isFromDevice)
	{
		if (isFromDevice)
		{
			return PlayerPrefs.GetInt(key);
		}
		else
		{
			PlayerPrefs.SetInt(key, data);
		}

		return 0;
	}
	public float DataStorage(string key, float data, bool isFromDevice)
	{
		if (isFromDevice)
		{
			return PlayerPrefs.GetFloat(key);
		}
		else
		{
			PlayerPrefs.SetFloat(key, data);
		}

		return 0f;
	}
	public string DataStorage(string key, string data, bool isFromDevice = false)
	{
		if (isFromDevice)
		{
			return PlayerPrefs.GetString(key);
		}
		else
		{
			PlayerPrefs.SetString(key, data);
		}

		return string.Empty;
	}

	//Update leaderboard when a game is completed
	public void updateScoreForWinner(string winnerName, string loserName, int winnerScore,int loseScore)
	{
		int i = 0;
		int j = 0;
		int k = 0;

		// Walks the slots from the top, and the first slot whose score the winner beats, or the
		// first empty slot, takes the winner before the loop stops.
		for (i = 1; i <= 10; i++)
		{
			if (PlayerPrefs.GetString("User" + i.ToString("f0") + "Score") != string.Empty)
			{
				if (winnerScore > int.Parse(PlayerPrefs.GetString("User" + i.ToString("f0") + "Score")))
				{
					// Moving from slot 10 upward copies each slot into the one below it, so slot
					// 10's old entry is lost and slot i is freed last, then overwritten with the
					// winner. With scores 50, 40, 30 and a winner of 60, the result is 60, 50, 40,
					// 30.
					for (j = 10; j > i; j--)
					{
						PlayerPrefs.SetString("User" + j.ToString("f0") + "Score", PlayerPrefs.GetString("User" + (j - 1).ToString("f0") + "Score"));
						PlayerPrefs.SetString("User" + j.ToString("f0"), PlayerPrefs.GetString("User" + (j - 1).ToString("f0")));
						if (j == i + 1)
						{
							PlayerPrefs.SetString("User" + (j - 1).ToString("f0") + "Score", winnerScore.ToString("f0"));
							PlayerPrefs.SetString("User" + (j - 1).ToString("f0"), winnerName);

							if (GameManager.instance.Game.gameSubType == GameSubType.OnDevice)
							{
								updateScoreForLoser(i, loserName, loseScore);
							}
							
						}

					}
					break;
				}
				else
				{
					// Looks one slot ahead. With scores 50, 40, 30 and a winner of 45, i is 1 and
					// 45 fails against 50 but beats 40, so the shift runs down to slot 2 and gives
					// 50, 45, 40, 30.
					if (PlayerPrefs.GetString("User" + (i + 1).ToString("f0") + "Score") != string.Empty)
					{
						if (winnerScore > int.Parse(PlayerPrefs.GetString("User" + (i + 1).ToString("f0") + "Score")))
						{
							for (k = 10; k >= i + 1; k--)
							{
								PlayerPrefs.SetString("User" + k.ToString("f0") + "Score", PlayerPrefs.GetString("User" + (k - 1).ToString("f0") + "Score"));
								PlayerPrefs.SetString("User" + k.ToString("f0"), PlayerPrefs.GetString("User" + (k - 1).ToString("f0")));
								if (k == i + 1)
								{
									PlayerPrefs.SetString("User" + k.ToString("f0") + "Score", winnerScore.ToString("f0"));
									PlayerPrefs.SetString("User" + k.ToString("f0"), winnerName);

									if (GameManager.instance.Game.gameSubType == GameSubType.OnDevice)
									{
										updateScoreForLoser(i+1, loserName, loseScore);
									}
									
								}

							}
							break;
						}
					}
				}
			}
			else
			{
				// An empty slot marks the end of the list, so the winner is appended here.
				PlayerPrefs.SetString("User" + i.ToString("f0") + "Score", winnerScore.ToString("f0"));
				PlayerPrefs.SetString("User" + i.ToString("f0"), winnerName);

				if (GameManager.instance.Game.gameSubType == GameSubType.OnDevice)
				{
					updateScoreForLoser(i, loserName, loseScore);
				}
					
				break;
			}
		}
	}

	//Update leaderboard if local(On device) local game is completed
	public void updateScoreForLoser(int winnerPlace, string loserName, int loserScore)
	{
		int i = 0;
		int j = 0;
		int k = 0;

		// The search starts at the winner's slot, so the loser can only land at or below it; a
		// loser score above the winner's takes that slot and pushes the winner down one.
		for (i = winnerPlace; i <= 10; i++)
		{
			if (PlayerPrefs.GetString("User" + i.ToString("f0") + "Score") != string.Empty)
			{
				if (loserScore > int.Parse(PlayerPrefs.GetString("User" + i.ToString("f0") + "Score")))
				{
					for (j = 10; j > i; j--)
					{
						PlayerPrefs.SetString("User" + j.ToString("f0") + "Score", PlayerPrefs.GetString("User" + (j - 1).ToString("f0") + "Score"));
						PlayerPrefs.SetString("User" + j.ToString("f0"), PlayerPrefs.GetString("User" + (j - 1).ToString("f0")));
						if (j == i + 1)
						{
							PlayerPrefs.SetString("User" + (j - 1).ToString("f0") + "Score", loserScore.ToString("f0"));
							PlayerPrefs.SetString("User" + (j - 1).ToString("f0"), loserName);

						}

					}
					break;
				}
				else
				{
					if (PlayerPrefs.GetString("User" + (i + 1).ToString("f0") + "Score") != string.Empty)
					{
						if (loserScore > int.Parse(PlayerPrefs.GetString("User" + (i + 1).ToString("f0") + "Score")))
						{
							for (k = 10; k >= i + 1; k--)
							{
								PlayerPrefs.SetString("User" + k.ToString("f0") + "Score", PlayerPrefs.GetString("User" + (k - 1).ToString("f0") + "Score"));
								PlayerPrefs.SetString("User" + k.ToString("f0"), PlayerPrefs.GetString("User" + (k - 1).ToString("f0")));
								if (k == i + 1)
								{
									PlayerPrefs.SetString("User" + k.ToString("f0") + "Score", loserScore.ToString("f0"));
									PlayerPrefs.SetString("User" + k.ToString("f0"), loserName);
								}
							}
							break;
						}
					}
				}
			}
			else
			{
				
				PlayerPrefs.SetString("User" + i.ToString("f0") + "Score", loserScore.ToString("f0"));
				PlayerPrefs.SetString("User" + i.ToString("f0"), loserName);
				break;
			}
		}
	}
}
