using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Score updates that appear above the level.
/// </summary>
public class ScoreBubble : PoolableMonoBehaviour
{
    /// <summary>
    /// Distance is in world units, so a new bubble within 0.45 of a showing one is dropped.
    /// </summary>
    private const float _VARIANCE_TOLERANCE = 0.45f;
    /// <summary>
    /// A static list shared by every bubble; 50 is only the starting capacity.
    /// </summary>
    private static List<ScoreBubble> _bubbles = new List<ScoreBubble>(50);

    // The popup text.
    public UnityEngine.UI.Text text;

    // Animation to display.
    [SerializeField]
    private Animation _anim;

    /// <summary>
    /// This flag keeps a bubble from being added twice or removed when it was never listed.
    /// </summary>
    private bool _inList = false;

    public override void Begin()
    {
        base.Begin();

        // If no animation was assigned in the inspector, the one on this object is looked up once.
        if (_anim == null)
        {
            _anim = GetComponent<Animation>();
        }
        gameObject.SetActive(true);

        // A bubble stays listed from Begin until Return or destroy.
        SetTracking(true);
    }

    public override void Return()
    {
        base.Return();

        SetTracking(false);
    }

    /// <summary>
    /// An object destroyed without being returned is still taken off the list.
    /// </summary>
    private void OnDestroy()
    {
        SetTracking(false);
    }

    private void SetTracking(bool isTracking)
    {
        if (_inList)
        {
            if (isTracking) { return; }

            _bubbles.Remove(this);
            _inList = false;
        }
        else
        {
            if (!isTracking) { return; }

            _bubbles.Add(this);
            _inList = true;
        }
    }

    /// <summary>
    /// Sets up a new score bubble.
    /// </summary>
    /// <param name="scoreAmount">What score value to display.</param>
    /// <param name="colorId">Corresponding chip color.</param>
    public void SetInfo(int scoreAmount, int colorId)
    {
        text.text = scoreAmount.ToString();

        text.color = MatchResources.Chips.GetScoreColor(colorId);
    }

    private void Update()
    {  
        if (!_anim.isPlaying) { Return(); }
    }

    /// <summary>
    /// Creates score text near a position.
    /// </summary>
    /// <param name="score">What score to convert into text.</param>
    /// <param name="position">Where to pop this item.</param>
    /// <param name="id">What color is being worked on.</param>
    public static void Bubbling(int score, Vector3 position, int id)
    {
        // The score is already added by the caller, so a dropped bubble loses only the display.
        // For example, a bubble 0.3 away hides the new one.
        if (IsPositionOccupied(position)) { return; }

        var bubble = MatchPools.Instance.GetScoreBubble();
        if (bubble == null) { return; }

        bubble.transform.position = position;
        bubble.SetInfo(score, id);
    }

    private static bool IsPositionOccupied(Vector3 pos)
    {
        for (int i = 0; i < _bubbles.Count; i++)
        {
            // Destroyed or inactive entries never block a position.
            if (_bubbles[i] == null || !_bubbles[i].gameObject.activeInHierarchy) { continue; }

            if (Vector3.Distance(_bubbles[i].transform.position, pos) < _VARIANCE_TOLERANCE)
            {
                return true;
            }
        }

        return false;
    }
}
