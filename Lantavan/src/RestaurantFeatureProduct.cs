using System.Collections.Generic;
using UnityEngine;
using Purchasing;
using LANTAVAN.AssetLibrary;

/// <summary>
/// A feature piece (piano, fish tank, …) in the last chunk, or a maitre d' at the entrance when it
/// fills that slot. A feature that is not empty takes the last chunk's table place.
/// </summary>
public class RestaurantFeatureProduct : RestaurantProduct
{
    /// <summary>When false, the last chunk's ceiling lamp is hidden.</summary>
    public bool ShowLight;

    public RestaurantFeatureProduct(string id, Dictionary<Currency, int> prices, int tier, string countryCode, bool showLight = true, int value = -1)
        : base(id, prices, tier, countryCode, value)
    {
        ShowLight = showLight;
    }

    public override GameObject Spawn(RestaurantChunk chunkObj, int chunk, RestaurantBuilding.RestaurantData restState, RestaurantProduct product = null)
    {
        int place = restState.MaitreD == this ? 0 : restState.size - 1;
        if (chunk != place || IsEmpty())
            return null;
        return Instantiate(AssetLibraryAssistant.Load<GameObject>(Id + "_feature"), Vector3.zero, Quaternion.identity) as GameObject;
    }

    public override bool OnDisplay()
    {
        if (UserInterface.States.RestaurantControl.Restaurant == null)
            return false;
        return UserInterface.States.RestaurantControl.Restaurant.Feature == this || UserInterface.States.RestaurantControl.Restaurant.MaitreD == this;
    }
}
