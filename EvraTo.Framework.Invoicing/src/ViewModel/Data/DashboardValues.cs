/*
 * Holds relative paths to dashboard XML files, resolved against the current working directory.
 */
namespace EvraTo.Framework.Invoicing.ViewModel.Data
{
   public static  class DashboardValues
    {
        public const string DshbDisputedInvoices = ".\\Dashboards\\DsbhDisputedIncoice.xml";
        public const string DsbhPurchasingInvoiceAnalysis = ".\\Dashboards\\DsbhPurchasingInvoiceAnalysis.xml";
   }
}
