/*
 * A light product that spawns a light prefab for every chunk except chunk 0 and copies that
 * prefab's light and ambient colours into this product. It can also add a wall light at the
 * chunk's wall light spawn point. The theme passed as the last argument decides where wall lights
 * are skipped, and the restaurant's feature decides whether the last chunk's lamps are hidden.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Purchasing;
using UserInterface.States;
using LANTAVAN.Utilities;
using LANTAVAN.AssetLibrary;

public class RestaurantLightProduct : RestaurantProduct
{

  public String[] lightIds;
  public Color lightColor;
  public Color ambientColor;

  public RestaurantLightProduct(string id, Dictionary<Currency, int> prices, int tier,  string countryCode, int value = -1)
    : base(id, prices, tier,  countryCode, value)
  {
  }

  public override GameObject Spawn(RestaurantChunk chunkObj, int chunk, RestaurantBuilding.RestaurantData restState, RestaurantProduct product = null)
  {

    bool hideLamps = false;
    RestaurantThemeProduct theme = product as RestaurantThemeProduct;

    if (chunk == 0)
    {
      return null;
    }

    // On the last chunk, a non-empty feature that does not show light hides the lamps; the feature
    // must be set there, because it is dereferenced.
    if (chunk == restState.size - 1)
    {
      RestaurantFeatureProduct feature = restState.Feature as RestaurantFeatureProduct;
      if (!feature.Id.Contains("empty") && !feature.ShowLight)
      {
        hideLamps = true;
      }

    }

    GameObject lightObj = Instantiate(AssetLibraryAssistant.Load<GameObject>(Id + "_light"), Vector3.zero, Quaternion.identity) as GameObject;
    RestaurantLightInformation lightInfo = lightObj.GetComponent<RestaurantLightInformation>();

    if (hideLamps)
    {
      lightObj.SetActive(false);
    }

    // Each spawn overwrites these fields, so they hold the colours of the most recently spawned
    // light.
    lightColor = lightInfo.lightColor;
    ambientColor = lightInfo.ambientColor;

    if (lightInfo.hasWallLight)
    {
        // theme must be non-null here. For ".t3" themes the chunks at size-1 and size+1 get no wall
        // light.
        if (!theme.Id.Contains(".t3") || (chunk != restState.size - 1 && chunk != restState.size - 1 + 2))
        {
            GameObject wall = Instantiate(AssetLibraryAssistant.Load<GameObject>(Id + "_wallLight"), Vector3.zero, Quaternion.identity) as GameObject;
            PositionObject(wall, chunkObj.middleWallLightSpawn, false);
            chunkObj.middleWallLightObject = wall;
        }
    }

    return lightObj;
  }

  public override bool OnDisplay()
  {
    if (UserInterface.States.RestaurantControl.Restaurant == null)
      return false;

    return UserInterface.States.RestaurantControl.Restaurant.Lights == this;
  }
}
