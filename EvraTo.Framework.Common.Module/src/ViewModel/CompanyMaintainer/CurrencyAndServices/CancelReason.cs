/*
 * Wraps one settable string, Service, as a plain data object.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.CurrencyAndServices
{
    public class CancelReason
    {
        public string Service { get; set; }
    }
}
