using UnityEngine;

/// <summary>
/// The anchor points of a theme's shell prefab ("<theme>_shellBase" or its alcove variant).
/// </summary>
public class ShellSpawnHelper : MonoBehaviour
{
    [Header("Points copied to the chunk")]
    public Transform backWallPoint;
    public Transform wallLightPoint;
    public Transform backgroundObjectsPoint;

    [Header("Where the shell pieces go")]
    public Transform roofTransform;
    public Transform backWallTransform;
    public Transform middleFloorTransform;
    public Transform leftWallTransform;
    public Transform rightWallTransform;
    public Transform alcoveBackWall;
}
