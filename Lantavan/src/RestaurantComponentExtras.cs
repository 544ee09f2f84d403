using UnityEngine;

/// <summary>
/// The anchor points of a table prefab ("<id>_table"): the table setting, the dish and the two
/// patron seats.
/// </summary>
public class RestaurantComponentExtras : MonoBehaviour
{
    public Transform tableFeature;
    public Transform tableFoodPosition;
    public Transform leftSeat;
    public Transform rightSeat;
}
