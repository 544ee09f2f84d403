using LANTAVAN.Localization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///  On restaurant loading each category will spawn a button that uses this script
/// </summary>
public class RestaurantCategoryButton : MonoBehaviour
{
    // Holds the category information
    private RestaurantCategory _category;
    // The image at the top of the button
    public Image highlight;

    private UserInterface.States.RestaurantControl _control;

    /// <summary>
    /// Shared by all buttons so selecting one can switch off the previous highlight.
    /// </summary>
    private static RestaurantCategoryButton _currentlySelected;
    public Image categoryImage;
    public Text categoryText;

    private Animator _animator;

    /// <summary>
    ///  When loaded initialise information
    /// </summary>
    /// <param name="category">The category this button will display</param>
    public void InitialiseButton(RestaurantCategory category, UserInterface.States.RestaurantControl control) {
        _animator = gameObject.GetComponent<Animator>();

        _category = category;
        _control = control;
        // Icon sprites are loaded by name, so a resource named "CatIcon_" plus the category name
        // must exist.
        categoryImage.sprite = Resources.Load<Sprite>("CatIcon_" + category.name);
        categoryText.text = category.GetLocalizedName();

        UpdateTracker();
    }

    /// <summary>
    /// Pass false for selections made by code so the tap sound only plays for real presses.
    /// </summary>
    public void SelectCategory(bool pressed = true)
    {
        // Make sure button exists
        if (_currentlySelected != null)
        {
            // Turn currently highlighted button off
            _currentlySelected.Highlight(false);
        }

        // This button is now highlighted
        Highlight(true);

        // Animation
        _animator.SetTrigger("Pressed");

        // Setting this button to the currently selected category button
        _currentlySelected = this;
        // Tell restaurant to update its item list
        _control.PopulateItemList(_category);

        if(pressed)
            AudioController.Instance.PlaySound("UI_Pop", 1F, false, .1F, 0F, 1F, false, false, .2F);
    }

    public void Pressed()
    {
        SelectCategory();
    }

    public void Highlight(bool on)
    {
        highlight.enabled = on;
    }

    /// <summary>
    /// Remembers the button for the "Table" category; with several buttons of that name, the last
    /// one initialised wins.
    /// </summary>
    static RestaurantCategoryButton _tutorialTracker;
    private void UpdateTracker()
    {
        if (_category.name == "Table")
        {
            _tutorialTracker = this;
        }
    }
    
    public static RestaurantCategoryButton GetTutorialTracked()
    {
        return _tutorialTracker;
    }

    public static RestaurantCategoryButton GetCurrentlySelected()
    {
        return _currentlySelected;
    }
}
