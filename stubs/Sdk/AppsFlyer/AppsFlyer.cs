// Stand-in for the AppsFlyer SDK (global AppsFlyer class): each call is logged as "AppsFlyer <call> <args>"; its services refuse.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Attribution tracking. Each call becomes one line on standard output, <c>AppsFlyer &lt;call&gt; &lt;args&gt;</c>.
/// Conversion data and receipt validation answer through the named callback object's failure method, the way
/// the native SDK messages it: no attribution is known and no receipt is confirmed.
/// </summary>
public static class AppsFlyer
{
    #region Variables

    private static string _validateObject;
    private static string _validateFailedMethod;

    #endregion

    #region Setup

    /// <summary>
    /// Sets the developer key.
    /// </summary>
    public static void setAppsFlyerKey(string key)
    {
        Send("setAppsFlyerKey", key);
    }

    /// <summary>
    /// Sets the app id.
    /// </summary>
    public static void setAppID(string appId)
    {
        Send("setAppID", appId);
    }

    /// <summary>
    /// Turns the SDK's own logging on or off.
    /// </summary>
    public static void setIsDebug(bool shouldEnable)
    {
        Send("setIsDebug", shouldEnable);
    }

    /// <summary>
    /// Sets the push project number.
    /// </summary>
    public static void setGCMProjectNumber(string googleGCMNumber)
    {
        Send("setGCMProjectNumber", googleGCMNumber);
    }

    /// <summary>
    /// Sets the player's own id.
    /// </summary>
    public static void setCustomerUserID(string id)
    {
        Send("setCustomerUserID", id);
    }

    #endregion

    #region Tracking

    /// <summary>
    /// Tracks an event with its values.
    /// </summary>
    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        List<string> values = new List<string>();
        foreach (KeyValuePair<string, string> pair in eventValues)
        {
            values.Add(pair.Key + "=" + pair.Value);
        }
        Send("trackRichEvent", eventName, string.Join(" ", values));
    }

    #endregion

    #region Callbacks

    /// <summary>
    /// Asks for the install's conversion data; answered at once through the failure method of the named object.
    /// </summary>
    public static void loadConversionData(string callbackObject, string callbackMethod, string callbackFailedMethod)
    {
        Send("loadConversionData", callbackObject);
        Answer(callbackObject, callbackFailedMethod, "No conversion data available");
    }

    /// <summary>
    /// Names the object and methods that receipt validation answers.
    /// </summary>
    public static void createValidateInAppListener(string aObject, string callbackMethod, string callbackFailedMethod)
    {
        Send("createValidateInAppListener", aObject);
        _validateObject = aObject;
        _validateFailedMethod = callbackFailedMethod;
    }

    /// <summary>
    /// Sends a receipt to the validation service; the service refuses, through the listener's failure method.
    /// </summary>
    public static void validateReceipt(string publicKey, string purchaseData, string signature, string price, string currency, Dictionary<string, string> extraParams)
    {
        Send("validateReceipt", publicKey, price, currency);
        if (_validateObject != null)
        {
            Answer(_validateObject, _validateFailedMethod, "Receipt validation failed");
        }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Writes the line for one call.
    /// </summary>
    private static void Send(string call, params object[] args)
    {
        Console.WriteLine(("AppsFlyer " + call + " " + string.Join(" ", args)).TrimEnd());
    }

    /// <summary>
    /// Calls the method with this name and one string parameter on the components of the live object with this
    /// name, as the native SDK's message does.
    /// </summary>
    private static void Answer(string objectName, string methodName, string message)
    {
        GameObject target = GameObject.Find(objectName);
        if (target == null)
        {
            return;
        }
        foreach (MonoBehaviour component in target.GetComponentsInChildren<MonoBehaviour>())
        {
            if (component.gameObject != target)
            {
                continue;
            }
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(string) }, null);
            if (method != null)
            {
                method.Invoke(component, new object[] { message });
            }
        }
    }

    #endregion
}
