/*
 * View model for a dialog that requests a monthly payroll analysis report for one or more chosen
 * clients, shown by their vessel names. Refresh sets up the client lookup, the chosen-client list
 * and the validation rules, and it subscribes to queue notifications. Picking a client in the
 * lookup adds it to the list, and choosing a date snaps it to the last minute of its month.
 * PrintAsync sends the batch request and stores the returned batch id. ReportCreated later opens
 * the file whose response id matches that stored id.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Lookups;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Reports
{
    public class PayrollMonthAnalysisDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        private PayrollClientLookupControlViewModel _clientLookup;
        private SpecialisedObservableCollection<PayrollClientLookupResponseViewModel> _selectedClientList;
        private bool _isPdfFormat;
        /// <summary>
        /// Derived only in OnDateChanged. It is not bound to the view, so it always follows the
        /// last FromDate that had a value.
        /// </summary>
        private DateTime _toDate;
        private DateTime? _fromDate;
        private string _selectedClientId;
        /// <summary>
        /// Links a print request to its later queue notification. It is null before a print, while
        /// one is being sent, and after a cancelled or empty response.
        /// </summary>
        private string _reportRequestId;
        private RelayCommand _printCommand;
        private RelayCommand<string> _removeSelectedClientCommand;

        #endregion

        #region Properties

        public PayrollClientLookupControlViewModel ClientLookup
        {
            get
            {
                return _clientLookup;
            }
            set
            {
                Set(() => ClientLookup, ref _clientLookup, value);
            }
        }

        public SpecialisedObservableCollection<PayrollClientLookupResponseViewModel> SelectedClientList
        {
            get
            {
                return _selectedClientList;
            }
            set
            {
                Set(() => SelectedClientList, ref _selectedClientList, value);
            }
        }

        public bool IsPdfFormat
        {
            get
            {
                return _isPdfFormat;
            }
            set
            {
                Set(() => IsPdfFormat, ref _isPdfFormat, value);
            }
        }

        /// <summary>
        /// Setting a new non-null value runs OnDateChanged, which may assign FromDate again. The
        /// nested assignment passes through this setter a second time with a last-day value.
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    if (value.HasValue)
                    {
                        OnDateChanged(value.Value);
                    }
                }
            }
        }

        public string SelectedClientId
        {
            get
            {
                return _selectedClientId;
            }
            set
            {
                Set(() => SelectedClientId, ref _selectedClientId, value);
            }
        }

        public RelayCommand PrintCommand
        {
            get
            {
                return _printCommand ?? (_printCommand = new RelayCommand(Print));
            }
        }

        public RelayCommand<string> RemoveSelectedClientCommand
        {
            get
            {
                return _removeSelectedClientCommand ?? (_removeSelectedClientCommand = new RelayCommand<string>(RemoveSelectedClient));
            }
        }

        #endregion

        /// <summary>
        /// Builds sample data only in design mode. At run time the lookup and the list stay null
        /// until Refresh creates them.
        /// </summary>
        public PayrollMonthAnalysisDialogViewModel() : base("Payroll Month Analysis Report", "Payroll Month Analysis Report", null)
        {
            if (IsInDesignMode)
            {
                ClientLookup = new PayrollClientLookupControlViewModel(Common.Services.Default.NavigationContext.DesignContext(), OnClientSelectionChanged);
                var client = new PayrollClientLookupResponseViewModel() { ClientName = "Texas" };
                ClientLookup.Add(client);
                ClientLookup.SelectedItem = client;
                FromDate = DateTime.Now;
                var enumerable = new List<PayrollClientLookupResponseViewModel>();
                enumerable.Add(new PayrollClientLookupResponseViewModel() { VesselName = "Vessel Name" });
                SelectedClientList = new SpecialisedObservableCollection<PayrollClientLookupResponseViewModel>(Common.Services.Default.NavigationContext.DesignContext(), enumerable);
            }

        }

        protected override void Refresh(object parameter)
        {
            // Set first so OnDateChanged fills _toDate before anything can print.
            FromDate = DateTime.Now;

            // Added on every Refresh, while Cleanup removes it once.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
            ClientLookup = new PayrollClientLookupControlViewModel(NavigationContext,OnClientSelectionChanged);
            SelectedClientList = new SpecialisedObservableCollection<PayrollClientLookupResponseViewModel>(NavigationContext);
            // Runs after SelectedClientList is created, because the client rule reads that list.
            AddValidationRules();
            base.Refresh(parameter);
        }

        private void AddValidationRules()
        {
            AddPropertyValidation(() => FromDate, () => FromDate.HasValue ? string.Empty : "Date is missing.");
            // The rule fails only when the list exists and is empty. A null list passes.
            AddPropertyValidation(() => SelectedClientId, () => !(SelectedClientList == null || SelectedClientList.Any()) ? "Please select atleast one vessel." : string.Empty);
        }

        /// <summary>
        /// Moves a date that is not the last day of its month to 23:59 on that last day. For
        /// example, the 15th of a 31-day month becomes the 31st at 23:59. A date already on the
        /// last day keeps its time. _toDate becomes the first day of the month before FromDate's
        /// month.
        /// </summary>
        private void OnDateChanged(DateTime date)
        {
            var maxDayOfMonth = DateTime.DaysInMonth(date.Year, date.Month);
            if (maxDayOfMonth != date.Day)
            {
                var firstDayOfNextMonth = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month)).AddDays(1);
                FromDate = firstDayOfNextMonth.AddMinutes(-1);
            }

            // Reads FromDate rather than date, so the adjusted value is used after the nested
            // setter call.
            var previousMonthDate = FromDate.Value.AddMonths(-1);
            _toDate = new DateTime(previousMonthDate.Year, previousMonthDate.Month, 1);//first day of month
        }

        private void OnClientSelectionChanged(PayrollClientLookupResponseViewModel selectedItem)
        {
            // Skips duplicates by ClientIdentifier, so picking the same client twice keeps one
            // entry.
            if (SelectedClientList != null && selectedItem != null && !SelectedClientList.Any(x => x.ClientIdentifier == selectedItem.ClientIdentifier))
            {
                SelectedClientList.Add(selectedItem);
            }

            SelectedClientId = selectedItem != null ? selectedItem.ClientIdentifier : null;
        }

        private void RemoveSelectedClient(string clientId)
        {
            if (SelectedClientList != null && SelectedClientList.Any())
            {
                // Matches on Entity.ClientIdentifier, not the item's own ClientIdentifier. When
                // nothing matches, FirstOrDefault passes null to Remove.
                SelectedClientList.Remove(SelectedClientList.Where(x => x.Entity != null && (x.Entity).ClientIdentifier == clientId).FirstOrDefault());
            }
        }

        private void Print()
        {
            if (!Validate())
            {
                return;
            }
            // Fire-and-forget: the task is discarded, so Print returns before the request
            // completes.
            _ = PrintAsync();
        }

        public async Task PrintAsync()
        {
            // Cleared first so a notification for an earlier batch no longer matches in
            // ReportCreated.
            _reportRequestId = null;

            // Replaces the previous token with a new one, which is then passed to the service
            // call.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();

            PayrollClientReportRequest reportRequest = new PayrollClientReportRequest();
            reportRequest.IsPdfFormat = IsPdfFormat;
            // Validate ran before PrintAsync when called from Print, so FromDate has a value. A
            // direct call skips that check.
            reportRequest.FromDate = FromDate.Value;
            reportRequest.ToDate = _toDate;
            reportRequest.ClientIdList = new List<string>();
            reportRequest.ClientIdList.AddRange(SelectedClientList.Select(x => x.ClientIdentifier));

            try
            {
                var response = await VMService.DataService.GrossPayrollServiceCoreAPI.GenerateReportMonthAnalysisBatch(reportRequest, token);

                if (response != null)
                {
                    _reportRequestId = response.BatchRequestId;

                    // ClienIdList in the response names the clients that had no data. Each id is
                    // looked up in SelectedClientList to get its vessel name. For example, ids for
                    // vessels A and B produce "A, B".
                    if (response.ClienIdList != null && response.ClienIdList.Any())
                    {
                        string commaSeperatedVesselNames = string.Empty;
                        foreach (var clientId in response.ClienIdList)
                        {
                            // FirstOrDefault returns null if the service returns an id that is not
                            // in the list, and .VesselName is then read on that result.
                            var vesselName = SelectedClientList.Where(z => z.ClientIdentifier == clientId).FirstOrDefault().VesselName;
                            commaSeperatedVesselNames += string.IsNullOrWhiteSpace(commaSeperatedVesselNames) ? vesselName : ", " + vesselName;
                        }
                        VMService.DialogService.Alert("Reports are not generated for the following vessel(s):\n" + commaSeperatedVesselNames + " since no data found.");
                    }

                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs on success, on cancellation and on any other exception, so the busy count
                // stays balanced.
                RemoveIsBusy();
            }
            // Reached only when no exception other than cancellation escaped. It receives null if
            // the call was cancelled or returned no response.
            CommonFunctions.InitiateReportRequestAlert(_reportRequestId, true);
        }

        /// <summary>
        /// Broadcasts an Added change for a queue request carrying the current batch id, tagged
        /// with this dialog's navigation context ID, and leaves downloaded documents visible.
        /// </summary>
        private void SendRequestMessenger()
        {
            CustomQueueRequest customQueueRequest = new CustomQueueRequest();
            customQueueRequest.RequestId = _reportRequestId;
            customQueueRequest.HideDownloadedDocumentOnUI = false;

            Messenger.Default.Send<EntityChangedMessage<CustomQueueRequest>>(new EntityChangedMessage<CustomQueueRequest>(customQueueRequest, ChangeTypes.Added, this.NavigationContext.ID));
        }

        private void ReportCreated(object sender, CustomQueueResponse reportGenerationMessage)
        {
            // Opens a file only for the batch this dialog requested last, and only if the file
            // exists on disk.
            if (reportGenerationMessage != null && reportGenerationMessage.ResponseId == _reportRequestId && File.Exists(reportGenerationMessage.FilePath))
            {
                System.Diagnostics.Process.Start(reportGenerationMessage.FilePath);
            }
        }

        #region Cleanup

        /// <summary>
        /// Cleans up and drops the lookup and the list, then unsubscribes from notifications.
        /// Clearing _printCommand makes the PrintCommand getter build a new command if it is read
        /// again.
        /// </summary>
        public override void Cleanup()
        {
            if (_clientLookup != null)
            {
                _clientLookup.Cleanup();
                _clientLookup = null;
            }
            if (_selectedClientList != null)
            {
                _selectedClientList.Cleanup();
                _selectedClientList = null;
            }

            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;

            _printCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
