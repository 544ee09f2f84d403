using UnityEngine;

/// <summary>
/// Receives the AppsFlyer SDK's messages (sent to this object by name) and hands them to the wrapper.
/// </summary>
public class AppsFlyerTrackerCallbacks : MonoBehaviour
{
    private AppsFlyerWrapper _wrapper;

    public void Init(AppsFlyerWrapper wrapper)
    {
        _wrapper = wrapper;
    }

    public void didReceiveConversionData(string conversionData)
    {
        _wrapper.DidReceiveConversionData(true, conversionData);
    }

    public void didReceiveConversionDataWithError(string error)
    {
        _wrapper.DidReceiveConversionData(false, error);
    }

    public void didFinishValidateReceipt(string validateResult)
    {
        _wrapper.FinishedValidateReciept(true, validateResult);
    }

    public void didFinishValidateReceiptWithError(string error)
    {
        _wrapper.FinishedValidateReciept(false, error);
    }
}
