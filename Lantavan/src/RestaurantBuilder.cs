using System.Collections.Generic;
using UnityEngine;
using RestaurantBuilding;
using UserInterface.System;
using LANTAVAN.AssetLibrary;

/// <summary>
/// Builds a RestaurantData into the scene, chunk by chunk: for each chunk the theme spawns its
/// shell first, then every other slot's product spawns its piece into the chunk. Tier 3 themes
/// add two alcove chunks behind the last two chunks. The build is removed when the state ends.
/// </summary>
public class RestaurantBuilder : MonoBehaviour
{
    public const float CHUNK_WIDTH = 10f;

    private static RestaurantBuilder _instance;

    private List<RestaurantChunk> _chunks = new List<RestaurantChunk>();
    private Dictionary<int, int> _tableSettings = new Dictionary<int, int>();

    #region Properties

    public static RestaurantBuilder Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("RestaurantBuilder").AddComponent<RestaurantBuilder>();
            }
            return _instance;
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Removes the current build and builds this restaurant, then seats its patrons.
    /// </summary>
    public void Build(RestaurantData data)
    {
        Clear();

        // Slot order: the theme comes first because it places the chunk's spawn points.
        RestaurantProduct[] products =
        {
            data.Theme, data.Floor, data.Windows, data.Lights, data.Tables,
            data.Foreground, data.Background, data.Feature, data.MaitreD
        };
        RestaurantThemeProduct theme = data.Theme as RestaurantThemeProduct;

        for (int chunk = 0; chunk < data.size; chunk++)
        {
            BuildChunk(data, products, chunk, false, new Vector3(chunk * CHUNK_WIDTH, 0, 0));
        }

        if (theme != null && theme.Tier == 3)
        {
            for (int alcove = 0; alcove < 2; alcove++)
            {
                BuildChunk(data, products, data.size + alcove, true, new Vector3((data.size - 2 + alcove) * CHUNK_WIDTH, 0, RestaurantChunk.ALCOVE_DEPTH));
            }
        }

        PatronPlacement.Instance.SeatPatrons(PatronQueue.GetLevel(data.worth));
    }

    /// <summary>
    /// The dish shown on the table of this chunk: -1 for the plain setting, otherwise an index into
    /// the current food set. Chosen once per chunk, so rebuilds keep the same dishes.
    /// </summary>
    public int ReturnTableSettingId(int chunk)
    {
        int setting;
        if (!_tableSettings.TryGetValue(chunk, out setting))
        {
            setting = Random.Range(-1, FoodCount());
            _tableSettings[chunk] = setting;
        }
        return setting;
    }

    /// <summary>
    /// Removes every built chunk and the seated patrons.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < _chunks.Count; i++)
        {
            Destroy(_chunks[i].gameObject);
        }
        _chunks.Clear();
        PatronPlacement.Instance.Clear();
    }

    private void BuildChunk(RestaurantData data, RestaurantProduct[] products, int chunk, bool alcove, Vector3 position)
    {
        RestaurantChunk chunkObj = new GameObject("Chunk" + chunk).AddComponent<RestaurantChunk>();
        chunkObj.isAlcove = alcove;
        chunkObj.transform.SetParent(transform, false);
        chunkObj.transform.localPosition = position;
        _chunks.Add(chunkObj);

        RestaurantThemeProduct theme = products[0] as RestaurantThemeProduct;
        for (int slot = 0; slot < products.Length; slot++)
        {
            RestaurantProduct product = products[slot];
            if (product == null)
            {
                continue;
            }

            GameObject piece = alcove && slot == 0
                ? theme.BuildAlcove(chunkObj, chunk - data.size)
                : product.Spawn(chunkObj, chunk, data, theme);
            if (piece != null)
            {
                piece.transform.SetParent(AnchorFor(chunkObj, slot), false);
            }
        }
    }

    /// <summary>
    /// Windows hang on the middle wall, background props stand at the back floor point, and the
    /// rest is placed at the chunk itself.
    /// </summary>
    private static Transform AnchorFor(RestaurantChunk chunkObj, int slot)
    {
        switch (slot)
        {
            case 2:
                return chunkObj.middleWallSpawn;
            case 6:
                return chunkObj.backFloorSpawn;
            default:
                return chunkObj.transform;
        }
    }

    /// <summary>
    /// The number of dishes in the food set the tables use (one set per 30 completed levels).
    /// </summary>
    private static int FoodCount()
    {
        int index = Mediators.ProgressionMediator.GetCompletedLevels() / 30;
        if (!AssetLibraryAssistant.AssetExists("Food_Information_" + index))
        {
            index = 0;
        }

        GameObject info = AssetLibraryAssistant.Load<GameObject>("Food_Information_" + index);
        return info == null ? 0 : info.GetComponent<FoodItemInformation>().foodIds.Length;
    }

    private void OnEnable()
    {
        StateMachine.OnStateEnding += OnStateEnding;
    }

    private void OnDisable()
    {
        StateMachine.OnStateEnding -= OnStateEnding;
    }

    private void OnStateEnding(IState state)
    {
        Clear();
    }

    #endregion
}
