/*
 * Loads one user's audit event log a page at a time for a scrolling list. GetItems sends the page
 * request with the stored user id to the shared data API. It wraps each returned UserAuditEventLog
 * in a UserAuditEventLogViewModel and passes the server's paging totals back in a ScrollResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Security;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Security;

namespace EvraTo.Framework.Security.ViewModel.AddEditUser
{
    public class AddEditUserLogsScrollCollectionViewModel : BaseScrollCollection<UserAuditEventLogViewModel>
    {
        /// <summary>
        /// Fixed at construction, and every page request is filtered by this id.
        /// </summary>
        private string _userId;

        public AddEditUserLogsScrollCollectionViewModel(INavigationContext navigationContext,
            string userId) : base(navigationContext, false)
        {
            this._userId = userId;
            this.AutoPage = true;
        }

        protected override async Task<ScrollResult<List<UserAuditEventLogViewModel>>> GetItems(
            DataServices.Shared.Contracts.PagedRequest request,
            CancellationToken token)
        {
            DataServices.Shared.PagedResponse<List<UserAuditEventLog>> auditLogs = null;

            // The busy marker is paired with RemoveIsBusy in the finally block, so it is released
            // whether the call succeeds, is cancelled or throws.
            this.AddIsBusy();

            try
            {
                auditLogs = await this
                    .VMService
                    .DataService
                    .SSSharedAPI
                    .GetUserAuditLogsPaged(new GetUserAuditLogsPagedRequest()
                    {
                        UserId = this._userId,
                        PagedRequest = request
                    }, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }

            // A cancelled request leaves auditLogs null, and a response with no Result list is
            // handled the same way, so both give an empty page rather than an error; other
            // exceptions propagate after the busy marker is removed.
            if (auditLogs?.Result != null)
            {
                var data = auditLogs
                    .Result
                    .Select(x => new UserAuditEventLogViewModel(x, this.NavigationContext)).ToList();

                return new ScrollResult<List<UserAuditEventLogViewModel>>(
                    data,
                    auditLogs.TotalPages,
                    auditLogs.TotalRecords,
                    auditLogs.PageSize,
                    auditLogs.PageNumber);
            }

            return ScrollResult<List<UserAuditEventLogViewModel>>.EmptyResult();
        }
    }
}
