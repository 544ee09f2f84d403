/*
 * Routes localization lookups to a swappable implementation.
 */
namespace LANTAVAN.Localization
{
    public static class LocalizationMediator
    {
        public static ILocalize Active = new I2Wrapper();

        public static string Localize(string key)
        {
            // If Active is null, the key is returned unchanged.
            return (Active != null) ? Active.Localize(key) : key;
        }
    }
}
