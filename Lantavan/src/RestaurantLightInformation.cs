using UnityEngine;

/// <summary>
/// Sits on a "<id>_light" prefab: the light's colours and whether it comes with a wall light.
/// </summary>
public class RestaurantLightInformation : MonoBehaviour
{
    public Color lightColor;
    public Color ambientColor;
    public bool hasWallLight;
}
