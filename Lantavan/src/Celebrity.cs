/*
 * Holds one celebrity's data, with display text looked up by numeric id rather than taken from the
 * stored handle and name strings.
 */
using System.Collections.Generic;
using UnityEngine;
using LANTAVAN.Localization;

#pragma warning disable //ignore non-usage of localisation.
public class Celebrity
{
    public int id;
    public List<int> tootProgressionTargets;
    public List<int> postVisitToots;
    public float reward;
    public string handle;
    public string name;
    public List<CelebrityRequirement> requirements;

    public Celebrity(){}
    /// <summary>
    /// The lists are kept by reference, not copied, so later edits by the caller show through here.
    /// </summary>
    public Celebrity(string celebHandle, string name, List<int> celebvalueThreshold, int celebId, float celebReward, List<CelebrityRequirement> requirements, List<int> postVisitToots)
    {
        this.handle = celebHandle;
        this.name = name;
        this.id = celebId;
        this.tootProgressionTargets = celebvalueThreshold;
        this.reward = celebReward;
        this.requirements = requirements;
        this.postVisitToots = postVisitToots;
    }
    public string GetLocalHandle()
    {
       // For id 3 the key is "celebHandle3"; the handle field is not used.
       return LocalizationMediator.Localize("celebHandle" + this.id);
    }
    public string GetLocalName()
    {
       return LocalizationMediator.Localize("celebName" + this.id);
    }
}
#pragma warning restore
