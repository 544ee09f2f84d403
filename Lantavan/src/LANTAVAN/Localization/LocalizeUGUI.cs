/*
 * Writes localized strings into the required UGUI Text component on the same object.
 */
using UnityEngine;
using UnityEngine.UI;
namespace LANTAVAN.Localization {

	[RequireComponent(typeof(Text))]
	public class LocalizeUGUI : Localize
	{
		Text _text;

		private void Awake()
		{
			_text = GetComponent<Text>();
		}

        /// <summary>
        /// Relies on Awake having already cached _text.
        /// </summary>
        protected override void SetText(string text)
		{
			_text.text = text;
		}
	}
}
