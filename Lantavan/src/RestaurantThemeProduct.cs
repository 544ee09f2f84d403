/*
 * A theme product that builds the restaurant shell for each chunk. The shell base's helper points
 * are copied onto the chunk's spawn transforms, and ceiling, back wall, entrance and end wall
 * pieces are added, each loaded by the product id plus a suffix. BuildAlcove does the same for
 * alcove chunks, using suffixes from the alcove string array. Both move the chunk's wall, wall
 * light and back floor spawn points, so objects placed at those points should be spawned
 * afterwards. Apply queues reward popups for skipped theme tiers before running the base apply.
 */
using UnityEngine;
using System.Collections.Generic;
using Purchasing;
using LANTAVAN.Utilities;
using LANTAVAN.AssetLibrary;

public class RestaurantThemeProduct : RestaurantProduct
{
  private string[] alcoveStrings;

  public RestaurantThemeProduct(string id, Dictionary<Currency, int> prices, int tier, string countryCode, string[] alcoveStrings = null, int value = -1)
    : base(id, prices, tier, countryCode, value)
  {
    this.alcoveStrings = alcoveStrings;
  }

  public override GameObject Spawn(RestaurantChunk chunkObj, int chunk, RestaurantBuilding.RestaurantData restState, RestaurantProduct product = null)
  {
    GameObject shellBase = Instantiate(AssetLibraryAssistant.Load<GameObject>(Id + "_shellBase"), Vector3.zero, Quaternion.identity) as GameObject;

    ShellSpawnHelper sh = shellBase.GetComponent<ShellSpawnHelper>();

    chunkObj.middleWallSpawn.localPosition = sh.backWallPoint.localPosition;
    chunkObj.middleWallLightSpawn.localPosition = sh.wallLightPoint.localPosition;
    chunkObj.middleWallLightSpawn.localEulerAngles = sh.wallLightPoint.localEulerAngles;
    chunkObj.backFloorSpawn.localPosition = sh.backgroundObjectsPoint.localPosition;

    GameObject ceiling = Instantiate(AssetLibraryAssistant.Load<GameObject>(Id + "_ceiling"), Vector3.zero, Quaternion.identity) as GameObject;
    PositionObject(ceiling, sh.roofTransform, false);

    // Tier 3 themes leave the last two chunks without a back wall. With size 6, tier 3 gives walls
    // on chunks 1 to 3, while other tiers give walls on chunks 1 to 5.
    int offSet = 0;
    if(this.Tier == 3)
    {
      offSet = 2;
    }

    if (chunk < restState.size - offSet && chunk > 0)
    {
      GameObject backWall = Instantiate(AssetLibraryAssistant.Load<GameObject>(Id + "_wall"), Vector3.zero, Quaternion.identity) as GameObject;
        PositionObject(backWall, sh.backWallTransform, false);
    }

    // Chunk 0 is the entrance and receives the front house and the entry wall.
    if (chunk == 0)
    {
      GameObject frontHouse = Instantiate(AssetLibraryAssistant.Load<GameObject>(Id + "_frontHouse"), Vector3.zero, Quaternion.identity) as GameObject;
      PositionObject(frontHouse, sh.middleFloorTransform, false);

      GameObject wallEntry = Instantiate(AssetLibraryAssistant.Load<GameObject>(Id + "_wallEntry"), Vector3.zero, Quaternion.identity) as GameObject;
      PositionObject(wallEntry, sh.leftWallTransform, false);
    }

    // The last chunk closes the building with the end wall.
    if (chunk == restState.size - 1)
    {
      GameObject wallEnd = Instantiate(AssetLibraryAssistant.Load<GameObject>(Id + "_wallEnd"), Vector3.zero, Quaternion.identity) as GameObject;
      PositionObject(wallEnd, sh.rightWallTransform, false);
    }

    return shellBase;
  }

  public override string GetJsonCategoryData()
  {
    return FileIO.SerializeToString(alcoveStrings);
  }

