/*
 * Loads the audit log entries for one finding of an inspection and shows them as a bindable list
 * on a tab. Refresh starts RefreshAsync and does not wait for it. RefreshAsync checks that the
 * current Parameter has both ids, marks the tab busy and takes a fresh cancellation token.
 * GetInspectionAuditLogs then builds the request and calls the inspection manager API. Cleanup
 * drops the list before the base cleanup.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Inspection.ViewModel.Start.Findings;

namespace EvraTo.Framework.Inspection.ViewModel.Start.InspectionFindings
{
    public class AddEditFindingsLogsTabViewModel : TabItemViewModel<FindingsDialogParameters>
    {
        private List<InspectionAuditLogResponse> _inspectionAuditLogs;

        public List<InspectionAuditLogResponse> InspectionAuditLogs
        {
            get => _inspectionAuditLogs;
            set => Set(() => InspectionAuditLogs, ref _inspectionAuditLogs, value);
        }

        public AddEditFindingsLogsTabViewModel(INavigationContext navigationContext) : base(navigationContext, "LOGS", true, false)
        {

        }

        public override void Refresh(FindingsDialogParameters parameter)
        {
            // The task is kept only in a local, so Refresh returns before the load ends; the load
            // reads this.Parameter, not the argument passed here.
            var task = RefreshAsync();
        }

        private async Task RefreshAsync()
        {
            // Both DefId and InspectionId must be non-blank, or nothing loads and the current list
            // stays as it is.
            if (this.Parameter != null && !string.IsNullOrWhiteSpace(this.Parameter.DefId) && !string.IsNullOrWhiteSpace(this.Parameter.InspectionId))
            {
                AddIsBusy();
                // The earlier token is released before a new one is taken, so each load runs under
                // its own token.
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                try
                {
                    await GetInspectionAuditLogs(token);
                }
                catch (System.OperationCanceledException) { }
                finally { RemoveIsBusy(); }
            }
        }

        private async Task GetInspectionAuditLogs(CancellationToken token)
        {
            List<InspectionAuditLogResponse> response = null;
            var request = new InspectionAuditLogRequest()
            {
                InspectionId = this.Parameter.InspectionId,
                FindingId = this.Parameter.DefId
            };

            try
            {
                // A cancelled call leaves response null, which the check below treats like no
                // data.
                response = await this.VMService.DataService.InspectionManagerAPI.GetInspectionAuditLogs(request, token);
            }
            catch (System.OperationCanceledException) { }

            // A null or empty response leaves InspectionAuditLogs unchanged, so an empty result
            // never clears a list already shown.
            if (response != null && response.Any())
            {
                this.InspectionAuditLogs = response.ToList();
            }
        }

        public override void Cleanup()
        {
            if (this._inspectionAuditLogs != null)
            {
                // Clears the backing field directly, so no change goes through the property
                // setter.
                this._inspectionAuditLogs = null;
            }
            base.Cleanup();
        }
    }
}
