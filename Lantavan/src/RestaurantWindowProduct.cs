/*
 * A window product that spawns a window for each chunk after chunk 0. The window comes either from
 * configured window ids, cycled in turn, or from one prefab named by the product id plus
 * "_window". The cycle restarts at chunk 0, so every build must start spawning there.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LANTAVAN.Utilities;
using Purchasing;
using UserInterface.States;
using LANTAVAN.AssetLibrary;

public class RestaurantWindowProduct : RestaurantProduct
{
  private string[] windowIds;

  private int _windowIndex = 0;

  public RestaurantWindowProduct(string id, Dictionary<Currency, int> prices, int tier, string countryCode, string[] windowIds = null, int value = -1)
    : base(id, prices, tier, countryCode, value)
  {
    this.windowIds = windowIds;
  }

  public override GameObject Spawn(RestaurantChunk chunkObj, int chunk, RestaurantBuilding.RestaurantData restState, RestaurantProduct product = null)
  {
    GameObject windowObj = null;

    if (chunk == 0)
    {
      _windowIndex = 0;
      return null;
    }

    // product must be the theme; a null or non-theme argument throws on theme.Id.
    RestaurantThemeProduct theme = product as RestaurantThemeProduct;

    // For ".t3" themes the last two chunks get no window. With size 6, chunks 1 to 3 get one, and
    // chunks at or beyond size still do.
    int offset = 0;
    if (theme.Id.Contains(".t3"))
    {
      offset = 2;
    }

    if (chunk < restState.size - offset || chunk >= restState.size)
    {
      if (windowIds != null)
      {
        windowObj = Instantiate(AssetLibraryAssistant.Load<GameObject>(windowIds[_windowIndex]), Vector3.zero, Quaternion.identity) as GameObject;
        SetWindowIndex();
      }
      else
      {
        windowObj = Instantiate(AssetLibraryAssistant.Load<GameObject>(Id + "_window"), Vector3.zero, Quaternion.identity) as GameObject;
      }
    }
    return windowObj;
  }

  public override string GetJsonCategoryData()
  {
    return FileIO.SerializeToString(windowIds);
  }

  public override Color GetSilhouette()
  {
    Color color = base.GetSilhouette();
    // Windows use 0.9 alpha for their silhouette.
    color.a = 0.9f;
    return color;
  }

  private void SetWindowIndex()
  {
    _windowIndex++;

    // The index wraps to the first id after the last, so three ids give 0, 1, 2, 0.
    if (_windowIndex == windowIds.Length)
    {
      _windowIndex = 0;
    }
  }

  public override bool OnDisplay()
  {
    if (UserInterface.States.RestaurantControl.Restaurant == null)
      return false;

    return UserInterface.States.RestaurantControl.Restaurant.Windows == this;
  }
}
