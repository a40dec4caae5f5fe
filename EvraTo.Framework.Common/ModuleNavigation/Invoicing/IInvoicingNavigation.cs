namespace EvraTo.Framework.Common.ModuleNavigation.Invoicing
{
    /// <summary>
    /// Opens the views of the Invoicing area.
    /// </summary>
    public partial interface IInvoicingNavigation
    {
    }
}
