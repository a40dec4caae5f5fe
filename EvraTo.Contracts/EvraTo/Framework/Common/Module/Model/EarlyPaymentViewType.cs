namespace EvraTo.Framework.Common.Module.Model
{
    /// <summary>
    /// Which side of a company's early payment discounts a dialog shows.
    /// </summary>
    public enum EarlyPaymentViewType
    {
        All,
        Client,
        Supplier
    }
}
