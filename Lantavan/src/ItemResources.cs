/*
 * Holds prefab and sprite references assigned in the inspector and hands out new copies: each
 * GameObject getter calls Instantiate, so every call creates a separate scene object owned by the
 * caller, while the sprite getter returns a shared asset.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class ItemResources : MonoBehaviour
{
    [SerializeField]
    [Header("Blank Grid Space")]
    private GameObject _emptySlot = null;

    [SerializeField]
    private GameObject _borderFrame = null;

    [Header("Droppable Items")]
    [SerializeField]
    private GameObject _stone = null;

    [SerializeField]
    private GameObject _stoneCrush = null;

    [Header("Multi-Droppables")]
    [SerializeField]
    [FormerlySerializedAs("_sugar")]
    [FormerlySerializedAs("sugar")]
    private GameObject _droppable = null;

    [SerializeField]
    private Sprite[] _droppableSprites = null;

    [Header("Grid Drop Space")]
    [SerializeField]
    private GameObject _sugarDrop = null;

    public GameObject GetEmptySlot()
    {
        return Instantiate(_emptySlot);
    }

    public GameObject GetBorderFrame()
    {
        return Instantiate(_borderFrame);
    }

    public GameObject GetStone()
    {
        return Instantiate(_stone);
    }

    public GameObject GetStoneCrush()
    {
        return Instantiate(_stoneCrush);
    }

    public GameObject GetDroppable()
    {
        return Instantiate(_droppable);
    }

    public Sprite GetDroppableSprite(int index)
    {
        // The index is clamped into the mask, mapped through it, then clamped into the sprite
        // array; e.g. mask length 3, index 5 becomes 2, mask[2] = 7 with four sprites gives sprite
        // 3.
        index = Mathf.Clamp(index, 0, MatchMediator.CurrentProfile.droppableMask.Length - 1);
        index = MatchMediator.CurrentProfile.droppableMask[index];
        index = Mathf.Clamp(index, 0, _droppableSprites.Length - 1);
        return _droppableSprites[index];
    }

    public GameObject GetSugarDrop()
    {
        return Instantiate(_sugarDrop);
    }
}
