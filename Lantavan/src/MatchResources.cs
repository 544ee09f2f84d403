using UnityEngine;

/// <summary>
/// The match's resource registry. The resource components live on one object made from the
/// "MatchResources" prefab the first time any of them is asked for.
/// </summary>
public static class MatchResources
{
    private const string _RESOURCE = "MatchResources";

    private static GameObject _resources;

    public static ChipResources Chips
    {
        get { return Get<ChipResources>(); }
    }

    public static ItemResources Item
    {
        get { return Get<ItemResources>(); }
    }

    public static EffectResources Effect
    {
        get { return Get<EffectResources>(); }
    }

    private static T Get<T>() where T : Component
    {
        if (_resources == null)
        {
            _resources = Object.Instantiate(Resources.Load<GameObject>(_RESOURCE));
            Object.DontDestroyOnLoad(_resources);
        }
        return _resources.GetComponent<T>();
    }
}
