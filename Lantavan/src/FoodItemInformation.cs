using UnityEngine;

/// <summary>
/// Sits on a "Food_Information_<n>" asset: the dish prefab ids served on the tables of that set.
/// </summary>
public class FoodItemInformation : MonoBehaviour
{
    public string[] foodIds = new string[0];
}
