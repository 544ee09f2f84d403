using System;
using System.Collections.Generic;
using UnityEngine;
using LANTAVAN.Server;
using Purchasing;
using UserInterface.System;
using LocalData = LANTAVAN.Server.Core.LocalData;
using ServerData = LANTAVAN.Server.Core.ServerData;

namespace UserInterface.States
{
    /// <summary>
    /// The first state after startup. It loads the settings and the saved user, starts the store, the ads and the
    /// catalogue (product infos from the server), analytics, chapters and the asset downloader, spawns the
    /// persistent overlay and then hands over to the title screen.
    /// </summary>
    public class InitState : UiState
    {
        private const string _OVERLAY = "Ui_Overlay";

        private List<ServerData.ProductInfo> _consumables;
        private List<ServerData.DurableProductInfo> _durables;
        private List<ServerData.CompositeProductInfo> _composites;

        /// <summary>
        /// The start has no screen of its own.
        /// </summary>
        protected override string UiToLoad
        {
            get { return null; }
        }

        public override void Begin()
        {
            base.Begin();

            ConfigAssistant.Load();
            UserAssistant.Load();
            Mediators.Tutorial.TutorialMediator.CheckForStep(Mediators.Tutorial.GamePosition.Transfer);

            // The contract must be in place before ProductList.Init starts billing.
            Store.Init(new PurchaseContract());
            Ads.AdVendor.Init(ConfigAssistant.HeyzapPublisherId);

            Fetch<ServerData.ProductInfo>("ConsumableProductInfo", consumables =>
            {
                _consumables = consumables;
                Fetch<ServerData.DurableProductInfo>("DurableProductInfo", durables =>
                {
                    _durables = durables;
                    Fetch<ServerData.CompositeProductInfo>("CompositeProductInfo", composites =>
                    {
                        _composites = composites;
                        Fetch<ServerData.RestaurantProductInfo>("RestaurantProductInfo", FinishStart);
                    });
                });
            });
        }

        /// <summary>
        /// Fetches every server object of a class.
        /// </summary>
        private static void Fetch<T>(string className, Action<List<T>> onDone)
        {
            ApiAssistant.FetchServerObjects<T>(className, "name", string.Empty, result => onDone(result.payload), 10, 1000, string.Empty);
        }

        private void FinishStart(List<ServerData.RestaurantProductInfo> restaurants)
        {
            ProductList.Init(
                _consumables.ConvertAll(info => new LocalData.ConsumableProductInfo(info)),
                _durables.ConvertAll(info => new LocalData.DurableProductInfo(info)),
                _composites.ConvertAll(info => new LocalData.CompositeProductInfo(info)),
                restaurants.ConvertAll(info => new LocalData.RestaurantProductInfo(info)));

            AnalyticsMediator.Init();
            AnalyticsMediator.SetupDimensions();
            ChapterMediator.Init();

            LANTAVAN.AssetLibrary.AssetDeprecation.CheckBundles();
            new GameObject("AssetDownloader").AddComponent<LANTAVAN.AssetLibrary.AssetDownloader>().InitDownload(null);

            // The overlay (currency bar, the Tooter feed panel and the FeedHandler) stays for the whole run.
            UnityEngine.Object.Instantiate(Resources.Load<GameObject>(_OVERLAY));

            StateMachine.LoadNewState(new TitleState());
        }
    }
}
