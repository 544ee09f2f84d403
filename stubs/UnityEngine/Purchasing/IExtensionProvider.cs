// Stand-in for UnityEngine.Purchasing.IExtensionProvider: the store-specific extras (none here).
namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Store-specific extensions; the billing stand-in has none.
    /// </summary>
    public interface IExtensionProvider
    {
    }
}
