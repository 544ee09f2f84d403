// Stand-in for UnityEngine.Purchasing.InitializationFailureReason: why the store could not start.
namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Why the store could not start (the billing stand-in always starts).
    /// </summary>
    public enum InitializationFailureReason
    {
    }
}
