/*
 * Premium-currency counter built on ParticleCurrencyDisplay: Amount reads the bank's premium
 * balance, and while active the display subscribes to balance changes so each change animates the
 * count. Tapping opens the diamond store and logs analytics. It lists no products, uses a plateau
 * of 100 and pulses every 0.12 seconds with a diamond sound.
 */
using System;
using System.Collections.Generic;
using Purchasing;
using LANTAVAN.Localization;
using UnityEngine;

namespace UserInterface.Global
{
    public class PremiumCurrencyDisplay : ParticleCurrencyDisplay
    {
        protected override Vector3?  _ParticleSource { get { return ParticleSource; } set { ParticleSource = value; } }
        /// <summary>
        /// Static so SetParticleSource can set the origin of the next particle burst from anywhere;
        /// the override above routes the base class to it.
        /// </summary>
        private static Vector3? ParticleSource;

        public static void SetParticleSource(Vector3 pos)
        {
	        AudioController.Instance.PlaySound("CelebrityGoldFill", 1F, false, .1F, 0F, 1F, false, false, .2F);
            ParticleSource = pos;
        }

        /// <summary>
        /// Set in OnBegin; WrapUpIfUnfinished does nothing before that, and Unity's bool check also
        /// treats a destroyed display as absent.
        /// </summary>
        private static PremiumCurrencyDisplay _Instance;

        public static void WrapUpIfUnfinished()
        {
            if (!_Instance)
                return;
            _Instance.WrapUpParticles();
        }

        protected override List<StoreProduct> Products
        {
            get { return new List<StoreProduct>(); }
        }

        protected override int Amount
        {
            get { return Bank.Amount(Currency.Premium); }
        }

        protected override void OnBegin()
        {
            Bank.Subscribe(Currency.Premium, SetAmountAnimated);
            _Instance = this;
            base.OnBegin();
        }

        protected override void OnEnd()
        {
            Bank.Unsubscribe(Currency.Premium, SetAmountAnimated);
        }

        public override void OpenCurrency()
        {
            UserInterface.System.PopupMachine.Spawn(new DiamondStorePopup(), true);
	        AnalyticsMediator.OpenedDiamondStoreIndicator();
			AnalyticsMediator.FireEvent("General:Buttons:OpenedPremium");
        }

        protected override float MaxAmountPlateau
        {
            get { return 100F; }
        }

        protected override float DelayBetweenPulses
        {
            get { return .12F; }
        }

        protected override void SoundEffect()
        {
            AudioController.Instance.PlaySound("Diamond", 1F, false, .1F, 0F, 1F, false, false, .2F);
        }
    }
}
