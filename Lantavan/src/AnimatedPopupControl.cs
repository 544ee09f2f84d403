using System.Collections;
using UnityEngine;
using UserInterface.System;

/// <summary>
/// Base of every popup's control. PopupMachine calls BeginPopup, which plays the open animation and then
/// BeginPostAnimation; Close plays the close animation, then ClosePostAnimation removes the popup and
/// destroys its UI. Escape (Back) closes by default.
/// </summary>
public class AnimatedPopupControl : MonoBehaviour
{
    /// <summary>
    /// The length of the open and of the close animation.
    /// </summary>
    private const float _ANIMATION_TIME = 0.3f;

    private bool _closing;

    /// <summary>
    /// The popup that spawned this control; linked before BeginPopup.
    /// </summary>
    internal Popup Owner { get; set; }

    /// <summary>
    /// True while the open or close animation plays.
    /// </summary>
    public bool IsAnimating { get; private set; }

    public virtual void BeginPopup()
    {
        IsAnimating = true;
        StartCoroutine(OpenAnimation());
    }

    private IEnumerator OpenAnimation()
    {
        yield return new WaitForSeconds(_ANIMATION_TIME);

        // A close that came during the opening skips the post-open step.
        if (_closing)
        {
            yield break;
        }

        IsAnimating = false;
        BeginPostAnimation();
    }

    public virtual void BeginPostAnimation()
    {
    }

    /// <summary>
    /// Starts the close animation; later calls while closing are ignored.
    /// </summary>
    public virtual void Close()
    {
        if (_closing)
        {
            return;
        }

        _closing = true;
        IsAnimating = true;
        StartCoroutine(CloseAnimation());
    }

    private IEnumerator CloseAnimation()
    {
        yield return new WaitForSeconds(_ANIMATION_TIME);
        IsAnimating = false;
        ClosePostAnimation();
    }

    /// <summary>
    /// Tears the popup down: PopupMachine forgets it (so the next queued popup shows) and its UI is
    /// destroyed.
    /// </summary>
    public virtual void ClosePostAnimation()
    {
        if (Owner != null)
        {
            PopupMachine.Remove(Owner);
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// Back or escape on the top popup.
    /// </summary>
    public virtual void Escape()
    {
        Close();
    }

    /// <summary>
    /// The popup that spawned this control, or null when it is not a T.
    /// </summary>
    protected T GetPopup<T>() where T : Popup
    {
        return Owner as T;
    }
}
