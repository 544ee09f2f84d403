using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Purchasing;

/// <summary>
/// One unlocked celebrity on the restaurant's celebrity wall: its name, its handle, the items it wants and
/// whether it visits today.
/// </summary>
public class CelebrityPanel : MonoBehaviour
{
    [SerializeField]
    private Text _nameText;

    [SerializeField]
    private Text _handleText;

    [SerializeField]
    private Text _itemsText;

    [SerializeField]
    private GameObject _visitingToday;

    public void Init(Celebrity celebrity, bool visitingToday)
    {
        _nameText.text = celebrity.GetLocalName();
        _handleText.text = celebrity.GetLocalHandle();

        List<string> items = new List<string>();
        for (int i = 0; i < celebrity.requirements.Count; i++)
        {
            items.Add(ProductList.GetProduct(celebrity.requirements[i].targetItem).GetDisplayName());
        }
        _itemsText.text = string.Join(", ", items.ToArray());

        _visitingToday.SetActive(visitingToday);
    }
}
