using UnityEngine;

/// <summary>
/// The temporary combo notice that appears during a play.
/// </summary>
public class ComboBubble : PoolableMonoBehaviour
{
    # region Inspector

    [SerializeField]
    private Animation _animation;
    [SerializeField]
    private UnityEngine.UI.Text _text;

    #endregion

    // Voice index for sound.
    private int _index = -1;

    public override void Begin()
    {
        base.Begin();
        gameObject.SetActive(true);
    }

    private void Update()
    {
        // The bubble goes back to the pool as soon as its animation stops, so an animation that
        // never starts returns it on the first frame.
        if (!_animation.isPlaying) { Return(); }
    }

    /// <summary>
    /// Set ups up the combo visuals and sound.
    /// </summary>
    /// <param name="tagId">Text Id</param>
    public void SetText(int tagId)
    {
        // The text key and the sound share one number: 2 gives "comboPop2" and later plays
        // "ComboSound_2".
        SetText(string.Format("comboPop{0}", tagId));

        // Sound index.
        _index = tagId;
    }

    /// <summary>
    /// This overload leaves the sound index alone, so a pooled bubble keeps whatever index it last
    /// had.
    /// </summary>
    public void SetText(string tag)
    {
        _text.text = I2.Loc.ScriptLocalization.Get(tag);
    }

    
    /// <summary>
    /// Plays a default combo animation.
    /// </summary>
    public static void Play(bool isLarge = false)
    {
        ComboBubble bubble = (isLarge) ? MatchPools.Instance.GetLargeComboBubble() : MatchPools.Instance.GetComboBubble();
        // An index of -1 means this pooled bubble never got a numbered text, so no voice is played
        // for it.
        if (bubble._index >= 0 && MatchTurns.CanVoiceSoundPlay())
        {
            AudioController.Instance.PlaySound("ComboSound_" + bubble._index, 1f, false, 0.1f, 0f, 1f, false, true, 0.2f);
        }
        bubble.transform.position = Vector3.zero;
    }

    /// <summary>
    /// Plays the final combo animation.
    /// </summary>
    public static void PlayFinal()
    {
        ComboBubble bubble = MatchPools.Instance.GetFinalComboBubble();
        if (bubble != null) bubble.transform.position = Vector3.zero;
    }

    /// <summary>
    /// Play a specific combo animation text.
    /// </summary>
    /// <param name="tag">Text key.</param>
    public static void PlayCustom(string tag)
    {
        // Custom bubbles come from the effect resources, not the combo pools, and the text is only
        // set when the object has this component.
        GameObject bubbleObject = MatchResources.Effect.GetComboBubble();
        if (bubbleObject == null) { return; }

        ComboBubble bubble = bubbleObject.GetComponent<ComboBubble>();
        if (bubble != null)
        {
            bubble.SetText(tag);
        }
        
        bubbleObject.transform.position = Vector3.zero;
    }
}
