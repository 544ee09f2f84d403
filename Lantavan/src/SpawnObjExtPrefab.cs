using UnityEngine;

/// <summary>
/// An extension prefab that also holds an item given by its popup.
/// </summary>
public class SpawnObjExtPrefab : GenericExtPrefab
{
    [SerializeField]
    private Transform _itemParent;

    /// <summary>
    /// Puts a copy of item inside the prefab.
    /// </summary>
    public void SpawnItem(GameObject item)
    {
        Instantiate(item).transform.SetParent(_itemParent, false);
    }
}
