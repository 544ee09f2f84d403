/// <summary>
/// A receipt check's verdict. The names go into analytics event names, e.g. "Purchase:Appsflyer:Unconfirmed".
/// </summary>
public enum PurchaseIntegrity
{
    Confirmed,
    Unconfirmed
}
