/*
 * A table product that spawns a table for each middle chunk and decorates it with either a theme
 * place setting or a dish. It then registers the table's two seats as patron positions. The theme
 * must be passed as the product argument, because its id names the setting prefab.
 */
using UnityEngine;
using System.Collections.Generic;
using Purchasing;
using UserInterface.States;

public class RestaurantTableProduct : RestaurantProduct
{

  public RestaurantTableProduct (string id, Dictionary<Currency,int> prices, int tier, string countryCode, int value = -1)
    : base(id, prices, tier, countryCode, value)
  {
  }

  public override GameObject Spawn(RestaurantChunk chunkObj, int chunk, RestaurantBuilding.RestaurantData restState, RestaurantProduct product = null)
  {
    RestaurantThemeProduct theme = product as RestaurantThemeProduct;
    if (chunk == 0)
    {
      return null;
    }
    // The last chunk holds the feature instead of a table, unless the feature is empty.
    if (chunk == restState.size - 1 && !restState.Feature.IsEmpty())
    {
      return null;
    }

    GameObject tableObj = Instantiate(LANTAVAN.AssetLibrary.AssetLibraryAssistant.Load<GameObject>(Id + "_table"), Vector3.zero, Quaternion.identity) as GameObject;

    if (tableObj != null)
    {
      RestaurantComponentExtras rTableComp = tableObj.GetComponent<RestaurantComponentExtras>();
      if (rTableComp != null)
      {
        GameObject tableSetting = Instantiate(LANTAVAN.AssetLibrary.AssetLibraryAssistant.Load<GameObject>(theme.Id + "_setting"), Vector3.zero, Quaternion.identity) as GameObject;
        tableSetting.SetActive(false);
        PositionObject(tableSetting, rTableComp.tableFeature, false);

        // The dish set is chosen by progress, as completed levels divided by 30 and floored; for
        // example, 65 completed levels gives set 2. If that asset does not exist, set 0 is used.
        int index = Mathf.FloorToInt(Mediators.ProgressionMediator.GetCompletedLevels() / 30);
        if (!LANTAVAN.AssetLibrary.AssetLibraryAssistant.AssetExists("Food_Information_" + index))
        {
          index = 0;
        }
        string[] ingredientIds = LANTAVAN.AssetLibrary.AssetLibraryAssistant.Load<GameObject>("Food_Information_" + index).GetComponent<FoodItemInformation>().foodIds;
        if (ingredientIds.Length > 0)
        {
          // A setting index of -1 means this chunk shows the place setting. Any other index picks
          // the dish id from the food list, and the setting stays hidden.
          int settingIndex = RestaurantBuilder.Instance.ReturnTableSettingId(chunk);
          if (settingIndex != -1)
          {
            tableSetting.SetActive(false);
            GameObject dish = Instantiate(LANTAVAN.AssetLibrary.AssetLibraryAssistant.Load<GameObject>(ingredientIds[settingIndex]), Vector3.zero, Quaternion.identity) as GameObject;
            PositionObject(dish, rTableComp.tableFoodPosition);
            rTableComp.tableFoodPosition.gameObject.SetActive(false);
          }
          else
          {
            tableSetting.SetActive(true);
          }

        }
      }
      // Both seats are registered with the placement singleton, but only when the table has the
      // extras component.
      if (rTableComp != null)
      {
        PatronPlacement.Instance.AddPatronPosition(rTableComp.leftSeat, rTableComp);
        PatronPlacement.Instance.AddPatronPosition(rTableComp.rightSeat, rTableComp);
      }

    }
    return tableObj;
  }

  public override bool OnDisplay()
  {
    if (UserInterface.States.RestaurantControl.Restaurant == null)
      return false;

    return UserInterface.States.RestaurantControl.Restaurant.Tables == this;
  }

  public override bool IsEmpty()
  {
    return Id.Contains("empty");
  }
}
