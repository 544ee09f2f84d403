/*
 * Holds the settings for one generic popup shown through the "Ui_Generic" UI. The constructor
 * takes the title and body tags, and each chained Add or Hide call stores one optional setting and
 * returns the same instance. The Has and Get pairs then report those settings to whatever builds
 * the view. Nothing is validated or rendered here, so later calls to the same setter simply
 * overwrite earlier ones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UserInterface.System;

public class GenericPopup : Popup
{
	public struct GenericPopupButtonData
	{
		public string tag;
		public System.Action callback;
		public ButtonStyle color;
	}

	private Sprite _useImage;
	private Vector2 _useImageSize;
	private GameObject _usePrefab;
	private GenericExtPrefab _useExtPrefab;
	private Vector2 _usePrefabContainerSize;
	/// <summary>
	/// Buttons are kept in the order AddButton is called, and duplicates are allowed; the capacity
	/// of 2 only presizes the list.
	/// </summary>
	private List<GenericPopupButtonData> _useButtons = new List<GenericPopupButtonData>(2);
	private string _titleTag;
	private string _bodyTag;
	private string _headerTag;
	private System.Action _closeAction;
	private bool _hideClose = false;

	protected override string UiToLoad
	{
		get { return "Ui_Generic"; }
	}

	public GenericPopup(string titleTag, string bodyTag)
	{
		_titleTag = titleTag;
		_bodyTag = bodyTag;
	}

	public GenericPopup AddImage(Sprite image)
	{
		_useImage = image;
		// The size comes from the texture's pixel dimensions, so a 256x128 texture gives (256,
		// 128); a null sprite throws here.
		_useImageSize = new Vector2(image.texture.width, image.texture.height);
		return this;
	}

	public GenericPopup AddImage(Sprite image, Vector2 size)
	{
		_useImage = image;
		_useImageSize = size;
		return this;
	}

	public GenericPopup AddHeader(string headerTag)
	{
		_headerTag = headerTag;
		return this;
	}

	public GenericPopup AddPrefab(GameObject prefab, Vector2 containerSize)
	{
		_usePrefab = prefab;
		_usePrefabContainerSize = containerSize;
		return this;
	}

	public GenericPopup AddExtPrefab(GenericExtPrefab prefab)
	{
		// A null prefab leaves any prefab set earlier in place, so HasExtPrefab keeps its previous
		// answer.
		if( prefab == null)
			return this;
		_useExtPrefab = prefab;
		return this;
	}

	public GenericPopup AddButton(string useTag, ButtonStyle useColor, System.Action useCallback = null)
	{
		// The callback defaults to null, so a button can be added with no action attached.
		_useButtons.Add(new GenericPopupButtonData(){ tag = useTag, color = useColor, callback = useCallback});
		return this;
	}

	public GenericPopup AddCloseAction(System.Action closeAction)
	{
		_closeAction = closeAction;
		return this;
	}

	public GenericPopup HideCloseButton()
	{
		_hideClose = true;
		return this;
	}


	public bool HasImage()
	{
		return (_useImage != null);
	}

	public Sprite GetImage()
	{
		return _useImage;
	}

	public Vector2 GetImageSize()
	{
		return _useImageSize;
	}

	public bool HasPrefab()
	{
		return (_usePrefab != null);
	}

	public GameObject GetPrefab()
	{
		return _usePrefab;
	}

	public Vector2 GetPrefabSize()
	{
		return _usePrefabContainerSize;
	}

	public bool HasExtPrefab()
	{
		return (_useExtPrefab != null);
	}

	public GenericExtPrefab GetExtPrefab()
	{
		return _useExtPrefab;
	}

	public string GetTitle()
	{
		return _titleTag;
	}

	public string GetBody()
	{
		return _bodyTag;
	}

	public string GetHeader()
	{
		return _headerTag;
	}

	public bool HasButtons()
	{
		return (_useButtons != null && _useButtons.Count > 0);
	}

	public List<GenericPopupButtonData> GetButtons()
	{
		return _useButtons;
	}

	public bool HasClose()
	{
		// The close button shows by default; HideCloseButton only sets the flag and nothing here
		// clears it again.
		return !_hideClose;
	}

	public bool HasCloseAction()
	{
		return (_closeAction != null);
	}

	public System.Action GetCloseAction()
	{
		return _closeAction;
	}
}
