namespace Purchasing
{
    /// <summary>
    /// Order of a product list: as created, or by the number at the end of the id (the pack size).
    /// </summary>
    public enum SortMode
    {
        None,
        Numerical
    }
}
