using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityARInvoiceDetails
{
    /// <summary>
    /// Represents Audit logs collection along with their filter
    /// </summary>
    public class EntityARAuditCollectionViewModel : BaseScrollCollection<InvoiceAuditLogDetailViewModel>
    {
        /// <summary>
        /// Company ID fixed at construction; every page request is scoped to this company.
        /// </summary>
        private string _coyId;

        /// <summary>
        /// Voucher number fixed at construction; together with the company ID it selects the
        /// invoice whose audit log is paged.
        /// </summary>
        private string _voucherNo;

        /// <summary>
        /// Initializes <see cref="EntityARAuditCollectionViewModel">Audit logs collection</see>
        /// </summary>
        /// <param name="context">Navigation Context</param>
        /// <param name="coyId">Company ID to get the Audit logs</param>
        /// <param name="voucherNo">Voucher Number  to get the Audit logs</param>
        public EntityARAuditCollectionViewModel(INavigationContext context, string coyId, string voucherNo) : base(context, false)
        {
            _coyId = coyId;
            _voucherNo = voucherNo;
            // Lets the base collection request further pages on its own as the user scrolls,
            // rather than loading everything at once.
            this.AutoPage = true;
        }

        /// <summary>
        /// Gets the Audit Logs list based on paged request for the selected entry of Invoice 
        /// </summary>
        /// <param name="request">Paged server request</param>
        /// <param name="token">Cancellation token</param>
        /// <returns>List of audit logs</returns>
        protected override async Task<ScrollResult<List<InvoiceAuditLogDetailViewModel>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            try
            {
                // Without both keys no server call is made and the method falls through to an
                // empty result, so a blank company or voucher yields an empty grid.
                if (!string.IsNullOrWhiteSpace(_coyId) && !string.IsNullOrWhiteSpace(_voucherNo))
                {
                    var accounts = await this.VMService.DataService.AccountsServiceCoreAPI.GetEntityARInvoiceAuditLogsPaged(new Framework.Common.Model.Common.CorePagedRequest<GetEntityARInvoiceAuditLogsRequest>(request, new GetEntityARInvoiceAuditLogsRequest() { CoyId = _coyId, Voucher = _voucherNo }), token);

                    // A null response or null result page is treated like no data and also ends in
                    // the empty result below.
                    if (accounts != null && accounts.Result != null)
                    {
                        List<InvoiceAuditLogDetailViewModel> items = accounts.Result.Select(x => new InvoiceAuditLogDetailViewModel(x, this.NavigationContext)).ToList();
                        // Paging metadata is passed back as the server reports it, so the base
                        // class can tell when all pages are loaded.
                        return new ScrollResult<List<InvoiceAuditLogDetailViewModel>>(items, accounts.TotalPages, accounts.TotalRecords, accounts.PageSize, accounts.PageNumber);
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }

            // Reached on cancellation, missing keys or no result; callers always get a result
            // object, never null.
            return ScrollResult<List<InvoiceAuditLogDetailViewModel>>.EmptyResult();
        }

        public string CoyId
        {
            get { return _coyId; }
            set
            {
                _coyId = value;
                RaisePropertyChanged(() => CoyId);
            }
        }
    }
}
