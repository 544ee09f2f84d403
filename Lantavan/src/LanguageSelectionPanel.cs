using UnityEngine;
using LANTAVAN.Localization;

/// <summary>
/// The language list of the options popup: one button per language, named after it.
/// </summary>
public class LanguageSelectionPanel : MonoBehaviour
{
    /// <summary>
    /// Replaces the earlier buttons, since it runs every time the options popup opens.
    /// </summary>
    public void SpawnButtons()
    {
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            Destroy(transform.GetChild(i).gameObject);
        }

        foreach (string language in LanguageGlobal.Languages)
        {
            string choice = language;
            PopupButton.Create(transform, choice, choice, () => LanguageGlobal.SetLanguage(choice));
        }
    }
}
