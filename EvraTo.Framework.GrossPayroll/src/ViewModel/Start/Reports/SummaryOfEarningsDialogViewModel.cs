/*
 * Collects a date range, a set of clients and a PDF flag, then asks the payroll API to build a
 * summary-of-earnings batch. Refresh sets up the state the rest relies on: it seeds FromDate
 * (which cascades to ToDate), subscribes to queue notifications, creates the client lookup and the
 * selected-client list, and registers validation. Picking a client in the lookup adds it to
 * SelectedClientList; Print validates and starts PrintPdfAsync, which stores the returned batch
 * id. When a queue response carrying that id arrives, ReportCreated opens the generated file, and
 * Cleanup releases the lookup, the list and the subscription.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Lookups;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll;
using EvraTo.Framework.Resource;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.CommonFunctions;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Reports
{
    public class SummaryOfEarningsDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        private PayrollClientLookupControlViewModel _clientLookup;
        private SpecialisedObservableCollection<PayrollClientLookupResponseViewModel> _selectedClientList;
        private bool _isPdfFormat;
        private DateTime? _toDate;
        private DateTime? _fromDate;
        private string _selectedClientId;
        /// <summary>
        /// Id of the latest batch request; ReportCreated ignores any queue response whose id
        /// differs from it.
        /// </summary>
        private string _reportRequestId = null;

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

        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }

            set
            {
                // Set returns true only on a real change, so the nested assignment made by
                // OnDateChanged ends once the value is already at month end.
                if (Set(() => ToDate, ref _toDate, value))
                {
                    if (value.HasValue)
                    {
                        OnDateChanged(value.Value, false);
                    }
                }
            }
        }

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
                        OnDateChanged(value.Value, true);
                        // Example: a From date on day 15 at 10:00 is first snapped to day 1 at
                        // midnight by the nested set; ToDate then becomes one minute before
                        // midnight on the month's last day. The outer call repeats this assignment
                        // with the same value, so nothing changes.
                        ToDate = FromDate.Value.AddMonths(1).AddMinutes(-1);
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
                return _printCommand
                       ?? (_printCommand = new RelayCommand(Print));
            }
        }

        public RelayCommand<string> RemoveSelectedClientCommand
        {
            get
            {
                return _removeSelectedClientCommand
                       ?? (_removeSelectedClientCommand = new RelayCommand<string>(RemoveSelectedClient));
            }
        }

        #endregion

        #region Constructors

        public SummaryOfEarningsDialogViewModel()
           : base("Summary of Earnings Report", "Summary of Earnings Report", null)
        {
            // Design-time sample data only, so the designer shows a filled lookup and dates.
            if (IsInDesignMode)
            {
                ClientLookup = new PayrollClientLookupControlViewModel(NavigationContext, OnClientSelectionChanged);

                var clientDemo = new PayrollClientLookupResponseViewModel() { ClientName = "Texas" };
                ClientLookup.Add(clientDemo);
                ClientLookup.SelectedItem = clientDemo;
                FromDate = DateTime.Now;
                ToDate = DateTime.Now;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs the setup that Print and ReportCreated depend on; the From date assignment also
        /// fills ToDate through the property cascade.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // Populate the dates based on current date...
            FromDate = DateTime.Now;

            // Add notification handler.
            var notificationService = ServiceLocator.Current.GetInstance<INotificationService>();
            // Paired with the unsubscribe in Cleanup.
            notificationService.OnQueueResponseReceived += ReportCreated;

            ClientLookup = new PayrollClientLookupControlViewModel(NavigationContext, OnClientSelectionChanged);
            SelectedClientList = new SpecialisedObservableCollection<PayrollClientLookupResponseViewModel>(NavigationContext);

            AddValidationRules();

            base.Refresh(parameter);
        }

        private void AddValidationRules()
        {
            // Rules are checked by Validate in Print; an empty string means valid.
            AddPropertyValidation(() => FromDate, () => FromDate.HasValue ? string.Empty : "From date is missing.");

            AddPropertyValidation(() => ToDate,
                () =>
                {
                    if (!ToDate.HasValue)
                    {
                        return "To date is missing.";
                    }
                    if (FromDate.HasValue && (ToDate.Value < FromDate.Value))
                    {
                        return "To date should be greater than from date.";
                    }

                    return string.Empty;
                });

            // Registered on SelectedClientId but tests the list, so removing clients makes this
            // rule fail even while an id is still set.
            AddPropertyValidation(() => SelectedClientId, () => (SelectedClientList == null || !SelectedClientList.Any()) ? "Please select atleast one vessel." : string.Empty);
        }

        private void OnDateChanged(DateTime date, bool isFromDate)
        {
            if (isFromDate)
            {
                // Any date other than midnight on day 1 is moved to the first of its month at
                // midnight.
                if (date.Day != 1 || date.TimeOfDay != TimeSpan.Zero)
                {
                    FromDate = new DateTime(date.Year, date.Month, 1);
                }
            }
            else
            {
                var daysCount = DateTime.DaysInMonth(date.Year, date.Month);
                // Only the day is compared, so a To date already on the last day keeps its time of
                // day.
                if (daysCount != date.Day)
                {
                    // Example: for a 30-day month, midnight on day 30 plus one day minus one
                    // minute gives 23:59 on day 30.
                    ToDate = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month)).AddDays(1).AddMinutes(-1);
                }
            }
        }

        /// <summary>
        /// Callback from the lookup; a client already in the list with the same ClientIdentifier is
        /// not added twice.
        /// </summary>
        private void OnClientSelectionChanged(PayrollClientLookupResponseViewModel selectedItem)
        {
            if (SelectedClientList != null && selectedItem != null && !SelectedClientList.Any(x => x.ClientIdentifier == selectedItem.ClientIdentifier))
            {
                SelectedClientList.Add(selectedItem);
            }

            // Updated even when the client was a duplicate; a null selection clears it.
            SelectedClientId = selectedItem?.ClientIdentifier;
        }

        private void RemoveSelectedClient(string clientId)
        {
            if (SelectedClientList != null && SelectedClientList.Any())
            {
                // Matches on Entity.ClientIdentifier; if nothing matches, FirstOrDefault yields
                // null and that is what is passed to Remove.
                SelectedClientList.Remove(SelectedClientList.Where(x => x.Entity != null && x.Entity.ClientIdentifier == clientId).FirstOrDefault());
            }
        }

        private void Print()
        {
            if (Validate())
            {
                // The task is not awaited, so the command returns at once while PrintPdfAsync
                // handles its own busy state.
                var printTask = PrintPdfAsync();
            }
        }

        public async Task PrintPdfAsync()
        {
            _reportRequestId = null;

            ReleaseCurrentCancelationToken();
            // The new token goes to the API call; a cancellation from it is caught and ignored
            // below.
            var token = CreateCurrentCancelationToken();

            // Balanced by RemoveIsBusy in the finally block, whether the call succeeds, fails or
            // is cancelled.
            AddIsBusy();

            var reportRequest = new PayrollClientReportRequest();
            reportRequest.IsPdfFormat = IsPdfFormat;
            // Print calls this only after Validate, whose rules require both dates and at least
            // one selected client.
            reportRequest.FromDate = FromDate.Value;
            reportRequest.ToDate = ToDate.Value;
            reportRequest.ClientIdList = new List<string>();
            reportRequest.ClientIdList.AddRange(SelectedClientList.Select(x => x.ClientIdentifier));

            try
            {
                var response = await VMService.DataService.GrossPayrollServiceCoreAPI.GenerateReportSummaryOfEarningsBatch(reportRequest, token);

                if (response != null)
                {
                    _reportRequestId = response.BatchRequestId;

                    // The response lists the clients for which no data was found; their vessel
                    // names are taken from SelectedClientList for the message.
                    if (response.ClienIdList != null && response.ClienIdList.Any())
                    {
                        var commaSeperatedVesselNames = string.Empty;

                        foreach (var clientId in response.ClienIdList)
                        {
                            var vesselName = SelectedClientList.Where(z => z.ClientIdentifier == clientId).FirstOrDefault().VesselName;
                            // Builds a comma-separated list, e.g. names A then B give "A, B"; the
                            // first name gets no leading separator.
                            commaSeperatedVesselNames += string.IsNullOrWhiteSpace(commaSeperatedVesselNames) ? vesselName : ", " + vesselName;
                        }

                        VMService.DialogService.Alert($"Reports are not generated for the following vessel(s):\n{commaSeperatedVesselNames} since no data found.");
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Runs after the try block even when the call was cancelled, in which case
            // _reportRequestId may still be null.
            CommonFunctions.InitiateReportRequestAlert(_reportRequestId, true);
        }

        /// <summary>
        /// Broadcasts the current request id as a Provision change scoped to this navigation
        /// context, with the downloaded document left visible.
        /// </summary>
        private void SendRequestMessenger()
        {
            var customRequestMessage = new CustomQueueRequest();
            customRequestMessage.RequestId = _reportRequestId;
            customRequestMessage.HideDownloadedDocumentOnUI = false;

            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(customRequestMessage, ChangeTypes.Provision, NavigationContext.ID));
        }

        private void ReportCreated(object sender, CustomQueueResponse reportGenerationMessage)
        {
            // Responses for other requests arriving on the shared notification service are
            // skipped.
            if (reportGenerationMessage != null && reportGenerationMessage.ResponseId == _reportRequestId)
            {
                if (File.Exists(reportGenerationMessage.FilePath))
                {
                    // Opens the file with the application the operating system associates with it.
                    Process.Start(reportGenerationMessage.FilePath);
                }
            }
        }

        /// <summary>
        /// Releases child view models and unsubscribes ReportCreated so the notification service no
        /// longer calls into this instance.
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

            var notificationService = ServiceLocator.Current.GetInstance<INotificationService>();
            notificationService.OnQueueResponseReceived -= ReportCreated;

            _printCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
