using UnityEngine;
using System;

public class CelebritySavedInfo
{
    
    public System.DateTime date;

    //The Celebrity of the day.
    public Celebrity chosenCelebrity;
    
	//PuzzlesSeen; how many clients we've seen today. The Requirement's offset in the list.
    public int puzzlesSeen;
    
    
    public CelebritySavedInfo(){}
    
    /// <summary>
    /// seenAmnt defaults to 0, the first offset into chosenCelebrity.requirements. Valid offsets
    /// run from 0 to Count - 1, so 0 to 3 for a four-requirement celebrity. The celebrity is kept
    /// by reference.
    /// </summary>
    public CelebritySavedInfo(System.DateTime targetDate, Celebrity celebrity, int seenAmnt = 0)
    {
        puzzlesSeen = seenAmnt;
        date = targetDate;
        chosenCelebrity = celebrity;
    }
}
