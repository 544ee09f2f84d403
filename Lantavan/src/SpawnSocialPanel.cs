using UnityEngine;

/// <summary>
/// Places the social panel on the win popup.
/// </summary>
public class SpawnSocialPanel : MonoBehaviour
{
    [SerializeField]
    private GameObject _panelPrefab;

    private SocialPanel _panel;

    /// <summary>
    /// Creates the panel under this object; null when there is no panel prefab.
    /// </summary>
    public SocialPanel SpawnPanel()
    {
        if (_panelPrefab == null)
        {
            return null;
        }

        GameObject spawn = Instantiate(_panelPrefab);
        spawn.transform.SetParent(transform, false);
        _panel = spawn.GetComponent<SocialPanel>();
        return _panel;
    }

    /// <summary>
    /// Moves the panel into the place of the hidden ad offer.
    /// </summary>
    public void Reposition()
    {
        if (_panel == null)
        {
            return;
        }
        _panel.transform.localPosition = Vector3.zero;
    }
}
