namespace LANTAVAN.Localization
{
    /// <summary>
    /// A text lookup: the text of a key in the current language.
    /// </summary>
    public interface ILocalize
    {
        string Localize(string key);
    }
}
