using System.Collections.Generic;
using UnityEngine;
using Purchasing;
using LANTAVAN.Server;

/// <summary>
/// A restaurant item for sale, with an id of the form hb.r.&lt;category&gt;.&lt;country&gt;.t&lt;tier&gt;….
/// It is bought once and spawns its prefab pieces into the restaurant's chunks.
/// </summary>
public abstract class RestaurantProduct : DownloadableProduct
{
    protected RestaurantProduct(string id, Dictionary<Currency, int> prices, int tier, string countryCode, int value)
        : base(id, id, false, prices)
    {
        Tier = tier;
        Value = value;
    }

    # region Variables and Properties

    /// <summary>The tier; themes unlock in tier order.</summary>
    public int Tier { get; private set; }

    /// <summary>The worth the item adds to the restaurant.</summary>
    public int Value { get; private set; }

    #endregion

    /// <summary>
    /// Makes this item's piece for one chunk, or null when the chunk gets none. product is the
    /// restaurant's theme.
    /// </summary>
    public abstract GameObject Spawn(RestaurantChunk chunkObj, int chunk, RestaurantBuilding.RestaurantData restState, RestaurantProduct product = null);

    /// <summary>True when this item is the one shown in RestaurantControl.Restaurant.</summary>
    public abstract bool OnDisplay();

    public virtual string GetJsonCategoryData()
    {
        return string.Empty;
    }

    /// <summary>The "empty" item of a slot shows nothing.</summary>
    public virtual bool IsEmpty()
    {
        return Id.Contains("empty");
    }

    protected virtual bool IsVisible()
    {
        return true;
    }

    /// <summary>
    /// True when a celebrity asks for this item.
    /// </summary>
    protected bool IsCelebProduct()
    {
        for (int i = 0; i < CelebrityStandin.celebrities.Count; i++)
        {
            List<CelebrityRequirement> requirements = CelebrityStandin.celebrities[i].requirements;
            for (int j = 0; j < requirements.Count; j++)
            {
                if (requirements[j].targetItem == Id)
                    return true;
            }
        }
        return false;
    }

    /// <summary>The colour of the item's shape before it is bought.</summary>
    public virtual Color GetSilhouette()
    {
        return new Color(0f, 0f, 0f, 1f);
    }

    /// <summary>
    /// Records the item as owned.
    /// </summary>
    public override void Apply()
    {
        WalletAssistant.AddDurablePurchase(Id);
    }

    # region Spawn helpers

    protected static Object Instantiate(Object original, Vector3 pos, Quaternion rot)
    {
        return Object.Instantiate(original, pos, rot);
    }

    /// <summary>
    /// Parents a spawned piece to an anchor. With snapToTarget it sits exactly on the anchor;
    /// otherwise it keeps its own offset from it.
    /// </summary>
    protected static void PositionObject(GameObject obj, Transform target, bool snapToTarget = true)
    {
        obj.transform.SetParent(target, false);
        if (snapToTarget)
            obj.transform.localPosition = Vector3.zero;
    }

    #endregion
}
