/*
 * Shows the audit log of office key stakeholders for one company in a tab. Refresh stores the
 * company id of the selected response and starts a load without waiting for it. The load swaps in
 * a fresh cancellation token, marks the view busy, and assigns the service result to
 * OfficeStakeholderAuditLogs, which raises change notification. Cancellation is caught in both the
 * load and its wrapper, and a cancelled load leaves the previous logs in place.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.OfficeStakeholdersSetup;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.OfficeStakeholdersSetup;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel.OfficeStakeholdersSetup
{
    /// <summary>
    /// View model representing the tab for displaying stakeholders' log information.
    /// </summary>
    public class StakeholdersLogsTabViewModel : TabItemViewModel<OfficeStakeholdersSetupResponseViewModel>
    {
        private List<OfficeKeyStakeholderAuditLog> _officeStakeholderAuditLogs;

        /// <summary>
        /// Gets or sets the list of office stakeholder audit logs.
        /// </summary>
        public List<OfficeKeyStakeholderAuditLog> OfficeStakeholderAuditLogs
        {
            get => _officeStakeholderAuditLogs;
            set => Set(() => OfficeStakeholderAuditLogs, ref _officeStakeholderAuditLogs, value);
        }

        /// <summary>
        /// Company id from the last non-null Refresh parameter; the service call reads it when the
        /// load runs.
        /// </summary>
        string _cmpId;

        #region Constructors
        public StakeholdersLogsTabViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext) : base(navigationContext, "LOGS", true, false)
        { }
        #endregion

        /// <summary>
        /// Refreshes the view model with the provided parameter.
        /// </summary>
        /// <param name="parameter">The parameter containing data for refreshing.</param>
        public override void Refresh(OfficeStakeholdersSetupResponseViewModel parameter)
        {
            // A null parameter is ignored, so the tab keeps its last company and logs.
            if (parameter != null)
            {
                _cmpId = parameter.CompanyId;
                // Not awaited: Refresh returns at once and the load finishes in the background.
                RefreshAsync();
            }
        }

        private async Task RefreshAsync()
        {
            AddIsBusy();
            // The token of any earlier load is released before a new one is taken, so each load
            // runs with its own token.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            try
            {
                await GetOfficeKeyUsersAuditLogsByCmpId(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Busy is cleared in finally, so it is undone even on cancellation or error.
                RemoveIsBusy();
            }
        }

        private async Task GetOfficeKeyUsersAuditLogsByCmpId(System.Threading.CancellationToken token)
        {
            try
            {
                OfficeStakeholderAuditLogs = await VMService.DataService.MaintainerService.GetOfficeKeyUsersAuditLogsByCmpId(_cmpId, token);
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Cleans up the resources used by the view model.
        /// </summary>
        public override void Cleanup()
        {
            if (_officeStakeholderAuditLogs != null)
            {
                _officeStakeholderAuditLogs = null;
            }
            base.Cleanup();
        }
    }
}
