using System.Collections.Generic;
using Purchasing;

namespace LANTAVAN.Server.Core.LocalData.GameState
{
    /// <summary>
    /// A saved restaurant: the product id of each slot, its size and the celebrities that visited it.
    /// </summary>
    public class Restaurant
    {
        #region Properties

        /// <summary>
        /// The product id of each slot, in slot order.
        /// </summary>
        public List<string> Configuration { get; set; }

        /// <summary>
        /// The number of chunks the restaurant is built from.
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        /// The ids of the celebrities that visited.
        /// </summary>
        public List<int> CelebritiesVisited { get; private set; }

        /// <summary>
        /// The restaurant's worth: what its items add (RestaurantProduct.Value). It is worked out from
        /// the configuration, so it is not saved (internal keeps it out of the saved form).
        /// </summary>
        internal int Value
        {
            get
            {
                int value = 0;
                for (int i = 0; i < Configuration.Count; i++)
                {
                    RestaurantProduct product = ProductList.GetProduct<RestaurantProduct>(Configuration[i]);
                    if (product != null)
                    {
                        value += product.Value;
                    }
                }
                return value;
            }
        }

        #endregion

        #region Construction

        /// <summary>
        /// An empty restaurant.
        /// </summary>
        public Restaurant()
        {
            Configuration = new List<string>();
            CelebritiesVisited = new List<int>();
        }

        #endregion
    }
}
