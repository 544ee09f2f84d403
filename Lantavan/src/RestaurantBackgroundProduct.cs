/*
 * A background prop product that spawns one prop per restaurant chunk. The prop comes either from
 * a configured list of object ids, cycled in turn, or from a single prefab named by the product id
 * plus "_prop". Spawning chunk 0 resets the cycle index, so a build must start at chunk 0 for each
 * chunk to get its prop in sequence.
 */
using UnityEngine;
using System.Collections.Generic;
using LANTAVAN.Utilities;
using Purchasing;
using Mediators;
using UserInterface.States;
using LANTAVAN.AssetLibrary;

public class RestaurantBackgroundProduct : RestaurantProduct
{
  private string[] objectIds;

  public RestaurantBackgroundProduct(string id, Dictionary<Currency, int> prices, int tier, string countryCode, string[] objectIds = null, int value = -1)
    : base(id, prices, tier, countryCode, value)
  {
    this.objectIds = objectIds;
  }

  private static HashSet<string> _itemsToHide = new HashSet<string>
  {
    "hb.r.prp.md.t1.a",
  };


  public override GameObject Spawn(RestaurantChunk chunkObj, int chunk, RestaurantBuilding.RestaurantData restState, RestaurantProduct product = null)
  {
    // Chunk 0 gets no prop; it only restarts the cycle.
    if (chunk == 0)
    {
      _objectsIndex = 0;
      return null;
    }
    GameObject prop = null;

    // With ids ["a","b"], chunks 1, 2 and 3 get a, b and a in turn.
    if (objectIds != null)
    {
      prop = Instantiate(AssetLibraryAssistant.Load<GameObject>(objectIds[_objectsIndex]), Vector3.zero, Quaternion.identity) as GameObject;
      SetObjectsIndex();
    }
    else if (!IsEmpty())
    {
      prop = Instantiate(AssetLibraryAssistant.Load<GameObject>(Id + "_prop"), Vector3.zero, Quaternion.identity) as GameObject;
    }
    return prop;
  }

  public override bool OnDisplay()
  {
    if (UserInterface.States.RestaurantControl.Restaurant == null)
      return false;

    return UserInterface.States.RestaurantControl.Restaurant.Background.Id == Id;
  }

  public override string GetJsonCategoryData()
  {
    return FileIO.SerializeToString(objectIds);
  }

  public override bool IsEmpty()
  {
    return Id.Contains("empty");
  }

  protected override bool IsVisible()
  {

	if(!base.IsVisible())
	{
		return false;
	}

    // Ids outside the hide set are visible once the base check passes; listed ids show only when
    // IsCelebProduct returns true.
    if(!_itemsToHide.Contains(this.Id))
    {
        return true;
    }
	return IsCelebProduct();
  }
  
  private int _objectsIndex = 0;

  private void SetObjectsIndex()
  {
    _objectsIndex++;

    if (_objectsIndex == objectIds.Length)
    {
      _objectsIndex = 0;
    }
  }
}
