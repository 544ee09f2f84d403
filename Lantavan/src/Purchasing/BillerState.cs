namespace Purchasing
{
    /// <summary>
    /// How the billing backend's initialisation ended.
    /// </summary>
    public enum BillerState
    {
        Ready,
        Failed
    }
}
