/*
 * Paged list of HOB invoice group audit log entries for one customer within one company. With
 * AutoPage on, the base collection calls GetItems for each page. GetItems sends the page request
 * with the coy, customer company and customer coy ids, and wraps each returned entry in a detail
 * view model.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.AccountGroupMaintainer
{
    public class EntityHOBInvoiceGroupLogsCollectionViewModel : Framework.Common.ViewModel.BaseScrollCollection<EntityHOBInvoiceGroupAuditLogsDetailViewModel>
    {

        private string _coyId;
        private string _custCmpId;
        private string _custCoyId;

        /// <summary>
        /// The filter ids are fixed here and go unchanged into every page request.
        /// </summary>
        public EntityHOBInvoiceGroupLogsCollectionViewModel(INavigationContext navigationContext, string coyId, string custCmpId,  string custCoyId)
            : base(navigationContext, false)
        {
            // AutoPage set to true makes the base collection fetch further pages on its own.
            AutoPage = true;

            _coyId = coyId;
            _custCmpId = custCmpId;
            _custCoyId = custCoyId;
        }

        protected override async Task<ScrollResult<List<EntityHOBInvoiceGroupAuditLogsDetailViewModel>>> GetItems(PagedRequest request, System.Threading.CancellationToken token)
        {
            // Without a coy id no call is made and an empty page is returned.
            if (!string.IsNullOrEmpty(_coyId))
            {
            
                PagedResponse<List<Framework.Common.Model.Accounts.EntityHOBInvoiceGroupAuditLogsDetail>> result = null;
                AddIsBusy();
                try
                {
                    // The base PagedRequest carries the page number and size; the second object
                    // carries the filter.
                    result = await VMService.DataService.AccountsServiceCoreAPI.GetEntityHOBInvoiceGroupAuditLogs(new Framework.Common.Model.Common.CorePagedRequest<Framework.Common.Model.Accounts.GetHOBGroupAuditLogsPagedRequest>(request,
                        new Framework.Common.Model.Accounts.GetHOBGroupAuditLogsPagedRequest()
                        {
                            CoyId = _coyId,
                            CustomerCmpId = _custCmpId,
                            CustomerCoyId = _custCoyId
                        }), token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled call leaves result null, so the empty page below is returned
                // instead.
                if (result != null && result.Result != null)
                {
                    var data = result.Result.Select(x => new EntityHOBInvoiceGroupAuditLogsDetailViewModel(x, NavigationContext)).ToList();
                    // The server's paging totals are passed through, so the base collection knows
                    // how many pages remain.
                    return new ScrollResult<List<EntityHOBInvoiceGroupAuditLogsDetailViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }

            return ScrollResult<List<EntityHOBInvoiceGroupAuditLogsDetailViewModel>>.EmptyResult();
        }
    }
}
