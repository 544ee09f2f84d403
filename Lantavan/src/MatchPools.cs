using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The match's object pools. It hands out a free instance (or a new one) and calls Begin on it; the object
/// comes back through PoolableMonoBehaviour.Return. Pooled objects live under the pools' object.
/// </summary>
public class MatchPools : MonoBehaviour
{
    #region Inspector

    [SerializeField]
    private ScoreBubble _scoreBubble;

    [SerializeField]
    private ComboBubble _comboBubble;

    [SerializeField]
    private ComboBubble _largeComboBubble;

    [SerializeField]
    private ComboBubble _finalComboBubble;

    [SerializeField]
    private Lightning _lightning;

    [SerializeField]
    private PoolableParticle _splash;

    #endregion

    /// <summary>
    /// The combo texts "comboPop1".."comboPop3" for the normal bubble, "comboPop4".."comboPop5" for the large one.
    /// </summary>
    private const int _COMBO_TEXTS = 3;
    private const int _LARGE_COMBO_TEXTS = 5;

    public static MatchPools Instance { get; private set; }

    /// <summary>
    /// The free instances of each prefab.
    /// </summary>
    private Dictionary<PoolableMonoBehaviour, List<PoolableMonoBehaviour>> _free;

    private void Awake()
    {
        Instance = this;
        _free = new Dictionary<PoolableMonoBehaviour, List<PoolableMonoBehaviour>>();
    }

    public ScoreBubble GetScoreBubble()
    {
        return Get(_scoreBubble);
    }

    public ComboBubble GetComboBubble()
    {
        ComboBubble bubble = Get(_comboBubble);
        bubble.SetText(Random.Range(1, _COMBO_TEXTS + 1));
        return bubble;
    }

    public ComboBubble GetLargeComboBubble()
    {
        ComboBubble bubble = Get(_largeComboBubble);
        bubble.SetText(Random.Range(_COMBO_TEXTS + 1, _LARGE_COMBO_TEXTS + 1));
        return bubble;
    }

    public ComboBubble GetFinalComboBubble()
    {
        ComboBubble bubble = Get(_finalComboBubble);
        bubble.SetText("comboFinal");
        return bubble;
    }

    public Lightning GetLightning()
    {
        return Get(_lightning);
    }

    public GameObject GetSplash()
    {
        return Get(_splash).gameObject;
    }

    private T Get<T>(T prefab) where T : PoolableMonoBehaviour
    {
        List<PoolableMonoBehaviour> free;
        if (!_free.TryGetValue(prefab, out free))
        {
            free = new List<PoolableMonoBehaviour>();
            _free[prefab] = free;
        }

        T item;
        if (free.Count > 0)
        {
            item = (T)free[free.Count - 1];
            free.RemoveAt(free.Count - 1);
        }
        else
        {
            item = Instantiate(prefab);
            item.pool = free;
            item.transform.SetParent(transform, false);
        }

        item.Begin();
        return item;
    }
}
