/*
 * Holds the close callback and company id that CompanyMaintainerCommonAddEditServiceViewModel
 * copies; that view model calls the callback with itself when closed.
 */
using System;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.CurrencyAndServices
{
    public partial class CompanyMaintainerCommonServicesParameters
    {
        public CompanyMaintainerCommonServicesParameters(Action<object> closeAction, string companyId)
        {
            CloseAction = closeAction;
            CompanyId = companyId;
        }

        public Action<object> CloseAction { get; set; }

        public string CompanyId { get; set; }
    }
}
