using UnityEngine;
using UnityEngine.UI;
using Purchasing;

/// <summary>
/// The deal icon: shows a deal and opens its purchase confirmation when tapped.
/// </summary>
public class DealPanel : MonoBehaviour
{
    [SerializeField]
    private Text _nameText;

    private GroupedProduct _deal;

    public void Init(GroupedProduct deal)
    {
        _deal = deal;
        _nameText.text = deal.GetDisplayName();
    }

    public void TapDeal()
    {
        UserInterface.System.PopupMachine.Spawn(new DealConfirmationPopup(_deal), true);
    }
}
