/*
 * Holds one bowler's frames and derives two string lists from them: each frame's score and the
 * running total. UpdateScore reads each FrameManager's state and shotScore, writes a frame's score
 * only once every bonus ball it needs has been thrown, and leaves an empty string otherwise. The
 * running totals then stop at the first empty entry. init clears everything for a new game.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AddPlayer
{
    public string playerName = string.Empty;
    private FrameState eFrameState;
    public int maxFrames = 10;
    public List<int> selectedBallIndexes;

    public int shotNumber;
    public List<FrameManager> frames = new List<FrameManager>();
    public int frame;
    public int targetScore;

    //Final score based on logic mentioned in the game rule
    public List<string> finalScoreList = new List<string>();
    /// <summary>
    /// Entry i is the sum of finalScoreList entries 0 to i, and the list only covers the leading
    /// frames whose scores parse as numbers.
    /// </summary>
    public List<string> finalTotalScoreList = new List<string>();

    /// <summary>
    /// Clearing the lists here matters because UpdateScore only overwrites or appends entries and
    /// never removes any.
    /// </summary>
    public void init ()
    {
        shotNumber = 0;
        maxFrames = 10;
        frame = 1;
        frames.Clear();

        //Clear Final Score list
        finalScoreList.Clear();
        finalTotalScoreList.Clear();
    }

	// Use this for initialization
	void Start ()
    {
	
	}

    public void UpdateScore()
    {
        for (int i = 0; i < frames.Count; i++)
        {
            // Adds at most one entry per pass, which keeps index i valid; a frame whose state
            // matches no case below keeps its current string, which is empty when new.
            if (finalScoreList.Count < frames.Count) finalScoreList.Add(string.Empty);

            switch (frames[i].state)
            {
                case FrameState.Normal:
                    finalScoreList[i] = frames[i].sum() + string.Empty;
                    break;
                case FrameState.Spare:
                    // A spare in the last frame uses its own third ball as the bonus; there is no
                    // next frame, so the check below then skips the rest of this case.
                    if (i == maxFrames - 1)
                    {
                        //The Last Frame
                        if (frames[i].shotScore.Count >= 3)
                        {
                            finalScoreList[i] = (10 + frames[i].shotScore[2]) + string.Empty;
                        }
                    }

                    // Leaves the score empty until the next frame exists; a later UpdateScore call
                    // fills it in.
                    if (i + 1 >= frames.Count) continue;

                    if (frames[i + 1].shotScore.Count >= 1)
                    {
                        // A spare followed by a first ball of 7 scores 17.
                        finalScoreList[i] = (10 + frames[i+1].shotScore[0]) + string.Empty;
                    }
                    break;
                case FrameState.Strike:

                    //The Last Frame
                    if (i == maxFrames - 1)
                    {
                        if (frames[i].shotScore.Count >= 3)
                        {
                            finalScoreList[i] = frames[i].sum() + string.Empty;
                        }
                        
                    } // the second-to-last Frame
                    else if (i == maxFrames - 2)
                    {
                        if (i + 1 >= frames.Count) continue;
                        // Ninth-frame strike: the tenth frame holds both bonus balls, so a strike
                        // there adds its second shot, e.g. X then X,6 gives 26.
                        switch (frames[i+1].state)
                        {
                            case FrameState.Normal:
                                finalScoreList[i] = (10 + frames[i + 1].sum()) + string.Empty;
                                break;
                            case FrameState.Spare:
                                finalScoreList[i] = 20 + string.Empty;
                                break;
                            case FrameState.Strike:
                                if (frames[i + 1].shotScore.Count >= 2)
                                {
                                    finalScoreList[i] = (20 + frames[i+1].shotScore[1]) + string.Empty;
                                }
                                break;
                        }
                    }
                    else if (i == 7)
                    {
                        if (i + 1 >= frames.Count) continue;

                        switch (frames[i + 1].state)
                        {
                            case FrameState.Normal:
                                finalScoreList[i] = (10 + frames[i + 1].sum()) + string.Empty;
                                break;
                            case FrameState.Spare:
                                finalScoreList[i] = 20 + string.Empty;
                                break;
                            case FrameState.Strike:
                                // The next frame is a strike with only one ball, so the bonus
                                // waits for the frame after it: X, X, 6 gives 26.
                                if (i + 2 >= frames.Count) continue;
                                if (frames[i + 2].shotScore.Count >= 1)
                                {
                                    finalScoreList[i] = (20 + frames[i+2].shotScore[0]) + string.Empty;
                                }
                                break;
                        }
                    }
                    else
                    {
                        if (i + 1 >= frames.Count) continue;

                        switch (frames[i + 1].state)
                        {
                            case FrameState.Normal:
                                // A strike followed by an open 3,4 scores 17.
                                finalScoreList[i] = (10 + frames[i + 1].sum()) + string.Empty;
                                break;
                            case FrameState.Spare:
                                finalScoreList[i] = 20 + string.Empty;
                                break;
                            case FrameState.Strike:
                                if (i + 2 >= frames.Count) continue;
                                if (frames[i + 2].shotScore.Count >= 1)
                                    finalScoreList[i] = (20 + frames[i+2].shotScore[0]) + string.Empty;
                                break;
                        }
                    }
                    break;
            }
        }

        int score = 10;
        for (int i = 0; i < finalScoreList.Count; i++)
        {
            // Stops at the first entry that is not a number, so a frame still waiting for bonus
            // balls hides the totals of every later frame.
            if (!int.TryParse(finalScoreList[i], out score)) break;

            if (i >= finalTotalScoreList.Count)
                finalTotalScoreList.Add(string.Empty);

            // Each total is re-summed from the first frame: scores 20, 17, 9 give totals 20, 37,
            // 46.
            int index = 0;
            int cum = 0;
            while (index <= i)
            {
                cum += int.Parse(finalScoreList[index]);
                index++;
            }

            finalTotalScoreList[i] = cum + string.Empty;
        }
    }
}
