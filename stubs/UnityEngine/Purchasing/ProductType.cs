// Stand-in for UnityEngine.Purchasing.ProductType: whether a product can be bought again.
namespace UnityEngine.Purchasing
{
    /// <summary>
    /// How a product is bought.
    /// </summary>
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }
}
