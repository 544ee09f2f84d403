/*
 * A floor product that spawns one floor prefab, named by the product id plus "_floor", for each
 * non-alcove chunk. It reports itself as displayed when it is the current restaurant's floor.
 */
using UnityEngine;
using System.Collections.Generic;
using Purchasing;
using UserInterface.States;
using LANTAVAN.AssetLibrary;

public class RestaurantFloorProduct : RestaurantProduct
{
  public string floorId;

  public RestaurantFloorProduct(string id, Dictionary<Currency, int> prices, int tier, string countryCode, int value = -1)
    :base(id, prices, tier, countryCode, value)
  {
  }

  public override GameObject Spawn(RestaurantChunk chunkObj, int chunk, RestaurantBuilding.RestaurantData restState, RestaurantProduct product = null)
  {

    // Alcove chunks get no floor object, so null is returned.
    if (chunkObj.isAlcove)
    {
      return null;
    }

    return Instantiate(AssetLibraryAssistant.Load<GameObject>(Id + "_floor"), Vector3.zero, Quaternion.identity) as GameObject;
  }

  public override bool OnDisplay()
  {
    if (UserInterface.States.RestaurantControl.Restaurant == null)
      return false;

    return UserInterface.States.RestaurantControl.Restaurant.Floor == this;
  }

  public override Color GetSilhouette()
  {
    Color color = base.GetSilhouette();
    // Floors draw their silhouette at 0.85 alpha over the base colour.
    color.a = 0.85f;
    return color;
  }
}
