/*
 * Drives a screen that imports spare parts for one vessel and one mapped component from an Excel
 * sheet into an editable grid, checks them, and hands them off for saving. RefreshAsync reads the
 * navigation parameters, loads lookups in parallel and builds or reuses SparesList, wiring its
 * change hook back to ValidateSpares. DownloadTemplate writes a workbook whose header layout is
 * the one Import reads back from the fourth row on, matching cell text against those lookups. Save
 * runs local validation, then the collection's own bulk check, then opens a summary view whose
 * confirmation calls SaveBulkSparesAfterConfirmation.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Documents.Spreadsheet.Styling;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Utils.Themes;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using System.Windows.Forms;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using System.Diagnostics;
using Telerik.Windows.Documents.Media;
using Telerik.Windows.Controls;
using Unity;
using Microsoft.Practices.ObjectBuilder2;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using System.Threading;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.Common;
using MaintenanceAttributeLookupCode = EvraTo.DataServices.Shared.Enumerations.Vessel.MaintenanceAttributeLookupCode;
using MaintenanceAttributeLookup = EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    /// <summary>
    /// Keeps its state in private fields declared at both ends of the class; most properties notify
    /// through Set so the view rebinds, while InvalidCount and VesselCurrency are read-only and
    /// raised by hand.
    /// </summary>
    public class BulkImportViewModel : BaseNavigationViewModel
    {
        #region  Fields
        /// <summary>
        /// Optional callback from the caller under the key SpareBulkImportAction; invoked with the
        /// non-blank string returned by a successful save.
        /// </summary>
        private System.Action<string> _spareBulkImportAction;
        /// <summary>
        /// Navigation parameters kept from the last RefreshAsync so Cancel can replay the same
        /// refresh.
        /// </summary>
        private Dictionary<string, object> _param;
        private string _vesselId;
        /// <summary>
        /// When blank, GetComponentDetails makes no request and MappedComponent keeps its previous
        /// value.
        /// </summary>
        private string _componentId;
        /// <summary>
        /// Rows parsed by the latest Import; kept after Import returns so
        /// ExcludeMaxlengthInValidSpares can still add the surviving rows once the beyond-limit
        /// view answers.
        /// </summary>
        private List<BulkImportVesselInventoryViewModel> _importedSpareItems;
        #endregion

        #region Properties

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }
        /// <summary>
        /// Grid rows; replaced or reassigned on every RefreshAsync, and its hooks back into this
        /// view model are rewired each time.
        /// </summary>
        public BulkImportSparesCollectionViewModel SparesList
        {
            get { return _sparesList; }
            set
            {
                Set(() => SparesList, ref _sparesList, value);
            }
        }
        /// <summary>
        /// Taken from the SystemAreaKey parameter; Import passes its entities on to the
        /// beyond-limit view.
        /// </summary>
        public List<ComponentHierarchyResponseViewModel> ComponentAreaHierarchyList
        {
            get { return _componentAreaHierarchyList; }
            set
            {
                Set(() => ComponentAreaHierarchyList, ref _componentAreaHierarchyList, value);
            }
        }
        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }
        /// <summary>
        /// Read-only; GetVesselHeaderDetail sets the backing field and raises the change by hand,
        /// giving null when no vessel detail came back.
        /// </summary>
        public string VesselCurrency => _vesselCurrency;
        public List<Lookup> UnitList
        {
            get { return _unitList; }
            set
            {
                Set(() => UnitList, ref _unitList, value);
            }
        }
        public List<Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup> PartTypeList
        {
            get { return _partTypeList; }
            set
            {
                Set(() => PartTypeList, ref _partTypeList, value);
            }
        }
        public List<MaintenanceAttributeLookupViewModel> ConditionList
        {
            get { return _conditionList; }
            set
            {
                Set(() => ConditionList, ref _conditionList, value);
            }
        }
        /// <summary>
        /// Yes/No lookup built by GetCriticality; Import matches the Critical cell against
        /// Description exactly and case-sensitively, so a cell reading yes leaves the row's
        /// criticality null.
        /// </summary>
        public List<Lookup> Critical
        {
            get { return _critical; }
            set
            {
                Set(() => Critical, ref _critical, value);
            }
        }
        /// <summary>
        /// Component that every imported spare is mapped to; filled by GetComponentDetails and also
        /// used to shorten the template file name.
        /// </summary>
        public VesselInventoryEquipViewModel MappedComponent
        {
            get
            {
                return _mappedComponent;
            }
            set
            {
                Set(() => MappedComponent, ref _mappedComponent, value);
            }
        }
        /// <summary>
        /// Number of rows with IsInvalid true; changed only by SetInvalidCount and zeroed in
        /// RefreshAsync, and it gates the invalid-rows filter command.
        /// </summary>
        public int InvalidCount
        {
            get
            {
                return _inValidCount;
            }
        }

        /// <summary>
        /// Starts true; ClearFilters sets it back to true, while each filter command raises its own
        /// flag below.
        /// </summary>
        public bool ShowAllSpares
        {
            get
            {
                return _showAllSpares;
            }
            set
            {
                Set(() => ShowAllSpares, ref _showAllSpares, value);
            }
        }
        /// <summary>
        /// Raised by the matching filter command; ClearFilters does not reset this flag or the two
        /// that follow.
        /// </summary>
        public bool ShowImportedListDuplicateSpares
        {
            get
            {
                return _showImportedListDuplicateSpares;
            }
            set
            {
                Set(() => ShowImportedListDuplicateSpares, ref _showImportedListDuplicateSpares, value);
            }
        }
        public bool ShowExistingVesselDuplicateSpares
        {
            get
            {
                return _showExistingVesselDuplicateSpares;
            }
            set
            {
                Set(() => ShowExistingVesselDuplicateSpares, ref _showExistingVesselDuplicateSpares, value);
            }
        }
        public bool ShowInvalidSpares
        {
            get
            {
                return _showInvalidSpares;
            }
            set
            {
                Set(() => ShowInvalidSpares, ref _showInvalidSpares, value);
            }
        }
        public string IncompleteDetailsNotes
        {
            get { return _incompleteDetailsNotes; }
            set
            {
                Set(() => IncompleteDetailsNotes, ref _incompleteDetailsNotes, value);
            }
        }

        /// <summary>
        /// PMSImpact lookups sorted by AttributeId; Import matches the Operational Impact column
        /// against AttributeName ignoring case.
        /// </summary>
        public List<MaintenanceAttributeLookup> OperationalMinimumTypeList
        {
            get { return _operationalMinimumTypeList; }
            set
            {
                Set(() => OperationalMinimumTypeList, ref _operationalMinimumTypeList, value);
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Commands are created on first read and cached in fields; Cleanup nulls the fields, so a
        /// later read builds a fresh command.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand CancelCommand =>
            _cancelCommand ?? (_cancelCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Cancel, CanCancel));
        public GalaSoft.MvvmLight.Command.RelayCommand SaveCommand =>
             _saveCommand ?? (_saveCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Save, CanSave));
        public GalaSoft.MvvmLight.Command.RelayCommand ImportCommand => _importCommand ?? (_importCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Import, CanImport));

        public GalaSoft.MvvmLight.Command.RelayCommand DownloadTemplateCommand => _downloadTemplateCommand ?? (_downloadTemplateCommand = new GalaSoft.MvvmLight.Command.RelayCommand(DownloadTemplate, CanDownloadTemplate));
        /// <summary>
        /// The grid commands take the RadGridView from the view as their parameter, because
        /// filtering acts on the grid's column descriptors rather than on SparesList.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand<RadGridView> InvalidRowsFilterCommand => _invalidRowsFilterCommand ?? (_invalidRowsFilterCommand = new GalaSoft.MvvmLight.Command.RelayCommand<RadGridView>(FilterInvalidItems, CanFilterInvalidItems));
        public GalaSoft.MvvmLight.Command.RelayCommand<RadGridView> ClearFilterCommand => _clearFilterCommand ?? (_clearFilterCommand = new GalaSoft.MvvmLight.Command.RelayCommand<RadGridView>(ClearFilters, CanClearFilters));

        public GalaSoft.MvvmLight.Command.RelayCommand<RadGridView> DuplicateSparesInImportedListCommand => _duplicateSparesInImportedListCommand ?? (_duplicateSparesInImportedListCommand = new GalaSoft.MvvmLight.Command.RelayCommand<RadGridView>(FilterImportedListDuplicateSparesItems, CanFilterImportedListDuplicateSparesItems));
        public GalaSoft.MvvmLight.Command.RelayCommand<RadGridView> DuplicateSpareInExistingVesselCommand => _duplicateSpareInExistingVesselCommand ?? (_duplicateSpareInExistingVesselCommand = new GalaSoft.MvvmLight.Command.RelayCommand<RadGridView>(FilterExistingDuplicateSpareItems, CanFilterExistingDuplicateSpareItems));


        #endregion Commands

        #region Constructors

        public BulkImportViewModel() : base(
            "Bulk Import",
            "Bulk Import",
            new ResourceIcon(Constant.ImportGeometry))
        {
            // Designer-only sample data so the XAML preview shows a component header and a unit
            // and criticality on each row; none of this runs at run time.
            if (base.IsInDesignMode)
            {
                SparesList = new BulkImportSparesCollectionViewModel();
                MappedComponent = new VesselInventoryEquipViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                MappedComponent.ComponentName = "MAIN ENGINE";
                MappedComponent.ComponentPosition = "ER";
                MappedComponent.ComponentType = "CM TYPE";
                UnitList = new List<Lookup>();

                // Must run before the ForEach below, which reads Critical.
                GetCriticality();
                UnitList.Add(new Lookup()
                {
                    Identifier = "PCS",
                    Description = "Pieces"
                });
                // Applies to whatever rows the default collection constructor yields: an even
                // Index gets Critical's first entry (Yes), an odd one gets the last (No).
                SparesList.ToList().ForEach(x =>
                {
                    x.SelectedMeasurementUnit = UnitList.FirstOrDefault();
                    x.SelectedCriticality = x.Index % 2 == 0 ? Critical.FirstOrDefault() : Critical.LastOrDefault();
                });
            }
        }
        #endregion

        #region BaseViewModel Overrides
        public async override Task RefreshAsync(object parameter)
        {
            // A parameter that is not a Dictionary<string, object> makes the method do nothing,
            // leaving the previous state in place.
            _param = parameter as Dictionary<string, object>;

            if (_param != null)
            {
                // VesselId, VesselName, SystemAreaKey, ComponentId and, further down, SparesList
                // are read with the indexer, so each key must be present (its value may be null)
                // or a KeyNotFoundException is thrown; only SpareBulkImportAction is optional.
                _vesselId = Convert.ToString(_param["VesselId"]);
                VesselName = Convert.ToString(_param["VesselName"]);
                ComponentAreaHierarchyList = _param["SystemAreaKey"] as List<ComponentHierarchyResponseViewModel>;
                _componentId = Convert.ToString(_param["ComponentId"]);

                _spareBulkImportAction = _param.ContainsKey("SpareBulkImportAction") ?
                                        _param["SpareBulkImportAction"] as Action<string> : null;

                // The busy indicator wraps the parallel load and is dropped in finally, so it
                // clears even when a load is cancelled.
                AddIsBusy();

                // Releases the token of an earlier refresh and creates a new one; four of the five
                // loads below take it, but the vessel header load does not.
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();


                // Built synchronously before the loads because it needs no service and Import
                // relies on it.
                GetCriticality();
                try
                {
                    // The five loads run concurrently and each writes its own property; a
                    // cancellation surfacing here is swallowed, so the rest of the refresh still
                    // runs with whatever lookups arrived.
                    await Task.WhenAll(GetVesselHeaderDetail(_vesselId), GetMeasurementUnits(cancelToken),
                        GetComponentDetails(cancelToken), GetPartTypeList(cancelToken), GetSpareOperationTypes(cancelToken));
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                SetIncompleteDetailsNotes();

                // A caller can pass back an existing collection, which is reused as it stands;
                // otherwise an empty collection is created for this vessel and component.
                if (_param["SparesList"] != null)
                {
                    SparesList = (BulkImportSparesCollectionViewModel)_param["SparesList"];
                }
                else
                {
                    SparesList = new BulkImportSparesCollectionViewModel(NavigationContext, _vesselId, VesselName, _componentId, true);
                }

                // The counter is zeroed without re-validating, so it reads 0 until the next
                // validation even when a reused collection holds invalid rows.
                _inValidCount = 0;
                RaisePropertyChanged(() => InvalidCount);
                // MappedComponent here is whatever GetComponentDetails produced; with a blank
                // component id it is the value from before this refresh.
                SparesList.MappedComponents = new SpecialisedObservableCollection<VesselInventoryEquipViewModel>(NavigationContext)
                {
                    MappedComponent //one way, lets map all spares against only one component
                };

                // Hooks the collection back into this view model: command states refresh when it
                // asks, and every change it reports re-runs ValidateSpares, including that
                // method's alerts.
                SparesList.RaiseExternalCommandChanges = RaiseCommandChanges;
                SparesList.OnChanged = ValidateSpares;

                RaiseCommandChanges();

                cancelToken = new CancellationToken();
            }

        }

        /// <summary>
        /// SaveCommand, CancelCommand, ImportCommand and DownloadTemplateCommand are read through
        /// their properties, which create them if needed, so those null checks always pass; the
        /// four grid commands are checked through their fields and are refreshed only once the view
        /// has created them.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            if (CancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }
            if (ImportCommand != null)
            {
                ImportCommand.RaiseCanExecuteChanged();
            }
            if (DownloadTemplateCommand != null)
            {
                DownloadTemplateCommand.RaiseCanExecuteChanged();
            }
            if (_invalidRowsFilterCommand != null)
            {
                _invalidRowsFilterCommand.RaiseCanExecuteChanged();
            }
            if (_clearFilterCommand != null)
            {
                _clearFilterCommand.RaiseCanExecuteChanged();
            }
            if (_duplicateSpareInExistingVesselCommand != null)
            {
                _duplicateSpareInExistingVesselCommand.RaiseCanExecuteChanged();
            }
            if (_duplicateSparesInImportedListCommand != null)
            {
                _duplicateSparesInImportedListCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fixed text listing the grid's entry rules for the view to show; reassigned on each
        /// refresh.
        /// </summary>
        private void SetIncompleteDetailsNotes()
        {
            IncompleteDetailsNotes =
                "1) For critical parts, the technical minimum (tech min) must be greater than 0.\r\n2) The part name cannot be empty.\r\n3) The following attribute values must not exceed their respective maximum character limits:\r\n\t-Part Name: 100 characters\r\n\t-Maker Reference: 50 characters\r\n\t-Drawing Position: 50 characters\r\n\t-Plate Sheet: 50 characters\r\n\t-Location: 50 characters\r\n4) The part type must not be left blank.\r\n5) The measurement unit is required and cannot be left empty.\r\n6) If a technical minimum is specified, the operational minimum must be zero or higher and must not be less than the technical minimum.";
        }

        /// <summary>
        /// Only a cancellation is swallowed here and in the other loaders; any other failure
        /// surfaces through Task.WhenAll in RefreshAsync.
        /// </summary>
        private async Task GetMeasurementUnits(CancellationToken cancelToken)
        {
            try
            {
                UnitList = await VMService.DataService.SSMarinePMSOrdersAPI.GetMeasurementUnitList(null, cancelToken);
            }
            catch (OperationCanceledException) { }
        }
        /// <summary>
        /// Loads PMSPartType lookups; Import matches the Part Type column against their
        /// AttributeName ignoring case, and a null or empty list leaves SelectedPartTypeId unset.
        /// </summary>
        private async Task GetPartTypeList(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                PartTypeList = await VMService.DataService.VesselServiceCoreAPI.
                       GetMaintenanceAttributes(new List<EvraTo.DataServices.Shared.Enumerations.Vessel.MaintenanceAttributeLookupCode> { EvraTo.DataServices.Shared.Enumerations.Vessel.MaintenanceAttributeLookupCode.PMSPartType }, token);


            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }
        /// <summary>
        /// Identifier 1 is Yes and 2 is No; the order matters because the design-time data takes
        /// FirstOrDefault as Yes and LastOrDefault as No.
        /// </summary>
        private void GetCriticality()
        {
            Critical = new List<Lookup>
            {
                new Lookup()
                {
                    Description="Yes",
                    Identifier="1"
                }, new Lookup()
                {
                    Description="No",
                    Identifier="2"
                }
            };
        }
        /// <summary>
        /// Enabled only when at least one row is new or dirty, so an empty or untouched grid cannot
        /// be saved.
        /// </summary>
        private bool CanSave()
        {
            return SparesList != null && SparesList.Any(x => x.IsNew || x.IsDirty);
        }
        public bool CanCancel()
        {
            return true;
        }
        public bool CanDownloadTemplate()
        {
            return true;
        }
        /// <summary>
        /// The save task is started without awaiting; SaveBulkSpares handles its own busy state and
        /// outcome, so this handler returns at once.
        /// </summary>
        private void Save()
        {
            // Local checks run first; only when they and Validate pass does the server-side stage
            // start.
            if (ValidateSpareList() && Validate())
            {
                Task _OASTask2 = SaveBulkSpares();
            }
        }
        /// <summary>
        /// Adapter so the collection's OnChanged hook, which takes no result, can trigger full
        /// validation.
        /// </summary>
        private void ValidateSpares()
        {
            ValidateSpareList();
        }
        /// <summary>
        /// Runs several checks in order, each of which can mark rows, show its own error alert and
        /// clear the result, so one call can show up to three alerts; it returns true only when
        /// every check passes and the base Validate also passes.
        /// </summary>
        private bool ValidateSpareList()
        {
            bool isValidEntries = true;

            if (SparesList != null
                && SparesList.Any())
            {
                // Clears the amber highlight first, so rows that stopped being duplicates lose it
                // before the duplicate pass sets it again.
                SparesList.ForEach(x => x.ShowDuplicateAlert = false);
            }

            // A critical row needs a non-zero technical or operational minimum, with null counting
            // as zero. Example: critical with tech min null and opr min 2 passes; with both 0 it
            // fails.
            if (SparesList != null
                && SparesList.Any(x => x.IsCritical == true //if its critical, its min qty has to be at-least more than zero
                            && ((x.TechnicalMinimumStock == 0 || x.TechnicalMinimumStock == null) &&
                                (x.OperationalMinimumStock == 0 || x.OperationalMinimumStock == null))))
            {
                SparesList.Where(x => x.IsCritical == true
                    && ((x.TechnicalMinimumStock == 0 || x.TechnicalMinimumStock == null) &&
                                (x.OperationalMinimumStock == 0 || x.OperationalMinimumStock == null)))
                    .ToList()
                    .ForEach(x =>
                    {
                        // IsInvalid set here is reassigned for every row by the per-row Validate
                        // pass further down, so the final flag comes from that pass; this step's
                        // alert and false result still stand.
                        x.IsInvalid = true;
                    });
                VMService.DialogService.AlertOnUI(MessageType.Error, "Technical minimum or operational minimum value is required.");
                isValidEntries = false;
            }

            if (SparesList != null && SparesList.Any())
            {
                // Groups by the pair of part name and maker reference with ordinal string equality
                // and keeps every member of any group larger than one. Example: rows (Filter, R1),
                // (Filter, R1), (Filter, R2) flag the first two only; (filter, R1) would not match
                // (Filter, R1), while two rows with both values null do match.
                IEnumerable<BulkImportVesselInventoryViewModel> duplicateRows = from p in SparesList
                                                                                group p by new
                                                                                {
                                                                                    p.VesselInventoryName,
                                                                                    p.MakerReferenceNumber
                                                                                }
                                                                                    into g
                                                                                where g.Count() > 1
                                                                                from x in g
                                                                                select x;

                if (duplicateRows != null && duplicateRows.Any())
                {
                    foreach (var item in duplicateRows)
                    {
                        // Every row with the same pair is looked up again for each duplicate
                        // member, so rows are flagged more than once, which only repeats the same
                        // assignments.
                        IEnumerable<BulkImportVesselInventoryViewModel> duplicateRow = SparesList.Where(x =>
                         x.VesselInventoryName == item.VesselInventoryName && x.MakerReferenceNumber == item.MakerReferenceNumber);
                        if (duplicateRow != null && duplicateRow.Any())
                        {
                            duplicateRow.ToList().ForEach(x =>
                            {
                                x.ShowDuplicateAlert = true;
                                x.DuplicateInImportedList = true;
                            });
                        }
                    }

                    isValidEntries = false;
                    VMService.DialogService.AlertOnUI(MessageType.Error, "The list contain duplicate spare item highlighted in amber.");

                }
            }
            // Lets the collection recount its duplicate totals after the flags above; those totals
            // feed the duplicate filter commands' CanExecute.
            if (_sparesList != null)
            {
                SparesList.UpdateDuplicateSpareCount();
            }

            if (SparesList != null
                && SparesList.Any())
            {
                // Each row's own Validate decides its final IsInvalid, overwriting the critical
                // check above and any earlier state.
                SparesList.ToList().ForEach(x =>
                {
                    bool isValid = x.Validate();
                    x.IsInvalid = !isValid;
                });
            }

            if (SparesList != null && SparesList.Any(x => x.IsInvalid == true))
            {
                isValidEntries = false;
                VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot save spares. Grid has some invalid data.");
            }
            // InvalidCount is refreshed even when validation fails, so the invalid-rows filter
            // reflects the latest pass.
            SetInvalidCount();
            // The base Validate runs here as part of the result, so Save's own call to Validate
            // evaluates it a second time.
            var isValidList = isValidEntries && Validate();

            return isValidList;
        }

        private void SetInvalidCount()
        {
            // Counts rows whose IsInvalid is true; rows holding false or null are not counted.
            _inValidCount = _sparesList.Count(x => x.IsInvalid == true);
            RaisePropertyChanged(() => InvalidCount);
        }

        /// <summary>
        /// Server-side stage: the collection's ValidateBulkImport result decides whether the
        /// summary view opens. A cancellation leaves isValid false, so nothing happens and no alert
        /// is shown.
        /// </summary>
        private async Task SaveBulkSpares()
        {
            bool isValid = false;
            AddIsBusy();
            try
            {
                isValid = await SparesList.ValidateBulkImport();
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (isValid)
            {
                // The summary view receives the collection itself and a SaveAction; the actual
                // save runs, unawaited, only when that action is invoked.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateBulkImportSummaryView(NavigationContext, new PMSNavigationParameter()
                {
                    SaveAction = () => _ = SaveBulkSparesAfterConfirmation(),
                    SharedObject = SparesList
                });
            }
        }

        /// <summary>
        /// A non-blank string from SparesList.Save counts as success; null, empty, whitespace or a
        /// cancellation leads to the error alert and the screen stays open.
        /// </summary>
        private async Task SaveBulkSparesAfterConfirmation()
        {
            string result = null;
            AddIsBusy();
            try
            {
                result = await SparesList.Save();
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (!string.IsNullOrWhiteSpace(result))
            {
                if (_spareBulkImportAction != null)
                {
                    // The save result goes back to the caller before the information alert and the
                    // close.
                    _spareBulkImportAction(result);
                }
                VMService.DialogService.AlertOnUI(MessageType.Information, "Spares has been added in the queue for processing.");

                // Broadcasts a null string under SparesToken through the default messenger so
                // registered listeners can react to the new spares.
                Messenger.Default.Send<string>(null, Constant.SparesToken);

                // Both dirty flags are cleared before CloseAfterSave runs, so closing sees no
                // pending changes.
                ClearIsDirty();
                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                }
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Error occure while saving spares.");
            }
        }

        /// <summary>
        /// Discards edits by clearing both dirty flags and replaying RefreshAsync with the stored
        /// parameters, unawaited; if those parameters carried a SparesList, that same collection
        /// object is reused, otherwise the grid starts empty.
        /// </summary>
        private void Cancel()
        {
            AddIsBusy();
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            RemoveIsBusy();
            var t = RefreshAsync(_param);
        }

        private void DownloadTemplate()
        {
            IWorkbookFormatProvider workbookProvider = new XlsxFormatProvider();
            SaveFileDialog fileDialog = new SaveFileDialog();
            int sheetNameMaxLength = 5;
            int sheetNameLengthLimit = 50;
            // Length of the stamped file name with an empty component part, plus 5; what remains
            // of the 50-character budget is how much of the component name fits. Example: a
            // 37-character stamp gives 42, so at most 8 characters of the name are kept; a stamp
            // over 45 characters keeps none because Math.Max clamps the length at 0.
            int currentYearLength = $"Spare Bulk Import_{""} {DateTime.Now.ToShortDateString()}-{DateTime.Now.Hour}-{DateTime.Now.Minute}-{DateTime.Now.Second}".Length + sheetNameMaxLength;
            // With no MappedComponent the component part is empty; RemoveInvalidCharacters runs
            // over the whole name, including the date and time separators.
            fileDialog.FileName = CommonFunctions.RemoveInvalidCharacters($"Spare Bulk Import_{(MappedComponent != null ? MappedComponent.ComponentName.Substring(0, Math.Max(0, Math.Min(MappedComponent.ComponentName.Length, sheetNameLengthLimit - currentYearLength))) : null)} {DateTime.Now.ToShortDateString()}-{DateTime.Now.Hour}-{DateTime.Now.Minute}-{DateTime.Now.Second}");
            // Offers only the first extension the xlsx provider supports as the file filter.
            fileDialog.Filter = $"{""} Excel Files|*{workbookProvider.SupportedExtensions.First()}";

            // Any result other than Cancel writes the file; on Cancel the name is blanked so the
            // success alert and Process.Start below are skipped.
            if (fileDialog.ShowDialog() != DialogResult.Cancel)
            {
                using (var stream = fileDialog.OpenFile())
                {
                    // create new workbook
                    Workbook workbook = CreateWorkbook();

                    workbookProvider.Export(workbook, stream);
                }
            }
            else
            {
                fileDialog.FileName = string.Empty;
            }

            if (fileDialog != null && !string.IsNullOrEmpty(fileDialog.FileName))
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported succesfully");
                // Opens the saved file with the program associated with its extension.
                Process.Start(fileDialog.FileName);
            }
        }
        private Workbook CreateWorkbook()
        {
            // instantiate workbook
            Workbook workbook = new Workbook();

            // instantiate new sheets
            Worksheet worksheetDetails = workbook.Worksheets.Add();

            // Turns off undo history so building the header is not recorded as undoable edits.
            workbook.History.IsEnabled = false;

            SetHeaderDetail(worksheetDetails);

            return workbook;
        }

        /// <summary>
        /// Writes the three header rows that Import skips: group titles in row 0, a band in row 1,
        /// and one title per column in row 2. The column order here, 0 Part Name through 14
        /// Comments, is the order Import reads, so moving a column here needs the same change
        /// there.
        /// </summary>
        private void SetHeaderDetail(Worksheet worksheet)
        {
            // Widths go through PointToPixelConverter: 120 points become 160, 75 become 100 and
            // 135 become 180. Column 14 keeps the default width.
            worksheet.Columns[0].SetWidth(new ColumnWidth(PointToPixelConverter(120), false));
            worksheet.Columns[1].SetWidth(new ColumnWidth(PointToPixelConverter(120), false));
            worksheet.Columns[2].SetWidth(new ColumnWidth(PointToPixelConverter(120), false));
            worksheet.Columns[3].SetWidth(new ColumnWidth(PointToPixelConverter(120), false));
            worksheet.Columns[4].SetWidth(new ColumnWidth(PointToPixelConverter(120), false));
            worksheet.Columns[5].SetWidth(new ColumnWidth(PointToPixelConverter(120), false));
            worksheet.Columns[6].SetWidth(new ColumnWidth(PointToPixelConverter(75), false));
            worksheet.Columns[7].SetWidth(new ColumnWidth(PointToPixelConverter(120), false));
            worksheet.Columns[8].SetWidth(new ColumnWidth(PointToPixelConverter(120), false));
            worksheet.Columns[9].SetWidth(new ColumnWidth(PointToPixelConverter(135), false));
            worksheet.Columns[10].SetWidth(new ColumnWidth(PointToPixelConverter(135), false));
            worksheet.Columns[11].SetWidth(new ColumnWidth(PointToPixelConverter(135), false));
            worksheet.Columns[12].SetWidth(new ColumnWidth(PointToPixelConverter(120), false));
            worksheet.Columns[13].SetWidth(new ColumnWidth(PointToPixelConverter(120), false));

            // Row 0 columns 0 to 5 are merged under Details; column 6 of row 0 stays empty between
            // the two merged groups.
            var isoHeader = worksheet.Cells[0, 0, 0, 5];
            isoHeader.SetIsBold(true);
            isoHeader.SetFontSize(PointToPixelConverter(11));
            isoHeader.Merge();
            isoHeader.SetValue("Details");
            var isoHeader1 = worksheet.Cells[0, 0, 0, 5];
            isoHeader1.SetVerticalAlignment(RadVerticalAlignment.Center);
            isoHeader1.SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[0, 7, 0, 11].Merge();
            var isoData = worksheet.Cells[0, 7, 0, 11];
            isoData.SetIsBold(true);
            isoData.SetFontSize(PointToPixelConverter(11));
            isoData.SetValue("Stock Level");
            var isoData1 = worksheet.Cells[0, 7, 0, 11];
            isoData1.SetVerticalAlignment(RadVerticalAlignment.Center);
            isoData1.SetHorizontalAlignment(RadHorizontalAlignment.Center);

            var isoSubject = worksheet.Cells[0, 12];
            isoSubject.SetFontSize(PointToPixelConverter(11));
            isoSubject.SetIsBold(true);
            isoSubject.SetValue("Stock Details");
            var isoSubject1 = worksheet.Cells[0, 12];
            isoSubject1.SetVerticalAlignment(RadVerticalAlignment.Center);
            isoSubject1.SetHorizontalAlignment(RadHorizontalAlignment.Center);

            // This band sits above the Technical Minimum, Operational Minimum and Operational
            // Impact titles of row 2.
            worksheet.Cells[1, 9, 1, 11].Merge();
            var isoSponser = worksheet.Cells[1, 9, 1, 11];
            isoSponser.SetFontSize(PointToPixelConverter(11));
            isoSponser.SetValue("Critical Stock Level");
            var isoSponser1 = worksheet.Cells[1, 9, 1, 11];
            isoSponser1.SetVerticalAlignment(RadVerticalAlignment.Center);
            isoSponser1.SetHorizontalAlignment(RadHorizontalAlignment.Center);

            // The row 2 titles follow, each at 11 points converted to pixels (about 14.67) and
            // left-aligned.
            var isoAuthority = worksheet.Cells[2, 0];
            isoAuthority.SetFontSize(PointToPixelConverter(11));
            isoAuthority.SetValue("Part Name");
            var isoAuthority1 = worksheet.Cells[2, 0];
            isoAuthority1.SetVerticalAlignment(RadVerticalAlignment.Center);
            isoAuthority1.SetHorizontalAlignment(RadHorizontalAlignment.Left);

            var isoDocketRef = worksheet.Cells[2, 1];
            isoDocketRef.SetFontSize(PointToPixelConverter(11));
            isoDocketRef.SetValue("Makers Reference No.");
            var isoDocketRef1 = worksheet.Cells[2, 1];
            isoDocketRef1.SetVerticalAlignment(RadVerticalAlignment.Center);
            isoDocketRef1.SetHorizontalAlignment(RadHorizontalAlignment.Left);

            var isoVoyageNo = worksheet.Cells[2, 2];
            isoVoyageNo.SetFontSize(PointToPixelConverter(11));
            isoVoyageNo.SetValue("Plate/Sheet No.");
            var isoVoyageNo1 = worksheet.Cells[2, 2];
            isoVoyageNo1.SetVerticalAlignment(RadVerticalAlignment.Center);
            isoVoyageNo1.SetHorizontalAlignment(RadHorizontalAlignment.Left);

            var isoTitle = worksheet.Cells[2, 3];
            isoTitle.SetFontSize(PointToPixelConverter(11));
            isoTitle.SetValue("Drawing Position");
            var isoTitle1 = worksheet.Cells[2, 3];
            isoTitle1.SetVerticalAlignment(RadVerticalAlignment.Center);
            isoTitle1.SetHorizontalAlignment(RadHorizontalAlignment.Left);

            var isoSubject2 = worksheet.Cells[2, 4];
            isoSubject2.SetFontSize(PointToPixelConverter(11));
            isoSubject2.SetValue("Part Type");
            var isoSubject3 = worksheet.Cells[2, 4];
            isoSubject3.SetVerticalAlignment(RadVerticalAlignment.Center);
            isoSubject3.SetHorizontalAlignment(RadHorizontalAlignment.Left);

            var isoReceivedDateTime = worksheet.Cells[2, 5];
            isoReceivedDateTime.SetFontSize(PointToPixelConverter(11));
            isoReceivedDateTime.SetValue("Estimated Cost");
            var isoReceivedDateTime1 = worksheet.Cells[2, 5];
            isoReceivedDateTime1.SetVerticalAlignment(RadVerticalAlignment.Center);
            isoReceivedDateTime1.SetHorizontalAlignment(RadHorizontalAlignment.Left);

            var isoRecieverIP = worksheet.Cells[2, 6];
            isoRecieverIP.SetFontSize(PointToPixelConverter(11));
            isoRecieverIP.SetValue("Unit");
            var isoRecieverIP1 = worksheet.Cells[2, 6];
            isoRecieverIP1.SetVerticalAlignment(RadVerticalAlignment.Center);
            isoRecieverIP1.SetHorizontalAlignment(RadHorizontalAlignment.Left);

            var isoProductVersion = worksheet.Cells[2, 7];
            isoProductVersion.SetFontSize(PointToPixelConverter(11));
            isoProductVersion.SetValue("Quantity");
            var isoProductVersion1 = worksheet.Cells[2, 7];
            isoProductVersion1.SetVerticalAlignment(RadVerticalAlignment.Center);
            isoProductVersion1.SetHorizontalAlignment(RadHorizontalAlignment.Left);

            var isoProductVersion2 = worksheet.Cells[2, 8];
            isoProductVersion2.SetFontSize(PointToPixelConverter(11));
            isoProductVersion2.SetValue("Critical");
            var isoProductVersion3 = worksheet.Cells[2, 8];
            isoProductVersion3.SetVerticalAlignment(RadVerticalAlignment.Center);
            isoProductVersion3.SetHorizontalAlignment(RadHorizontalAlignment.Left);

            var isoProductVersion4 = worksheet.Cells[2, 9];
            isoProductVersion4.SetFontSize(PointToPixelConverter(11));
            isoProductVersion4.SetValue("Technical (TECH) Minimum");
            var isoProductVersion5 = worksheet.Cells[2, 9];
            isoProductVersion5.SetVerticalAlignment(RadVerticalAlignment.Center);
            isoProductVersion5.SetHorizontalAlignment(RadHorizontalAlignment.Left);

            var isoProductVersion6 = worksheet.Cells[2, 10];
            isoProductVersion6.SetFontSize(PointToPixelConverter(11));
            isoProductVersion6.SetValue("Operational (OPR) Minimum");
            var isoProductVersion7 = worksheet.Cells[2, 10];
            isoProductVersion7.SetVerticalAlignment(RadVerticalAlignment.Center);
            isoProductVersion7.SetHorizontalAlignment(RadHorizontalAlignment.Left);

            var isoProductVersion8 = worksheet.Cells[2, 11];
            isoProductVersion8.SetFontSize(PointToPixelConverter(11));
            isoProductVersion8.SetValue("Operational (OPR) Impact");
            var isoProductVersion9 = worksheet.Cells[2, 11];
            isoProductVersion9.SetVerticalAlignment(RadVerticalAlignment.Center);
            isoProductVersion9.SetHorizontalAlignment(RadHorizontalAlignment.Left);

            var isoProductVersion10 = worksheet.Cells[2, 12];
            isoProductVersion10.SetFontSize(PointToPixelConverter(11));
            isoProductVersion10.SetValue("Minimum Reorder Level");
            var isoProductVersion11 = worksheet.Cells[2, 12];
            isoProductVersion11.SetVerticalAlignment(RadVerticalAlignment.Center);
            isoProductVersion11.SetHorizontalAlignment(RadHorizontalAlignment.Left);

            var isoProductVersionDate = worksheet.Cells[2, 13];
            isoProductVersionDate.SetFontSize(PointToPixelConverter(11));
            isoProductVersionDate.SetValue("Location");
            var isoProductVersionDate1 = worksheet.Cells[2, 13];
            isoProductVersionDate1.SetVerticalAlignment(RadVerticalAlignment.Center);
            isoProductVersionDate1.SetHorizontalAlignment(RadHorizontalAlignment.Left);

            var isoNoOfPurchaseIdentifier = worksheet.Cells[2, 14];
            isoNoOfPurchaseIdentifier.SetFontSize(PointToPixelConverter(11));
            isoNoOfPurchaseIdentifier.SetValue("Comments");
            var isoNoOfPurchaseIdentifier1 = worksheet.Cells[2, 14];
            isoNoOfPurchaseIdentifier1.SetVerticalAlignment(RadVerticalAlignment.Center);
            isoNoOfPurchaseIdentifier1.SetHorizontalAlignment(RadHorizontalAlignment.Left);
        }

        /// <summary>
        /// Divides by 0.75 because 72 points equal 96 pixels. Example: 11 becomes about 14.67.
        /// </summary>
        private double PointToPixelConverter(double point)
        {
            double pixel = point / 0.75;

            return pixel;
        }
        /// <summary>
        /// Import stays disabled while the collection reports edit mode or while there is no
        /// collection.
        /// </summary>
        private bool CanImport()
        {
            return SparesList != null && !SparesList.IsInEditMode;
        }

        /// <summary>
        /// Reads the active sheet from row index 3 on, stops at the first row whose first four
        /// cells are all blank, turns each row into a new spare, then either adds them all to
        /// SparesList or, when any text is too long, hands them to the beyond-limit view.
        /// </summary>
        private void Import()
        {
            if (SparesList != null)
            {
                string errorMessage;

                //get the excel file and validate file, the columns etc
                var workbook = SharedFunctions.ImportExcelFile(out errorMessage);
                // ImportExcelFile reports problems through errorMessage; any non-empty message
                // stops the import before the busy indicator is raised.
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    this.VMService.DialogService.Alert(errorMessage);
                    return;
                }
                if (workbook != null && workbook.ActiveWorksheet != null)
                {
                    // Replaced on each import, so an earlier import's rows are no longer reachable
                    // from ExcludeMaxlengthInValidSpares.
                    _importedSpareItems = new List<BulkImportVesselInventoryViewModel>();
                    //Checking 4th line(only for certain column)
                    var partName = workbook.ActiveWorksheet.Cells[3, 0].GetValue().Value.GetResultValueAsString(Telerik.Windows.Documents.Spreadsheet.Model.CellValueFormat.GeneralFormat);
                    var makerReferenceNo = workbook.ActiveWorksheet.Cells[3, 1].GetValue().Value.GetResultValueAsString(Telerik.Windows.Documents.Spreadsheet.Model.CellValueFormat.GeneralFormat);
                    var plateNo = workbook.ActiveWorksheet.Cells[3, 2].GetValue().Value.GetResultValueAsString(Telerik.Windows.Documents.Spreadsheet.Model.CellValueFormat.GeneralFormat);
                    var drawingPosition = workbook.ActiveWorksheet.Cells[3, 3].GetValue().Value.GetResultValueAsString(Telerik.Windows.Documents.Spreadsheet.Model.CellValueFormat.GeneralFormat);

                    // If the first data row has its first four cells blank, the sheet counts as
                    // empty and nothing is imported.
                    if (string.IsNullOrWhiteSpace(partName) && string.IsNullOrWhiteSpace(makerReferenceNo) && string.IsNullOrWhiteSpace(plateNo) && string.IsNullOrWhiteSpace(drawingPosition))
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Error, "First line of the file is blank or complete file is blank.");
                        return;
                    }

                    AddIsBusy();

                    // Upper bound for the row loop: the used range's row count, or 1000 when there
                    // is no used range or it has fewer than 3 rows. Example: a used range starting
                    // at row 0 with three header rows and five data rows gives 8, so i runs 3 to
                    // 7; the blank-row break usually ends the loop sooner.
                    int lastUsedRow = workbook.ActiveWorksheet.UsedCellRange == null || workbook.ActiveWorksheet.UsedCellRange.RowCount < 3 ? 1000 : workbook.ActiveWorksheet.UsedCellRange.RowCount;

                    for (int i = 3; i < lastUsedRow; i++)
                    {
                        partName = workbook.ActiveWorksheet.Cells[i, 0].GetValue().Value.GetResultValueAsString(Telerik.Windows.Documents.Spreadsheet.Model.CellValueFormat.GeneralFormat);
                        makerReferenceNo = workbook.ActiveWorksheet.Cells[i, 1].GetValue().Value.GetResultValueAsString(Telerik.Windows.Documents.Spreadsheet.Model.CellValueFormat.GeneralFormat);
                        plateNo = workbook.ActiveWorksheet.Cells[i, 2].GetValue().Value.GetResultValueAsString(Telerik.Windows.Documents.Spreadsheet.Model.CellValueFormat.GeneralFormat);
                        drawingPosition = workbook.ActiveWorksheet.Cells[i, 3].GetValue().Value.GetResultValueAsString(Telerik.Windows.Documents.Spreadsheet.Model.CellValueFormat.GeneralFormat);
                        // A row ends the import when part name, maker reference, plate number and
                        // drawing position are all blank, even if later cells such as part type or
                        // quantity hold values.
                        if (string.IsNullOrWhiteSpace(partName) && string.IsNullOrWhiteSpace(makerReferenceNo) && string.IsNullOrWhiteSpace(plateNo) && string.IsNullOrWhiteSpace(drawingPosition))
                        {
                            break;
                        }
                        var partType = workbook.ActiveWorksheet.Cells[i, 4].GetValue().Value.GetResultValueAsString(Telerik.Windows.Documents.Spreadsheet.Model.CellValueFormat.GeneralFormat);
                        var estimatedCost = workbook.ActiveWorksheet.Cells[i, 5].GetValue().Value.GetResultValueAsString(Telerik.Windows.Documents.Spreadsheet.Model.CellValueFormat.GeneralFormat);
                        var unit = workbook.ActiveWorksheet.Cells[i, 6].GetValue().Value.GetResultValueAsString(Telerik.Windows.Documents.Spreadsheet.Model.CellValueFormat.GeneralFormat);
                        var quantity = workbook.ActiveWorksheet.Cells[i, 7].GetValue().Value.GetResultValueAsString(Telerik.Windows.Documents.Spreadsheet.Model.CellValueFormat.GeneralFormat);
                        var critical = workbook.ActiveWorksheet.Cells[i, 8].GetValue().Value.GetResultValueAsString(Telerik.Windows.Documents.Spreadsheet.Model.CellValueFormat.GeneralFormat);
                        var technicalMinimum = workbook.ActiveWorksheet.Cells[i, 9].GetValue().Value.GetResultValueAsString(Telerik.Windows.Documents.Spreadsheet.Model.CellValueFormat.GeneralFormat);
                        var operationalMinimum = workbook.ActiveWorksheet.Cells[i, 10].GetValue().Value.GetResultValueAsString(Telerik.Windows.Documents.Spreadsheet.Model.CellValueFormat.GeneralFormat);
                        var oprImpact = workbook.ActiveWorksheet.Cells[i, 11].GetValue().Value.GetResultValueAsString(Telerik.Windows.Documents.Spreadsheet.Model.CellValueFormat.GeneralFormat);
                        var minimumReorderLevel = workbook.ActiveWorksheet.Cells[i, 12].GetValue().Value.GetResultValueAsString(Telerik.Windows.Documents.Spreadsheet.Model.CellValueFormat.GeneralFormat);
                        var location = workbook.ActiveWorksheet.Cells[i, 13].GetValue().Value.GetResultValueAsString(Telerik.Windows.Documents.Spreadsheet.Model.CellValueFormat.GeneralFormat);
                        var comments = workbook.ActiveWorksheet.Cells[i, 14].GetValue().Value.GetResultValueAsString(Telerik.Windows.Documents.Spreadsheet.Model.CellValueFormat.GeneralFormat);



                        var spareItem = new BulkImportVesselInventoryViewModel(NavigationContext, true)
                        {
                            VesId = _vesselId,

                            VesselInventoryName = partName,
                            MakerReferenceNumber = makerReferenceNo,
                            PlateSheetNumber = plateNo,
                            DrawingPosition = drawingPosition,
                        };

                        // TryParse leaves 0 on failure, and only values above 0 are assigned, so
                        // blank, text, zero and negative cells leave the property at its default;
                        // the integer columns below follow the same pattern.
                        decimal ecDec;
                        decimal.TryParse(estimatedCost, out ecDec);
                        if (ecDec > 0)
                        {
                            spareItem.EstimatedCost = ecDec;
                        }

                        if (PartTypeList != null && PartTypeList.Any())
                        {
                            // Matches by name ignoring case; no match gives null.
                            spareItem.SelectedPartTypeId = PartTypeList.FirstOrDefault(x => x.AttributeName.ToUpper() == partType.ToUpper());
                        }
                        if (UnitList != null && UnitList.Any())
                        {
                            // Units match on Identifier rather than Description, so the cell has
                            // to hold a code such as PCS.
                            spareItem.SelectedMeasurementUnit = UnitList.FirstOrDefault(x => x.Identifier.ToUpper() == unit.ToUpper());
                        }
                        if (OperationalMinimumTypeList != null && OperationalMinimumTypeList.Any())
                        {
                            spareItem.SelectedOperationalMinimumType = OperationalMinimumTypeList.FirstOrDefault(x => x.AttributeName.ToUpper() == oprImpact.ToUpper());
                        }
                        spareItem.SelectedCriticality = Critical.Where(x => x.Description == critical).FirstOrDefault();
                        int tmDec;
                        // The Technical Minimum column is stored in MinimumStock.
                        int.TryParse(technicalMinimum, out tmDec);
                        if (tmDec > 0)
                        {
                            spareItem.MinimumStock = tmDec;
                        }
                        int omDec;
                        int.TryParse(operationalMinimum, out omDec);
                        if (omDec > 0)
                        {
                            spareItem.OperationalMinimumStock = omDec;
                        }

                        int minReorlvlDec;
                        int.TryParse(minimumReorderLevel, out minReorlvlDec);
                        if (minReorlvlDec > 0)
                        {
                            spareItem.MinimumReorderLevel = minReorlvlDec;
                        }

                        // Location and comments are copied as read, even when blank.
                        spareItem.LocationDescription = location;
                        int qtyDec;
                        int.TryParse(quantity, out qtyDec);
                        if (qtyDec > 0)
                        {
                            spareItem.Quantity = qtyDec;
                        }
                        spareItem.Comments = comments;

                        _importedSpareItems.Add(spareItem);
                    }

                    if (_importedSpareItems != null && _importedSpareItems.Any())
                    {
                        // Each row first sets its own beyond-limit flags, which the query below
                        // and IsInvalidSpare read.
                        _importedSpareItems.ForEach(x => x.CheckIsDataBeyondMaxLimit());

                        // Same five conditions as IsInvalidSpare; the query is deferred and reads
                        // the flags set just above.
                        IEnumerable<BulkImportVesselInventoryViewModel> maxLengthInValidSpares = _importedSpareItems
                            .Where(x => x.IsPartNameLengthBeyondLimit ||
                                        x.IsMakerReferenceNumberLengthBeyondLimit ||
                                        x.IsDrawingPositionLengthBeyondLimit ||
                                        x.IsPlateSheetNumberLengthBeyondLimit ||
                                        x.IsLocationLengthBeyondLimit);

                        if (maxLengthInValidSpares != null && maxLengthInValidSpares.Any())
                        {
                            // Nothing is added to SparesList on this path; the beyond-limit view
                            // gets the offending rows plus ExcludeMaxlengthInValidSpares, and rows
                            // reach the grid only if that callback is invoked with true.
                            BulkImportSparesNavigationParameters bulkImportSparesNavigationParameters = new BulkImportSparesNavigationParameters
                            {
                                VesselHeaderDetail = VesselHeaderDetail,
                                InvalidSparesList = maxLengthInValidSpares.ToList(),
                                ExcludeInvalidSpares = ExcludeMaxlengthInValidSpares
                            };

                            if (ComponentAreaHierarchyList != null)
                            {
                                // The beyond-limit view receives entities rather than view models
                                // for the hierarchy and component.
                                bulkImportSparesNavigationParameters.ComponentAreaHierarchyList = ComponentAreaHierarchyList.Select(x => x.Entity).ToList();
                            }

                            if (MappedComponent != null)
                            {
                                bulkImportSparesNavigationParameters.MappedComponent = MappedComponent.Entity;
                            }

                                VMService.ModuleNavigationService.PlannedMaintenance.NavigateBulkSpareImportBeyondMaxLengthView(this.NavigationContext, bulkImportSparesNavigationParameters);
                        }
                        else
                        {
                            _importedSpareItems.ForEach(x => { SparesList.Add(x); });
                        }
                    }

                    // Runs on both the add path and the beyond-limit path; the earlier returns
                    // happen before AddIsBusy, so the indicator stays balanced.
                    RemoveIsBusy();
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, "Error in reading excel file");
                }
            }

            // Re-evaluates commands so Save and the filter commands reflect the rows just added.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Requests details only for a non-blank component id; with no id, a cancellation or a null
        /// reply, MappedComponent is left as it was.
        /// </summary>
        private async Task GetComponentDetails(CancellationToken cancelToken)
        {
            Contracts.Custom.PlannedMaintenance.VesselInventoryEquip mappedComponent = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    mappedComponent = await VMService.DataService.VesselServiceCoreAPI.GetComponentDetailByPtrId(_componentId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (mappedComponent != null)
            {
                MappedComponent = new VesselInventoryEquipViewModel(mappedComponent, NavigationContext);
            }
        }
        /// <summary>
        /// The header view model is created once and reused on later refreshes with the new vessel
        /// id; if RefreshDetail throws, finally still releases the busy indicator but the currency
        /// update below is skipped.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;

            AddIsBusy();
            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            finally { RemoveIsBusy(); }
            _vesselCurrency = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.VesselCurrency : null;
            RaisePropertyChanged(() => VesselCurrency);
        }

        /// <summary>
        /// Clears every column filter, then filters the first column on true, so the grid shows
        /// only rows whose first column holds true.
        /// </summary>
        private void FilterInvalidItems(RadGridView grid)
        {
            ClearFilters(grid);
            SetFilter(grid, 0, true);
            ShowInvalidSpares = true;
        }

        private bool CanClearFilters(RadGridView grid)
        {
            return _sparesList != null && _sparesList.Count > 0;
        }

        /// <summary>
        /// Suspends descriptor notifications so all column filters are removed as one change, then
        /// recounts duplicates and invalid rows and re-evaluates commands; a null grid still gets
        /// the recount.
        /// </summary>
        private void ClearFilters(RadGridView grid)
        {
            if (grid != null)
            {
                grid.FilterDescriptors.SuspendNotifications();
                foreach (var col in grid.Columns)
                {
                    col.ClearFilters();
                }

                grid.FilterDescriptors.ResumeNotifications();
            }
            SparesList.UpdateDuplicateSpareCount();
            SetInvalidCount();
            ShowAllSpares = true;
            RaiseCommandChanges();
        }

        /// <summary>
        /// Adds value as a distinct-value filter on the column at columnIndex; suspending
        /// notifications makes the grid refilter once.
        /// </summary>
        private void SetFilter(RadGridView componentsGridView, int columnIndex, object value)
        {
            var column = componentsGridView.Columns[columnIndex];
            if (column != null)
            {
                var colHrchyCtrFilter = column.ColumnFilterDescriptor;
                colHrchyCtrFilter.SuspendNotifications();
                colHrchyCtrFilter.DistinctFilter.AddDistinctValue(value);
                colHrchyCtrFilter.ResumeNotifications();
            }
            RaiseCommandChanges();
        }

        private bool CanFilterInvalidItems(RadGridView view)
        {
            return InvalidCount > 0;
        }
        private bool CanFilterImportedListDuplicateSparesItems(RadGridView view)
        {
            return SparesList != null && SparesList.DuplicateSpareCountInImportedList > 0;
        }
        /// <summary>
        /// Filters column 1 on true; FilterExistingDuplicateSpareItems uses the same column and
        /// differs only in the flag it raises.
        /// </summary>
        private void FilterImportedListDuplicateSparesItems(RadGridView grid)
        {
            ClearFilters(grid);
            SetFilter(grid, 1, true);
            ShowImportedListDuplicateSpares = true;
        }
        private bool CanFilterExistingDuplicateSpareItems(RadGridView view)
        {
            return SparesList != null && SparesList.ExistingVesselDuplicateSpareCount > 0;
        }
        private void FilterExistingDuplicateSpareItems(RadGridView grid)
        {
            ClearFilters(grid);
            SetFilter(grid, 1, true);
            ShowExistingVesselDuplicateSpares = true;
        }

        /// <summary>
        /// Callback from the beyond-limit view: true drops rows that fail IsInvalidSpare from
        /// _importedSpareItems and adds the rest to the grid; false adds nothing, so the whole
        /// import is discarded.
        /// </summary>
        private void ExcludeMaxlengthInValidSpares(bool exclude)
        {
            if (exclude)
            {
                if (_importedSpareItems != null && _importedSpareItems.Any())
                {
                    // RemoveAll changes _importedSpareItems itself, so the rows over the limit are
                    // gone from it after this call.
                    _importedSpareItems.RemoveAll(IsInvalidSpare);
                    foreach (var item in _importedSpareItems)
                    {
                         SparesList.Add(item);
                    }
                }
            }
            RaiseCommandChanges();
        }

        private bool IsInvalidSpare(BulkImportVesselInventoryViewModel x)
        {
            return x.IsPartNameLengthBeyondLimit ||
                   x.IsMakerReferenceNumberLengthBeyondLimit ||
                   x.IsDrawingPositionLengthBeyondLimit ||
                   x.IsPlateSheetNumberLengthBeyondLimit ||
                   x.IsLocationLengthBeyondLimit;
        }

        /// <summary>
        /// Passes the PMSImpact code through EnumsHelper.GetKeyValue as the only lookup code; a
        /// null or empty reply keeps the previous OperationalMinimumTypeList.
        /// </summary>
        private async Task GetSpareOperationTypes(CancellationToken cancelToken)
        {
            var request = new MaintenanceAttributeDetailRequest
            {
                LookupCodes = new List<string>
                    {
                        EnumsHelper.GetKeyValue(MaintenanceAttributeLookupCode.PMSImpact)
                    }
            };
            List<MaintenanceAttributeLookup> result = null;
            try
            {
                result = await VMService.DataService.SSMarineAPI.GetMaintenanceAttributeDetail(request, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (result != null && result.Any())
            {
                OperationalMinimumTypeList = result.OrderBy(x => x.AttributeId).ToList();
            }
        }

        /// <summary>
        /// This method is for the cleaning up of memory and resources used by this class
        /// </summary>
        public override void Cleanup()
        {
            // Each spare is cleaned before the collection itself, then the field is nulled so this
            // view model no longer holds the rows.
            if (_sparesList != null)
            {
                _sparesList.ForEach(x => x.Cleanup());
                _sparesList.Cleanup();
                _sparesList = null;
            }
            // Lists are cleared before being dropped; setting the properties to null raises change
            // notifications for bound views.
            if (UnitList != null)
            {
                UnitList.Clear();
                UnitList = null;
            }
            if (PartTypeList != null)
            {
                PartTypeList.Clear();
                PartTypeList = null;
            }

            if (Critical != null)
            {
                Critical.Clear();
                Critical = null;
            }
            if (ConditionList != null)
            {
                ConditionList.Clear();
                ConditionList = null;
            }
            if (MappedComponent != null)
            {
                MappedComponent.Cleanup();
                MappedComponent = null;
            }

            if (ComponentAreaHierarchyList != null)
            {
                ComponentAreaHierarchyList.Clear();
                ComponentAreaHierarchyList = null;
            }

            // Nulling the cached commands means a later read of a command property builds a new
            // command.
            if (_saveCommand != null)
            {
                _saveCommand = null;
            }
            if (_importCommand != null)
            {
                _importCommand = null;
            }
            if (_cancelCommand != null)
            {
                _cancelCommand = null;
            }
            if (_downloadTemplateCommand != null)
            {
                _downloadTemplateCommand = null;
            }

            if (_clearFilterCommand != null)
            {
                _clearFilterCommand = null;
            }
            if (_invalidRowsFilterCommand != null)
            {
                _invalidRowsFilterCommand = null;
            }
            if (_duplicateSparesInImportedListCommand != null)
            {
                _duplicateSparesInImportedListCommand = null;
            }
            if (_duplicateSpareInExistingVesselCommand != null)
            {
                _duplicateSpareInExistingVesselCommand = null;
            }
            base.Cleanup();
        }

        #endregion

        #region Fields
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private BulkImportSparesCollectionViewModel _sparesList;
        private List<ComponentHierarchyResponseViewModel> _componentAreaHierarchyList;
        private string _vesselName;
        private string _vesselCurrency;
        private List<Lookup> _unitList;
        private List<Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup> _partTypeList;
        private List<MaintenanceAttributeLookupViewModel> _conditionList;
        private List<Lookup> _critical;
        private VesselInventoryEquipViewModel _mappedComponent;
        private int _inValidCount;
        private bool _showAllSpares = true;
        private bool _showImportedListDuplicateSpares;
        private bool _showExistingVesselDuplicateSpares;
        private bool _showInvalidSpares;
        private string _incompleteDetailsNotes;
        private List<MaintenanceAttributeLookup> _operationalMinimumTypeList;

        private GalaSoft.MvvmLight.Command.RelayCommand _cancelCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _saveCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _importCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _downloadTemplateCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand<RadGridView> _invalidRowsFilterCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand<RadGridView> _clearFilterCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand<RadGridView> _duplicateSparesInImportedListCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand<RadGridView> _duplicateSpareInExistingVesselCommand;
        #endregion
    }
}
