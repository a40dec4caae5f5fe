/*
 * Shows the audit log entries for one cash account approval header. Refresh releases the current
 * cancellation token and reads the header id, vessel id and title from a parameter dictionary.
 * When both ids are present, it loads the matching logs from the onboard crew service. Numeric old
 * and new values are reformatted with thousands separators and two decimals before each entry is
 * wrapped in a view model. The ids are kept in fields, so a later Refresh whose dictionary lacks a
 * key reuses the earlier value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Communication.ShipSure.Exception;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.VesselCashAccountOverview
{
    public class CashAccountApprovedLogDetailsViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Approval header id, sent to the service as a one-element list.
        /// </summary>
        private string _oahId;
        private string _vesselId;
        private List<OBAuditLogDetailViewModel> _cashAccountApprovedLogList;
        public List<OBAuditLogDetailViewModel> CashAccountApprovedLogList
        {
            get => _cashAccountApprovedLogList;
            set => Set(() => CashAccountApprovedLogList, ref _cashAccountApprovedLogList, value);
        }

        public CashAccountApprovedLogDetailsViewModel() : base("Cash Account Approved Logs",
            "Cash Account Approved Logs")
        {
        }

        protected override async void Refresh(object parameter)
        {
            ReleaseCurrentCancelationToken();

            if (parameter is Dictionary<string, object> RequestParameter)
            {
                if (RequestParameter.ContainsKey("SelectedAccountDetails"))
                {
                    // A value that is not a string becomes null here, which then stops the load at
                    // the check below.
                    _oahId = RequestParameter["SelectedAccountDetails"] as string;
                }
                if (RequestParameter.ContainsKey("VesselId"))
                {
                    _vesselId = RequestParameter["VesselId"] as string;
                }
                if (RequestParameter.ContainsKey("Title"))
                {
                    Title = RequestParameter["Title"] as string;
                }
            }

            // Both ids are required; otherwise the current list is left untouched.
            if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_oahId))
            {
                await GetCashAccountApprovedLogsDetails(CreateCurrentCancelationToken());
            }
        }

        /// <summary>
        /// Clears the Previous CashAccountLogList
        /// </summary>
        private void ResetLogList()
        {
            //Clear the Cash Transaction Log List
            if (CashAccountApprovedLogList != null) {
                // Clearing and then nulling empties the displayed list while the new request is
                // running.
                CashAccountApprovedLogList.Clear();
                CashAccountApprovedLogList = null;
            }
        }
        /// <summary>
        /// To get the Approved Cash Account Log details
        /// </summary>
        private async Task GetCashAccountApprovedLogsDetails(CancellationToken token)
        {
            List<OBAuditLogDetail> logList = null;
            //Clear the list before each iteration
            ResetLogList();

            // Paired with RemoveIsBusy in the finally block, so the busy state ends even if the
            // call fails or is cancelled.
            AddIsBusy();
            try
            {
                var request = new GetOBAuditLogByIdRequest
                {
                    OahId = new List<string> { _oahId},
                    SourceTable = CrewOnboardAuditLogTable.CashAccountApprovalHeader,
                    VesselId = _vesselId
                };
                // On cancellation logList stays null and the list stays empty; other exceptions
                // pass on after the finally block.
                logList = await VMService.DataService.VesselOnboardCrewService.GetOBAuditLogById(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (logList != null && logList.Any())
            {
                // Only entries with an old or new value are reformatted; the rest keep their text
                // and still appear in the final list.
                logList.Where(log => !string.IsNullOrWhiteSpace(log.NewValue) || !string.IsNullOrWhiteSpace(log.OldValue)).ToList().ForEach(log =>
                 {
                     double output = 0;
                     // Parsing and formatting use the current culture, e.g. "1234.5" becomes
                     // "1,234.50" under an English culture; non-numeric text is left as it is.
                     if (!string.IsNullOrWhiteSpace(log.NewValue) && double.TryParse(log.NewValue, out output))
                     {
                         log.NewValue = string.Format("{0:#,##0.00}", output);
                     }

                     if (!string.IsNullOrWhiteSpace(log.OldValue) && double.TryParse(log.OldValue, out output))
                     {
                         log.OldValue = string.Format("{0:#,##0.00}", output);
                     }
                 });
                // Every returned entry is wrapped, not just the reformatted ones.
                CashAccountApprovedLogList = logList.Select(x => new OBAuditLogDetailViewModel(x, NavigationContext)).ToList();
            }
        }

        /// <summary>
        /// Cleanup empties and releases the list before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (CashAccountApprovedLogList != null)
            {
                CashAccountApprovedLogList.Clear();
                CashAccountApprovedLogList = null;
            }
            base.Cleanup();
        }
    }
}
