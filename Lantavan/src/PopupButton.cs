using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button that a popup control spawns for each entry of a list (a pack for sale, a language, a
/// generic popup's button). Tap runs the action it was given.
/// </summary>
public class PopupButton : MonoBehaviour
{
    private Action _onTap;

    /// <summary>
    /// Creates a button named name, showing label, under parent.
    /// </summary>
    public static PopupButton Create(Transform parent, string name, string label, Action onTap)
    {
        GameObject button = new GameObject(name);
        button.transform.SetParent(parent, false);
        button.AddComponent<Text>().text = label;
        PopupButton popupButton = button.AddComponent<PopupButton>();
        popupButton._onTap = onTap;
        return popupButton;
    }

    public void Tap()
    {
        if (_onTap != null)
        {
            _onTap();
        }
    }
}
