/// <summary>
/// A service that receives the deep link the app was opened with.
/// </summary>
public interface IDeepLinker
{
    /// <summary>
    /// The last deep-link payload; empty until one arrives.
    /// </summary>
    string GetDeepLinkMessage();
}
