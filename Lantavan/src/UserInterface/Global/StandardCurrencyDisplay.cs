using System.Collections.Generic;
using Purchasing;
using UnityEngine;

namespace UserInterface.Global
{
    /// <summary>
    /// The coin counter; it mirrors PremiumCurrencyDisplay with the standard currency.
    /// </summary>
    public class StandardCurrencyDisplay : ParticleCurrencyDisplay
    {
        /// <summary>
        /// Static, so SetParticleSource can set it before a display exists.
        /// </summary>
        private static Vector3? ParticleSource;

        protected override Vector3? _ParticleSource { get { return ParticleSource; } set { ParticleSource = value; } }

        /// <summary>
        /// Where the next coin particles start.
        /// </summary>
        public static void SetParticleSource(Vector3 pos)
        {
            ParticleSource = pos;
        }

        /// <summary>
        /// Set in OnBegin; WrapUpIfUnfinished does nothing until a display has begun.
        /// </summary>
        private static StandardCurrencyDisplay _Instance;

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
            get { return Bank.Amount(Currency.Standard); }
        }

        protected override void OnBegin()
        {
            Bank.Subscribe(Currency.Standard, SetAmountAnimated);
            _Instance = this;
            base.OnBegin();
        }

        protected override void OnEnd()
        {
            Bank.Unsubscribe(Currency.Standard, SetAmountAnimated);
        }

        /// <summary>
        /// Coins are earned in levels; there is no coin store to open.
        /// </summary>
        public override void OpenCurrency()
        {
        }

        protected override void SoundEffect()
        {
            AudioController.Instance.PlaySound("Coins");
        }
    }
}
