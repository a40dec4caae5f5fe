/*
 * Logs tab of the landing basket that loads the vessel's audit logs each time the tab is selected.
 * OnSelected starts GetAuditLogsAsync without awaiting it. The load takes a new cancellation
 * token, shows busy state during the service call, and leaves AuditLogs as a list, empty when
 * there is nothing to show.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.LandingBasket
{
    public class LandingBasketLogsTabViewModel : TabItemViewModel
    {
        #region Properties
        private string _vesselId;

        /// <summary>
        /// Replaced as a whole list on each load, so Set raises the change notification.
        /// </summary>
        private List<PPMAuditLogDetail> _auditLogs;
        public List<PPMAuditLogDetail> AuditLogs
        {
            get { return _auditLogs; }
            set { Set(() => this.AuditLogs, ref _auditLogs, value); }
        }
        #endregion

        public LandingBasketLogsTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "LOGS", true)
        {
            if (IsInDesignMode) { }
        }

        public LandingBasketLogsTabViewModel(INavigationContext context, string vesselId) : base(context, "LOGS", true)
        {
            _vesselId = vesselId;
        }
       
        protected override void OnSelected()
        {
            // Started without awaiting, so selection handling returns at once.
            _ = GetAuditLogsAsync();
            base.OnSelected();
        }

        private async Task GetAuditLogsAsync()
        {
            // The previous load's token is released before a new one is taken for this call.
            ReleaseCurrentCancelationToken();

            var token = GetCurrentCancellationToken();

            AddIsBusy();

            List<PPMAuditLogDetail> result = null;
            try
            {
                // With a blank vessel ID no call is made and the tab shows an empty list.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    result = await VMService.DataService.VesselPMSService.GetLandingBasketAuditLogs(_vesselId, token);
                }
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                // Busy state is removed whether the call completes, is cancelled or throws.
                RemoveIsBusy();
            }

            // A null or empty result, including the one left by a cancellation, becomes an empty
            // list rather than null.
            if (result != null && result.Any())
            {
                AuditLogs = result;
            }
            else
            {
                AuditLogs = new List<PPMAuditLogDetail>();
            }
        }

        public override void Cleanup()
        {
            // The list is cleared and dropped so the tab holds no logs after cleanup.
            if (_auditLogs != null)
            {
                _auditLogs.Clear();
                _auditLogs = null;
            }

            base.Cleanup();
        }
    }
}
