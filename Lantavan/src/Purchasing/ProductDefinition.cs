namespace Purchasing
{
    /// <summary>
    /// What the billing backend sells for one product. Shared by reference, so the backend writes
    /// the localised price into the same instance ProductList reads.
    /// </summary>
    public class ProductDefinition
    {
        /// <summary>The project product id.</summary>
        public string id;
        /// <summary>The platform store id.</summary>
        public string storeId;
        public bool isConsumable;
        public string localisedPrice;

        public ProductDefinition(string id, string storeId, bool isConsumable)
        {
            this.id = id;
            this.storeId = storeId;
            this.isConsumable = isConsumable;
        }
    }
}
