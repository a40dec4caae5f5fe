/*
 * Backs a screen that queues an Excel export of pending non-PO invoices, filtered by company
 * (picked through a vessel lookup), fleet or office, plus a set of invoice statuses. Initialise
 * fills the type and status lists, builds the lookups, loads offices and then registers validation
 * rules. Choosing a type switches which lookup is visible, and the validation rules read those
 * visibility flags so only the matching selection is required. Export validates, then starts a
 * task that loads a report definition, fills its parameters from the current selections, submits
 * it and, on success, sends an EntityChangedMessage carrying the returned request id. Each server
 * call is wrapped in busy markers and a fresh cancellation token.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Models;
using EvraTo.DataServices.Shared.ViewModel;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Invoicing.Model.Enumerations;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using EvraTo.Framework.Invoicing.Model;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.SubViewModels
{
    public class PendingInvoicesReportNavigationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Request id returned by InitiateReportRequest. SendRequestMessenger reads this field, so
        /// it must be assigned before the message is built.
        /// </summary>
        private string _reportRequestId;
        private IEnumerable<KeyValuePair<PendingInvoiceReportEnum, string>> _typeList;
        /// <summary>
        /// Nullable so the "Type is missing" validation rule has an empty state to detect.
        /// </summary>
        private PendingInvoiceReportEnum? _selectedType;
        private SpecialisedObservableCollection<PendingInvoicesStatusViewModel> _statusList;
        private VesselLookupControlViewModel _vesselLookupControl;
        public FleetLookupControlViewModel _fleetLookup;
        private LookupViewModel _selectedFleet;
        private bool _isOfficeDropdownVisible;
        private bool _isFleetLookupVisible;
        private bool _isCompanyLookupVisible;
        private List<LookupViewModel> _officeList;
        private LookupViewModel _selectedOffice;
        public VesselChartInfoCollectionViewModel _vesselChartList;
        private string _accountingCompanyId;
        /// <summary>
        /// Set only from the vessel lookup callback and used as the report's VesselName value when
        /// the type is Company.
        /// </summary>
        private string _vesselName;
        /// <summary>
        /// Exists so a validation rule can be attached to a property. OnStatusSelected stores the
        /// selected count minus one: two ticked gives 1, one ticked gives 0, none gives 0.
        /// </summary>
        private int _selectedStatusTypeCount;

        private RelayCommand _exportCommand;
        private RelayCommand _vesselChartsDetailsCommand;
        private RelayCommand _statusSelectedCommand;

        public IEnumerable<KeyValuePair<PendingInvoiceReportEnum, string>> TypeList
        {
            get { return _typeList; }
            set
            {
                Set(() => TypeList, ref _typeList, value);
            }
        }
        public PendingInvoiceReportEnum? SelectedType
        {
            get { return _selectedType; }
            set
            {
                // Set returns true only when the value actually changes, so visibility is
                // recomputed only on a real change of type.
                if (Set(() => SelectedType, ref _selectedType, value))
                {
                    SetLookupVisibility(_selectedType);
                }
            }
        }

        public SpecialisedObservableCollection<PendingInvoicesStatusViewModel> StatusList
        {
            get { return _statusList; }
            set
            {
                Set(() => StatusList, ref _statusList, value);
            }
        }
        public VesselLookupControlViewModel VesselLookupControl
        {
            get
            {
                return _vesselLookupControl;
            }
            set
            {
                Set(() => VesselLookupControl, ref _vesselLookupControl, value);
            }
        }

        public FleetLookupControlViewModel FleetLookup
        {
            get
            {
                return _fleetLookup;
            }
            set
            {
                Set(() => FleetLookup, ref _fleetLookup, value);
            }
        }

        public LookupViewModel SelectedFleet
        {
            get
            {
                return _selectedFleet;
            }
            set
            {
                Set(() => SelectedFleet, ref _selectedFleet, value);
            }
        }
        public bool IsOfficeDropdownVisible
        {
            get { return _isOfficeDropdownVisible; }
            set { Set(() => IsOfficeDropdownVisible, ref _isOfficeDropdownVisible, value); }
        }
        public bool IsFleetLookupVisible
        {
            get { return _isFleetLookupVisible; }
            set { Set(() => IsFleetLookupVisible, ref _isFleetLookupVisible, value); }
        }
        public bool IsCompanyLookupVisible
        {
            get { return _isCompanyLookupVisible; }
            set { Set(() => IsCompanyLookupVisible, ref _isCompanyLookupVisible, value); }
        }

        public List<LookupViewModel> OfficeList
        {
            get { return _officeList; }
            set
            {
                Set(() => OfficeList, ref _officeList, value);
            }
        }
        public LookupViewModel SelectedOffice
        {
            get
            {
                return _selectedOffice;
            }
            set
            {
                Set(() => SelectedOffice, ref _selectedOffice, value);
            }
        }
        public VesselChartInfoCollectionViewModel VesselChartList
        {
            get { return _vesselChartList; }
            set
            {
                Set(() => VesselChartList, ref _vesselChartList, value);
            }
        }
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set
            {
                Set(() => AccountingCompanyId, ref _accountingCompanyId, value);
            }
        }
        public int SelectedStatusTypeCount
        {
            get
            {
                return _selectedStatusTypeCount;
            }
            set
            {
                Set(() => SelectedStatusTypeCount, ref _selectedStatusTypeCount, value);
            }
        }
        public RelayCommand ExportCommand
        {
            get
            {
                // Created lazily on first access. Cleanup nulls the field, so the next access
                // builds a new command.
                return _exportCommand ?? (_exportCommand = new RelayCommand(Export));
            }
        }
        public RelayCommand VesselChartsDetailsCommand
        {
            get
            {
                return _vesselChartsDetailsCommand ?? (_vesselChartsDetailsCommand = new RelayCommand(GetVesselChartList));
            }
        }
        public RelayCommand StatusSelectedCommand
        {
            get
            {
                return _statusSelectedCommand ?? (_statusSelectedCommand = new RelayCommand(OnStatusSelected));
            }
        }
        public PendingInvoicesReportNavigationViewModel() : base("Pending Non PO Invoices", "Pending Non PO Invoices", null)
        {

        }


        /// <summary>
        /// Because this is async void, the caller continues at the first await. AddValidationRules
        /// and base.Initialise run only after the office request finishes or is cancelled.
        /// </summary>
        protected override async void Initialise()
        {
            TypeList = EnumsHelper.GetEnumDataSource<PendingInvoiceReportEnum>();
            // The field starts as null, so this assignment counts as a change and the setter shows
            // the company lookup.
            SelectedType = PendingInvoiceReportEnum.Company;
            // Only the WaitingApproval and InApproval statuses are offered, and all start
            // unticked.
            StatusList = new SpecialisedObservableCollection<PendingInvoicesStatusViewModel>(
                EnumsHelper.GetEnumDataSource<InvoiceStatus>()
                .Where(x => x.Key == InvoiceStatus.WaitingApproval || x.Key == InvoiceStatus.InApproval)
                .Select(x => new PendingInvoicesStatusViewModel { IsStatusSelected = false, TypeValue = x.Key })
                .ToList());
            // Ticks the first of the two statuses, then OnStatusSelected recounts. One ticked
            // gives SelectedItemCount 1 and SelectedStatusTypeCount 0.
            StatusList.FirstOrDefault().IsStatusSelected = true;
            OnStatusSelected();
            OfficeList = new List<LookupViewModel>();
            // Created before InitialiseLookup because the fleet lookup callback writes
            // VesselChartList.FleetId.
            VesselChartList = new VesselChartInfoCollectionViewModel(NavigationContext);
            InitialiseLookup();
            await GetOfficeList();
            AddValidationRules();
            base.Initialise();
        }

        private void AddValidationRules()
        {
            AddPropertyValidation(() => SelectedType, () => SelectedType != null ? null : "Type is missing");
            // Company mode is satisfied by picking a vessel, whose AccountingCompanyId fills this
            // property. That is why the message mentions the vessel name.
            AddPropertyValidation(() => AccountingCompanyId, () => { return _isCompanyLookupVisible && string.IsNullOrWhiteSpace(AccountingCompanyId) ? "Vessel name is missing" : null; });
            AddPropertyValidation(() => SelectedFleet, () => { return IsFleetLookupVisible && SelectedFleet == null ? "Fleet is missing" : null; });
            AddPropertyValidation(() => SelectedOffice, () => { return IsOfficeDropdownVisible && SelectedOffice == null ? "Office is missing" : null; });
            // Attached to SelectedStatusTypeCount but decided by StatusList.SelectedItemCount, so
            // it fails only when no status is ticked.
            AddPropertyValidation(() => SelectedStatusTypeCount, () => { return StatusList != null && StatusList.SelectedItemCount == 0 ? "status is missing." : null; });
        }
        /// <summary>
        /// The parameter shadows the property of the same name. There is no default branch, so null
        /// or any other value leaves all three flags unchanged.
        /// </summary>
        public void SetLookupVisibility(PendingInvoiceReportEnum? SelectedType)
        {
            switch (SelectedType)
            {
                case PendingInvoiceReportEnum.Company:
                    IsCompanyLookupVisible = true;
                    IsFleetLookupVisible = false;
                    IsOfficeDropdownVisible = false;
                    break;
                case PendingInvoiceReportEnum.Fleet:
                    IsCompanyLookupVisible = false;
                    IsFleetLookupVisible = true;
                    IsOfficeDropdownVisible = false;
                    break;
                case PendingInvoiceReportEnum.Office:
                    IsCompanyLookupVisible = false;
                    IsFleetLookupVisible = false;
                    IsOfficeDropdownVisible = true;
                    break;
            }

        }
        /// <summary>
        /// Releases the current token and creates a new one, using the same slot that
        /// ExportPendingInvoicesAsync uses. A cancellation is swallowed and leaves result null, so
        /// no offices are added.
        /// </summary>
        private async Task GetOfficeList()
        {
            List<Lookup> result = null;
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.ShipsureMaintainerService.GetOfficeListByType(new List<CompanyTypeEnum>() { CompanyTypeEnum.Office, CompanyTypeEnum.HomeOffice }, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null)
            {
                // Adds to the existing list instead of assigning OfficeList, so the OfficeList
                // setter and its change notification are not used here.
                OfficeList.AddRange(result.Select(x => new LookupViewModel(x, NavigationContext)).ToList());
            }
        }

        private void InitialiseLookup()
        {
            VesselLookupControl = new VesselLookupControlViewModel(NavigationContext, VesselLookupControlSelectedItemChanged, false, false, false, true);
            // Fleet search works by fleet code and is limited to the Group, Dynamic, Office and
            // DynamicOffice fleet types.
            FleetLookup = new FleetLookupControlViewModel(NavigationContext, FleetLookupSelectedItemChanged, new SearchFleetRequest
            {
                SearchRequestType = SearchFleetRequestType.FleetCode,
                FleetTypes = new List<FleetType>
                {
                    FleetType.Group,
                    FleetType.Dynamic,
                    FleetType.Office,
                    FleetType.DynamicOffice
                }
            });
        }
        private void VesselLookupControlSelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedVessel)
        {
            // A null selection, or one without an entity, clears AccountingCompanyId, so
            // Company-mode validation fails until another vessel is chosen.
            if (selectedVessel != null && selectedVessel.Entity != null)
            {
                AccountingCompanyId = selectedVessel.Entity.AccountingCompanyId;
                _vesselName = selectedVessel.Entity.VesselName;
            }
            else
            {
                AccountingCompanyId = null;
            }
        }
        private void FleetLookupSelectedItemChanged(LookupViewModel selectedFleet)
        {

            SelectedFleet = selectedFleet;
            if (SelectedFleet != null)
            {
                // An empty identifier returns early, leaving VesselChartList.FleetId at its
                // previous value, although SelectedFleet has already been updated.
                if (string.IsNullOrEmpty(SelectedFleet.Identifier))
                {
                    return;
                }
                // FleetId is assigned before Refresh so the refresh loads charts for the newly
                // chosen fleet. Clearing the fleet only resets the id and does not refresh.
                VesselChartList.FleetId = SelectedFleet.Identifier;
                GetVesselChartList();
            }
            else
            {
                VesselChartList.FleetId = null;
            }
        }
        private void GetVesselChartList()
        {
            if (VesselChartList != null)
                VesselChartList.Refresh();
        }
        public void Export()
        {
            // Validate runs the rules registered in AddValidationRules. The export starts only
            // when none of them returns a message.
            if (this.Validate())
            {
                // Not awaited. Export returns at once while the task completes in the background
                // and manages the busy state itself.
                Task x = ExportPendingInvoicesAsync();
            }
        }
        private async Task ExportPendingInvoicesAsync()
        {
            // The busy marker is added before the try block, and the finally block always removes
            // it, including on the early return after a failed request.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            string Name = null;
            // Chooses the display name for the report. For Office and Fleet it dereferences the
            // selection directly, because validation has already required SelectedOffice or
            // SelectedFleet for those types.
            switch (SelectedType)
            {
                case PendingInvoiceReportEnum.Company:
                    Name = _vesselName;
                    break;
                case PendingInvoiceReportEnum.Office:
                    Name = SelectedOffice.Description;
                    break;
                case PendingInvoiceReportEnum.Fleet:
                    Name = FleetLookup.SelectedItem.Description;
                    break;
            }
            try
            {
                // Loads the report definition by the filename key of
                // ReportMaster.PendingPOInvoicesList. A null result leads to the "No details
                // found." alert.
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.PendingPOInvoicesList), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.Xlsx;
                    // Each parameter is tested against every token in turn with Contains. A name
                    // matching more than one token keeps the value from the last matching test.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains(@"@CoyId"))
                        {
                            reportParameter.ValueToSet = new List<object> { AccountingCompanyId };
                        }
                        if (reportParameter.ParameterName.Contains(@"@OfficeId"))
                        {
                            // Every matching parameter gets a value even when its filter type is
                            // not active, so an unused filter passes null, or whatever selection
                            // remains from an earlier choice.
                            reportParameter.ValueToSet = new List<object> { SelectedOffice != null ? SelectedOffice.Identifier : null };
                        }
                        if (reportParameter.ParameterName.Contains(@"@FleetId"))
                        {
                            reportParameter.ValueToSet = new List<object> { FleetLookup != null && FleetLookup.SelectedItem != null ? FleetLookup.SelectedItem.Identifier : null };
                        }
                        if (reportParameter.ParameterName.Contains(@"@Status"))
                        {
                            // Sends one comma-joined string of key values for the ticked statuses.
                            // With both ticked it is the WaitingApproval key, a comma, then the
                            // InApproval key, in list order.
                            reportParameter.ValueToSet = new List<object> { string.Join(",", StatusList.Where(x => x.IsStatusSelected).Select(x => EnumsHelper.GetKeyValue(x.TypeValue))) };
                        }
                        // Matched without the @ prefix, unlike the other tokens.
                        if (reportParameter.ParameterName.Contains("VesselName"))
                        {
                            reportParameter.ValueToSet = new List<object> { Name };
                        }                        
                    }
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                    // An empty or null id shows an error and returns. The finally block still
                    // clears the busy marker.
                    if (string.IsNullOrEmpty(_reportRequestId))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
                        return;
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Report print request has been queued for processing.");
                        SendRequestMessenger();
                    }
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
            // Asks the receiver to open the downloaded file and show a message. The message is
            // scoped by NavigationContext.ID.
            CustomQueueRequest wrapper = new CustomQueueRequest();
            wrapper.RequestId = _reportRequestId;
            wrapper.OpenDownloadedFile = true;
            wrapper.SuccessMessage = "Pending invoices report generated successfully.";
            wrapper.ShowFileDownloadedMessage = true;
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(wrapper, ChangeTypes.Updated, NavigationContext.ID));
        }
        private void OnStatusSelected()
        {            
            // Does nothing on a null or empty list. Otherwise it recounts the ticked items and
            // writes the count into the collection, where the status validation rule reads it.
            if (StatusList != null && StatusList.Any())
            {
                StatusList.SelectedItemCount = StatusList.Where(x => x.IsStatusSelected).Count();
                // Assigning a new derived count raises a property change for
                // SelectedStatusTypeCount, which the validation rule keyed to that property is
                // attached to.
                SelectedStatusTypeCount = StatusList.SelectedItemCount > 0 ? StatusList.SelectedItemCount - 1 : 0;
            }
        }

        /// <summary>
        /// Cleans up and drops each child view model, clears and drops the office list, and nulls
        /// the cached commands before calling base.Cleanup. The null checks let Cleanup run safely
        /// even if Initialise never created some of these objects.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselLookupControl != null)
            {
                _vesselLookupControl.Cleanup();
                _vesselLookupControl = null;
            }
            if (_fleetLookup != null)
            {
                _fleetLookup.Cleanup();
                _fleetLookup = null;
            }
            if (_selectedFleet != null)
            {
                _selectedFleet.Cleanup();
                _selectedFleet = null;
            }
            if (_officeList != null)
            {
                _officeList.Clear();
                _officeList = null;
            }
            if (_selectedOffice != null)
            {
                _selectedOffice.Cleanup();
                _selectedOffice = null;
            }
            if (_vesselChartList != null)
            {
                _vesselChartList.Cleanup();
                _vesselChartList = null;
            }
            if (_statusList != null)
            {
                _statusList.Cleanup();
                _statusList = null;
            }
            _typeList = null;            
            _exportCommand = null;
            _statusSelectedCommand = null;
            _vesselChartsDetailsCommand = null;            
            base.Cleanup();
        }
    }
}
