using System;
using System.Collections.Generic;
using UnityEngine;
using RestaurantBuilding;
using Purchasing;
using LANTAVAN.Server.Core.LocalData.GameState;

namespace LANTAVAN.Server
{
    /// <summary>
    /// Reads and writes the current user's restaurant in UserAssistant.User.GameState.
    /// </summary>
    public static class RestaurantStateAssistant
    {
        /*---Properties---*/
        static Restaurant Restaurant
        {
            get { return UserAssistant.User.GameState.RestaurantData; }
        }

        /*---methods---*/
        //Save the restaurant into the game state and mark it as changed.
        public static void Save(RestaurantData newData, Action callback)
        {
            // Only product ids and size are written. newData.worth is not stored here, and Load
            // takes worth from Restaurant.Value instead.
            Restaurant.Configuration = Convert(newData);
            Restaurant.Size = newData.size;
            
            // This runs after both fields are assigned, so the change mark covers the complete new
            // layout.
            UserAssistant.User.GameState.NewChanges(); 

            if (callback != null)
            {
                callback();
            }
        }

        //Just load the restaurant, anyone can call this.
        public static RestaurantData Load()
        {
            //Construct the restaurant.
            return Convert(UserAssistant.User.GameState.RestaurantData);
        }
        
        //Convert for back storage
        static List<string> Convert(RestaurantData restaurantData)
        {
            // Index i of activeProducts becomes index i of the saved list, which keeps the slot
            // positions. An empty list saves as empty. A null product throws when its Id is read.
            List<string> configuration = new List<string>();
            //  Set each product in the restaurant configuration
            for (int index = 0; index < restaurantData.activeProducts.Count; index++)
            {
                RestaurantProduct restaurantProduct = restaurantData.activeProducts[index];
                configuration.Add(restaurantProduct.Id);
            }
            return configuration;
        }
        //Load and construct from db:
        static RestaurantData Convert(Restaurant restaurant)
        {
            return ConstructData(restaurant.Configuration, restaurant.Size, restaurant.Value);
        }
        
        //The general way to make a restaurant data that can be turned into a real restaurant.
        public static RestaurantData ConstructData(List<string> ids, int size, int value)
        {
            //A list of the products looked up by id, that we'll use to feed data into the restaurant later in order to build.
            List<RestaurantProduct> configuration = new List<RestaurantProduct>();
            // Every id adds one entry, repeats included, so a loaded list keeps the saved slot
            // order and length.
            for (int index = 0; index < ids.Count; index++)
            {
                var id = ids[index];
                RestaurantProduct product = ProductList.GetProduct<RestaurantProduct>(id);
                configuration.Add(product);
            }
            //*returns* the restaurantdata, doesn't *save*
            return new RestaurantData(configuration, size, value);
        }

        //Get the size.
        public static int RestaurantSize()
        {
            // Returns 0 when the game state holds no restaurant.
            if (Restaurant == null)
                return 0;
            return Restaurant.Size;
        }
        
    }
}
