/*
 * Holds a close callback and a company id; the constructor sets both, and both can be changed
 * afterwards through their public setters.
 */
using System;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.CurrencyAndServices
{
    public partial class CompanyMaintainerCommonCommoditiesParameters
    {
        public CompanyMaintainerCommonCommoditiesParameters(Action<object> closeAction, string companyId)
        {
            CloseAction = closeAction;
            CompanyId = companyId;
        }

        public Action<object> CloseAction { get; set; }

        public string CompanyId { get; set; }
    }
}
