using UnityEngine;
using LANTAVAN.Server;
using Purchasing;
using System.Collections.Generic;

namespace RestaurantBuilding
{
    //A generalized package for passing an arbitrary restaurant around
    //  This makes it easy to pass around generic restaurants, such as the
    //  tutorial restaurant, or perhaps the RandomClient's restaurants.
    public class RestaurantData
    {
        //Care has to be taken here. The active product list is the latest version for quick access.
        //YOU MUST CALL CONSTRUCTION WITH THIS LIST FIRST OR IT WILL ALL BE DEFAULT.
        //Because this doesn't construct the product list, just take whatever state is there.
        public List<RestaurantProduct> activeProducts;
        public int size;
        public int worth;

        /// <summary>
        /// rContents is kept, not copied, so the slot setters also change the caller's list. A null
        /// list makes every slot getter throw on Count.
        /// </summary>
        public RestaurantData(List<RestaurantProduct> rContents, int rSize, int rWorth)
        {
            activeProducts = rContents;
            size = rSize;
            worth= rWorth;
        }

        //Need to use ids on save and construct everytime, because if a store changes the id then ugh.
        public RestaurantProduct Theme
        {
            // Slots are fixed indices: 0 Theme, 1 Floor, 2 Windows, 3 Lights, 4 Tables, 5
            // Foreground, 6 Background, 7 Feature, 8 MaitreD. A list that is too short falls back
            // to the INITIAL_RESTAURANT_CONFIGURATION entry at the same index. For example, a
            // 2-entry list returns the default Windows.
            get
            {
                if (activeProducts.Count >= 1)
                    return activeProducts[0];
                // The fallback is looked up again on every read and is never written into
                // activeProducts.
                return GetDefaultProduct(Constants.INITIAL_RESTAURANT_CONFIGURATION[0]);
            }
            // Setters have no fallback and never append. Setting a slot at or past Count throws
            // ArgumentOutOfRangeException; with 3 entries, setting Lights at index 3 throws.
            set
            {
                activeProducts[0] = value;
            }
        }
        public RestaurantProduct Floor
        {
            get
            {
                if (activeProducts.Count >= 2)
                    return activeProducts[1];
                return GetDefaultProduct(Constants.INITIAL_RESTAURANT_CONFIGURATION[1]);
            }
            set
            {
                activeProducts[1] = value;
            }
        }
        public RestaurantProduct Windows
        {
            get
            {
                if (activeProducts.Count >= 3)
                    return activeProducts[2];
                return GetDefaultProduct(Constants.INITIAL_RESTAURANT_CONFIGURATION[2]);
            }
            set
            {
                activeProducts[2] = value;
            }
        }
        public RestaurantProduct Lights
        {
            get
            {
                if (activeProducts.Count >= 4)
                    return activeProducts[3];
                return GetDefaultProduct(Constants.INITIAL_RESTAURANT_CONFIGURATION[3]);
            }
            set
            {
                activeProducts[3] = value;
            }
        }
        public RestaurantProduct Tables
        {
            get
            {
                if (activeProducts.Count >= 5)
                    return activeProducts[4];
                return GetDefaultProduct(Constants.INITIAL_RESTAURANT_CONFIGURATION[4]);
            }
            set
            {
                activeProducts[4] = value;
            }
        }
        public RestaurantProduct Foreground
        {
            get
            {
                if (activeProducts.Count >= 6)
                    return activeProducts[5];
                return GetDefaultProduct(Constants.INITIAL_RESTAURANT_CONFIGURATION[5]);
            }
            set
            {
                activeProducts[5] = value;
            }
        }
        public RestaurantProduct Background
        {
            get
            {
                if (activeProducts.Count >= 7)
                    return activeProducts[6];
                return GetDefaultProduct(Constants.INITIAL_RESTAURANT_CONFIGURATION[6]);
            }
            set
            {
                activeProducts[6] = value;
            }
        }
        public RestaurantProduct Feature
        {
            get
            {
                if (activeProducts.Count >= 8)
                    return activeProducts[7];
                return GetDefaultProduct(Constants.INITIAL_RESTAURANT_CONFIGURATION[7]);
            }
            set
            {
                activeProducts[7] = value;
            }
        }
        public RestaurantProduct MaitreD
        {
            get
            {
                if (activeProducts.Count >= 9)
                    return activeProducts[8];
                return GetDefaultProduct(Constants.INITIAL_RESTAURANT_CONFIGURATION[8]);
            }
            set
            {
                activeProducts[8] = value;
            }
        }

        /// <summary>
        /// Returns whatever ProductList gives for the id. The result is not cached.
        /// </summary>
        private RestaurantProduct GetDefaultProduct(string id)
        {
            return ProductList.GetProduct<RestaurantProduct>(id);
        } 
    }
}