  /// <summary>
  /// alcoveStrings must hold at least five suffixes, used as 0 back wall, 1 left wall, 2 right
  /// wall, 3 ceiling and 4 shell base.
  /// </summary>
  public GameObject BuildAlcove(RestaurantChunk chunkObj, int chunk)
  {
    GameObject shellBase = Instantiate(AssetLibraryAssistant.Load<GameObject>(Id + alcoveStrings[4]), Vector3.zero, Quaternion.identity) as GameObject;

    ShellSpawnHelper sh = shellBase.GetComponent<ShellSpawnHelper>();

    // These spawn points come from the chunk's alcove depth calculation rather than being copied
    // directly from the helper.
    chunkObj.middleWallSpawn.localPosition = chunkObj.ReturnAlcoveDepths(sh.backWallPoint, true);
    chunkObj.middleWallLightSpawn.localPosition = chunkObj.ReturnAlcoveDepths(sh.wallLightPoint, true);
    chunkObj.backFloorSpawn.localPosition = chunkObj.ReturnAlcoveDepths(sh.backgroundObjectsPoint, true);

    GameObject alcoveWall = Instantiate(AssetLibraryAssistant.Load<GameObject>(Id + alcoveStrings[0]), Vector3.zero, Quaternion.identity) as GameObject;
    PositionObject(alcoveWall, sh.alcoveBackWall, false);

    GameObject ceilingAlcove = Instantiate(AssetLibraryAssistant.Load<GameObject>(Id + alcoveStrings[3]), Vector3.zero, Quaternion.identity) as GameObject;
    PositionObject(ceilingAlcove, sh.roofTransform, false);

    // Chunk 0 gets the right alcove wall, and chunk 1 gets the left one.
    if (chunk == 0)
    {
      GameObject wallRightAlcove = Instantiate(AssetLibraryAssistant.Load<GameObject>(Id + alcoveStrings[2]), Vector3.zero, Quaternion.identity) as GameObject;
      PositionObject(wallRightAlcove, sh.rightWallTransform, false);
    }

    if (chunk == 1)
    {
      GameObject wallLeftAlcove = Instantiate(AssetLibraryAssistant.Load<GameObject>(Id + alcoveStrings[1]), Vector3.zero, Quaternion.identity) as GameObject;
      PositionObject(wallLeftAlcove, sh.leftWallTransform, false);
    }

    return shellBase;
  }

  public override Color GetSilhouette()
  {
    Color color = base.GetSilhouette();
    // Themes use 0.75 alpha for their silhouette.
    color.a = 0.75f;
    return color;
  }

  public override void Apply()
  {
    // Finds the highest tier among purchased products in the "Theme" category, or 0 if none is
    // purchased.
    var categoryList = ProductList.RestaurantCategories;
    int highestUnlockedTheme = 0;
    for (int i = 0; i < categoryList.Count; i++)
    {
      if (categoryList[i].name == "Theme")
      {
        var products = categoryList[i].products;
        for (int j = 0; j < products.Count; j++)
        {
          if (products[j].IsPurchased())
          {
            if (products[j].Tier > highestUnlockedTheme)
            {
              highestUnlockedTheme = products[j].Tier;
            }
          }
        }
      }
    }

    // If the player is trying to unlock a theme too early, play the reward popup until they're up to date
    for (int i = highestUnlockedTheme; i < Tier; i++)
    {
      // For example, if the highest purchased tier is 1 and this theme is tier 3, popups for
      // Reward_MaitreD2 and Reward_MaitreD3 are spawned before the base apply runs.
      UserInterface.System.PopupMachine.Spawn(new RewardPopup("Reward_MaitreD" + (i + 1)));
    }

    base.Apply();
  }

  public override bool OnDisplay()
  {
    if (UserInterface.States.RestaurantControl.Restaurant == null)
      return false;
    return UserInterface.States.RestaurantControl.Restaurant.Theme == this;
  }
}
