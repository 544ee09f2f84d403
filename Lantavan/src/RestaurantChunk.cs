using UnityEngine;

/// <summary>
/// One slice of a built restaurant. The theme moves the spawn points to its shell's points, and
/// the other products place their pieces at them. Alcove chunks sit behind the room.
/// </summary>
public class RestaurantChunk : MonoBehaviour
{
    /// <summary>
    /// How far behind the room an alcove's points lie.
    /// </summary>
    public const float ALCOVE_DEPTH = 6f;

    public bool isAlcove;

    public Transform middleWallSpawn;
    public Transform middleWallLightSpawn;
    public Transform backFloorSpawn;

    public GameObject middleWallLightObject;

    private void Awake()
    {
        middleWallSpawn = CreatePoint(middleWallSpawn, "MiddleWallSpawn");
        middleWallLightSpawn = CreatePoint(middleWallLightSpawn, "MiddleWallLightSpawn");
        backFloorSpawn = CreatePoint(backFloorSpawn, "BackFloorSpawn");
    }

    /// <summary>
    /// The point's local position, pushed back to the alcove's depth when asked.
    /// </summary>
    public Vector3 ReturnAlcoveDepths(Transform point, bool toAlcove)
    {
        Vector3 position = point.localPosition;
        if (toAlcove)
        {
            position += new Vector3(0, 0, ALCOVE_DEPTH);
        }
        return position;
    }

    private Transform CreatePoint(Transform point, string pointName)
    {
        if (point != null && point != transform)
        {
            return point;
        }

        Transform created = new GameObject(pointName).transform;
        created.SetParent(transform, false);
        return created;
    }
}
