using UnityEngine;
using UnityEngine.UI;
using LANTAVAN.Localization;

/// <summary>
/// Control of Ui_Generic: shows what the GenericPopup builder holds (title, body, header, image, prefab,
/// extension prefab) and one button per added button, named after its text key. A button runs its
/// callback and closes the popup; Close runs the close action.
/// </summary>
public class GenericPopupControl : AnimatedPopupControl
{
    [SerializeField]
    private Text _titleText;

    [SerializeField]
    private Text _bodyText;

    [SerializeField]
    private Text _headerText;

    [SerializeField]
    private Image _image;

    [SerializeField]
    private RectTransform _content;

    [SerializeField]
    private RectTransform _buttons;

    [SerializeField]
    private GameObject _closeButton;

    private GenericExtPrefab _extPrefab;

    private bool _closed;

    public override void BeginPopup()
    {
        base.BeginPopup();

        GenericPopup popup = GetPopup<GenericPopup>();
        _titleText.text = LocalizationMediator.Localize(popup.GetTitle());
        // A body that is no text key (ProductList and WinControl pass text already formatted) shows as it is.
        string body = LocalizationMediator.Localize(popup.GetBody());
        _bodyText.text = string.IsNullOrEmpty(body) ? popup.GetBody() : body;
        _headerText.text = popup.GetHeader() != null ? LocalizationMediator.Localize(popup.GetHeader()) : string.Empty;

        _image.gameObject.SetActive(popup.HasImage());
        if (popup.HasImage())
        {
            _image.sprite = popup.GetImage();
        }

        if (popup.HasPrefab())
        {
            Instantiate(popup.GetPrefab()).transform.SetParent(_content, false);
        }

        if (popup.HasExtPrefab())
        {
            _extPrefab = Instantiate(popup.GetExtPrefab());
            _extPrefab.transform.SetParent(_content, false);
            _extPrefab.TriggerOpen();
        }

        foreach (GenericPopup.GenericPopupButtonData button in popup.GetButtons())
        {
            System.Action callback = button.callback;
            PopupButton.Create(_buttons, button.tag, LocalizationMediator.Localize(button.tag), () =>
            {
                if (callback != null)
                {
                    callback();
                }
                Close();
            });
        }

        _closeButton.SetActive(popup.HasClose());
    }

    public override void Close()
    {
        if (_closed)
        {
            return;
        }
        _closed = true;

        GenericPopup popup = GetPopup<GenericPopup>();
        if (popup.HasCloseAction())
        {
            popup.GetCloseAction()();
        }
        if (_extPrefab != null)
        {
            _extPrefab.TriggerClose();
        }
        base.Close();
    }
}
