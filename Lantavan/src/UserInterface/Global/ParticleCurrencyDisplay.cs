using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Purchasing;

namespace UserInterface.Global
{
    /// <summary>
    /// A currency counter. Each rise of the balance is animated: the particles fly from the particle
    /// source (when one is set) to the counter, then the counter pulses up to the new amount, one sound per
    /// pulse. A fall is shown at once. OnBegin and OnEnd bracket the display's life.
    /// </summary>
    public abstract class ParticleCurrencyDisplay : MonoBehaviour
    {
        /// <summary>
        /// How long the particles fly from their source to the counter.
        /// </summary>
        private const float _FLIGHT_TIME = 0.5f;

        [SerializeField]
        private Text _amountText;

        private int _shown;
        private int _target;
        private Coroutine _animating;

        protected abstract Vector3? _ParticleSource { get; set; }
        protected abstract List<StoreProduct> Products { get; }
        protected abstract int Amount { get; }
        protected abstract void OnEnd();
        public abstract void OpenCurrency();
        protected abstract void SoundEffect();

        /// <summary>
        /// The most pulses one change takes; larger changes pulse in bigger steps.
        /// </summary>
        protected virtual float MaxAmountPlateau
        {
            get { return 20f; }
        }

        protected virtual float DelayBetweenPulses
        {
            get { return .05f; }
        }

        private void Start()
        {
            OnBegin();
        }

        private void OnDestroy()
        {
            OnEnd();
        }

        protected virtual void OnBegin()
        {
            _shown = Amount;
            _target = _shown;
            ShowAmount();
        }

        /// <summary>
        /// Animates the counter to amount.
        /// </summary>
        protected void SetAmountAnimated(int amount)
        {
            WrapUpParticles();
            _target = amount;

            if (amount <= _shown)
            {
                _shown = amount;
                ShowAmount();
                return;
            }

            _animating = StartCoroutine(Animate());
        }

        /// <summary>
        /// Finishes a running animation at once.
        /// </summary>
        protected void WrapUpParticles()
        {
            if (_animating != null)
            {
                StopCoroutine(_animating);
                _animating = null;
            }
            _shown = _target;
            ShowAmount();
        }

        private IEnumerator Animate()
        {
            // The source is used once; the next change starts from the counter itself.
            if (_ParticleSource.HasValue)
            {
                _ParticleSource = null;
                yield return new WaitForSeconds(_FLIGHT_TIME);
            }

            int start = _shown;
            int pulses = Mathf.Min(_target - start, Mathf.RoundToInt(MaxAmountPlateau));
            for (int i = 1; i <= pulses; i++)
            {
                _shown = start + (_target - start) * i / pulses;
                ShowAmount();
                SoundEffect();
                yield return new WaitForSeconds(DelayBetweenPulses);
            }

            _shown = _target;
            ShowAmount();
            _animating = null;
        }

        private void ShowAmount()
        {
            _amountText.text = _shown.ToString();
        }
    }
}
