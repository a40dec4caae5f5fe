/*
 * Drives a dialog where the user enters, views or edits unique identifiers (serial numbers) for
 * one spare part, and optionally edits the goods receipt details that go with it. RefreshAsync
 * first copies the caller's PMSNavigationParameter into fields. The dialog type in `_dialogType`
 * then fixes the view or edit mode, the title, which grid columns show and whether rows can be
 * added. Next it loads the lookup lists in parallel. Only when a goods receipt detail was passed
 * does it also load gas types and dangerous goods and build the company lookup, all of which work
 * on a copy of that detail. Save sends the non-deleted identifiers and the copied detail through
 * the MvvmLight Messenger, keyed by the parent id, and then closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares.UniqueIdentifier
{
    /// <summary>
    /// add identifier dialog view model
    /// </summary>
    public class AddUniqueIdentifierDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        private string _vesselId;
        private string _vivId;
        private string _parentId;
        /// <summary>
        /// Null when the parameter carried no dialog type; most checks treat null the same as
        /// Create: the status column shows and Save sends the identifiers.
        /// </summary>
        private UniqueIdentiferDialogType? _dialogType;
        /// <summary>
        /// Identifiers handed in by the caller; AddNewIdentifiers appends them to Identifiers at
        /// the end of each refresh.
        /// </summary>
        private List<SpareSerialNumberDetailResponseViewModel> _addedIdentifiers;
        /// <summary>
        /// Set only by Edit; SetCanUserInsertRows and SetDialogTitle read it to block new rows and
        /// to switch the title to Edit.
        /// </summary>
        private bool _isInEditMode;
        /// <summary>
        /// Locations from the navigation parameter, kept so OnSelectedLocationChanged can look up
        /// which conditions a chosen location holds stock in.
        /// </summary>
        private List<InventoryLocationViewModel> _allocatedLocations;
        private bool _isDamagedColumnVisible;
        private bool _isDamagedYesNoColumnVisible;
        private bool _isStatusColumnVisible;
        private bool _isLocationDropdownVisible;
        private bool _isInViewMode;
        private bool _showEditButton;
        private int _totalReceivedQuantity;
        /// <summary>
        /// Identifiers already registered outside this dialog; they count against
        /// TotalReceivedQuantity in the row-limit checks.
        /// </summary>
        private int _addedIdentifiersCount;
        private string _partName;
        private string _makerRefNo;
        private string _plateSheetNo;
        private string _drawingPosition;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<MaintenanceAttributeLookupViewModel> _conditionList;
        private List<MaintenanceAttributeLookupViewModel> _statusList;
        private List<Lookup> _unitList;
        private List<Lookup> _locationList;
        /// <summary>
        /// Created once by InitialiseIdentifiers and reused on later refreshes, so rows survive a
        /// second RefreshAsync.
        /// </summary>
        private SpareUniqueIdentifierEditableCollection _identifiers;
        private List<Lookup> _dangerousGoods;
        private List<CategoriesDetail> _gasTypeList;
        private CategoriesDetail _selectedGasType;
        /// <summary>
        /// Written only by OnSelectedGasTypeChanged, which raises the change for
        /// IsSubstanceNameEnabled itself.
        /// </summary>
        private bool _isSubstanceNameEnabled;
        /// <summary>
        /// A copy of the caller's goods receipt detail; the dialog edits this copy, and the caller
        /// gets it only through the message that Save sends.
        /// </summary>
        private GoodReceiptDetailResponseViewModel _selectedSpareAdditionalDetail;
        /// <summary>
        /// True exactly when SelectedSpareAdditionalDetail is set; it gates the gas type, dangerous
        /// goods and company lookups and the second message on save.
        /// </summary>
        private bool _fromGoodsReceipt;
        private CompanyLookupControlViewModel _companyLookup;
        #endregion

        #region Constructors

        /// <summary>
        /// initialises a new instance of Add Unique IdentifierDialogViewModel
        /// </summary>
        public AddUniqueIdentifierDialogViewModel()
            : base("Add Unique Identifiers/Serial Numbers", "Add Unique Identifiers/Serial Numbers")
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion


        #region Properties

        /// <summary>
        /// gets or sets the save button label
        /// </summary>
        public string SaveButtonLabel
        {
            get { return _saveButtonLabel; }
            // Edit switches the label from the initial "Add" to "Save".
            set { Set(() => SaveButtonLabel, ref _saveButtonLabel, value); }
        }
        private string _saveButtonLabel = "Add";

        /// <summary>
        /// gets or sets a value indicating whether damaged column should be visible
        /// </summary>
        public bool IsDamagedColumnVisible
        {
            get
            {
                return _isDamagedColumnVisible;
            }

            set
            {
                // MvvmLight Set raises PropertyChanged only when the value differs, and returns
                // whether it changed; the other simple properties here work the same way.
                Set(() => IsDamagedColumnVisible, ref _isDamagedColumnVisible, value);
            }
        }

        /// <summary>
        /// gets or sets a value indicating whether damaged Yes/No column should be visible
        /// </summary>
        public bool IsDamagedYesNoColumnVisible
        {
            get
            {
                return _isDamagedYesNoColumnVisible;
            }

            set
            {
                Set(() => IsDamagedYesNoColumnVisible, ref _isDamagedYesNoColumnVisible, value);
            }
        }

        /// <summary>
        /// gets or sets a value indicating whether status column should be visible
        /// </summary>
        public bool IsStatusColumnVisible
        {
            get
            {
                return _isStatusColumnVisible;
            }

            set
            {
                Set(() => IsStatusColumnVisible, ref _isStatusColumnVisible, value);
            }
        }

        /// <summary>
        /// gets a value indicating whether recieved quantity should be shown
        /// </summary>
        public bool ShowRecievedQuantity
        {
            get
            {
                // Computed from the dialog type, with no backing field: true for GoodReceipt,
                // Edit, ViewForInventoryUpdate and View, false for Create, ViewForPurchaseOrder
                // and null. Bindings see a new value only when the change is raised, as
                // RefreshAsync does at its end.
                return _dialogType.HasValue && (_dialogType.Value == UniqueIdentiferDialogType.GoodReceipt || _dialogType.Value == UniqueIdentiferDialogType.Edit || _dialogType.Value == UniqueIdentiferDialogType.ViewForInventoryUpdate || _dialogType.Value == UniqueIdentiferDialogType.View);
            }
        }
        /// <summary>
        /// gets or sets a value indicating whether user can insert rows
        /// </summary>
        public bool CanUserInsertRows
        {
            get
            {
                return _canUserInsertRows;
            }
            set
            {
                Set(() => CanUserInsertRows, ref _canUserInsertRows, value);
            }
        }
        /// <summary>
        /// Starts true, so rows can be added until SetCanUserInsertRows or one of the row-limit
        /// handlers turns it off.
        /// </summary>
        private bool _canUserInsertRows = true;

        /// <summary>
        /// gets a value indicating whether is location dropdown should be visible
        /// </summary>
        public bool IsLocationDropdownVisible
        {
            // Set to true by SetDialogType for View, ViewForInventoryUpdate, ViewForPurchaseOrder
            // and GoodReceipt.
            get
            {
                return _isLocationDropdownVisible;
            }
            set
            {
                Set(() => IsLocationDropdownVisible, ref _isLocationDropdownVisible, value);
            }
        }
        /// <summary>
        /// gets a value indicating whether is in view mode
        /// </summary>
        public bool IsInViewMode
        {
            get
            {
                return _isInViewMode;
            }
            set
            {
                Set(() => IsInViewMode, ref _isInViewMode, value);
            }
        }
        /// <summary>
        /// gets or sets a value indicating whether show edit button
        /// </summary>
        public bool ShowEditButton
        {
            get
            {
                // True only for ViewForInventoryUpdate and ViewForPurchaseOrder; Edit hides it
                // again once editing starts.
                return _showEditButton;
            }
            set
            {
                Set(() => ShowEditButton, ref _showEditButton, value);
            }
        }
        /// <summary>
        /// gets or sets the total recieved quantity
        /// </summary>
        public int TotalReceivedQuantity
        {
            get
            {
                return _totalReceivedQuantity;
            }
            set
            {
                Set(() => TotalReceivedQuantity, ref _totalReceivedQuantity, value);
            }
        }
        /// <summary>
        /// gets or sets the added identifiers count
        /// </summary>
        public int AddedIdentifiersCount
        {
            get
            {
                return _addedIdentifiersCount;
            }
            set
            {
                Set(() => AddedIdentifiersCount, ref _addedIdentifiersCount, value);
            }
        }
        /// <summary>
        /// gets or sets the part name
        /// </summary>
        public string PartName
        {
            get
            {
                return _partName;
            }
            set
            {
                Set(() => PartName, ref _partName, value);
            }
        }
        /// <summary>
        /// gets or sets the maker ref no
        /// </summary>
        public string MakerRefNo
        {
            get
            {
                return _makerRefNo;
            }
            set
            {
                Set(() => MakerRefNo, ref _makerRefNo, value);
            }
        }
        /// <summary>
        /// gets or sets the plate sheet no
        /// </summary>
        public string PlateSheetNo
        {
            get
            {
                return _plateSheetNo;
            }
            set
            {
                Set(() => PlateSheetNo, ref _plateSheetNo, value);
            }
        }
        /// <summary>
        /// gets or sets the drawing position
        /// </summary>
        public string DrawingPosition
        {
            get
            {
                return _drawingPosition;
            }
            set
            {
                Set(() => DrawingPosition, ref _drawingPosition, value);
            }
        }
        /// <summary>
        /// gets or sets the vessel header detail
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }

            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }
        /// <summary>
        /// gets or sets the condition list
        /// </summary>
        public List<MaintenanceAttributeLookupViewModel> ConditionList
        {
            get
            {
                return _conditionList;
            }
            set
            {
                Set(() => ConditionList, ref _conditionList, value);
            }
        }
        /// <summary>
        /// gets or sets the status list
        /// </summary>
        public List<MaintenanceAttributeLookupViewModel> StatusList
        {
            get
            {
                return _statusList;
            }
            set
            {
                Set(() => StatusList, ref _statusList, value);
            }
        }
        /// <summary>
        /// gets or sets the unit list
        /// </summary>
        public List<Lookup> UnitList
        {
            get
            {
                return _unitList;
            }
            set
            {
                Set(() => UnitList, ref _unitList, value);
            }
        }
        /// <summary>
        /// gets or sets the location list
        /// </summary>
        public List<Lookup> LocationList
        {
            get
            {
                return _locationList;
            }
            set
            {
                Set(() => LocationList, ref _locationList, value);
            }
        }
        /// <summary>
        /// gets or sets the identifiers
        /// </summary>
        public SpareUniqueIdentifierEditableCollection Identifiers
        {
            get
            {
                return _identifiers;
            }
            set
            {
                Set(() => Identifiers, ref _identifiers, value);
            }
        }

        /// <summary>
        /// gets or sets the dangerous goods
        /// </summary>
        public List<Lookup> DangerousGoods
        {
            get { return _dangerousGoods; }
            set
            {
                Set(() => DangerousGoods, ref _dangerousGoods, value);
            }
        }

        /// <summary>
        /// gets or sets the gas type list
        /// </summary>
        public List<CategoriesDetail> GasTypeList
        {
            get { return _gasTypeList; }
            set
            {
                Set(() => GasTypeList, ref _gasTypeList, value);
            }
        }

        /// <summary>
        /// gets or sets the selected gas type
        /// </summary>
        public CategoriesDetail SelectedGasType
        {
            get { return _selectedGasType; }
            set
            {
                // The follow-up runs only when the value really changes, so assigning the same gas
                // type again does not clear the substance name or rewrite the detail.
                if (Set(() => SelectedGasType, ref _selectedGasType, value))
                {
                    OnSelectedGasTypeChanged();
                }
            }
        }

        /// <summary>
        /// gets a value indicating whether substance name is enabled
        /// </summary>
        public bool IsSubstanceNameEnabled
        {
            // Read-only to bindings; OnSelectedGasTypeChanged sets the field and raises the
            // change.
            get { return _isSubstanceNameEnabled; }
        }

        /// <summary>
        /// gets or sets the selected spare additional detail
        /// </summary>
        public GoodReceiptDetailResponseViewModel SelectedSpareAdditionalDetail
        {
            get { return _selectedSpareAdditionalDetail; }
            set
            {
                Set(() => SelectedSpareAdditionalDetail, ref _selectedSpareAdditionalDetail, value);
            }
        }

        /// <summary>
        /// gets a value indicating whether is from goods receipt
        /// </summary>
        public bool FromGoodsReceipt
        {
            // Read-only; ExtractParameters raises the change after deriving the value.
            get { return _fromGoodsReceipt; }
        }

        /// <summary>
        /// gets or sets the company lookup
        /// </summary>
        public CompanyLookupControlViewModel CompanyLookup
        {
            get { return _companyLookup; }
            set
            {
                Set(() => CompanyLookup, ref _companyLookup, value);
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// gets the save command
        /// </summary>
        public RelayCommand SaveCommand
        {
            // Created on first use; its enabled state is re-read only when RaiseCommandChanges
            // calls RaiseCanExecuteChanged.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }
        private RelayCommand _saveCommand;

        /// <summary>
        /// gets the edit command
        /// </summary>
        public RelayCommand EditCommand
        {
            get { return _editCommand ?? (_editCommand = new RelayCommand(Edit, CanEdit)); }
        }
        private RelayCommand _editCommand;
        #endregion

        #region Methods

        /// <summary>
        /// Refreshes the viewmodel asynchronously.
        /// </summary>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        /// <returns>
        /// The task awaiter.
        /// </returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Must run first: every later step reads the dialog type, the ids, the quantities and
            // `_fromGoodsReceipt` that this sets.
            ExtractParameters(parameter);
            // Runs before the title and row-insert steps because both read the IsInViewMode value
            // that this sets.
            SetDialogType();
            SetDialogTitle();

            SetCanUserInsertRows();
            SetDamagedColumnVisibility();

            // Needs `_vivId`, `_vesselId` and TotalReceivedQuantity from the parameter, because
            // goods receipt dialogs compute their row limit at once.
            InitialiseIdentifiers();

            // Reset token to avoid cancelation exceptions while refreshing
            ReleaseCurrentCancelationToken();
            // A fresh token for this refresh, so cancelling an earlier one does not abort the
            // loads below.
            CancellationToken token = CreateCurrentCancelationToken();

            // The four loads run at once. Each load catches its own OperationCanceledException, so
            // a cancel leaves its list unchanged instead of faulting WhenAll; the vessel header
            // load takes no token.
            await Task.WhenAll(GetMeasurementUnits(token), GetConditionList(token), GetStatusList(token), GetVesselHeaderDetail());

            // These lookups exist only for goods receipt details; GetGasTypeList reads
            // SelectedSpareAdditionalDetail, which is set only in this case.
            if (_fromGoodsReceipt)
            {
                await Task.WhenAll(GetGasTypeList(token), GetDangerousGoods(token));
                InitialiseCompanyLookup();
            }

            // Appends the caller's identifiers only after the unit, condition and status lists
            // have loaded.
            AddNewIdentifiers();

            // ShowRecievedQuantity has no setter, so its change has to be raised by hand once the
            // dialog type is known.
            RaisePropertyChanged(() => ShowRecievedQuantity);
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Checks the field instead of the property, so no command is created just to raise a
            // change nobody is bound to.
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <returns>The bool</returns>
        public override bool Validate()
        {
            bool viewValid = true;

            return base.Validate() & viewValid;
        }

        /// <summary>
        /// Maps the dialog type to the grid columns: null or Create shows status; GoodReceipt or
        /// Edit shows damaged; View or ViewForInventoryUpdate shows the damaged yes/no column;
        /// ViewForPurchaseOrder shows none of them.
        /// </summary>
        private void SetDamagedColumnVisibility()
        {
            // All three are reset first so a second call from Edit after View hides the yes/no
            // column before the damaged column is shown.
            IsStatusColumnVisible = false;
            IsDamagedYesNoColumnVisible = false;
            IsDamagedColumnVisible = false;

            if (!_dialogType.HasValue || _dialogType.Value == UniqueIdentiferDialogType.Create)
            {
                IsStatusColumnVisible = true;
            }

            if (_dialogType.HasValue)
            {
                if (_dialogType.Value == UniqueIdentiferDialogType.GoodReceipt || _dialogType.Value == UniqueIdentiferDialogType.Edit)
                {
                    IsDamagedColumnVisible = true;
                }

                if (_dialogType.Value == UniqueIdentiferDialogType.View || _dialogType.Value == UniqueIdentiferDialogType.ViewForInventoryUpdate)
                {
                    IsDamagedYesNoColumnVisible = true;
                }
            }
        }

        /// <summary>
        /// Only ever turns insertion off; for view or edit dialogs nothing here turns it back on.
        /// </summary>
        private void SetCanUserInsertRows()
        {
            if (_isInViewMode || _isInEditMode)
            {
                CanUserInsertRows = false;
            }
        }

        /// <summary>
        /// The command itself never disables Edit; the user reaches it only while ShowEditButton is
        /// true.
        /// </summary>
        private bool CanEdit()
        {
            return true;
        }

        /// <summary>
        /// Turns a view dialog into an edit dialog. The type and flags are set before the title and
        /// column steps run, so the title becomes Edit (IsInViewMode is now false) and the damaged
        /// column replaces the yes/no column.
        /// </summary>
        private void Edit()
        {
            SaveButtonLabel = "Save";
            _dialogType = UniqueIdentiferDialogType.Edit;

            IsInViewMode = false;
            ShowEditButton = false;
            _isInEditMode = true;

            SetDialogTitle();
            SetDamagedColumnVisibility();
        }

        /// <summary>
        /// AddIsBusy and RemoveIsBusy are paired in finally, so the busy count stays balanced on
        /// success, cancel or error; on cancel UnitList keeps its earlier value.
        /// </summary>
        private async Task GetMeasurementUnits(CancellationToken cancelToken)
        {
            AddIsBusy();

            try
            {
                UnitList = await VMService.DataService.SSMarinePMSOrdersAPI.GetMeasurementUnitList(cancellationToken: cancelToken);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// The collection calls back into this view model: ExternalChanges re-evaluates Save, and
        /// SelectedLocationChanged narrows a row's condition choices.
        /// </summary>
        private void InitialiseIdentifiers()
        {
            if (_identifiers == null)
            {
                Identifiers = new SpareUniqueIdentifierEditableCollection(NavigationContext, _vivId, _vesselId)
                {
                    ExternalChanges = RaiseCommandChanges,
                    SelectedLocationChanged = OnSelectedLocationChanged
                };
            }

            // For goods receipt types the row limit is recomputed on every item change, and once
            // at once so the starting rows are counted.
            if (IsFromGoodsReceipt())
            {
                Identifiers.ItemChanged = OnItemChanged;
                OnItemChanged();
            }
        }

        /// <summary>
        /// Based on the dialog type, so it includes ViewForPurchaseOrder; this differs from
        /// `_fromGoodsReceipt`, which depends on whether a goods receipt detail was passed.
        /// </summary>
        private bool IsFromGoodsReceipt()
        {
            return _dialogType.HasValue && (_dialogType.Value == UniqueIdentiferDialogType.GoodReceipt || _dialogType.Value == UniqueIdentiferDialogType.ViewForPurchaseOrder);
        }
        /// <summary>
        /// Restricts the selected row's conditions to those the chosen location holds stock in;
        /// nothing changes when no locations were passed, nothing is selected or the location is
        /// not found.
        /// </summary>
        private void OnSelectedLocationChanged(Lookup selectedLocation, SpareSerialNumberDetailResponseViewModel selectedSerialNumber)
        {
            if (_allocatedLocations != null && _allocatedLocations.Any() && selectedLocation != null)
            {
                // LocationList built its Lookup identifiers from each location's PltId, so the
                // selected lookup maps back to its location here.
                var selectedLocationConditions = _allocatedLocations.FirstOrDefault(x => x.PltId == selectedLocation.Identifier);
                if (selectedLocationConditions != null && selectedSerialNumber != null)
                {
                    // For example, if the location has condition-based stock for condition ids A
                    // and B and ConditionList holds A, B and C, the row is offered only A and B.
                    var allocatedConditionList = ConditionList.Where(x => selectedLocationConditions.Entity.ConditionBasedStock.Select(y => y.ConditionId).Contains(x.AttributeId));
                    if (allocatedConditionList != null)
                    {
                        selectedSerialNumber.ConditionList = new Framework.Common.ViewModel.SpecialisedObservableCollection<MaintenanceAttributeLookupViewModel>(NavigationContext, allocatedConditionList);
                    }
                }
            }
        }

        /// <summary>
        /// Allows a new row only while the total stays under the received quantity. For example,
        /// with TotalReceivedQuantity 5 and AddedIdentifiersCount 2, two live rows give 4 &lt; 5,
        /// so a row may be added; three give 5 &lt; 5, so insertion stops. Deleted rows are not
        /// counted.
        /// </summary>
        private void OnItemChanged()
        {
            CanUserInsertRows = _identifiers.Count(i => !i.IsDeleted) + _addedIdentifiersCount < TotalReceivedQuantity;
        }

        private void OnIdentifierCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Uses <= against the same sum; with 3 live rows and 2 added against a received
            // quantity of 5, this gives 5 <= 5, which is true.
            CanUserInsertRows = _identifiers.Count(i => !i.IsDeleted) + AddedIdentifiersCount <= TotalReceivedQuantity;
        }

        private bool CanSave()
        {
            // Save is enabled when the dialog, any identifier row or the copied goods receipt
            // detail reports unsaved changes.
            return (IsDirty || (_identifiers?.Any(i => i.IsDirty) == true) || SelectedSpareAdditionalDetail?.IsDirty == true);
        }

        private void Save()
        {
            // Requires valid input and at least one non-deleted row; goods receipt types may save
            // with no rows so that the detail alone can be returned.
            if (Validate() && ((_identifiers != null && _identifiers.Any(i => !i.IsDeleted)) || IsFromGoodsReceipt()))
            {
                // Only null, Create, GoodReceipt and ViewForPurchaseOrder send results; for Edit,
                // View and ViewForInventoryUpdate this method only closes the dialog.
                if (!_dialogType.HasValue || _dialogType.Value == UniqueIdentiferDialogType.Create || _dialogType.Value == UniqueIdentiferDialogType.GoodReceipt || _dialogType.Value == UniqueIdentiferDialogType.ViewForPurchaseOrder)
                {
                    // When every live row has a certificate and the rows cover the full received
                    // quantity, the user is alerted first; the results are sent only from
                    // OnAlertClosed, and only if the alert returns true.
                    if (_dialogType.HasValue && (_dialogType.Value == UniqueIdentiferDialogType.GoodReceipt || _dialogType.Value == UniqueIdentiferDialogType.ViewForPurchaseOrder) && CheckCertificatesFlag())
                    {
                        VMService.DialogService.Alert(new DialogParameters()
                        {
                            Content = "You have received certificate against all serial number, so we are selecting certificate received check box against orderline in first step",
                            Closed = OnAlertClosed,
                        });
                        return;
                    }

                    if (_identifiers != null && _identifiers.Any(i => !i.IsDeleted))
                    {
                        List<SpareSerialNumberDetailResponseViewModel> addedItems = _identifiers.Where(i => !i.IsDeleted).ToList();
                        // The parent id is the Messenger token, so only recipients registered for
                        // this message type with the same token receive the list.
                        Messenger.Default.Send(addedItems, _parentId);
                    }

                    if (_fromGoodsReceipt)
                    {
                        // Sent as a separate message of the detail's own type, with the same
                        // parent-id token.
                        Messenger.Default.Send(SelectedSpareAdditionalDetail, _parentId);
                    }
                }

                CloseAfterSave();
            }
        }

        /// <summary>
        /// Finishes the save that Save stopped for the certificate alert; on any result but true
        /// the dialog stays open and nothing is sent. It is reached only when CheckCertificatesFlag
        /// found a non-null collection.
        /// </summary>
        private void OnAlertClosed(bool? shouldClose)
        {
            if (shouldClose == true)
            {
                List<SpareSerialNumberDetailResponseViewModel> addedItems = _identifiers.Where(i => !i.IsDeleted).ToList();

                Messenger.Default.Send(addedItems, _parentId);

                if (_fromGoodsReceipt)
                {
                    Messenger.Default.Send(SelectedSpareAdditionalDetail, _parentId);
                }

                CloseAfterSave();
            }

        }

        private bool CheckCertificatesFlag()
        {

            // Counts only live rows and leaves AddedIdentifiersCount out. With a received quantity
            // of 3 and three certified rows it returns true; if one of those rows is deleted, 2 ≠
            // 3 and it returns false. If no rows remain and the received quantity is 0, All on an
            // empty set is true, so it returns true.
            if (_identifiers != null && _identifiers.Where(i => !i.IsDeleted).All(i => i.IsCertificateReceived) && _identifiers.Count(i => !i.IsDeleted) == TotalReceivedQuantity)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// View types turn on view mode, and GoodReceipt shows only the location dropdown; Create,
        /// Edit and null keep the defaults. Flags are only ever set to true here, never reset.
        /// </summary>
        private void SetDialogType()
        {
            if (_dialogType.HasValue)
            {
                if (_dialogType.Value == UniqueIdentiferDialogType.View)
                {
                    IsInViewMode = true;
                    IsLocationDropdownVisible = true;
                }

                if (_dialogType.Value == UniqueIdentiferDialogType.ViewForInventoryUpdate || _dialogType.Value == UniqueIdentiferDialogType.ViewForPurchaseOrder)
                {
                    IsInViewMode = true;
                    ShowEditButton = true;
                    IsLocationDropdownVisible = true;
                }
                if (_dialogType.Value == UniqueIdentiferDialogType.GoodReceipt)
                {
                    IsLocationDropdownVisible = true;
                }
            }
        }

        /// <summary>
        /// The edit check comes second, so it wins if both flags are set; if neither is set, the
        /// title passed to the base constructor stays.
        /// </summary>
        private void SetDialogTitle()
        {
            if (IsInViewMode)
            {
                Title = "View Unique Identifiers/Serial Numbers";
            }

            if (_isInEditMode)
            {
                Title = "Edit Unique Identifiers/Serial Numbers";
            }
        }

        /// <summary>
        /// Both branches make the same call once a collection exists and the caller passed a
        /// non-empty list; otherwise nothing is appended.
        /// </summary>
        private void AddNewIdentifiers()
        {
            if (IsFromGoodsReceipt() && _identifiers != null && _addedIdentifiers != null && _addedIdentifiers.Any())
            {
                _identifiers.AddNewIdentifiers(_addedIdentifiers);
            }
            else if (_addedIdentifiers != null && _addedIdentifiers.Any() && _identifiers != null)
            {
                _identifiers.AddNewIdentifiers(_addedIdentifiers);
            }
        }

        /// <summary>
        /// Any other parameter type is ignored and every field keeps its earlier value.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is PMSNavigationParameter)
            {
                PMSNavigationParameter dialogParameter = parameter as PMSNavigationParameter;
                if (dialogParameter != null)
                {
                    _vesselId = dialogParameter.VesselId;
                    _parentId = dialogParameter.ParentId;
                    _vivId = dialogParameter.VivId;

                    PartName = dialogParameter.PartName;
                    PlateSheetNo = dialogParameter.PlateSheetNo;
                    MakerRefNo = dialogParameter.MakerRefNo;
                    DrawingPosition = dialogParameter.DrawingPosition;

                    // An absent type keeps whatever `_dialogType` already held, so a refresh
                    // without one does not reset the mode.
                    if (dialogParameter.UniqueIdentifierType.HasValue)
                    {
                        _dialogType = dialogParameter.UniqueIdentifierType.Value;
                    }

                    // LocationList is rebuilt each time from the passed locations, with each
                    // location's PltId as the identifier and its name as the text; the source list
                    // is kept for condition lookups.
                    if (dialogParameter.LocationList != null && dialogParameter.LocationList is List<InventoryLocationViewModel>)
                    {
                        List<InventoryLocationViewModel> locList = dialogParameter.LocationList as List<InventoryLocationViewModel>;

                        _allocatedLocations = locList;

                        LocationList = new List<Lookup>();

                        LocationList.AddRange(locList.Select(l => new Lookup
                        {
                            Identifier = l.Entity.PltId,
                            Description = l.Entity.LocationName
                        }));
                    }

                    if (dialogParameter.AddedIdentifiers != null && dialogParameter.AddedIdentifiers is List<SpareSerialNumberDetailResponseViewModel>)
                    {
                        _addedIdentifiers = dialogParameter.AddedIdentifiers as List<SpareSerialNumberDetailResponseViewModel>;
                    }

                    // These two values drive the row-limit and certificate checks; they are
                    // overwritten on every refresh that carries this parameter.
                    TotalReceivedQuantity = dialogParameter.TotalRecievedQuantity;
                    AddedIdentifiersCount = dialogParameter.AddedIdentifiersQuantity;
                    if (dialogParameter.GoodReceiptSpareDetail is GoodReceiptDetailResponseViewModel)
                    {
                        GoodReceiptDetailResponseViewModel spareDetail = dialogParameter.GoodReceiptSpareDetail as GoodReceiptDetailResponseViewModel;
                        // Builds a new response from the caller's detail field by field, so edits
                        // in the dialog go to this copy instead of the caller's object.
                        SelectedSpareAdditionalDetail = new GoodReceiptDetailResponseViewModel(new GoodReceiptDetailResponse
                        {
                            OdsGasTypeId = spareDetail.OdsGasTypeId,
                            OdsGasType = spareDetail.OdsGasType,
                            SubstanceName = spareDetail.SubstanceName,

                            RentedCompanyId = spareDetail.RentedCompanyId,
                            RentedCompany = spareDetail.RentedCompany,
                            InventoryWeight = spareDetail.InventoryWeight,
                            InventoryWeightMeasurementUnit = spareDetail.InventoryWeightMeasurementUnit,
                            InventoryVolume = spareDetail.InventoryVolume,
                            InventoryVolumeMeasurementUnit = spareDetail.InventoryVolumeMeasurementUnit,

                            IncludeInventoryInStockReport = spareDetail.IncludeInventoryInStockReport,

                            IsInventoryDangerousGoods = spareDetail.IsInventoryDangerousGoods,
                            DangerousGoodsId = spareDetail.DangerousGoodsId,
                            DangerousGoodsDescription = spareDetail.DangerousGoodsDescription
                        }, NavigationContext, true);

                        // Any change to the copy re-evaluates SaveCommand, because CanSave reads
                        // its IsDirty flag.
                        SelectedSpareAdditionalDetail.PropertyChanged += (sender, eventArgs) =>
                        {
                            RaiseCommandChanges();
                        };
                    }

                    // If a later refresh passes no detail, the earlier copy remains and this stays
                    // true.
                    _fromGoodsReceipt = (SelectedSpareAdditionalDetail != null);

                    RaisePropertyChanged(() => FromGoodsReceipt);
                }
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            // Created once with this view model's ID; later refreshes only update the vessel id
            // and reload.
            if (_vesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private async Task GetConditionList(CancellationToken cancelToken)
        {
            AddIsBusy();

            List<MaintenanceAttributeLookup> conditionData = null;

            try
            {
                conditionData = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode>
                {
                    MaintenanceAttributeLookupCode.InventoryConditions
                }, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (conditionData != null && conditionData.Any())
            {
                ConditionList = conditionData.Select(x => new MaintenanceAttributeLookupViewModel(x, NavigationContext))?.ToList();

                // For GoodReceipt, ViewForInventoryUpdate and View the Used condition is taken out
                // of the choices; if Used is absent, Remove receives null and simply returns
                // false.
                if (_dialogType.HasValue && (_dialogType.Value == UniqueIdentiferDialogType.GoodReceipt || _dialogType.Value == UniqueIdentiferDialogType.ViewForInventoryUpdate || _dialogType.Value == UniqueIdentiferDialogType.View))
                {
                    MaintenanceAttributeLookupViewModel removeUsed = _conditionList.FirstOrDefault(c => c.AttributeId == InventoryLocationConditionType.Used.GetKeyValue());
                    ConditionList.Remove(removeUsed);
                }
            }
        }

        private async Task GetStatusList(CancellationToken token)
        {
            AddIsBusy();

            List<MaintenanceAttributeLookup> result = null;
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode>
                {
                    MaintenanceAttributeLookupCode.SpareStatus
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or cancelled result leaves the earlier StatusList in place.
            if (result != null && result.Any())
            {
                StatusList = result.Select(x => new MaintenanceAttributeLookupViewModel(x, NavigationContext)).ToList();
            }
        }

        private async Task GetDangerousGoods(CancellationToken cancelToken)
        {
            AddIsBusy();

            try
            {
                // On cancel DangerousGoods keeps its earlier value.
                DangerousGoods = await VMService.DataService.VesselServiceCoreAPI.GetDangerousGoodsType(cancelToken);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetGasTypeList(CancellationToken token)
        {
            AddIsBusy();

            // Asks only for the ozone-depleting substance category, filtered by the single
            // parameter value below.
            var request = new EnvironmentCategoryRequest
            {
                CategoriesTypeEnum = new List<EnvironmentCategoriesType>()
                {
                    EnvironmentCategoriesType.ODSOZoneDepletingSubstant
                },

                Parameter1List = new List<string>()
                {
                    EnvironmentCategoryParameter1.WarrantyRegulationMarpol.GetKeyValue()
                }
            };

            try
            {
                GasTypeList = await VMService.DataService.VesselServiceCoreAPI.GetEnvironmentalCategories(request, token);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Pre-selects the gas type stored on the detail only when none is chosen yet; if no
            // loaded entry has that id, the selection stays null. Setting it runs
            // OnSelectedGasTypeChanged, which writes the same id and description back and clears
            // SubstanceName unless the type is marked IsOther.
            if (SelectedGasType == null && !string.IsNullOrWhiteSpace(SelectedSpareAdditionalDetail.OdsGasTypeId))
            {
                SelectedGasType = GasTypeList?.FirstOrDefault(x => x.EncId == SelectedSpareAdditionalDetail.OdsGasTypeId) != null ? GasTypeList?.FirstOrDefault(x => x.EncId == SelectedSpareAdditionalDetail.OdsGasTypeId) : null;
            }
        }

        /// <summary>
        /// Keeps the copied detail in step with the chosen gas type. Choosing a type with IsOther
        /// true keeps any substance name and enables the field; any other type, or none, clears the
        /// name. Clearing the type also clears the stored id and description.
        /// </summary>
        private void OnSelectedGasTypeChanged()
        {
            _isSubstanceNameEnabled = (SelectedGasType != null && SelectedGasType.IsOther == true);
            RaisePropertyChanged(() => IsSubstanceNameEnabled);

            SelectedSpareAdditionalDetail.SubstanceName = _isSubstanceNameEnabled ? (SelectedSpareAdditionalDetail.SubstanceName) : null;

            if (SelectedGasType != null)
            {
                SelectedSpareAdditionalDetail.OdsGasTypeId = SelectedGasType.EncId;
                SelectedSpareAdditionalDetail.OdsGasType = SelectedGasType.EncDescription;
            }
            else
            {
                SelectedSpareAdditionalDetail.OdsGasTypeId = null;
                SelectedSpareAdditionalDetail.OdsGasType = null;
            }

        }
        /// <summary>
        /// Created once per view model; it offers only the three rental company types and starts
        /// with the company already saved on the detail, if any.
        /// </summary>
        private void InitialiseCompanyLookup()
        {
            if (_companyLookup == null)
            {
                CompanyLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters()
                {
                    CompanyType = null,
                    SelectedItem = GetSavedRentedCompany(),
                    CompanyTypes = new List<CompanyTypeEnum>()
                        {
                            CompanyTypeEnum.RentalCompany,
                            CompanyTypeEnum.RentalHireCompany,
                            CompanyTypeEnum.RentalHireContractCompany
                        },
                    ShowCurrency = false
                },
                OnSelectedCompanyChanged);
            }
        }

        /// <summary>
        /// Returns null when the detail has no rented company id, so the lookup starts with nothing
        /// selected.
        /// </summary>
        private EvraTo.DataServices.Shared.Contracts.Common.CompanySearchResponse GetSavedRentedCompany()
        {
            if (SelectedSpareAdditionalDetail != null && !string.IsNullOrWhiteSpace(SelectedSpareAdditionalDetail.RentedCompanyId))
            {
                return new EvraTo.DataServices.Shared.Contracts.Common.CompanySearchResponse()
                {
                    CompanyId = SelectedSpareAdditionalDetail.RentedCompanyId,
                    CompanyName = SelectedSpareAdditionalDetail.RentedCompany
                };
            }
            return null;
        }

        private void OnSelectedCompanyChanged(BaseScrollItem<CompanySearchResponse> selectedCompany)
        {
            if (SelectedSpareAdditionalDetail != null)
            {
                // Both values are cleared first, so deselecting, or a selection without an entity,
                // leaves the detail with no rented company.
                SelectedSpareAdditionalDetail.RentedCompanyId = null;
                SelectedSpareAdditionalDetail.RentedCompany = null;

                if (selectedCompany != null && selectedCompany.Entity != null)
                {
                    SelectedSpareAdditionalDetail.RentedCompanyId = selectedCompany.Entity.CompanyId;
                    SelectedSpareAdditionalDetail.RentedCompany = selectedCompany.Entity.CompanyName;
                }
            }
        }

        /// <summary>
        /// performs cleanup for viewmodel
        /// </summary>
        public override void Cleanup()
        {
            // Child view models get their own Cleanup before being dropped; lists are cleared and
            // set to null through the fields, so no change notifications are raised. base.Cleanup
            // runs last, after the children are released.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_conditionList != null)
            {
                _conditionList.Clear();
                _conditionList = null;
            }
            if (_statusList != null)
            {
                _statusList.Clear();
                _statusList = null;
            }

            if (_identifiers != null)
            {
                _identifiers.Cleanup();
                _identifiers = null;
            }
            if (_dangerousGoods != null)
            {
                _dangerousGoods.Clear();
                _dangerousGoods = null;
            }
            if (_gasTypeList != null)
            {
                _gasTypeList.Clear();
                _gasTypeList = null;
            }
            if (_selectedGasType != null)
            {
                _selectedGasType = null;
            }
            if (_companyLookup != null)
            {
                _companyLookup.Cleanup();
                _companyLookup = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
