// Stand-in for UnityEngine.Purchasing.Extension.IPurchasingModule: a store module given to the configuration.
namespace UnityEngine.Purchasing.Extension
{
    /// <summary>
    /// A store module.
    /// </summary>
    public interface IPurchasingModule
    {
    }
}
