using UnityEngine;
using Mediators.Tutorial;

/// <summary>
/// The skip button shown with the tips of a skippable tutorial set ("Ui_TutorialSkip"). A tap asks
/// for confirmation; confirming skips the set.
/// </summary>
public class TutorialSkipButton : MonoBehaviour
{
    private const string _PREFAB = "Ui_TutorialSkip";

    private static TutorialSkipButton _instance;

    [SerializeField]
    private GameObject _confirmation;

    private bool _confirming = false;

    #region Static API

    /// <summary>
    /// Shows the button when the set of the open tip can be skipped.
    /// </summary>
    public static void Show()
    {
        if (_instance != null || !TutorialMediator.CanSkip)
        {
            return;
        }

        GameObject prefab = Resources.Load<GameObject>(_PREFAB);
        if (prefab == null)
        {
            return;
        }

        _instance = Instantiate(prefab).GetComponent<TutorialSkipButton>();
        _instance.SetConfirming(false);
    }

    /// <summary>
    /// True while the skip confirmation shows.
    /// </summary>
    public static bool IsConfirming()
    {
        return _instance != null && _instance._confirming;
    }

    public static void SkipSet()
    {
        Remove();
        TutorialMediator.SkipCurrentSet();
    }

    public static void Remove()
    {
        if (_instance == null)
        {
            return;
        }

        Destroy(_instance.gameObject);
        _instance = null;
    }

    #endregion

    #region Buttons

    public void TapSkip()
    {
        SetConfirming(true);
    }

    public void TapConfirm()
    {
        SkipSet();
    }

    public void TapCancel()
    {
        SetConfirming(false);
    }

    #endregion

    private void SetConfirming(bool confirming)
    {
        _confirming = confirming;
        if (_confirmation != null)
        {
            _confirmation.SetActive(confirming);
        }
    }
}
