/*
 * Pairs a toot id with a target item string.
 */
using UnityEngine;

public class CelebrityRequirement
{
    
    public int tootId;
    
    
    public string targetItem;
    
    /// <summary>
    /// Leaves tootId at 0 and targetItem null.
    /// </summary>
    public CelebrityRequirement(){}
    public CelebrityRequirement(int tootId, string targetItem)
    {
        this.tootId = tootId;
        this.targetItem = targetItem;
    }
}
