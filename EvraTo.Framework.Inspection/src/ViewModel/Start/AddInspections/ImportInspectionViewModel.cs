/*
 * Drives a screen for importing SIRE inspections. It loads the inspections available for a date
 * range from a remote service and lets the user fill in vessel, company, port, inspector, status
 * and vessel type for one of them, then save it; a second tab lists earlier import logs that can
 * be opened. Initialise creates the three lookup view models and starts the loads of available
 * inspections, vessel types and statuses without awaiting them. One PropertyChanged handler reacts
 * to tab and selection changes, pre-fills the form from the chosen inspection, and re-evaluates
 * the Save and Search commands after any property change. On success the saved inspection leaves
 * the list and the log tab opens; on failure a rollback call is sent with the same parameters.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;

using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.DataServices.Shared.Contracts;

#endregion

namespace EvraTo.Framework.Inspection.ViewModel.Start.AddInspections
{
    /// <summary>
    /// Model for AddInspections.
    /// </summary>
    internal class ImportInspectionViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Holds the inspections still available for import; it is null rather than empty when a
        /// search returns nothing or is cancelled.
        /// </summary>
        private SpecialisedObservableCollection<SireInspectionDetails> _newInspections;

        /// <summary>
        /// Gets or sets the New Inspections collection.
        /// </summary>
        public SpecialisedObservableCollection<SireInspectionDetails> NewInspections
        {
            get => _newInspections;
            set => Set(() => NewInspections, ref _newInspections, value);
        }

        /// <summary>
        /// Selecting an inspection here makes the PropertyChanged handler clear the form and then
        /// pre-fill it from this item. Save requires this to be non-null.
        /// </summary>
        private SireInspectionDetails _selectedNewInspection;
        /// <summary>
        /// Gets or sets the Selected New Inspections.
        /// </summary>
        public SireInspectionDetails SelectedNewInspection
        {
            get => _selectedNewInspection;
            set => Set(() => SelectedNewInspection, ref _selectedNewInspection, value);
        }

        /// <summary>
        /// Set by a successful save to the inspection just removed from NewInspections.
        /// GetPreviouslyImportedSireInspections reads it to pick a log entry by matching its SireId
        /// against DocumentKey. Search, SaveSireInspection and ClearNewInspectionForm all set it
        /// back to null.
        /// </summary>
        private SireInspectionDetails _lastImportedInspection;
        /// <summary>
        /// Gets or sets the Last Imported New Inspections.
        /// </summary>
        public SireInspectionDetails LastImportedInspection
        {
            get => _lastImportedInspection;
            set => Set(() => LastImportedInspection, ref _lastImportedInspection, value);
        }

        /// <summary>
        /// Import logs for the date range, newest UpdatedOn first; null when none are returned.
        /// </summary>
        private SpecialisedObservableCollection<SireUploadLog> _importedInspections;

        /// <summary>
        /// Gets or sets the imported Inspections collection.
        /// </summary>
        public SpecialisedObservableCollection<SireUploadLog> ImportedInspections
        {
            get => _importedInspections;
            set => Set(() => ImportedInspections, ref _importedInspections, value);
        }

        /// <summary>
        /// The log entry that OpenInspectionCommand opens. NavigateInspection also sets it when a
        /// row is opened directly.
        /// </summary>
        private SireImportLogLight _selectedImportedInspection;
        /// <summary>
        /// Gets or sets the Selected Imported Inspection.
        /// </summary>
        public SireImportLogLight SelectedImportedInspection
        {
            get => _selectedImportedInspection;
            set => Set(() => SelectedImportedInspection, ref _selectedImportedInspection, value);
        }

        /// <summary>
        /// Lower bound of the search range; CanSearch needs it set and strictly earlier than
        /// ToDate.
        /// </summary>
        private DateTime? _fromDate;

        /// <summary>
        /// Gets or sets the From Date value.
        /// </summary>
        public DateTime? FromDate
        {
            get => _fromDate;
            set => Set(() => FromDate, ref _fromDate, value);
        }

        private DateTime? _toDate;

        /// <summary>
        /// Gets or sets the To Date value.
        /// </summary>
        public DateTime? ToDate
        {
            get => _toDate;
            set => Set(() => ToDate, ref _toDate, value);
        }

        /// <summary>
        /// Derived from SelectedTabIndex by the PropertyChanged handler: true for tab 0, false for
        /// any other tab. It decides which of the two loads Search runs.
        /// </summary>
        private bool _isNewInspectionsSelected = true;
        public bool IsNewInspectionsSelected
        {
            get => _isNewInspectionsSelected;
            set => Set(() => IsNewInspectionsSelected, ref _isNewInspectionsSelected, value);
        }

        /// <summary>
        /// True while SaveSireInspection runs, including any rollback, so CanSave blocks a second
        /// save.
        /// </summary>
        private bool _isSaveInProgress = false;
        public bool IsSaveInProgress
        {
            get => _isSaveInProgress;
            set => Set(() => IsSaveInProgress, ref _isSaveInProgress, value);
        }

        /// <summary>
        /// Tab index bound to the view; 0 is the new-inspections tab and any non-zero value the
        /// import-log tab, which it loads when selected.
        /// </summary>
        private int _selectedTabIndex = 0;
        public int SelectedTabIndex
        {
            get => _selectedTabIndex;
            set => Set(() => SelectedTabIndex, ref _selectedTabIndex, value);
        }

        /// <summary>
        /// Created in Initialise with SelectedVesselChanged as its selection callback; the chosen
        /// vessel supplies VesselId for saving and for the port-history lookup.
        /// </summary>
        private CommonVesselLookupControlViewModel _vesselLookupControl;

        public CommonVesselLookupControlViewModel VesselLookupControl
        {
            get => _vesselLookupControl;
            set
            {
                Set(() => VesselLookupControl, ref _vesselLookupControl, value);
            }
        }

        private string _clientlName;
        /// <summary>
        /// Gets or sets the Client Name.
        /// </summary>
        public string ClientlName
        {
            get => _clientlName;
            set => Set(() => ClientlName, ref _clientlName, value);
        }

        /// <summary>
        /// Lookup limited to companies of type SIA in Initialise; pre-filled by name from the
        /// selected inspection's InspectionCompany.
        /// </summary>
        private CompanyLookupControlViewModel _companyList;

        /// <summary>
        /// Gets or sets Company wrapper.
        /// </summary>
        public CompanyLookupControlViewModel CompanyList
        {
            get => _companyList;
            set => Set(() => CompanyList, ref _companyList, value);
        }
       
        /// <summary>
        /// Copied from the selected inspection when it is chosen. GetInspectionPort uses it to
        /// centre its position search window.
        /// </summary>
        private DateTime? _inspectionDate = null;

        /// <summary>
        /// Get or sets the Inspection date.
        /// </summary>
        public DateTime? InspectionDate
        {
            get => _inspectionDate;
            set => Set(() => InspectionDate, ref _inspectionDate, value);
        }

        /// <summary>
        /// Port selection needed by CanSave. It is set first by name parsed from the inspection's
        /// port text, and otherwise from vessel position history.
        /// </summary>
        private PortLookupControlViewModel _portLookupControl;

        /// <summary>
        /// Gets the PortLookupControl control.
        /// </summary>
        public PortLookupControlViewModel PortLookupControl
        {
            get => _portLookupControl;
            set => Set(() => PortLookupControl, ref _portLookupControl, value);
        }

        /// <summary>
        /// Vessel types loaded by GetCargoTypes. The first entry acts as the default wherever
        /// SireType is reset.
        /// </summary>
        private List<InspectionMaintainerAttributeDetail> _sireTypes;

        /// <summary>
        /// Gets or sets the Attributes.
        /// </summary>
        public List<InspectionMaintainerAttributeDetail> SireTypes
        {
            get => _sireTypes;
            set => Set(() => SireTypes, ref _sireTypes, value);
        }

        /// <summary>
        /// Its ShortCode is parsed to an integer VesselType on save, and 0 is used when it is
        /// missing. Its IalId is sent as CargoTypeId.
        /// </summary>
        private InspectionMaintainerAttributeDetail _syreType;

        /// <summary>
        /// Gets or sets the selected Attribute.
        /// </summary>
        public InspectionMaintainerAttributeDetail SireType
        {
            get => _syreType;
            set => Set(() => SireType, ref _syreType, value);
        }

        private string _inspectorSurname;

        /// <summary>
        /// Gets or sets the Inspector Surname
        /// </summary>
        public string InspectorSurname
        {
            get => _inspectorSurname;
            set => Set(() => InspectorSurname, ref _inspectorSurname, value);
        }

        private string _inspectorForename;

        /// <summary>
        /// Gets or sets the Inspector Forename
        /// </summary>
        public string InspectorForename
        {
            get => _inspectorForename;
            set => Set(() => InspectorForename, ref _inspectorForename, value);
        }

        /// <summary>
        /// Status options from GetOMVInspectionStatuses; the chosen one supplies SireStatusId and
        /// SireStatus on save.
        /// </summary>
        private List<Lookup> _inspectionStatuses;

        /// <summary>
        /// Gets or sets the Inspection Statuses.
        /// </summary>
        public List<Lookup> InspectionStatuses
        {
            get => _inspectionStatuses;
            set => Set(() => InspectionStatuses, ref _inspectionStatuses, value);
        }

        private Lookup _inspectionStatus;

        /// <summary>
        /// Gets or sets the Status.
        /// </summary>
        public Lookup InspectionStatus
        {
            get => _inspectionStatus;
            set => Set(() => InspectionStatus, ref _inspectionStatus, value);
        }

        /// <summary>
        /// True while a load runs, which disables SearchCommand through CanSearch. Initialise sets
        /// it before the first load and each load's finally clears it.
        /// </summary>
        private bool _searchInProgress;
        /// <summary>
        /// Gets or sets a value indicating whether Search is in progress.
        /// </summary>
        public bool SearchInProgress
        {
            get => _searchInProgress;
            set => Set(() => SearchInProgress, ref _searchInProgress, value);
        }

        #region Commands

        /// <summary>
        /// Each command is created lazily on first access and cached in its field. Cleanup nulls
        /// these fields, so a later access creates a fresh command.
        /// </summary>
        private RelayCommand _saveCommand;

        /// <summary>
        /// Gets the command to Save entry.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        private RelayCommand _cancelCommand;

        /// <summary>
        /// Gets the command to Cancel.
        /// </summary>
        public RelayCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel));

        /// <summary>
        /// Search is enabled only when CanSearch allows it; RaiseChanges refreshes that state after
        /// every property change.
        /// </summary>
        private RelayCommand _searchCommand;

        /// <summary>
        /// Gets the command to Search for inspections.
        /// </summary>
        public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));

        private RelayCommand _openInspectionCommand;

        /// <summary>
        /// Gets the command to Open inspection.
        /// </summary>
        public RelayCommand OpenInspectionCommand => _openInspectionCommand ?? (_openInspectionCommand = new RelayCommand(OpenInspection));

        /// <summary>
        /// Takes the clicked log row as its parameter, unlike OpenInspectionCommand, which uses
        /// SelectedImportedInspection.
        /// </summary>
        private RelayCommand<SireImportLogLight> _navigateInspectionCommand;

        /// <summary>
        /// Gets the command to Navigate inspection.
        /// </summary>
        public RelayCommand<SireImportLogLight> NavigateInspectionCommand => _navigateInspectionCommand ?? (_navigateInspectionCommand = new RelayCommand<SireImportLogLight>(NavigateInspection));

        #endregion Commands

        #region Constructors

        /// <summary>
        /// Passes the screen title, its label and an icon to the base navigation view model.
        /// </summary>
        public ImportInspectionViewModel() : base("Import SIRE Inspection", "Import SIRE Inspection", new ResourceIcon("InspectionsGeometry"))
        {
            // Design-time sample values are set before the handler below is attached, so they do
            // not trigger tab loading in the designer.
            if (IsInDesignMode)
            {
                FromDate = DateTime.Today.AddMonths(-3);
                ToDate = DateTime.Today;

                SelectedTabIndex = 0;
                IsNewInspectionsSelected = true;
            }

            // Every later property change on this view model runs through this handler. It is
            // detached again in Cleanup.
            PropertyChanged += ImportInspectionViewModel_PropertyChanged;
        }

        #endregion

        #region Events

        /// <summary>
        /// Called when any property changes in the View Model.
        /// </summary>
        /// <param name="sender">The item that has a property changed.</param>
        /// <param name="e">Property changed event details.</param>
        private void ImportInspectionViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any exception in these steps is swallowed by the empty catch, and the remaining
            // steps, including RaiseChanges, are then skipped.
            try
            {
                switch (e.PropertyName)
                {
                    case nameof(SelectedTabIndex):
                        // Convert.ToBoolean gives false for 0 and true otherwise, so tab 0 yields
                        // true and tab 1 yields false, which loads the import logs.
                        IsNewInspectionsSelected = !Convert.ToBoolean(SelectedTabIndex);
                        if (!IsNewInspectionsSelected)
                        {
                            GetPreviouslyImportedSireInspections();
                        }

                        break;

                    case nameof(SelectedNewInspection):
                        // The form is cleared before pre-filling, so nothing typed for a previous
                        // inspection remains. This also runs when the selection becomes null.
                        ClearNewInspectionForm();

                        if (SelectedNewInspection != null)
                        {
                            InspectionDate = SelectedNewInspection.InspectionDate;
                            // The default type is applied only once the types have loaded. If
                            // they arrive later, GetCargoTypes applies the default then.
                            if (SireTypes != null && SireTypes.Any())
                                SireType = SireTypes.First();

                            if (VesselLookupControl != null)
                            {
                                // The IMO number is put on the vessel lookup before the name match
                                // is attempted. A null VesselName or InspectionCompany throws
                                // below and ends the handler through the catch.
                                if (!string.IsNullOrWhiteSpace(SelectedNewInspection.VesselImo))
                                {
                                    VesselLookupControl.ImoNumber = SelectedNewInspection.VesselImo.Trim();
                                }

                                var result = VesselLookupControl.UpdateSelectionFromName(SelectedNewInspection.VesselName.Trim());
                            }

                            // CompanyList is used without a null check and relies on Initialise
                            // having created it.
                            var update = CompanyList.UpdateSelectionFromName(SelectedNewInspection.InspectionCompany.Trim());

                            // SetInspectionPort is not awaited, so RaiseChanges runs before the
                            // port is resolved. The port lookup's own selection callback refreshes
                            // the commands once a port is selected.
                            SetInspectionPort();
                        }

                        break;

                    default:
                        break;
                }

                // Runs for every property, including the default case. This keeps Save and Search
                // enablement current as flags such as SearchInProgress and IsSaveInProgress
                // change.
                RaiseChanges();
            }
            catch
            {

            }
        }

        #endregion Events

        #region Methods

        /// <summary>
        /// Raise any changes to command execution.
        /// </summary>
        private void RaiseChanges()
        {
            // Asks both commands to re-query CanSave and CanSearch, so bound buttons update.
            SaveCommand.RaiseCanExecuteChanged();
            SearchCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Determines whether a Save is possible.
        /// </summary>
        /// <returns>Indication whether the Save command can be processed.</returns>
        private bool CanSave()
        {
            // All three lookups need a selection, both inspector names must hold non-whitespace
            // text, an inspection and a status must be chosen, and no save may be running. The
            // vessel type is not required.
            return VesselLookupControl != null && VesselLookupControl.SelectedItem != null
                && CompanyList != null && CompanyList.SelectedItem != null
                && PortLookupControl != null && PortLookupControl.SelectedItem != null
                && !string.IsNullOrWhiteSpace(InspectorSurname) 
                && !string.IsNullOrWhiteSpace(InspectorForename)
                && SelectedNewInspection != null
                && InspectionStatus != null
                && !IsSaveInProgress;
        }

        /// <summary>
        /// Validation for Search logic  - valid from date set and to date set.
        /// </summary>
        /// <returns></returns>
        private bool CanSearch()
        {
            // CompareTo returns 1 only when ToDate is later, so equal dates disable the search. A
            // missing date or a running load also disables it.
            return _fromDate.HasValue && _toDate.HasValue && _toDate.Value.CompareTo(_fromDate.Value) == 1  && !_searchInProgress;
        }

        /// <summary>
        /// Save the current changes.
        /// </summary>
        private void Save()
        {
            // Starts the save without awaiting it. SaveSireInspection catches its own exceptions.
            var task = SaveAsync();
        }

        /// <summary>
        /// The asynchronous save method.
        /// </summary>
        /// <returns>A task for async saving.</returns>
        private async Task SaveAsync()
        {
            // Wraps SaveSireInspection so Save can start it.
            await SaveSireInspection();
        }

        /// <summary>
        /// Cancel any changes.
        /// </summary>
        private void Cancel()
        {
            // Clears the form only; the selected inspection and the lists stay as they are.
            ClearNewInspectionForm();
        }

        /// <summary>
        /// Search for Sire inspections over the specified date range.
        /// </summary>
        private void Search()
        {
            // Busy and dirty state are reset and the form is cleared before a new load starts.
            ClearIsDirty();
            ClearIsBusy();
            ClearNewInspectionForm();

            // SearchInProgress disables Search until the chosen load's finally clears it.
            // LastImportedInspection is cleared so the log tab selects its newest entry.
            SearchInProgress = true;
            LastImportedInspection = null;

            // The loads are started without awaiting them, so Search returns while they are still
            // running.
            if (!IsNewInspectionsSelected)
                GetPreviouslyImportedSireInspections();
            else
                GetAvailableSireInspections();
        }

        /// <summary>
        /// Open the Inspection.
        /// </summary>
        private void  OpenInspection()
        {
            // Entries without a VstId cannot be opened, so the command does nothing for them.
            if (SelectedImportedInspection == null || string.IsNullOrWhiteSpace(SelectedImportedInspection.VstId))
                return;

            NavigateInspection(SelectedImportedInspection);
                    
        }

        /// <summary>
        /// Navigate to Sire Inspection.
        /// </summary>
        /// <param name="inspection">The selected inspection to open.</param>
        private void NavigateInspection(SireImportLogLight inspection)
        {
            if (inspection == null || string.IsNullOrWhiteSpace(inspection.VstId))
                return;

            // Re-selects the row so a click on a row also becomes the current selection.
            SelectedImportedInspection = inspection;

            // The menu item carries the vessel name as display text and the VesId as its
            // identifier for the navigation target.
            var userMenuItem = new UserMenuItem();
            userMenuItem.UserMenuItemType = UserMenuItemType.GoToInspection;
            userMenuItem.DisplayText = inspection.VesselName;
            userMenuItem.Identifier = inspection.VesId;

            // The current search range, VesId and VstId are passed so the inspection screen opens
            // on this existing inspection.
            VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(new InspectionsStartParameters(_fromDate, _toDate, inspection.VesId, inspection.VstId, null, userMenuItem));
        }

        private async Task SetInspectionPort()
        {
            // Derives a port name from the inspection's free-text port. For example, "A, B" yields
            // "A" by taking the part before the first comma.
            string port = SelectedNewInspection.InspectionPort;
            string[] splitPort = port.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            if (splitPort != null && splitPort.Length > 1)
                port = splitPort[0].Trim();
            else
            {
                // Used only when the text has no comma-separated parts. For example, "X  B [C]"
                // splits on the double space into "X" and "B [C]", and the text before "[" gives
                // "B". With neither pattern, the whole text is used as the name.
                splitPort = port.Split(new string[] { "  " }, StringSplitOptions.RemoveEmptyEntries);

                if(splitPort != null && splitPort.Length > 1)
                {
                    splitPort = splitPort[1].Split(new string[] { "[" }, StringSplitOptions.RemoveEmptyEntries);
                    port = splitPort[0].Trim();
                }
            }

            // Port matching by name is attempted only when a non-empty name was derived.
            if (!string.IsNullOrEmpty(port))
                await PortLookupControl.UpdateSelectionFromName(port);

            // If no port was matched by name, the port is looked up from the vessel's recorded
            // positions instead.
            if (PortLookupControl.SelectedItem == null)
                await GetInspectionPort();
        }

        private async Task GetInspectionPort()
        {
            // Both a vessel and an inspection date are needed to query positions, so without them
            // the port stays unselected.
            if (SelectedNewInspection == null || !InspectionDate.HasValue || VesselLookupControl.SelectedItem == null)
                return;

            var token = new System.Threading.CancellationToken();

            try
            {
                // Requests up to 1000 positions in one page, covering 7 days either side of the
                // inspection date. For an inspection on day 10, the window runs from day 3 to day
                // 17.
                var vesselId = VesselLookupControl.SelectedItem.Entity.VesselId;

                CorePagedRequest<GetVesPosListRangePagedRequest> request = new CorePagedRequest<GetVesPosListRangePagedRequest>(new PagedRequest()
                {
                    TotalRecords = 1000,
                    PageSize = 1000,
                    PageNumber = 1
                }, new GetVesPosListRangePagedRequest()
                {
                    VesselId = vesselId,
                    StartDate = InspectionDate.Value.AddDays(-7d),
                    EndDate = InspectionDate.Value.AddDays(7d)
                });

                // Only cancellation is caught here; any other exception propagates to the caller's
                // task.
                var ports = await VMService.DataService.VesselServiceCoreAPI.GetVesPosListRangePaged(request, token);

                if (ports != null && ports.Result != null && ports.Result.Any())
                {
                    // Picks the first position whose arrival date, time dropped, is on or before
                    // the inspection date and whose departure is on or after it. That position's
                    // FromPortId is then selected in the port lookup.
                    var port = ports.Result.Where(x => x.DateOfArrival.HasValue && x.DateOfArrival.Value.Date <= InspectionDate && x.DateOfDeparture.HasValue && x.DateOfDeparture.Value >= InspectionDate).FirstOrDefault();
                    if (port != null)
                        await PortLookupControl.UpdateSelectionFromId(port.FromPortId);
                }
            }
            catch (OperationCanceledException) { /* ignore, return nothing */ }
        }

        /// <summary>
        /// Retrieves a collection of Cargo Types.
        /// </summary>
        /// <returns>Task result for retrieving a collection of Cargo Types asynchronously.</returns>
        private async Task GetCargoTypes()
        {
            // The busy indicator is raised for the load and removed in finally, whatever the
            // outcome.
            var token = new System.Threading.CancellationToken();
            AddIsBusy();
            try
            {
                // Only the SireVesselType attribute is requested. If the call throws, the catch
                // keeps SireTypes at its previous value.
                SireTypes = await VMService.DataService.MaintainerService.GetInspectionMaintainerAttribute(new List<InspectionMaintainerAttribute> { DataServices.Shared.Enumerations.Vessel.InspectionMaintainerAttribute.SireVesselType }, token);
            }
            catch (Exception) { /* do nothing */ }
            finally
            {
                RemoveIsBusy();
            }

            // Applies the default type when the types arrive after an inspection has already been
            // selected.
            if (SireTypes != null && SireTypes.Any())
            {
                SireType = SireTypes.First();
            }
        }


        private async Task GetOMVInspectionStatuses()
        {
            var token = new System.Threading.CancellationToken();
            AddIsBusy();
            try
            {
                // The true argument is passed as given. Only cancellation is caught, so other
                // errors surface through the discarded task.
                InspectionStatuses = await VMService.DataService.VesselServiceCoreAPI.GetOMVInspectionActionType(true, token);
            }
            catch (OperationCanceledException) { /* do nothing */ }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetAvailableSireInspections()
        {
            var token = new System.Threading.CancellationToken();
            AddIsBusy();

            try
            {
                // FromDate.Value and ToDate.Value throw if either date is unset. Initialise and
                // CanSearch normally ensure both are set.
                var sireInspections = await VMService.DataService.VesselServiceCoreAPI.RetrieveSireInspections(new RetrieveSireInspectionsRequest() { StartDate = FromDate.Value, EndDate = ToDate.Value, OfficeId = null }, token);

                // The first returned inspection is selected, which makes the PropertyChanged
                // handler pre-fill the form.
                if (sireInspections != null && sireInspections.Any())
                {
                    NewInspections = new SpecialisedObservableCollection<SireInspectionDetails>(sireInspections);
                    SelectedNewInspection = NewInspections.First();
                }
                else
                {
                    // A null response is treated as a service error and shown as an alert. An
                    // empty list only clears the grid.
                    NewInspections = null;

                    if(sireInspections == null)
                        VMService.DialogService.Alert("An error occurred retrieving outstanding Sire inspections, please confirm the correct OCIMF credentials are stored for your office.");
                }
            }
            catch (OperationCanceledException) { NewInspections = null; /* ignore, return nothing */ }
            finally
            {
                // SearchInProgress is cleared on every path, which re-enables Search through the
                // PropertyChanged handler.
                RemoveIsBusy();
                SearchInProgress = false;
            }
        }

        private async Task GetPreviouslyImportedSireInspections()
        {
            var token = new System.Threading.CancellationToken();

            try
            {
                // This load does not touch the busy indicator. Its request uses the same date
                // range as the new-inspection search.
                var sireInspectionLogs = await VMService.DataService.VesselServiceCoreAPI.RetrieveSireInspectionAndFindingsImportLogs(new RetrieveSireInspectionAndFindingsImportLogsRequest() { StartDate = FromDate.Value, EndDate = ToDate.Value }, token);

                if (sireInspectionLogs != null && sireInspectionLogs.Any())
                {
                    // Logs are shown newest first by UpdatedOn.
                    ImportedInspections = new SpecialisedObservableCollection<SireUploadLog>(sireInspectionLogs.OrderByDescending(o => o.UpdatedOn));

                    // When an inspection was just imported, the log whose DocumentKey equals its
                    // SireId is selected, or nothing if none matches; otherwise the newest log is
                    // selected.
                    if(LastImportedInspection != null && ImportedInspections.Count > 0)
                    {
                        SelectedImportedInspection = ImportedInspections.Where(z => z.DocumentKey == LastImportedInspection.SireId).FirstOrDefault();
                    }
                    else SelectedImportedInspection = ImportedInspections.First();
                }
                else
                    ImportedInspections = null;

            }
            catch (OperationCanceledException) { /* ignore, return nothing */ }
            finally
            {
                SearchInProgress = false;
            }
        }

        /// <summary>
        /// Saves the selected Sire inspection.
        /// </summary>
        /// <returns>Task result for saving the Sire inspection asynchronously.</returns>
        private async Task SaveSireInspection()
        {
            // Re-checks the save rules, because SaveAsync can be reached without going through the
            // command's CanExecute.
            if (!CanSave())
                return;

            string newInspectionId = string.Empty;
            var inspection = new SireInspectionSaveParameters();

            AddIsBusy();
            // IsSaveInProgress disables Save until the end of this method, after any rollback.
            IsSaveInProgress = true;

            // The parameter object is created outside the try, so a rollback can still send
            // whatever fields were filled before a failure.
            LastImportedInspection = null;
            var token = new System.Threading.CancellationToken();
            try
            {
                inspection.DocumentKey = SelectedNewInspection.SireId;
                inspection.DocumentType = SelectedNewInspection.Type.ToString();
                // Convert.ToInt32 throws on a non-numeric ShortCode. That failure is handled by
                // the general catch, which then leads to a rollback.
                inspection.VesselType = SireType != null && !string.IsNullOrWhiteSpace(SireType.ShortCode) ? Convert.ToInt32(SireType.ShortCode) : 0;

                // The inspection's single date is sent as both FromDate and ToDate.
                // InspectionDate.Value throws if the inspection has no date.
                inspection.FromDate = SelectedNewInspection.InspectionDate.Value;
                inspection.ToDate = SelectedNewInspection.InspectionDate.Value;
                inspection.VesselId = VesselLookupControl.SelectedItem.Entity.VesselId;
                inspection.CompanyId = CompanyList.SelectedItem.Entity.CompanyId;
                inspection.PortId = PortLookupControl.SelectedItem.Entity.PortIdentifier;
                inspection.SireStatusId = InspectionStatus.Identifier;
                inspection.SireStatus = InspectionStatus.Description;

                inspection.InspectorSurname = InspectorSurname;
                inspection.InspectorForename = InspectorForename;

                inspection.SiaId = SelectedNewInspection.SireOfficeId;
                inspection.CargoTypeId = SireType?.IalId;

                inspection.PortName = PortLookupControl.SelectedItem.Entity.PortName;

                // Success needs a non-null result, at least one affected record and a non-empty
                // Result. Any other outcome throws, so it takes the error path.
                var result = await VMService.DataService.VesselServiceCoreAPI.SaveSireInspection(inspection, token);

                if (result != null && result.RecordsAffected > 0 && !string.IsNullOrEmpty(result.Result))
                {
                    newInspectionId = result.Result.ToString();
                    var _findings = await VMService.DataService.VesselServiceCoreAPI.GetInspectionFindingsByInspectionId(newInspectionId, token);

                    // For example, 12 findings gives "Inspection Saved Successfully with 12
                    // findings."; a null findings list leaves only the first phrase.
                    string _message = "Inspection Saved Successfully" + (_findings == null ? "" : " with " + _findings.Count + " findings.");
                    VMService.DialogService.AlertOnUI(MessageType.Normal, _message);

                    // The saved inspection is removed from the list and the next one, if any, is
                    // selected. That selection change runs ClearNewInspectionForm, which also
                    // clears LastImportedInspection.
                    if (NewInspections != null && NewInspections.Count > 0)
                    {
                        LastImportedInspection = SelectedNewInspection;
                        NewInspections.Remove(SelectedNewInspection);

                        SelectedNewInspection = NewInspections.Count > 0 ? NewInspections.First() : null;
                    }

                    // Moves to the log tab, which makes the handler load the import logs, but only
                    // when the tab index actually changes.
                    SelectedTabIndex = 1;
                }
                else
                {
                    // A generic exception sends an unsuccessful response down the same error path
                    // as a real failure.
                    throw new Exception();
                }
            }
            catch (OperationCanceledException) { /* ignore, return nothing */ }
            catch (Exception e)
            {
                // The user sees a short error alert, while the logger records the full exception
                // without showing a second alert.
                VMService.DialogService.AlertOnUI(MessageType.Error, "Inspection Save Failed");

                VMService.LoggerService.ErrorWithoutAlert("Import failed, inspection has been deleted please reimport.", e);
            }
            finally
            {
                RemoveIsBusy();
            }

            // if no results rollback the save process i.e. delete any entries that may have been saved - this is to prevent unreconcilable data issues
            if (string.IsNullOrEmpty(newInspectionId) && SelectedNewInspection != null)
            {
                // Runs after any failure before newInspectionId was set, including cancellation. A
                // failure while loading findings comes after the id is set, so it triggers no
                // rollback.
                await RollbackSireInspection (inspection);
            }

            // Cleared only after any rollback has finished, so Save stays disabled throughout.
            IsSaveInProgress = false;
        }

        /// <summary>
        /// Rolls back a failed Sire inspection save.
        /// </summary>
        /// <returns>Task result for rolling back the Sire inspection asynchronously.</returns>
        private async Task RollbackSireInspection(SireInspectionSaveParameters inspection)
        {
            var token = new System.Threading.CancellationToken();
            try
            {
                // Every exception from the rollback call is swallowed, so a failed rollback is not
                // reported.
                if(inspection != null)
                {
                    var result = await VMService.DataService.VesselServiceCoreAPI.RollBackSireInspection(inspection, token);
                }
            }
            catch (OperationCanceledException) { /* do nothing */ }
            catch (Exception) { /* do nothing */ }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Reset the Vessel and Company to a blank/empty selection.
        /// </summary>
        private void ClearNewInspectionForm()
        {
            // Each assignment below raises PropertyChanged, so the handler refreshes the commands
            // repeatedly while clearing.
            try
            {
                if (VesselLookupControl != null)
                    VesselLookupControl.SelectedItem = null;

                if (CompanyList != null)
                    CompanyList.SelectedItem = null;

                if (PortLookupControl != null)
                    PortLookupControl.SelectedItem = null;


                InspectorSurname = null;
                InspectorForename = null;
                InspectionStatus = null;
                // The vessel type returns to the first loaded type rather than to null.
                if (SireTypes != null && SireTypes.Any())
                {
                    SireType = SireTypes.FirstOrDefault();
                }

                InspectionDate = null;

                // Clearing this means a log-tab load after a clear selects the newest log rather
                // than matching an import.
                LastImportedInspection = null;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Selected Vessel changed event.
        /// </summary>
        /// <param name="item">The selected item.</param>
        private void SelectedVesselChanged(BaseScrollItem<VesselLookupWrapper> item)
        {
            // Lookup selections change inside the child view models and raise no property change
            // here, so this callback refreshes Save's enablement.
            RaiseChanges();
            if (item != null)
            {

            }
        }

        /// <summary>
        /// Selected CompanyList changed event.
        /// </summary>
        /// <param name="item">The selected item.</param>
        private void SelectedCompanyChanged(BaseScrollItem<CompanySearchResponse> item)
        {
            RaiseChanges();
            if (item != null)
            {

            }
        }

        /// <summary>
        /// Selected Port changed event.
        /// </summary>
        /// <param name="item">The selected item.</param>
        private void SelectedPortChanged(PortLookupWrapper item)
        {
            RaiseChanges();
            if (item != null)
            {

            }
        }

        /// <summary>
        /// Refresh the page.
        /// </summary>
        /// <param name="parameter">Inspection Start Parameters.</param>
        protected override void Refresh(object parameter)
        {
            // Delegates entirely to the base class; the parameter is not used here.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Initialise the View data and Models.
        /// </summary>
        protected override void Initialise()
        {
            try
            {
                // The default search range is the last three months up to today.
                FromDate = DateTime.Today.AddMonths(-3);
                ToDate = DateTime.Today;

                // Set before the first load so Search stays disabled until
                // GetAvailableSireInspections clears it.
                SearchInProgress = true;

                SelectedTabIndex = 0;
                IsNewInspectionsSelected = true;

                // The lookups are created before the loads start, because the selection handler
                // uses them when the first inspection is selected.
                VesselLookupControl = new CommonVesselLookupControlViewModel(NavigationContext, SelectedVesselChanged, true);

                var companyLookupParameters = new CompanyLookupParameters();
                companyLookupParameters.CompanyTypes = new List<CompanyTypeEnum>()
                {
                   CompanyTypeEnum.SIA
                };

                // Restricts the company lookup to SIA company types.
                CompanyList = new CompanyLookupControlViewModel(NavigationContext, companyLookupParameters, SelectedCompanyChanged);

                // The port lookup reports selection changes through SelectedPortChanged.
                PortLookupControl = new PortLookupControlViewModel(NavigationContext, null, null, SelectedPortChanged);

                // Get the new available SIRE inspections
                _ = GetAvailableSireInspections();

                // These loads run concurrently with the inspection load, and their completion
                // order is not fixed.
                _ = GetCargoTypes();
                _ = GetOMVInspectionStatuses();

                // The base initialisation runs after the loads have been started, not after they
                // finish.
                base.Initialise();
            }
            catch (Exception ex)
            {
                // Any exception while setting up is logged with its message, and the screen keeps
                // whatever state was reached.
                VMService.LoggerService.Error(string.Format("An error occurred initialising SIRE inspection details."), ex.Message, ex);
            }
        }

        /// <summary>
        /// Tidy up and unbind events.
        /// </summary>
        public override void Cleanup()
        {
            // Detaches the handler first, so the clearing below causes no reloads or command
            // refreshes.
            PropertyChanged -= ImportInspectionViewModel_PropertyChanged;

            // Backing fields are cleared directly, so no change notifications are raised while
            // tearing down.
            if (_newInspections != null)
                _newInspections = null;

            if (_selectedNewInspection != null)
                _selectedNewInspection = null;

            if (_importedInspections != null)
                _importedInspections = null;

            if (_selectedImportedInspection != null)
                _selectedImportedInspection = null;

            // Dropping the cached commands means later access to the properties builds new ones.
            if (_saveCommand != null)
                _saveCommand = null;

            if (_cancelCommand != null)
                _cancelCommand = null;

            if (_searchCommand != null)
                _searchCommand = null;

            if (_openInspectionCommand != null)
                _openInspectionCommand = null;

            base.Cleanup();
        }

        #endregion Methods
    }
}
