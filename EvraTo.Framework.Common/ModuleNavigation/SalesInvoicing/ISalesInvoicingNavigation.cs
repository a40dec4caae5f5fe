namespace EvraTo.Framework.Common.ModuleNavigation.SalesInvoicing
{
    /// <summary>
    /// Opens the views of the SalesInvoicing area.
    /// </summary>
    public partial interface ISalesInvoicingNavigation
    {
    }
}
