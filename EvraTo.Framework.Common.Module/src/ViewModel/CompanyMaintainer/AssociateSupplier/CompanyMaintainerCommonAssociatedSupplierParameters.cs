/*
 * Carries the close callback and the company id, which the new-supplier dialog's constructor
 * copies into its own fields; both can be reassigned after construction.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.AssociateSupplier
{
    public partial class CompanyMaintainerCommonAssociatedSupplierParameters
    {
        public CompanyMaintainerCommonAssociatedSupplierParameters(
            System.Action<object> closeAction,
            string companyId)
        {
            CloseAction = closeAction;
            CompanyId = companyId;
        }

        public Action<object> CloseAction { get; set; }

        public string CompanyId { get; set; }
    }
}
