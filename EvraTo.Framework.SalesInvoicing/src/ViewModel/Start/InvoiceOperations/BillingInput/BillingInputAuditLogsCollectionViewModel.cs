/*
 * Pages through billing audit log entries for one supplier company and, optionally, one customer,
 * with automatic paging turned on. Each page request combines the base's paging data with the
 * company and customer filters, goes to the accounts service, and has each returned entry wrapped
 * in a row view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.BillingInput
{
    public class BillingInputAuditLogsCollectionViewModel: BaseScrollCollection<EntityHOBInvoiceGroupAuditLogsDetailViewModel>
    {
        private string _coyId;
        private string _custCmpId;
        private string _custCoyId;
        /// <summary>
        /// The ids stay fixed for the life of the collection and filter every page request.
        /// </summary>
        public BillingInputAuditLogsCollectionViewModel(INavigationContext navigationContext, string coyId, string custCmpId, string custCoyId) : base(navigationContext, false)
        {
            AutoPage = true;
            _coyId = coyId;
            _custCmpId = custCmpId;
            _custCoyId = custCoyId;

        }
        /// <summary>
        /// With no company id, no request is made and an empty result is returned. A cancelled
        /// request leaves result null, which also yields the empty result. Otherwise the entries
        /// are mapped, and the service's total pages, total records, page size and page number are
        /// passed through for paging.
        /// </summary>
        protected override async Task<Common.ViewModel.ScrollResult<List<EntityHOBInvoiceGroupAuditLogsDetailViewModel>>> GetItems(DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            if (!string.IsNullOrEmpty(_coyId))
            {
                DataServices.Shared.PagedResponse<List<EntityHOBInvoiceGroupAuditLogsDetail>> result = null;

                AddIsBusy();
                try
                {
                    result = await VMService.DataService.AccountsServiceCoreAPI.GetEntityHOBBillingDetailAuditLogs(
                                            new CorePagedRequest<Common.Model.Finance.RNRAndHOBDetailsPagedRequest>(request, 
                                                    new Common.Model.Finance.RNRAndHOBDetailsPagedRequest{ CoyId = _coyId, CustomerCompId = _custCmpId, CustomerCoyId = _custCoyId }),token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (result != null && result.Result != null)
                {
                    var data = result.Result
                            .Select(x => new EntityHOBInvoiceGroupAuditLogsDetailViewModel(x, NavigationContext))
                            .ToList();

                    return new ScrollResult<List<EntityHOBInvoiceGroupAuditLogsDetailViewModel>>(data,
                        result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }

            return ScrollResult<List<EntityHOBInvoiceGroupAuditLogsDetailViewModel>>.EmptyResult();
        }
    }
}
