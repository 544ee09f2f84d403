/// <summary>
/// The deep link the app was opened with, as AppsFlyer reports it.
/// </summary>
public static class DeepLinkMediator
{
    /// <summary>
    /// The last deep-link payload; empty until one arrives.
    /// </summary>
    public static string GetDeepLinkMessage()
    {
        IDeepLinker linker = AppsFlyerWrapper.GetInstance();
        return linker.GetDeepLinkMessage();
    }
}
