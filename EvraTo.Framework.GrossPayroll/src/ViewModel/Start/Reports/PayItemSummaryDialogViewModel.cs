/*
 * Drives a dialog that requests a pay item summary report, in PDF or Excel, for a month range, a
 * set of clients and a set of pay scale items. Refresh builds the client lookup and selection
 * collections, loads the pay scale items from the gross payroll service and registers validation
 * rules. The date setters keep FromDate on the first of a month and ToDate on the last day of a
 * month. Print validates and then, for every selected pay scale item, fetches the report
 * definition, fills its parameters and starts one report request. A notification service event
 * opens a generated file whose response id matches the stored request id, and Cleanup releases the
 * collections and that subscription.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Lookups;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using GrossPayrollContracts = EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Reports
{
    public class PayItemSummaryDialogViewModel : BaseNavigationViewModel
    {
        #region Private Fields
        private PayrollClientLookupControlViewModel _clientLookup;
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<LookupViewModel>> _payScaleItemList;
        /// <summary>
        /// Mirror of the checked entries of PayScaleItemList, rebuilt from scratch by
        /// PayScaleItemListSelectionChanged; the print methods read this list, not
        /// PayScaleItemList.
        /// </summary>
        private SpecialisedObservableCollection<LookupViewModel> _selectedPayScaleItems;
        /// <summary>
        /// Clients chosen through ClientLookup; OnClientSelectionChanged keeps out duplicate
        /// ClientIdentifier values, and their identifiers are joined with commas into the report's
        /// client parameter.
        /// </summary>
        private SpecialisedObservableCollection<PayrollClientLookupResponseViewModel> _selectedClientList;
        private DateTime? _toDate;
        private DateTime? _fromDate;
        /// <summary>
        /// Last client picked in the lookup, or null; its validation rule checks SelectedClientList
        /// rather than this value.
        /// </summary>
        private string _selectedClientId;
        /// <summary>
        /// Set only by PayScaleItemListSelectionChanged, and read by the pay scale item validation
        /// rule.
        /// </summary>
        private bool _isAnyPayscaleItemSelected;
        /// <summary>
        /// Holds the id returned by InitiateReportRequest only until the alert is raised, after
        /// which it is cleared; ReportCreated and SendRequestMessenger read it.
        /// </summary>
        private string _reportRequestId;
        /// <summary>
        /// True selects the PDF path in Print, false the Excel path.
        /// </summary>
        private bool _isPdfFormat;
        #endregion

        #region Public Properties
        public PayrollClientLookupControlViewModel ClientLookup
        {
            get => _clientLookup;
            set => Set(() => ClientLookup, ref _clientLookup, value);
        }
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<LookupViewModel>> PayScaleItemList
        {
            get => _payScaleItemList;
            set => Set(() => PayScaleItemList, ref _payScaleItemList, value);
        }
        public SpecialisedObservableCollection<LookupViewModel> SelectedPayScaleItems
        {
            get => _selectedPayScaleItems;
            set => Set(() => SelectedPayScaleItems, ref _selectedPayScaleItems, value);
        }
        public SpecialisedObservableCollection<PayrollClientLookupResponseViewModel> SelectedClientList
        {
            get => _selectedClientList;
            set => Set(() => SelectedClientList, ref _selectedClientList, value);
        }
        public DateTime? ToDate
        {
            get => _toDate;
            set
            {
                // Set returns false when the value is unchanged, which ends the re-entry caused by
                // OnDateChanged: 10 Feb 2024 becomes 29 Feb 2024 00:00, and that second assignment
                // finds day 29 already the month's last and changes nothing.
                if (Set(() => ToDate, ref _toDate, value))
                {
                    if (value != null)
                    {
                        OnDateChanged((DateTime)value, false);
                    }
                }
            }
        }
        public DateTime? FromDate
        {
            get => _fromDate;
            set
            {
                // A null assignment is stored as is and triggers no snapping and no ToDate update.
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    if (value != null)
                    {
                        OnDateChanged((DateTime)value, true);
                        // OnDateChanged has already moved FromDate to the first of its month, so
                        // ToDate becomes that month's last minute: picking 15 Mar 2024 10:30 gives
                        // FromDate 1 Mar 00:00 and ToDate 31 Mar 23:59, which the ToDate setter
                        // keeps because day 31 is already the last.
                        ToDate = ((DateTime)FromDate).AddMonths(1).AddMinutes(-1);
                    }
                }
            }
        }
        public string SelectedClientId
        {
            get => _selectedClientId;
            set => Set(() => SelectedClientId, ref _selectedClientId, value);
        }
        public bool IsAnyPayscaleItemSelected
        {
            get => _isAnyPayscaleItemSelected;
            set => Set(() => IsAnyPayscaleItemSelected, ref _isAnyPayscaleItemSelected, value);
        }
        public bool IsPdfFormat
        {
            get => _isPdfFormat;
            set => Set(() => IsPdfFormat, ref _isPdfFormat, value);
        }
        #endregion
        #region Commands
        private RelayCommand _printCommand;
        public RelayCommand PrintCommand
        {
            get
            {
                // Created on first access and reused; Cleanup nulls the backing field, so a later
                // access builds a new command.
                return _printCommand
                    ?? (_printCommand = new RelayCommand(Print));
            }
        }
        private RelayCommand _payScaleItemListSelectionChangedCommand;
        public RelayCommand PayScaleItemListSelectionChangedCommand
        {
            get
            {
                return _payScaleItemListSelectionChangedCommand
                    ?? (_payScaleItemListSelectionChangedCommand = new RelayCommand(PayScaleItemListSelectionChanged));
            }
        }
        private RelayCommand<string> _removePayScaleItemCommand;
        public RelayCommand<string> RemovePayScaleItemCommand
        {
            get
            {
                return _removePayScaleItemCommand
                    ?? (_removePayScaleItemCommand = new RelayCommand<string>(RemovePayScaleItem));
            }
        }
        private RelayCommand<string> _removeSelectedClientCommand;
        public RelayCommand<string> RemoveSelectedClientCommand
        {
            get
            {
                return _removeSelectedClientCommand
                    ?? (_removeSelectedClientCommand = new RelayCommand<string>(RemoveSelectedClient));
            }
        }
        #endregion
        #region Constructor
        public PayItemSummaryDialogViewModel() : base("Pay Item Summary Report", "Pay Item Summary Report", null)
        {
            // The sample client, dates and vessel exist only for the designer; at run time the
            // constructor leaves every collection null until Refresh creates them.
            if (IsInDesignMode)
            {
                ClientLookup = new PayrollClientLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), OnClientSelectionChanged);
                PayrollClientLookupResponseViewModel client = new PayrollClientLookupResponseViewModel()
                {
                    ClientName = "Texas"
                };
                ClientLookup.Add(client);
                ClientLookup.SelectedItem = client;
                FromDate = DateTime.Now;
                ToDate = DateTime.Now;
                List<PayrollClientLookupResponseViewModel> vessels = new List<PayrollClientLookupResponseViewModel>()
                {
                    new PayrollClientLookupResponseViewModel()
                    {
                        VesselName = "Vessel Name"
                    }
                };
                SelectedClientList = new SpecialisedObservableCollection<PayrollClientLookupResponseViewModel>(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), vessels);
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Declared async void because it overrides a void method; base.Refresh runs only after the
        /// pay scale items have loaded and the rules are registered.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            // Set first, so the setter snaps it to the first of the current month and fills ToDate
            // with that month's last minute.
            FromDate = DateTime.Now;
            // The handler added here is removed again in Cleanup.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
            // The lookup hands each picked client to OnClientSelectionChanged, which adds it to
            // SelectedClientList.
            ClientLookup = new PayrollClientLookupControlViewModel(NavigationContext, OnClientSelectionChanged);
            SelectedClientList = new SpecialisedObservableCollection<PayrollClientLookupResponseViewModel>(NavigationContext);
            SelectedPayScaleItems = new SpecialisedObservableCollection<LookupViewModel>(NavigationContext);
            await GetPayScaleItemList();
            AddValidationRules();
            base.Refresh(parameter);
        }
        private void AddValidationRules()
        {
            // Each rule returns an empty string when valid and a message otherwise.
            AddPropertyValidation(() => FromDate,
                           () => FromDate != null ? string.Empty : "From date is missing.");

            // A missing FromDate does not fail this rule; only a ToDate strictly earlier than
            // FromDate does, so equal values pass.
            AddPropertyValidation(() => ToDate,
                           () => ToDate == null ? "To date is missing."
                                                : (FromDate == null || !(((DateTime)ToDate) < ((DateTime)FromDate)) ? string.Empty : "To date should be greater than from date."));

            // Attached to SelectedClientId but checks SelectedClientList, so removing every client
            // fails the rule even while SelectedClientId still holds an id.
            AddPropertyValidation(() => SelectedClientId,
                            () => SelectedClientList != null && SelectedClientList.Any() ? string.Empty : "Please select atleast one vessel.");
            AddPropertyValidation(() => IsAnyPayscaleItemSelected,
                            () => IsAnyPayscaleItemSelected ? string.Empty : "Please select atleast one payscale item.");

        }
        private void PayScaleItemListSelectionChanged()
        {
            if (PayScaleItemList != null && SelectedPayScaleItems != null)
            {
                // The count of checked entries is stored on the list itself, separately from the
                // rebuilt selection below.
                PayScaleItemList.SelectedItemCount = PayScaleItemList.Count(x => x.IsSelected);
                // Cleared and refilled rather than diffed, so the order follows PayScaleItemList
                // and unchecked entries drop out.
                SelectedPayScaleItems.Clear();
                SelectedPayScaleItems.AddRange(PayScaleItemList.Where(x => x.IsSelected).Select(x => x.Entity));
                if (SelectedPayScaleItems.Any())
                {
                    IsAnyPayscaleItemSelected = true;
                }
                else
                {
                    IsAnyPayscaleItemSelected = false;
                }
            }
        }
        private void RemovePayScaleItem(string psnId)
        {
            if (PayScaleItemList != null && PayScaleItemList.Any())
            {
                // Unchecks the entry whose identifier equals psnId; the rebuild below then drops
                // it from SelectedPayScaleItems and updates the count and flag.
                PayScaleItemList.Where(x => x.Entity != null && x.Entity.Identifier == psnId).FirstOrDefault().IsSelected = false;
            }
            PayScaleItemListSelectionChanged();
        }
        private void RemoveSelectedClient(string clientId)
        {
            if (SelectedClientList != null && SelectedClientList.Any())
            {
                // Removes the first client whose Entity.ClientIdentifier equals clientId.
                SelectedClientList.Remove(SelectedClientList.Where(x => x.Entity != null && x.Entity.ClientIdentifier == clientId).FirstOrDefault());
            }
        }
        /// <summary>
        /// Snaps a date to a month boundary by assigning the property again, which re-enters the
        /// setter once with an already snapped value.
        /// </summary>
        private void OnDateChanged(DateTime date, bool isFromDate)
        {
            if (isFromDate)
            {
                // Any time of day also forces snapping, so 1 Mar 2024 09:00 becomes 1 Mar 2024
                // 00:00.
                if (date.Day != 1 || date.TimeOfDay != TimeSpan.Zero)
                {
                    FromDate = new DateTime(date.Year, date.Month, 1);
                }
            }
            else
            {
                int days = DateTime.DaysInMonth(date.Year, date.Month);
                // Only the day is checked, so a ToDate on the month's last day keeps its time
                // (23:59 from the FromDate setter), while any other day is replaced by the last
                // day at midnight.
                if (days != date.Day)
                {
                    ToDate = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
                }
            }
        }
        private async Task GetPayScaleItemList()
        {
            // Any earlier token is released before the request; a cancelled request is swallowed
            // and leaves result null.
            ReleaseCurrentCancelationToken();
            AddIsBusy();
            List<Lookup> result = null;
            try
            {
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayScaleItems(GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            // A null or empty result leaves PayScaleItemList unchanged, which after the first
            // Refresh means null, and the selection handler then returns without changes.
            if(result != null && result.Any())
            {
                // Each lookup is wrapped in a dropdown item; checked state comes back through
                // PayScaleItemListSelectionChangedCommand.
                PayScaleItemList = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<LookupViewModel>>(result.Select(x =>
                 new MultiSelectDropdownItemViewModel<LookupViewModel>
                 {
                     Entity = new LookupViewModel(x, NavigationContext)
                 }));
            }
        }
        private void OnClientSelectionChanged(PayrollClientLookupResponseViewModel selectedItem)
        {
            if (SelectedClientList != null && selectedItem != null)
            {
                // Duplicates are detected by ClientIdentifier, so picking the same client twice
                // keeps one entry.
                if (!SelectedClientList.Any(x => x.ClientIdentifier == selectedItem.ClientIdentifier))
                {
                    SelectedClientList.Add(selectedItem);
                }
            }
            // Runs even when the list is null; a null selection clears the id.
            SelectedClientId = selectedItem != null ? selectedItem.ClientIdentifier : null;
        }
        private async void Print()
        {
            // Only a true result from Validate leads to any report request.
            if (Validate())
            {
                if (IsPdfFormat)
                {
                    await PrintPdfAsync();
                }
                else
                {
                    await PrintExcelAsync();
                }
            }
        }
        private async Task PrintPdfAsync()
        {
            ReleaseCurrentCancelationToken();
            // One token is shared by every report request of this print.
            System.Threading.CancellationToken token = CreateCurrentCancelationToken();
            string clientIdList = string.Empty;
            if (SelectedClientList != null && SelectedClientList.Any())
            {
                foreach (var client in SelectedClientList)
                {
                    // The first id is appended alone and each later one with a leading comma, so
                    // clients A, B and C give "A,B,C".
                    clientIdList += !string.IsNullOrWhiteSpace(clientIdList) ? "," + client.ClientIdentifier : string.Empty + client.ClientIdentifier ;
                }                
            }
            if (SelectedPayScaleItems != null && SelectedPayScaleItems.Any())
            {
                // List.ForEach does not await the async lambda, so a request is started for each
                // pay item in turn and this method completes once each has reached its first
                // await; every request then finishes on its own.
                SelectedPayScaleItems.ToList().ForEach(async x =>
                {
                    await PrintPdfReportAsync(x.Identifier, x.Description, clientIdList, token);
                });
            }
        }
        /// <summary>
        /// Requests one PDF report for one pay scale item and the comma-joined client ids, against
        /// the PayItemSummaryPDF report definition.
        /// </summary>
        public async Task PrintPdfReportAsync(string payscaleItemId, string payscaleItemName,
            string clientId, System.Threading.CancellationToken token)
        {
            try
            {
                AddIsBusy();
                var reportRequest = await VMService.DataService.ReportMaintainerService
                    .GetReportLightByFilename(EnumsHelper.GetKeyValue<ReportMaster>(ReportMaster.PayItemSummaryPDF), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    foreach (ReportParameter reportParameter in reportRequest.ReportParameters)
                    {
                        // Parameters are matched by substring of their names and each matching
                        // branch sets its value; a parameter matching none keeps what the
                        // definition holds.
                        if (reportParameter.ParameterName.Contains("@sCLI_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { clientId };
                        }
                        if (reportParameter.ParameterName.Contains("@sFromDate"))
                        {
                            // Date drops the time, so a ToDate of 31 Mar 23:59 is sent as 31 Mar,
                            // and SpecifyKind marks both dates Unspecified.
                            reportParameter.ValueToSet = new List<object>() { DateTime.SpecifyKind(((DateTime)FromDate).Date, DateTimeKind.Unspecified) };
                        }
                        if (reportParameter.ParameterName.Contains("@sToDate"))
                        {
                            reportParameter.ValueToSet = new List<object>() { DateTime.SpecifyKind(((DateTime)ToDate).Date, DateTimeKind.Unspecified) };
                        }
                        if (reportParameter.ParameterName.Contains("@sPSN_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { payscaleItemId };
                        }
                    }                    
                    // Prefixes the pay item name so the requests of one print differ: item X and
                    // report R give "X - R".
                    reportRequest.Name = payscaleItemName + " - "+ reportRequest.Name;

                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);

                    // The id is stored only for this alert call and cleared right after it.
                    CommonFunctions.InitiateReportRequestAlert(_reportRequestId, false);
                    _reportRequestId = null;
                }
                else
                {
                    // Raised when no report definition comes back for the key.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Pairs with the AddIsBusy above whether the request succeeds, is cancelled or
                // fails.
                RemoveIsBusy();
            }
        }
        private async Task PrintExcelAsync()
        {
            ReleaseCurrentCancelationToken();
            // Same steps as PrintPdfAsync: a shared token, the comma-joined client ids, and one
            // request per selected pay item, here through PrintExcelReportAsync.
            System.Threading.CancellationToken token = CreateCurrentCancelationToken();
            string clientIdList = string.Empty;
            if (SelectedClientList != null && SelectedClientList.Any())
            {
                foreach (var client in SelectedClientList)
                {
                    clientIdList += !string.IsNullOrWhiteSpace(clientIdList) ? "," + client.ClientIdentifier : string.Empty + client.ClientIdentifier;
                }
            }
            if (SelectedPayScaleItems != null && SelectedPayScaleItems.Any())
            {
                SelectedPayScaleItems.ToList().ForEach(async x =>
                {
                    await PrintExcelReportAsync(x.Identifier, x.Description, clientIdList, token);
                });
            }
        }
        /// <summary>
        /// Excel counterpart of PrintPdfReportAsync: uses the PayItemSummaryExcel definition and
        /// the EXCEL export type, with identical parameter filling and naming.
        /// </summary>
        public async Task PrintExcelReportAsync(string payscaleItemId, string payscaleItemName,
            string clientId, System.Threading.CancellationToken token)
        {
            try
            {
                AddIsBusy();
                var reportRequest = await VMService.DataService.ReportMaintainerService
                    .GetReportLightByFilename(EnumsHelper.GetKeyValue<ReportMaster>(ReportMaster.PayItemSummaryExcel), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.EXCEL;
                    foreach (ReportParameter reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sCLI_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { clientId };
                        }
                        if (reportParameter.ParameterName.Contains("@sFromDate"))
                        {
                            reportParameter.ValueToSet = new List<object>() { DateTime.SpecifyKind(((DateTime)FromDate).Date, DateTimeKind.Unspecified) };
                        }
                        if (reportParameter.ParameterName.Contains("@sToDate"))
                        {
                            reportParameter.ValueToSet = new List<object>() { DateTime.SpecifyKind(((DateTime)ToDate).Date, DateTimeKind.Unspecified) };
                        }
                        if (reportParameter.ParameterName.Contains("@sPSN_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { payscaleItemId };
                        }
                    }
                    reportRequest.Name = payscaleItemName + " - " + reportRequest.Name;

                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);

                    CommonFunctions.InitiateReportRequestAlert(_reportRequestId, false);
                    _reportRequestId = null;
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        private void SendRequestMessenger()
        {
            // Publishes the current request id as an added CustomQueueRequest through the MVVM
            // Light messenger, tagged with this dialog's NavigationContext.ID.
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(new CustomQueueRequest() { RequestId = _reportRequestId, HideDownloadedDocumentOnUI = false }, ChangeTypes.Add, NavigationContext.ID)); 
        }
        private void ReportCreated(object sender, CustomQueueResponse reportGenerationMessage)
        {
            // Handles only the response whose ResponseId equals the stored request id, and only
            // when its file exists on disk; the path then goes to Process.Start.
            if (reportGenerationMessage != null && reportGenerationMessage.ResponseId == _reportRequestId)
            {
                if (File.Exists(reportGenerationMessage.FilePath))
                {
                    System.Diagnostics.Process.Start(reportGenerationMessage.FilePath);
                }
            }
        }
        /// <summary>
        /// Each owned collection and the lookup get their own Cleanup before the reference is
        /// dropped.
        /// </summary>
        public override void Cleanup()
        {
            if (_clientLookup != null)
            {
                _clientLookup.Cleanup();
                _clientLookup = null;
            }
            if (_payScaleItemList != null)
            {
                _payScaleItemList.Cleanup();
                _payScaleItemList = null;
            }
            if (_selectedPayScaleItems != null)
            {
                _selectedPayScaleItems.Cleanup();
                _selectedPayScaleItems = null;
            }
            if (_selectedClientList != null)
            {
                _selectedClientList.Cleanup();
                _selectedClientList = null;
            }
            // Balances the subscription made in Refresh, so the notification service no longer
            // holds this instance through ReportCreated.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;
            _printCommand = null;
            _payScaleItemListSelectionChangedCommand = null;
            _removePayScaleItemCommand = null;
            _removeSelectedClientCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
