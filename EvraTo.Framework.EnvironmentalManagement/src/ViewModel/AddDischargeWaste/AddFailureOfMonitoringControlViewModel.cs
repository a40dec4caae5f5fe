/*
 * Drives a screen that adds, edits, views or copies one discharge record with its monitoring
 * detail, linked defect, equipment, attachments and additional details. Refresh loads a stored
 * record through FetchDataAsync when it has both a vessel id and a discharge id. Otherwise it
 * builds a blank detail and starts its lookups in parallel. Events from the detail and its
 * WasteDischarge and OilRecordDetail children reload dependent lists and re-query the save
 * command. Saving runs SaveFailureMonitoringDetail, Validate, an optional confirmation and
 * SaveAsync. The detail's SaveExecuted event then leads to UploadAttachments, which notifies other
 * screens and closes this one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using Newtonsoft.Json;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.HierarchyExplorer;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste
{
    public class AddFailureOfMonitoringControlViewModel : BaseNavigationViewModel
    {
        #region Global Properties

        /// <summary>
        /// Taken from the menu item's Identifier in ExtractParameters, and null when the parameter
        /// has no menu item. Every service request, lookup control, attachment upload and defect
        /// navigation below passes this value, so a blank id makes Refresh take the add branch and
        /// GetElectronicLogbookLockDate skip its request.
        /// </summary>
        string _vesselId;
        /// <summary>
        /// Holds the component picked in the system area tree, received in NavigateAddDefect; its
        /// category, component and parent component ids are forwarded to the defect form.
        /// </summary>
        ComponentCategoryTreeResponseViewModel _selectedTreeComponent;
        /// <summary>
        /// Stored by ExtractParameters on each Refresh and read by almost every method for the
        /// discharge type, ids, copy flag and applicability flags. Methods such as SaveAsync,
        /// CreateNewDischargeDetail and GetAditionalDetaillsAsync read it directly, so they expect
        /// Refresh to have stored a parameter first.
        /// </summary>
        EnvironmentalManagementParameter _param;
        /// <summary>
        /// Becomes true once loading has settled: at the end of FetchDataAsync for a stored record,
        /// or after the first successful waste-type load of a new record in GetWasteTypeAsync.
        /// After that, GetWasteTypeAsync no longer re-marks dirty state or rebuilds item codes, and
        /// SaveAsync always goes on to call Save.
        /// </summary>
        bool _isEntityCreated;
        /// <summary>
        /// Set true only when Refresh starts loading a stored record. While it is true,
        /// UpdateListTransferMethodByBoolean keeps the current item-code selection instead of
        /// clearing it, so the stored sub item can be matched again. The first rebuild that gets a
        /// response sets it back to false.
        /// </summary>
        bool _isinitialised = false;

        /// <summary>
        /// Lookup code receiving from extended attribute
        /// </summary>
        string _dropDownLookupCode = null;
        /// <summary>
        /// Both at-port and at-sea flags start true only for a new detail. For WasteDischarged they
        /// are further limited by the parameter's ApplicableForPort and ApplicableForSea. Refresh
        /// computes them for the add path and FetchDataAsync computes them after loading a stored
        /// record.
        /// </summary>
        bool _isAtPortEnabled;
        /// <summary>
        /// To check Discharged at port is applicable
        /// </summary>
        public bool IsAtPortEnabled
        {
            get { return _isAtPortEnabled; }
            // MvvmLight's Set stores the value and raises PropertyChanged only when it differs
            // from the current one, and returns whether it changed; every property below uses this
            // pattern.
            set { Set(() => IsAtPortEnabled, ref _isAtPortEnabled, value); }
        }

        bool _isAtSeaEnabled;
        /// <summary>
        /// To check Discharged at sea is applicable
        /// </summary>
        public bool IsAtSeaEnabled
        {
            get { return _isAtSeaEnabled; }
            set { Set(() => IsAtSeaEnabled, ref _isAtSeaEnabled, value); }
        }

        /// <summary>
        /// When true, SaveFailureMonitoringDetail skips the submit-for-approval confirmation and
        /// calls SaveAsync straight away.
        /// </summary>
        bool _isFromApprovePopup;
        public bool IsFromApprovePopup
        {
            get { return _isFromApprovePopup; }
            set { Set(() => IsFromApprovePopup, ref _isFromApprovePopup, value); }
        }

        /// <summary>
        /// Copied from the parameter. Besides choosing the "View" title, it disables the hierarchy
        /// explorer buttons, attachment add, edit and delete through CanUpdateAttachment, and
        /// editing of each additional detail control.
        /// </summary>
        bool _isViewMode;
        /// <summary>
        /// To check if the Detail is being viewed or edited.
        /// </summary>
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        /// <summary>
        /// Filled by GetElectronicLogbookLockDate and handed to WasteDischarge.MaxValidDate. It
        /// stays null when the service returns no lock date, and then no limit is passed on.
        /// </summary>
        DateTime? _electronicLockDate;
        /// <summary>
        /// Date till Discharge can be created
        /// </summary>
        public DateTime? ElectronicLockDate
        {
            get { return _electronicLockDate; }
            set { Set(() => ElectronicLockDate, ref _electronicLockDate, value); }
        }

        /// <summary>
        /// Set only when a lock date comes back, naming the logbook type from GetORBEnum and the
        /// lock date as a long date string; otherwise it keeps its previous value.
        /// </summary>
        string _cutOffDateMessage;
        /// <summary>
        /// it will show the last cutoff date
        /// </summary>
        public string CutOffDateMessage
        {
            get { return _cutOffDateMessage; }
            set { Set(() => CutOffDateMessage, ref _cutOffDateMessage, value); }
        }
        /// <summary>
        /// When true, each save path in UploadAttachments and SaveAsync's outcome sends the saved
        /// discharge id under the token "{ParentId}NavigateService" before closing.
        /// </summary>
        bool _isNavigateToService;
        /// <summary>
        /// Defect inside the IsForServiceSelected
        /// </summary>
        public bool IsNavigateToService
        {
            get { return _isNavigateToService; }
            set { Set(() => IsNavigateToService, ref _isNavigateToService, value); }
        }

        /// <summary>
        /// Linked defects for this discharge. CheckDefectListNull refuses to link or create another
        /// defect while it holds any, and SaveFailureMonitoringDetail turns its entries into
        /// DefectLinkingDetail rows. It is replaced by CreateNewDischargeDetail and
        /// SetDischargeDetailAsync.
        /// </summary>
        SpecialisedObservableCollection<DefectWorkBasketResponseViewModel> _defectlist;
        public SpecialisedObservableCollection<DefectWorkBasketResponseViewModel> Defectlist
        {
            get { return _defectlist; }

            set { Set(() => Defectlist, ref _defectlist, value); }
        }

        DefectWorkBasketResponseViewModel _selectedDefect;
        /// <summary>
        /// The unlink command can run only with a defect selected, so the setter asks it to
        /// re-query CanUnlinkDefect after every change.
        /// </summary>
        public DefectWorkBasketResponseViewModel SelectedDefect
        {
            get { return _selectedDefect; }
            set
            {
                Set(() => SelectedDefect, ref _selectedDefect, value);
                UnlinkDefectCommand?.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Filled by CheckIsDischargeAutoApproval for the EMDischarge workflow and kept at its
        /// previous value when the request is cancelled.
        /// </summary>
        bool _isAutoApproval;
        public bool IsAutoApproval
        {
            get { return _isAutoApproval; }
            set { Set(() => IsAutoApproval, ref _isAutoApproval, value); }
        }

        /// <summary>
        /// Rebuilt on every Refresh by InitialiseHierarchyExplorer. Its ComponentList becomes the
        /// entity's HierarchyExplorerMapping at save, and its IsDirty flag counts toward both
        /// CanSaveFailureMonitoringDetail and the save decision in SaveAsync.
        /// </summary>
        HierarchyExplorerControlViewModel _hierarchyExplorer;
        public HierarchyExplorerControlViewModel HierarchyExplorer
        {
            get { return _hierarchyExplorer; }
            set { Set(() => HierarchyExplorer, ref _hierarchyExplorer, value); }
        }

        /// <summary>
        /// Created once in GetVesselHeaderDetail and reused on later refreshes. Its vessel name is
        /// passed to defect navigation, guarded for null because the header may still be loading.
        /// </summary>
        VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Replaced on every voyage fetch for the discharge start date. GetVoyageDetailsAsync
        /// cleans up and clears the old instance first, so it is null after a failed or cancelled
        /// fetch.
        /// </summary>
        VesselVoyageResponseViewModel _voyageDetails;
        public VesselVoyageResponseViewModel VoyageDetails
        {
            get { return _voyageDetails; }
            set { Set(() => VoyageDetails, ref _voyageDetails, value); }
        }

        /// <summary>
        /// For View Detail
        /// </summary>
        FailureOfMonitoringControlDetailViewModel _failureMonitoringDetail;
        /// <summary>
        /// The record being edited. CreateNewDischargeDetail and SetDischargeDetailAsync both
        /// replace it and attach the same event handlers, which Cleanup detaches; its
        /// WasteDischarge and OilRecordDetail children hold most of the form fields.
        /// </summary>
        public FailureOfMonitoringControlDetailViewModel FailureMonitoringDetail
        {
            get { return _failureMonitoringDetail; }
            set { Set(() => FailureMonitoringDetail, ref _failureMonitoringDetail, value); }
        }

        /// <summary>
        /// Fixed to "N" and "S" in Initialise; stored directions are trimmed on load so they
        /// compare equal to these entries.
        /// </summary>
        List<string> _latitudeDirectionList;
        /// <summary>
        /// Latitude Direction
        /// </summary>
        public List<string> LatitudeDirectionList
        {
            get { return _latitudeDirectionList; }
            set { Set(() => LatitudeDirectionList, ref _latitudeDirectionList, value); }
        }

        List<string> _longitudeDirectionList;
        /// <summary>
        /// Longitude Direction
        /// </summary>
        public List<string> LongitudeDirectionList
        {
            get { return _longitudeDirectionList; }

            set { Set(() => LongitudeDirectionList, ref _longitudeDirectionList, value); }
        }

        /// <summary>
        /// Item codes for the current waste type, rebuilt by UpdateListTransferMethodByBoolean and
        /// filtered by whether the discharge is at port or at sea.
        /// </summary>
        SpecialisedObservableCollection<OilItemsViewModel> _transferMethodByBoolean;
        /// <summary>
        /// List of Transfer Method
        /// </summary>
        public SpecialisedObservableCollection<OilItemsViewModel> TransferMethodByBoolean
        {
            get { return _transferMethodByBoolean; }
            set { Set(() => TransferMethodByBoolean, ref _transferMethodByBoolean, value); }
        }

        /// <summary>
        /// Required by the validation rule from CreateValidations. Its EnoId and EalIdOptionType
        /// are copied into OilRecordDetail only inside SaveAsync, not when the selection changes.
        /// </summary>
        OilItemsViewModel _selectedTransferMethodMethod;
        /// <summary>
        /// Selected Transfer Method
        /// </summary>
        public OilItemsViewModel SelectedTransferMethod
        {
            get { return _selectedTransferMethodMethod; }
            set
            {
                // Because Set returns true only for a real change, OnSelectedTransferMethod does
                // not run when the same item is assigned again.
                if (Set(() => SelectedTransferMethod, ref _selectedTransferMethodMethod, value))
                {
                    OnSelectedTransferMethod();
                }
            }
        }

        /// <summary>
        /// Waste types for the current discharge type and method. After the first load
        /// GetWasteTypeAsync cleans up and refills the same instance instead of replacing it.
        /// </summary>
        SpecialisedObservableCollection<Lookup> _wasteTypeList;
        /// <summary>
        /// ENO Type Value
        /// </summary>
        public SpecialisedObservableCollection<Lookup> WasteTypeList
        {
            get { return _wasteTypeList; }
            set { Set(() => WasteTypeList, ref _wasteTypeList, value); }
        }

        /// <summary>
        /// Locations from GetAdvanceNotificationLocation; SetLocationListAsync creates it once and
        /// afterwards refills the same instance.
        /// </summary>
        SpecialisedObservableCollection<string> _previousLocationList;
        /// <summary>
        /// List of Previous Location
        /// </summary>
        public SpecialisedObservableCollection<string> PreviousLocationList
        {
            get { return _previousLocationList; }
            set { Set(() => PreviousLocationList, ref _previousLocationList, value); }
        }

        /// <summary>
        /// Recreated by BindCrewLookUp with the stored officer preselected; choices flow back
        /// through SelectedCrewChanged into OilRecordDetail's officer fields.
        /// </summary>
        OnBoardCrewLookupControlViewModel _crewLookup;
        /// <summary>
        /// On Board Crew lookup
        /// </summary>
        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get { return _crewLookup; }
            set { Set(() => CrewLookup, ref _crewLookup, value); }
        }

        /// <summary>
        /// Attachment collection created once by InitialiseFileAttachments. New or dirty items
        /// enable the save command, and UploadAttachments sends them once the record has a
        /// discharge id.
        /// </summary>
        DocumentDetailCollectionViewModel _items;
        /// <summary>
        /// File Attachment View Model.
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }


        /// <summary>
        /// Control Waste Type Code when not null
        /// </summary>
        public bool IsWasteTypeCodeNotNull
        {
            // Computed on every read with no backing field, so nothing notifies the view on its
            // own. OnWasteTypeCodeChanged, SetDischargeDetailAsync and GetWasteTypeAsync raise
            // PropertyChanged for it after the waste type may have changed.
            get
            {
                return FailureMonitoringDetail != null && FailureMonitoringDetail.OilRecordDetail != null && !string.IsNullOrWhiteSpace(FailureMonitoringDetail.OilRecordDetail.WasteTypeCode);
            }
        }


        /// <summary>
        /// The label of the Dropdown field
        /// </summary>
        string _dropDownLabel;
        /// <summary>
        /// Read from the "DropDownLabel" key of the Param1 JSON. When it is not blank, both detail
        /// builders add the EalIdOprationCarriedOut validation to WasteDischarge using this label.
        /// </summary>
        public string DropDownLabel
        {
            get { return _dropDownLabel; }
            set { Set(() => DropDownLabel, ref _dropDownLabel, value); }
        }

        /// <summary>
        /// List of drop down Attribute 
        /// </summary>
        List<EnvironmentalManagerAttributeLookup> _dropDownAttributeList;
        /// <summary>
        /// Loaded by GetEnvironmentalManagerAttributeListing, sorted by SortOrder, and only when
        /// Param1 supplied a lookup code; otherwise it stays null.
        /// </summary>
        public List<EnvironmentalManagerAttributeLookup> DropDownAttributeList
        {
            get { return _dropDownAttributeList; }
            set { Set(() => DropDownAttributeList, ref _dropDownAttributeList, value); }
        }

        /// <summary>
        /// Selected Drop Down field
        /// </summary>
        EnvironmentalManagerAttributeLookup _selectedDropDownAttribute;
        public EnvironmentalManagerAttributeLookup SelectedDropDownAttribute
        {
            get { return _selectedDropDownAttribute; }
            set
            {
                // Mirrors the choice into WasteDischarge.EalIdOprationCarriedOut, clearing it when
                // the selection is null or has a blank EalId. If the detail is not yet loaded
                // nothing is written; FetchDataAsync re-selects the stored value after loading.
                if (Set(() => SelectedDropDownAttribute, ref _selectedDropDownAttribute, value))
                {
                    if (FailureMonitoringDetail != null && FailureMonitoringDetail.WasteDischarge != null)
                    {
                        if (_selectedDropDownAttribute != null && !string.IsNullOrWhiteSpace(_selectedDropDownAttribute.EalId))
                        {
                            FailureMonitoringDetail.WasteDischarge.EalIdOprationCarriedOut = _selectedDropDownAttribute.EalId;
                        }
                        else
                        {
                            FailureMonitoringDetail.WasteDischarge.EalIdOprationCarriedOut = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Additional detail controls, created once and then cleaned up and refilled by
        /// GetAditionalDetaillsAsync. Each item's PropertyChanged re-queries the save command, and
        /// SaveAsync copies every item's Entity into the record.
        /// </summary>
        SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel> _additionalDetalControlList = null;
        /// <summary>
        /// SpecialisedObservableCollection of AdditionalDetalControlList
        /// </summary>
        public SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel> AdditionalDetalControlList
        {
            get { return _additionalDetalControlList; }
            set
            {
                Set(() => AdditionalDetalControlList, ref _additionalDetalControlList, value);
            }
        }

        /// <summary>
        /// True only when the last additional-detail request returned at least one mapping;
        /// Validate checks the controls only while it is true.
        /// </summary>
        bool _isAdditionalDetailVisible = false;
        public bool IsAdditionalDetailVisible
        {
            get { return _isAdditionalDetailVisible; }
            set { Set(() => IsAdditionalDetailVisible, ref _isAdditionalDetailVisible, value); }
        }

        /// <summary>
        /// Voyage Id look up
        /// </summary>
        VoyageLookupControlViewModel _voyageLookupControl = null;

        /// <summary>
        /// Created on every Refresh with SelectetalteFenChanged as its selection callback, so
        /// picking a voyage writes VoyId into the current WasteDischarge.
        /// </summary>
        public VoyageLookupControlViewModel VoyageLookupControl
        {
            get { return _voyageLookupControl; }
            set { Set(() => VoyageLookupControl, ref _voyageLookupControl, value); }
        }

        /// <summary>
        /// True whenever WasteDischarge.VoyId is not blank after a voyage selection change.
        /// </summary>
        bool _isVoiIdSelected;
        public bool IsVoiIdSelected
        {
            get { return _isVoiIdSelected; }
            set { Set(() => IsVoiIdSelected, ref _isVoiIdSelected, value); }
        }

        /// <summary>
        /// Read from the "HideItemCode" key of Param1; only the string "1" gives true, and any
        /// other value gives false.
        /// </summary>
        bool _hideItemCode;
        /// <summary>
        /// Description for Voyage ID should not be displayed in form code
        /// </summary>
        public bool HideItemCode
        {
            get { return _hideItemCode; }

            set { Set(() => HideItemCode, ref _hideItemCode, value); }
        }
        #endregion Global Properties

        #region Commands

        RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily on first access; its CanExecute is
                // CanSaveFailureMonitoringDetail, re-queried through RaiseCommandChanges. Cleanup
                // sets the field to null, so a later access builds a new command.
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveFailureMonitoringDetail, CanSaveFailureMonitoringDetail));
            }
        }

        RelayCommand _navigateCreateDefect;
        public RelayCommand NavigateCreateDefect
        {
            // No CanExecute is given; NavigateToCreateDefect itself refuses when a defect is
            // already linked.
            get { return _navigateCreateDefect ?? (_navigateCreateDefect = new RelayCommand(NavigateToCreateDefect)); }
        }

        RelayCommand _linkDefectCommand;
        public RelayCommand LinkDefectCommand
        {
            get { return _linkDefectCommand ?? (_linkDefectCommand = new RelayCommand(LinkDefect)); }
        }

        RelayCommand _unlinkDefectCommand;
        public RelayCommand UnlinkDefectCommand
        {
            get { return _unlinkDefectCommand ?? (_unlinkDefectCommand = new RelayCommand(UnlinkDefect, CanUnlinkDefect)); }
        }

        RelayCommand<DefectWorkBasketResponseViewModel> _navigateDefectDetailsCommand;
        public RelayCommand<DefectWorkBasketResponseViewModel> NavigateDefectDetailsCommand
        {
            get { return _navigateDefectDetailsCommand ?? (_navigateDefectDetailsCommand = new RelayCommand<DefectWorkBasketResponseViewModel>(NavigateDefectDetails)); }
        }

        #endregion Commands

        #region Constructors

        /// <summary>
        /// Three Messenger handlers are registered against this instance's ID. Linked defects
        /// arrive under "{ID}LinkDefect", and a component-tree selection dictionary and a newly
        /// created defect arrive under ID itself. The last two share a token and are told apart by
        /// message type. Cleanup unregisters the same three pairs.
        /// </summary>
        public AddFailureOfMonitoringControlViewModel() : base(string.Empty, string.Empty, new ResourceIcon(""))
        {
            Messenger.Default.Register<List<DefectWorkBasketResponseViewModel>>(this, $"{ID}LinkDefect", OnDefectLinked);
            Messenger.Default.Register<Dictionary<string, object>>(this, ID, NavigateAddDefect);
            Messenger.Default.Register<DefectWorkOrderViewModel>(this, ID, DefectAdded);

            if (IsInDesignMode)
            {

            }
        }
        #endregion Constructors

        #region Overrides

        /// <summary>
        /// Runs the one-time setup: the fixed direction lists and the item-code validation rule
        /// that later rebuilds remove and re-add.
        /// </summary>
        protected override void Initialise()
        {
            InitialiseLatitudeLongitudeDirection();
            CreateValidations();
        }

        /// <summary>
        /// Nothing is loaded unless the parameter and its menu item are present. Each run rebuilds
        /// the hierarchy explorer and voyage lookup, then either loads a stored record or prepares
        /// a new one. Neither branch awaits its tasks, so Refresh returns while requests are still
        /// running and IsBusy tracks them.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);

            if (_param != null && _param.MenuItem != null)
            {

                InitialiseHierarchyExplorer();

                //Initiate Voyage Look up control
                VoyageLookupControl = new VoyageLookupControlViewModel(NavigationContext, true, false, SelectetalteFenChanged) { VesselId = _vesselId };

                // Loading needs both ids; a discharge id without a vessel id falls through to the
                // add branch.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_param.WasteDischargeId))
                {
                    _isinitialised = true;
                    // Copy wins over view, and view over edit. For example, CopyDischarge true
                    // with IsViewMode true gives "Copy " followed by the discharge type's
                    // description.
                    Title = string.Format(_param.CopyDischarge ? "Copy {0}" : IsViewMode ? "View {0}" : "Edit {0}", GetDischargeType().GetDescription());
                    // The previous load's token is released before a fresh one is created, and the
                    // same token is shared by every fetch of this load.
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = CreateCurrentCancelationToken();
                    var task = FetchDataAsync(token);
                }

                else
                {
                    Title = string.Format("Add {0}", GetDischargeType().GetDescription());
                    CreateNewDischargeDetail();
                    // A new detail enables both location choices before the WasteDischarged check
                    // narrows them to what the parameter allows.
                    IsAtPortEnabled = IsAtSeaEnabled = FailureMonitoringDetail != null && FailureMonitoringDetail.IsNew;

                    if (_param.DischargedType == DischargeType.WasteDischarged && FailureMonitoringDetail != null)
                    {
                        IsAtPortEnabled = _param.ApplicableForPort && FailureMonitoringDetail.IsNew;
                        IsAtSeaEnabled = _param.ApplicableForSea && FailureMonitoringDetail.IsNew;
                    }

                    //Initialise document list
                    InitialiseFileAttachments();

                    //Bind CrewLookup
                    BindCrewLookUp();

                    ReleaseCurrentCancelationToken();
                    CancellationToken token = CreateCurrentCancelationToken();
                    // All eight requests start at once and are not awaited. GetWasteTypeAsync uses
                    // the DischargeMethod chosen in CreateNewDischargeDetail.
                    // GetAditionalDetaillsAsync gets the possibly blank discharge id, but in add
                    // mode it queries by DischargedTypeId instead.
                    Task task = Task.WhenAll(
                        GetVesselHeaderDetail(_vesselId),
                        GetElectronicLogbookLockDate(token),
                        GetWasteTypeAsync(FailureMonitoringDetail.WasteDischarge.DischargeMethod, token),
                        GetVoyageDetailsAsync(DateTime.Now, token),
                        SetLocationListAsync(token),
                        CheckIsDischargeAutoApproval(token),
                        GetEnvironmentalManagerAttributeListing(token),
                        GetAditionalDetaillsAsync(_param.WasteDischargeId, token)
                        );
                }
            }
        }

        /// <summary>
        /// Fired whem Voyage search control selected item is changed
        /// </summary>
        /// <param name="selectedItem"></param>
        private void SelectetalteFenChanged(VoyageSearchResponseViewModel selectedItem)
        {
            // Keeps WasteDischarge.VoyId in step with the voyage lookup: a selection with a blank
            // VoyageId, or no selection, clears it. Nothing happens before a detail exists.
            if (FailureMonitoringDetail != null && FailureMonitoringDetail.WasteDischarge != null)
            {
                if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.VoyageId))
                {
                    FailureMonitoringDetail.WasteDischarge.VoyId = selectedItem.VoyageId;
                }
                else
                {
                    FailureMonitoringDetail.WasteDischarge.VoyId = null;
                }

                //Voyage Id description validation for masking
                IsVoiIdSelected = !string.IsNullOrWhiteSpace(FailureMonitoringDetail.WasteDischarge.VoyId);
            }
        }

        /// <summary>
        /// Extract Relevant parameters.
        /// </summary>
        /// <param name="parameter"></param>
        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves _param and the derived fields from the previous
            // Refresh untouched.
            if (parameter is EnvironmentalManagementParameter)
            {
                _param = parameter as EnvironmentalManagementParameter;
                if (_param != null)
                {
                    IsFromApprovePopup = _param.IsForApprove;
                    IsViewMode = _param.IsViewMode;

                    _vesselId = _param.MenuItem != null ? _param.MenuItem.Identifier : null;
                }
                if (!string.IsNullOrWhiteSpace(_param.Param1))
                {
                    // Param1 is a JSON object. For example
                    // {"DropDownLabel":"Operation","DropDownLookup":"X","HideItemCode":"1"} sets
                    // DropDownLabel to "Operation", the lookup code to "X" and HideItemCode to
                    // true. Keys that are absent keep their earlier values.
                    var externalDictionaryParam = JsonConvert.DeserializeObject<Dictionary<string, object>>(Convert.ToString(_param.Param1));
                    if (externalDictionaryParam != null)
                    {
                        if (externalDictionaryParam.ContainsKey("DropDownLabel"))
                        {
                            DropDownLabel = externalDictionaryParam["DropDownLabel"].ToString();
                        }
                        if (externalDictionaryParam.ContainsKey("DropDownLookup"))
                        {
                            _dropDownLookupCode = externalDictionaryParam["DropDownLookup"].ToString();
                        }
                        if (externalDictionaryParam.ContainsKey("HideItemCode"))
                        {
                            HideItemCode = externalDictionaryParam["HideItemCode"].ToString() == "1";
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Re-queries the save command's CanExecute, then lets the base class refresh its own
        /// commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// With no detail the screen can always close. Otherwise this view model, the detail and
        /// both children must exist and be idle, so a missing WasteDischarge or OilRecordDetail
        /// also keeps the screen open.
        /// </summary>
        public override bool CanClose()
        {
            return FailureMonitoringDetail == null || (!IsBusy
                            && FailureMonitoringDetail != null && !FailureMonitoringDetail.IsBusy
                            && FailureMonitoringDetail.OilRecordDetail != null && !FailureMonitoringDetail.OilRecordDetail.IsBusy
                            && FailureMonitoringDetail.WasteDischarge != null && !FailureMonitoringDetail.WasteDischarge.IsBusy);
        }

        /// <summary>
        /// Busy changes affect CanSaveFailureMonitoringDetail, so the save command is re-queried
        /// each time.
        /// </summary>
        protected override void OnIsBusyChanged()
        {
            base.OnIsBusyChanged();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Each check writes isValid on the left of "&amp;&amp; isValid" or separately, so a failed
        /// check does not stop later ones and every alert is shown. Attachments with a blank title
        /// and missing equipment both raise a warning in one pass.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;
            if (Items != null && Items.Any(item => string.IsNullOrWhiteSpace(item.Title)))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Enter Mandatory details...");
                isValid = false;
            }

            if (FailureMonitoringDetail != null && FailureMonitoringDetail.WasteDischarge != null && FailureMonitoringDetail.WasteDischarge.Entity != null)
            {
                // HierarchyExplorerMapping is rebuilt by SaveFailureMonitoringDetail just before
                // Validate. A null list, or one whose entries all have IsDeleted set, counts as no
                // equipment; for example two deleted mappings give the same warning as none.
                if (FailureMonitoringDetail.WasteDischarge.Entity.HierarchyExplorerMapping == null)
                {
                    isValid = false;
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Equipment Name is mandatory.");
                }
                else if (FailureMonitoringDetail.WasteDischarge.Entity.HierarchyExplorerMapping != null
                      && !FailureMonitoringDetail.WasteDischarge.Entity.HierarchyExplorerMapping.Any(x => !x.IsDeleted))
                {
                    isValid = false;
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Equipment Name is mandatory.");
                }
            }


            if (IsAdditionalDetailVisible)
            {
                // All stops at the first control whose Validate returns false, so later controls
                // are not validated in that pass; a null list counts as invalid.
                isValid = (this.AdditionalDetalControlList != null && this.AdditionalDetalControlList.All(x => x.Validate())) && isValid;
            }

            // A missing detail is invalid; the base validation runs last and is always evaluated.
            isValid = (FailureMonitoringDetail != null && FailureMonitoringDetail.Validate()) && isValid;
            isValid = base.Validate() && isValid;
            return isValid;
        }

        /// <summary>
        /// The argument is ignored; attachment changes are allowed whenever the screen is not in
        /// view mode.
        /// </summary>
        private bool CanUpdateAttachment(object arg)
        {
            return !IsViewMode;
        }

        /// <summary>
        /// Handles a defect created from this screen. It is wrapped as an open defect with status
        /// "DWO" so it looks like the linked entries from the link dialog, then the screen is
        /// marked dirty once.
        /// </summary>
        private void DefectAdded(DefectWorkOrderViewModel defect)
        {
            Defectlist.Add(new DefectWorkBasketResponseViewModel(new DefectWorkBasketResponse
            {
                DefectNumber = defect.DefectNumber,
                DefectName = defect.DefectName,
                DwoId = defect.DwoId,
                EstimatedCompleteDate = defect.EstimatedCompletionDate,
                OriginalDueDate = defect.OriginalDueDate,
                Category = defect.Category,
                Status = "DWO",
                StatusDescription = DefectWorkOrderStatus.Open.GetDescription(),
                StatusId = DefectWorkOrderStatus.Open.GetKeyValue()
            }, NavigationContext, false));

            if (!IsDirty)
                AddIsDirty();
        }

        /// <summary>
        /// Opens the linked defect by its DwoId. The form name falls back to "Technical Defect"
        /// when global settings are missing or their DefectFormName is blank, and the same fallback
        /// is used by every defect navigation here.
        /// </summary>
        private void NavigateDefectDetails(DefectWorkBasketResponseViewModel defect)
        {
            VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(
                NavigationContext, ID, null, null, _vesselId, _vesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Name : null,
                defect.DwoId, VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName) ? VMService.ModuleService.GlobalSettings.DefectFormName : "Technical Defect",
                null, false, true
                );
        }

        /// <summary>
        /// Answers the component tree opened by NavigateToCreateDefect. The dictionary must hold
        /// both keys, because the indexer throws on a missing key and the unboxing cast throws if
        /// ComponentSelectionMandatory is not a bool. Navigation happens only with a vessel id and
        /// a picked component.
        /// </summary>
        private void NavigateAddDefect(Dictionary<string, object> parameter)
        {
            if (parameter != null)
            {
                _selectedTreeComponent = parameter["ComponentTreeResponse"] as ComponentCategoryTreeResponseViewModel;
                var mandatory = (bool)parameter["ComponentSelectionMandatory"];
                if (!string.IsNullOrWhiteSpace(_vesselId) && _selectedTreeComponent != null)
                {
                    VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(
                    NavigationContext, ID, _selectedTreeComponent.CategoryId, _selectedTreeComponent.ComponentId,
                    _vesselId, _vesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Name : null, null,
                    VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName) ? VMService.ModuleService.GlobalSettings.DefectFormName : "Technical Defect",
                    _selectedTreeComponent.ParentComponentId, mandatory);
                }
            }
        }

        /// <summary>
        /// Appends whatever the link dialog returned. If the list does not exist yet the defects
        /// are dropped, but the screen is still marked dirty and commands re-queried.
        /// </summary>
        private void OnDefectLinked(List<DefectWorkBasketResponseViewModel> defect)
        {
            if (Defectlist != null)
            {
                Defectlist.AddRange(defect);
            }

            if (!IsDirty)
                AddIsDirty();

            RaiseCommandChanges();
        }

        /// <summary>
        /// Only an explicit Yes removes the defect; No or a dismissed dialog (false or null) does
        /// nothing. The removed defect's view model is cleaned up first, and the next save marks
        /// its link row deleted.
        /// </summary>
        private void OnUnlinkConfirmationClosed(bool? shouldUnlink)
        {
            if (shouldUnlink == true)
            {
                if (_defectlist != null && _selectedDefect != null)
                {
                    _selectedDefect.Cleanup();
                    Defectlist.Remove(_selectedDefect);

                    if (!IsDirty)
                        AddIsDirty();

                    RaiseCommandChanges();
                }
            }
        }
        private bool CanUnlinkDefect()
        {
            return SelectedDefect != null;
        }

        /// <summary>
        /// The removal itself happens in OnUnlinkConfirmationClosed once the dialog closes.
        /// </summary>
        private void UnlinkDefect()
        {
            VMService.DialogService.Confirm(GetUnlinkConfirmationDialog());
        }

        private DialogParameters GetUnlinkConfirmationDialog()
        {
            return new DialogParameters()
            {
                CancelButtonContent = "No",
                Closed = OnUnlinkConfirmationClosed,
                Content = "Are you sure you want to unlink selected defect?",
                OkButtonContent = "Yes"
            };
        }

        /// <summary>
        /// Refuses when a defect is already linked. With a hierarchy component that has a PgrId it
        /// opens the defect form directly with that component. Otherwise it opens the system area
        /// tree, whose answer comes back through NavigateAddDefect. A blank vessel id in the first
        /// route makes the command do nothing.
        /// </summary>
        private void NavigateToCreateDefect()
        {

            if (CheckDefectListNull())
            {
                if (HierarchyExplorer != null && HierarchyExplorer.SelectedComponent != null && !string.IsNullOrWhiteSpace(HierarchyExplorer.SelectedComponent.PgrId))
                {
                    if (!string.IsNullOrWhiteSpace(_vesselId))
                    {
                        VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(
                        NavigationContext, ID, HierarchyExplorer.SelectedComponent.PgrId, HierarchyExplorer.SelectedComponent.PtrId,
                        _vesselId, _vesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Name : null, null,
                        VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName) ? VMService.ModuleService.GlobalSettings.DefectFormName : "Technical Defect"
                        );
                    }
                }

                else
                {
                    // ParentId is this view model's ID, the token NavigateAddDefect is registered
                    // under.
                    Dictionary<string, object> parameters = new Dictionary<string, object>
                {
                    {"VesselId", _vesselId },
                    {"VesselName", _vesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Name : null },
                    {"ChangeSystemArea", false },
                    {"ComponentSelectionMandatory", false },
                    {"ParentId",ID },
                    {"SystemAreaOriginModule", VesselModules.EnvironmentalManagement.GetKeyValue()}
                };

                    VMService.ModuleNavigationService.Common.NavigateSystemAreaComponentTreeView(NavigationContext, parameters);
                }
            }
        }

        /// <summary>
        /// Enforces one linked defect: true when the list is null or empty, otherwise a warning and
        /// false.
        /// </summary>
        private bool CheckDefectListNull()
        {

            if (Defectlist != null && Defectlist.Any())
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Only one defect can be linked.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// IsSingleSelect limits the dialog to one defect, and ParentId lets its answer reach the
        /// "{ID}LinkDefect" registration.
        /// </summary>
        private void LinkDefect()
        {

            if (CheckDefectListNull())
            {
                VMService.ModuleNavigationService.Common.NavigateLinkVesselDefectsDialog(NavigationContext, GetDefectParameters());
            }
        }

        private Dictionary<string, object> GetDefectParameters()
        {
            return new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "VesselId", _vesselId },
                { "IsFinalSave", false },
                { "IsSingleSelect", true },
                { "VesselName", _vesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Name : null }
            };
        }

        private void InitialiseHierarchyExplorer()
        {
            // SourceId is the discharge id, blank for a new record, so the explorer can load
            // existing component mappings for an edit. MenuItem is known to be non-null because
            // Refresh checks it before calling.
            HierarchyExplorerParameter hierarchyExplorerParameter = new HierarchyExplorerParameter()
            {
                VesselId = _vesselId,
                DisplayName = _param.MenuItem.DisplayText,
                ParentModelID = ID,
                SourceId = _param.WasteDischargeId,
                SourceReferenceId = HierarchyExplorerMappingSource.EnvironmentalComponent.GetKeyValue(),
                PopupOriginModule = VesselModules.None.GetKeyValue(),
                HierarchyMode = HierarchySelection.Component
            };

            // Component changes re-query the save command, and the explorer's buttons are off in
            // view mode.
            HierarchyExplorer = new HierarchyExplorerControlViewModel(NavigationContext, hierarchyExplorerParameter)
            {
                OnComponentChanged = RaiseCommandChanges,
                IsButtonEnabled = !IsViewMode
            };
        }

        /// <summary>
        /// Updates transfer method list based on slected waste type
        /// </summary>
        private async Task UpdateListTransferMethodByBoolean(CancellationToken token)
        {
            // Rebuild order: drop the item-code rule, discard the old list, clear the selection
            // unless a stored record is loading, fetch items for the waste type, filter them, pick
            // a selection, and re-add the rule. When the waste type is blank the list stays null,
            // and only the rule is re-added.
            RemovePropertyValidation(() => SelectedTransferMethod);
            if (TransferMethodByBoolean != null)
            {
                TransferMethodByBoolean.Clear();
                TransferMethodByBoolean = null;
            }

            // After the first load a new waste type makes the old item code meaningless, so the
            // selection is cleared; during the first load of a stored record it is kept.
            if (!_isinitialised && SelectedTransferMethod != null)
            {
                SelectedTransferMethod = null;
            }
            if (FailureMonitoringDetail != null && FailureMonitoringDetail.OilRecordDetail != null && !string.IsNullOrWhiteSpace(FailureMonitoringDetail.OilRecordDetail.WasteTypeCode))
            {
                List<OilItems> response = null;

                AddIsBusy();

                try
                {
                    if (_failureMonitoringDetail != null && _failureMonitoringDetail.OilRecordDetail != null)
                    {
                        // The request sends the waste type code and the discharge type's key
                        // converted to an integer.
                        response = await VMService.DataService.VesselServiceCoreAPI.GetOilItemSubCode(new Framework.Common.Model.VesselDetails.GetOilItemSubCodeRequest
                        {
                            EnoCode = FailureMonitoringDetail.OilRecordDetail.WasteTypeCode,
                            EnoType = Convert.ToInt32(GetDischargeType().GetKeyValue())
                        }, token);
                    }
                }
                catch (OperationCanceledException )
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null)
                {

                    // Both filters apply when both flags are true. For example, three items where
                    // two are applicable at port give a two-item list for an at-port discharge.
                    if (FailureMonitoringDetail.WasteDischarge != null && FailureMonitoringDetail.WasteDischarge.IsDischargeAtPort)
                        response = response.Where(x => x.ApplicableAtport).ToList();
                    if (FailureMonitoringDetail.WasteDischarge != null && FailureMonitoringDetail.WasteDischarge.IsDischargeAtSea)
                        response = response.Where(x => x.ApplicableAtSea).ToList();

                    TransferMethodByBoolean = new SpecialisedObservableCollection<OilItemsViewModel>
                        (NavigationContext, response.Select(x => new OilItemsViewModel(x, NavigationContext, false)));

                    // A stored WasteTypeSubItemId selects the matching item; without a match the
                    // selection is left as it was. With no stored id, a single-item list is
                    // selected automatically if nothing is selected, so a one-item list needs no
                    // user choice.
                    if (TransferMethodByBoolean != null && FailureMonitoringDetail != null && FailureMonitoringDetail.OilRecordDetail != null
                        && FailureMonitoringDetail.OilRecordDetail.WasteTypeSubItemId != null)
                    {
                        if (TransferMethodByBoolean.Any(x => x.EnoId == FailureMonitoringDetail.OilRecordDetail.WasteTypeSubItemId))
                        {
                            SelectedTransferMethod = TransferMethodByBoolean
                                .Where(x => x.EnoId == FailureMonitoringDetail.OilRecordDetail.WasteTypeSubItemId).FirstOrDefault();
                        }

                    }
                    else if (TransferMethodByBoolean != null && TransferMethodByBoolean.Count == 1 && SelectedTransferMethod == null)
                    {
                        SelectedTransferMethod = TransferMethodByBoolean.FirstOrDefault();
                    }

                    // After the first rebuild, later waste-type changes clear the item code.
                    _isinitialised = false;
                }
            }

            // Re-adds the item-code rule removed at the start of the rebuild.
            CreateValidations();
        }

        /// <summary>
        /// Returns the Discharge Type based on the view model parameter discharged type.
        /// </summary>
        /// <returns></returns>
        private DischargeType GetDischargeType()
        {
            //Default Discharges are Garbage
            DischargeType dischargeType = DischargeType.GarbageDischarged;

            // WasteDischarged, GarbageRoutineInspection and GarbageFlagStateVisit map to
            // themselves. Any other type, or no parameter at all, falls back to GarbageDischarged,
            // which decides titles, service requests and logbook type.
            if (_param != null)
            {
                if (_param.DischargedType == DischargeType.WasteDischarged)
                {
                    dischargeType = DischargeType.WasteDischarged;
                }
                else if (_param.DischargedType == DischargeType.GarbageRoutineInspection)
                {
                    dischargeType = DischargeType.GarbageRoutineInspection;
                }
                else if (_param.DischargedType == DischargeType.GarbageFlagStateVisit)
                {
                    dischargeType = DischargeType.GarbageFlagStateVisit;
                }
            }

            return dischargeType;
        }

        private void OnSelectedTransferMethod()
        {

        }

        private void CreateValidations()
        {
            // The rule is added only when missing, because CreateValidations runs after every
            // item-code rebuild.
            if (ValidationRules != null && !ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => SelectedTransferMethod)))
            {
                // An empty string marks the property valid; the message appears only while no item
                // code is selected. If ValidationRules is null no rule is added.
                AddPropertyValidation(() => SelectedTransferMethod, () => SelectedTransferMethod == null ? "Item code cannot be blank" : string.Empty);
            }
        }

        /// <summary>
        /// Fetches the latest data.
        /// </summary>
        /// <returns></returns>
        private async Task SetDischargeDetailAsync(CancellationToken token)
        {
            // Loads the stored record. When there is no id, the request is cancelled or nothing
            // comes back, it falls back to a fresh detail like the add path and marks its start
            // state on the detail and both children.
            FailureOfMonitoringControlDetail response = null;

            AddIsBusy();

            try
            {
                if (_param != null && !string.IsNullOrWhiteSpace(_param.WasteDischargeId))
                {
                    response = await VMService.DataService.VesselEnvManService.GetFailureOfMonitoringControlDetail(_param.WasteDischargeId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }

            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                // Stored defect links become the linked-defect list; with none, an empty list is
                // still created so links can be added later.
                if (response.DefectDetail != null && response.DefectDetail.Any())
                {
                    Defectlist = new SpecialisedObservableCollection<DefectWorkBasketResponseViewModel>(
                          response.DefectDetail.Select(x => new DefectWorkBasketResponseViewModel(x, NavigationContext, false)));
                }
                else
                {
                    Defectlist = new SpecialisedObservableCollection<DefectWorkBasketResponseViewModel>(NavigationContext);
                }

                if (response.WasteDischargeDetail != null)
                {
                    // Trimming lets a stored value such as "N " equal the "N" entry of
                    // LatitudeDirectionList, and likewise for the other three directions.
                    if (response.WasteDischargeDetail.EndLatDirection != null) response.WasteDischargeDetail.EndLatDirection = response.WasteDischargeDetail.EndLatDirection.Trim();
                    if (response.WasteDischargeDetail.EndLongDirection != null) response.WasteDischargeDetail.EndLongDirection = response.WasteDischargeDetail.EndLongDirection.Trim();
                    if (response.WasteDischargeDetail.StartLatDirection != null) response.WasteDischargeDetail.StartLatDirection = response.WasteDischargeDetail.StartLatDirection.Trim();
                    if (response.WasteDischargeDetail.StartLongDirection != null) response.WasteDischargeDetail.StartLongDirection = response.WasteDischargeDetail.StartLongDirection.Trim();
                }

                // The copy flag goes to the detail's constructor together with the loaded
                // response.
                FailureMonitoringDetail = new FailureOfMonitoringControlDetailViewModel(_param.CopyDischarge, response, NavigationContext, false);
                FailureMonitoringDetail.DischargeType = GetDischargeType();
                FailureMonitoringDetail.SaveExecuted += FailureMonitoringDetailSaveExecuted;
                FailureMonitoringDetail.PropertyChanged += OnPropertyChange;
                RaisePropertyChanged(() => IsWasteTypeCodeNotNull);
                // The item-code rebuild is awaited while _isinitialised is still true, so the
                // stored sub item is reselected before the WasteDischarge handlers are attached.
                await UpdateListTransferMethodByBoolean(token);

                if (FailureMonitoringDetail.WasteDischarge != null)
                {
                    FailureMonitoringDetail.WasteDischarge.PropertyChanged += OnPropertyChange;
                    FailureMonitoringDetail.WasteDischarge.StartOnlyDateChange += FetchVoyageDetails;
                    // The lambda reads IsDischargeAtSea each time it is evaluated, so end
                    // coordinates are checked only while the discharge is at sea; start
                    // coordinates are always checked.
                    FailureMonitoringDetail.WasteDischarge.ValidateLatitudeLongitude = () => FailureMonitoringDetail.WasteDischarge.IsDischargeAtSea;
                    FailureMonitoringDetail.WasteDischarge.ValidateStartLatitudeLongitude = () => true;
                    FailureMonitoringDetail.WasteDischarge.IsRemarksRquired = true;
                    FailureMonitoringDetail.WasteDischarge.DischargeTypeSelected = GetDischargeType();
                    FailureMonitoringDetail.WasteDischarge.SetStartMarkDirty();

                    if (VoyageLookupControl != null && response.WasteDischargeDetail != null && !string.IsNullOrWhiteSpace(response.WasteDischargeDetail.VoyId))
                    {

                        // Selecting the stored voyage runs SelectetalteFenChanged, which writes the
                        // same VoyId back.
                        VoyageLookupControl.UpdateSelectionFromId(response.WasteDischargeDetail.VoyId);
                    }
                }

                if (FailureMonitoringDetail.OilRecordDetail != null)
                {
                    // A changed waste type code triggers OnWasteTypeCodeChanged, which rebuilds
                    // the item-code list.
                    FailureMonitoringDetail.OilRecordDetail.WasteTypeCodeChanged += OnWasteTypeCodeChanged;
                    FailureMonitoringDetail.OilRecordDetail.PropertyChanged += OnPropertyChange;
                    FailureMonitoringDetail.OilRecordDetail.SetStartMarkDirty();
                }
            }
            else
            {
                // Fallback when nothing was loaded: the page still shows a usable blank record.
                CreateNewDischargeDetail();
                FailureMonitoringDetail.SetStartMarkDirty();
                if (FailureMonitoringDetail.WasteDischarge != null)
                {
                    FailureMonitoringDetail.WasteDischarge.SetStartMarkDirty();
                }

                if (FailureMonitoringDetail.OilRecordDetail != null)
                {
                    FailureMonitoringDetail.OilRecordDetail.SetStartMarkDirty();
                }
            }

            if (!string.IsNullOrWhiteSpace(DropDownLabel) && FailureMonitoringDetail != null && FailureMonitoringDetail.WasteDischarge != null)
            {
                // Both detail builders end with this step, so the EalIdOprationCarriedOut
                // validation exists whichever path produced the detail.
                FailureMonitoringDetail.WasteDischarge.AddEalIdOprationCarriedOutValidation(DropDownLabel);
            }
        }

        /// <summary>
        /// Creates a new discharge detail instance.
        /// </summary>
        private void CreateNewDischargeDetail()
        {
            // Any earlier detail and defect list are replaced without cleanup here.
            Defectlist = new SpecialisedObservableCollection<DefectWorkBasketResponseViewModel>(NavigationContext);

            DateTime dateTimeNow = DateTime.Now;
            FailureMonitoringDetail = new FailureOfMonitoringControlDetailViewModel(NavigationContext, false);
            FailureMonitoringDetail.DischargeType = GetDischargeType();

            if (FailureMonitoringDetail.WasteDischarge != null)
            {
                FailureMonitoringDetail.WasteDischarge.DischargeTypeSelected = GetDischargeType();
                // The start date is the current time with seconds and fractions dropped; for
                // example 14:37:52.8 becomes 14:37:00 on the same day.
                FailureMonitoringDetail.WasteDischarge.StartDate = new DateTime(dateTimeNow.Year, dateTimeNow.Month, dateTimeNow.Day,
                                                                               dateTimeNow.Hour, dateTimeNow.Minute, 0);
                FailureMonitoringDetail.WasteDischarge.VesselId = _vesselId;

                // WasteDischarged and GarbageRoutineInspection get NotApplicable when the
                // parameter does not allow sea discharge and AtSea when it does; every other type
                // gets AtSea. For example, WasteDischarged with ApplicableForSea false gives
                // NotApplicable.
                FailureMonitoringDetail.WasteDischarge.DischargeMethod = _param.DischargedType == DischargeType.WasteDischarged ? !_param.ApplicableForSea ?
                 DischargeMethod.NotApplicable : DischargeMethod.AtSea :

                 _param.DischargedType == DischargeType.GarbageRoutineInspection ? !_param.ApplicableForSea ?
                 DischargeMethod.NotApplicable : DischargeMethod.AtSea :

                 DischargeMethod.AtSea;
            }

            // The same handlers are attached as in SetDischargeDetailAsync, so both paths react to
            // saves, property changes, start date changes and waste type changes alike.
            FailureMonitoringDetail.SaveExecuted += FailureMonitoringDetailSaveExecuted;
            FailureMonitoringDetail.PropertyChanged += OnPropertyChange;

            if (FailureMonitoringDetail.WasteDischarge != null)
            {
                FailureMonitoringDetail.WasteDischarge.PropertyChanged += OnPropertyChange;
                FailureMonitoringDetail.WasteDischarge.StartOnlyDateChange += FetchVoyageDetails;
                FailureMonitoringDetail.WasteDischarge.ValidateLatitudeLongitude = () => FailureMonitoringDetail.WasteDischarge.IsDischargeAtSea;
                FailureMonitoringDetail.WasteDischarge.ValidateStartLatitudeLongitude = () => true;
                FailureMonitoringDetail.WasteDischarge.IsRemarksRquired = true;
            }

            if (FailureMonitoringDetail.OilRecordDetail != null)
            {
                FailureMonitoringDetail.OilRecordDetail.WasteTypeCodeChanged += OnWasteTypeCodeChanged;
                FailureMonitoringDetail.OilRecordDetail.PropertyChanged += OnPropertyChange;
            }

            if (!string.IsNullOrWhiteSpace(DropDownLabel) && FailureMonitoringDetail != null && FailureMonitoringDetail.WasteDischarge != null)
            {
                FailureMonitoringDetail.WasteDischarge.AddEalIdOprationCarriedOutValidation(DropDownLabel);
            }
        }

        /// <summary>
        /// The rebuild runs fire-and-forget with the current token, and IsWasteTypeCodeNotNull is
        /// raised at once, before the new item codes arrive.
        /// </summary>
        private void OnWasteTypeCodeChanged(object sender, EventArgs e)
        {
            Task task = UpdateListTransferMethodByBoolean(GetCurrentCancellationToken());

            RaisePropertyChanged(() => IsWasteTypeCodeNotNull);
        }
        /// <summary>
        /// Shared by the detail and both children. Any property change re-queries the save command,
        /// and only a "DischargeMethod" change reloads dependent data.
        /// </summary>
        private void OnPropertyChange(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();

            switch (e.PropertyName)
            {
                case "DischargeMethod":
                    OnDischrageMethodChanged();
                    break;
            }
        }

        /// <summary>
        /// A new discharge method makes the berth, officer and crew choice obsolete, so they are
        /// cleared. Waste types are reloaded for the new method under a fresh token.
        /// </summary>
        private void OnDischrageMethodChanged()
        {
            if (FailureMonitoringDetail.OilRecordDetail != null)
            {
                FailureMonitoringDetail.OilRecordDetail.BerthName = null;
                FailureMonitoringDetail.OilRecordDetail.OfficerId = null;
            }
            if (CrewLookup != null)
            {
                CrewLookup.SelectedItem = null;
            }
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            var task = GetWasteTypeAsync(FailureMonitoringDetail.WasteDischarge.DischargeMethod, token);
        }

        /// <summary>
        /// Fired when Failure of monitoring detail is saved.
        /// Upload attachments if present.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FailureMonitoringDetailSaveExecuted(object sender, EventArgs<bool> e)
        {
            // Only a save reported as successful, with a stored WasteDischargeDetail, goes on to
            // attachments and closing.
            if (e.Data)
            {
                if (FailureMonitoringDetail != null && FailureMonitoringDetail.Entity != null && FailureMonitoringDetail.Entity.WasteDischargeDetail != null)
                {
                    var task = UploadAttachments();
                }
            }
        }

        /// <summary>
        /// Three outcomes. With no attachments it notifies, sends the change message and closes.
        /// With attachments but no discharge id it notifies the parent and closes without a change
        /// message. With both it uploads first and may stop, leaving the screen open.
        /// </summary>
        private async Task UploadAttachments()
        {
            if (this.Items != null && this.Items.Any())
            {
                if (!string.IsNullOrWhiteSpace(FailureMonitoringDetail.Entity.WasteDischargeDetail.DischargeId))
                {
                    bool response = false;

                    AddIsBusy();

                    try
                    {
                        response = await this.Items.UploadAttachments(_vesselId, FailureMonitoringDetail.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.EnvironmentManager);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // A failed upload keeps the screen open and dirty. Nothing to upload, as
                    // when the attachments are unchanged, is no failure.
                    if (!response && this.Items.Any(x => string.IsNullOrWhiteSpace(x.DatId) || x.IsDirty))
                    {
                        return;
                    }
                    DischargeType discharge = GetDischargeType();

                    // The service navigation token is built from the parent's id, so only the
                    // screen that opened this one receives it.
                    if (IsNavigateToService)
                    {
                        // The discharge id is read from
                        // FailureMonitoringDetail.WasteDischargeDetail here and from
                        // Entity.WasteDischargeDetail in the other messages.
                        Messenger.Default.Send(FailureMonitoringDetail.WasteDischargeDetail.DischargeId, $"{_param.ParentId}NavigateService");
                    }
                    // Dirty flags are cleared before closing so the close is not stopped by
                    // unsaved-change checks; the messages are sent after the close has been asked
                    // for.
                    ClearAllIsDirty();
                    ClearIsBusy();
                    CloseAfterSave();

                    if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                    {
                        // The parent screen registered under its own ParentId receives the saved
                        // discharge id as a plain string.
                        Messenger.Default.Send<string>(FailureMonitoringDetail.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                    }
                    // A null payload under this token only signals that environment attachments
                    // changed.
                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                    // The change is reported as Update only when an existing id was passed in and
                    // the form is not a copy, and as Add otherwise.
                    Messenger.Default.Send(new DischargeEntityChangeMessage(FailureMonitoringDetail.Entity.WasteDischargeDetail.DischargeId,
                    discharge, !string.IsNullOrWhiteSpace(_param.WasteDischargeId) && !IsCopyWaste() ? ChangeTypes.UpdateAction : ChangeTypes.AddAction));
                }
                else
                {
                    // Without a discharge id nothing can be uploaded, so the screen closes without
                    // sending the change message.
                    if (IsNavigateToService)
                    {
                        Messenger.Default.Send(FailureMonitoringDetail.WasteDischargeDetail.DischargeId, $"{_param.ParentId}NavigateService");
                    }
                    if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                    {
                        Messenger.Default.Send<string>(FailureMonitoringDetail.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                    }

                    ClearAllIsDirty();
                    ClearIsBusy();
                    CloseAfterSave();
                }
            }

            else
            {
                // Here the change message goes out before the screen closes, the reverse of the
                // upload branch.
                DischargeType discharge = GetDischargeType();
                if (IsNavigateToService)
                {
                    Messenger.Default.Send(FailureMonitoringDetail.WasteDischargeDetail.DischargeId, $"{_param.ParentId}NavigateService");
                }
                if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                {
                    Messenger.Default.Send<string>(FailureMonitoringDetail.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                }

                ClearAllIsDirty();
                ClearIsBusy();

                Messenger.Default.Send(new DischargeEntityChangeMessage(FailureMonitoringDetail.Entity.WasteDischargeDetail.DischargeId,
                    discharge, !string.IsNullOrWhiteSpace(_param.WasteDischargeId) && !IsCopyWaste() ? ChangeTypes.UpdateAction : ChangeTypes.AddAction));

                CloseAfterSave();
            }
        }

        /// <summary>
        /// Flag is returned True if Entered form is Copy
        /// </summary>
        /// <returns></returns>
        private bool IsCopyWaste()
        {
            // False when no parameter is stored.
            return _param != null && _param.CopyDischarge;
        }

        /// <summary>
        /// Fetch relevant data for display.
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task FetchDataAsync(CancellationToken token)
        {
            // Runs in two phases. The first loads the record, header, locations, approval setting
            // and attribute list in parallel. The second needs the loaded detail for the
            // attachment id, start date and discharge method, then restores the waste type lookup
            // and dropdown choice. Cancellation ends either phase quietly.
            AddIsBusy();

            try
            {
                await Task.WhenAll(
                    SetDischargeDetailAsync(token),
                    GetVesselHeaderDetail(_vesselId),
                    SetLocationListAsync(token),
                    CheckIsDischargeAutoApproval(token),
                    GetEnvironmentalManagerAttributeListing(token));

                if (FailureMonitoringDetail != null && FailureMonitoringDetail.WasteDischarge != null)
                {
                    InitialiseFileAttachments(FailureMonitoringDetail.WasteDischarge.DischargeId);
                    //Bind CrewLookup
                    BindCrewLookUp();
                    await Task.WhenAll(GetVoyageDetailsAsync(FailureMonitoringDetail.WasteDischarge.StartDate, token),
                                       GetElectronicLogbookLockDate(token),
                                       GetWasteTypeAsync(FailureMonitoringDetail.WasteDischarge.DischargeMethod, token),
                                       GetAditionalDetaillsAsync(_param.WasteDischargeId, token));

                    // WasteTypeLookup becomes null when no returned waste type has the stored
                    // WasteTypeCodeId.
                    FailureMonitoringDetail.OilRecordDetail.WasteTypeLookup = WasteTypeList.FirstOrDefault(obj => obj.Identifier == FailureMonitoringDetail.OilRecordDetail.WasteTypeCodeId);
                    if (!string.IsNullOrWhiteSpace(FailureMonitoringDetail.WasteDischarge.EalIdOprationCarriedOut))
                    {
                        // DropDownAttributeList was loaded in the first phase. Setting
                        // SelectedDropDownAttribute writes the same EalId back into WasteDischarge
                        // through its setter.
                        if (DropDownAttributeList != null && DropDownAttributeList.Any(x => x.EalId == FailureMonitoringDetail.WasteDischarge.EalIdOprationCarriedOut))
                        {
                            SelectedDropDownAttribute = DropDownAttributeList.Where(x => x.EalId == FailureMonitoringDetail.WasteDischarge.EalIdOprationCarriedOut).FirstOrDefault();

                        }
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
            // These flags are computed even after a cancelled load. A stored record normally
            // reports IsNew false, which leaves both disabled.
            IsAtPortEnabled = IsAtSeaEnabled = FailureMonitoringDetail != null && FailureMonitoringDetail.IsNew;

            if (_param.DischargedType == DischargeType.WasteDischarged && FailureMonitoringDetail != null)
            {
                IsAtPortEnabled = _param.ApplicableForPort && FailureMonitoringDetail.IsNew;
                IsAtSeaEnabled = _param.ApplicableForSea && FailureMonitoringDetail.IsNew;
            }

            // Set even after cancellation, so later waste-type loads no longer re-mark dirty
            // state.
            _isEntityCreated = true;
        }

        private async Task CheckIsDischargeAutoApproval(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                // On cancellation IsAutoApproval keeps its previous value.
                IsAutoApproval = await VMService.DataService.VesselServiceCoreAPI.CheckIsDischargeAutoApproval(WorkFlowFunctionalityEnum.EMDischarge, token);
            }
            catch (OperationCanceledException )
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Handles WasteDischarge's StartOnlyDateChange by reloading voyage details for the new
        /// start date, fire-and-forget.
        /// </summary>
        private void FetchVoyageDetails(object sender, EventArgs e)
        {
            if (FailureMonitoringDetail != null && FailureMonitoringDetail.WasteDischarge != null)
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                var task = GetVoyageDetailsAsync(FailureMonitoringDetail.WasteDischarge.StartDate, token);
            }
        }

        /// <summary>
        /// Fetches the Voyage Details.
        /// </summary>
        /// <param name="date"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetVoyageDetailsAsync(DateTime date, CancellationToken token)
        {
            // The voyage is looked up by vessel and by the given date: the current time for a new
            // record, or the stored start date for a loaded one.
            VesselVoyageRequest request = new VesselVoyageRequest
            {
                SelectedDate = date,
                VesselId = _vesselId
            };

            VesselVoyageResponse response = null;

            AddIsBusy();

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetVoyageDetailsForHeader(request, token);
            }
            catch (OperationCanceledException )
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The old details are cleaned up even when the new request fails, so the header shows
            // no voyage rather than one for another date.
            if (VoyageDetails != null)
            {
                VoyageDetails.Cleanup();
                VoyageDetails = null;
            }

            if (response != null)
            {
                VoyageDetails = new VesselVoyageResponseViewModel(response, NavigationContext);
            }
        }

        /// <summary>
        /// The header view model is reused across refreshes; only its vessel id changes before
        /// RefreshDetail reloads it. No cancellation token is passed.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;

            AddIsBusy();

            await VesselHeaderDetail.RefreshDetail();

            RemoveIsBusy();
        }

        /// <summary>
        /// Retreives Advance notification details
        /// </summary>
        /// <returns></returns>
        private async Task SetLocationListAsync(CancellationToken token)
        {
            List<string> response = null;

            AddIsBusy();

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetAdvanceNotificationLocation(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }


            // After the first call the same collection is cleaned up and refilled, so the instance
            // bound by the view stays the same.
            if (PreviousLocationList == null)
            {
                PreviousLocationList = new SpecialisedObservableCollection<string>();
            }
            else
            {
                PreviousLocationList.Cleanup();
            }

            if (response != null && response.Any())
            {
                PreviousLocationList.AddRange(response);
            }
        }

        private async Task GetAditionalDetaillsAsync(string dischargeId, CancellationToken token)
        {
            // The control list is cleaned up and refilled rather than replaced once it exists.
            if (this.AdditionalDetalControlList != null)
            {
                this.AdditionalDetalControlList.Cleanup();
            }
            else
            {
                this.AdditionalDetalControlList = new SpecialisedObservableCollection<EnvironmentAdditionalDetailEventMappingResponseViewModel>(NavigationContext);
            }

            EnvironmentAdditionalDetailEventMappingRequest request = new EnvironmentAdditionalDetailEventMappingRequest();
            // In edit or view mode the mappings saved for this discharge are requested by vessel,
            // discharge id and Discharge source type. Otherwise the template for the discharge
            // type is requested through DischargedTypeId.
            if (_param.IsEditMode || _param.IsViewMode)
            {
                request.VesselId = this._vesselId;
                request.SourceId = dischargeId;
                request.SourceType = AdditionalDetailSourceType.Discharge.GetKeyValue();
            }
            else
            {
                request.EntId = _param.DischargedTypeId;
            }

            List<EnvironmentAdditionalDetailEventMappingResponse> response = null;

            AddIsBusy();

            try
            {
                response = await VMService.DataService.VesselEnvManService.GetEnvManAdditionalDetaillsMapping(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                //Setting/Changing Entity Id Type On Create Mode
                if (FailureMonitoringDetail != null && FailureMonitoringDetail.IsNew)
                {
                    // For a new record every template mapping is given the Discharge source type
                    // and this vessel, so its answers attach to the discharge when saved.
                    response.ForEach((x) =>
                    {
                        x.SourceType = AdditionalDetailSourceType.Discharge.GetKeyValue();
                        x.VesselId = this._vesselId;
                    });
                }

                // Controls appear in EamSortNo order and inherit the screen's view mode.
                this.AdditionalDetalControlList.AddRange(
                    response.OrderBy(x => x.EamSortNo).Select(x => new EnvironmentAdditionalDetailEventMappingResponseViewModel(x, NavigationContext, false) { IsViewMode = IsViewMode })
                    );


                // Each control re-queries the save command when it changes, and its start state is
                // marked before its required state is updated.
                AdditionalDetalControlList.ToList().ForEach((x) =>
                {
                    x.PropertyChanged += AdditionalDetalControlList_PropertyChanged;
                    x.SetStartMarkDirty();
                    x.UpdateIsRequired();
                });

                this.IsAdditionalDetailVisible = true;

            }
            else
            {
                this.IsAdditionalDetailVisible = false;
            }
        }

        private void AdditionalDetalControlList_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Returns true unless all three hold: the screen is busy or has no dirty navigation
        /// context, no attachment is new or dirty, and the explorer is not dirty. For example, with
        /// IsBusy true and one new attachment the second clause fails, so the result is true.
        /// </summary>
        private bool CanSaveFailureMonitoringDetail()
        {
            return !((IsBusy || NavigationContext == null ||
                !NavigationContext.IsDirty)
                && (Items == null || !Items.Any(x => x.IsNew || x.IsDirty))
                && (HierarchyExplorer == null || !HierarchyExplorer.IsDirty));
        }

        /// <summary>
        /// Builds everything the entity needs before validating. Equipment mappings come from the
        /// explorer, and defect links are reconciled with Defectlist. After Validate passes,
        /// SaveAsync runs, after a confirmation unless the screen was opened from the approval
        /// popup.
        /// </summary>
        private void SaveFailureMonitoringDetail()
        {
            if (HierarchyExplorer != null)
            {
                if (FailureMonitoringDetail.WasteDischarge != null && FailureMonitoringDetail.WasteDischarge.Entity != null)
                {
                    // The mapping list is rebuilt from scratch on every save attempt, so it always
                    // matches the explorer's current components, including entries it marks
                    // deleted.
                    FailureMonitoringDetail.WasteDischarge.Entity.HierarchyExplorerMapping = new List<HierarchyExplorerMappingDetail>();
                    if (HierarchyExplorer.ComponentList != null && HierarchyExplorer.ComponentList.Any())
                    {
                        foreach (var hierarchyExplorerMappingDetailViewModel in HierarchyExplorer.ComponentList)
                        {
                            FailureMonitoringDetail.WasteDischarge.Entity.HierarchyExplorerMapping
                                .Add(hierarchyExplorerMappingDetailViewModel.Entity);
                        }
                    }
                }
            }
            if (Defectlist != null && FailureMonitoringDetail != null && FailureMonitoringDetail.Entity != null)
            {
                if (FailureMonitoringDetail.Entity.DefectLinkingDetail == null)
                {
                    FailureMonitoringDetail.Entity.DefectLinkingDetail = new List<VesModuleAssociationDetail>();
                }

                Defectlist.ToList().ForEach(defect =>
                {
                    // Links are matched by RelatedId, so saving twice with the same defect does
                    // not add a second link row.
                    if (!FailureMonitoringDetail.Entity.DefectLinkingDetail.Any(link => link.RelatedId == defect.DwoId))
                    {
                        FailureMonitoringDetail.Entity.DefectLinkingDetail.Add(new VesModuleAssociationDetail
                        {
                            AssociationTypeId = VesselModuleAssociationType.Defect.GetKeyValue(),
                            RelatedTo = VesselModuleAssociationTable.Defect.GetKeyValue(),
                            RelatedId = defect.DwoId,
                            SourceName = VesselModuleAssociationTable.DischargeRecord.GetKeyValue(),
                            VesId = _vesselId,
                            SourceId = FailureMonitoringDetail.WasteDischarge.DischargeId
                        });
                    }
                });
                // A link whose defect is no longer in Defectlist is kept but flagged IsDeleted;
                // the ToList copy is iterated while the real list is updated.
                FailureMonitoringDetail.Entity.DefectLinkingDetail.ToList().ForEach(link =>
                {
                    if (!Defectlist.Any(defect => link.RelatedId == defect.DwoId))
                    {
                        link.IsDeleted = true;
                    }
                });
            }
            if (Validate())
            {
                if (!IsFromApprovePopup)
                {
                    Framework.Common.Model.DialogParameters p = new Framework.Common.Model.DialogParameters
                    {
                        OkButtonContent = "OK",
                        CancelButtonContent = "Cancel",
                        Content = "The event should be submitted for approval once complete.",
                        Closed = (bool? validuser) =>
                        {
                            // Only a confirmed dialog (true) saves; Cancel or a dismissed dialog
                            // leaves the form open and unchanged.
                            if (validuser.HasValue && validuser.Value)
                            {
                                var task = SaveAsync();
                            }
                        }
                    };
                    VMService.DialogService.Confirm(p);
                }
                else
                {
                    var task = SaveAsync();
                }
            }
        }

        private async Task SaveAsync()
        {
            // Clearing the discharge id makes a copy save as a new record instead of overwriting
            // the one it was copied from.
            if (_param.CopyDischarge)
            {
                if (FailureMonitoringDetail.WasteDischargeDetail != null)
                {
                    FailureMonitoringDetail.WasteDischargeDetail.DischargeId = null;
                }
            }

            AddIsBusy();

            try
            {

                // Saves when loading has settled or anything is dirty: the navigation context, the
                // explorer, or the detail and either child. Only when none hold is the fallback
                // branch below taken.
                if (_isEntityCreated || NavigationContext != null && NavigationContext.IsDirty
                                      || HierarchyExplorer != null && HierarchyExplorer.IsDirty
                                      || FailureMonitoringDetail != null && FailureMonitoringDetail.WasteDischarge != null && FailureMonitoringDetail.OilRecordDetail != null
                                      && (FailureMonitoringDetail.IsDirty || FailureMonitoringDetail.WasteDischarge.IsDirty || FailureMonitoringDetail.OilRecordDetail.IsDirty))
                {

                    // The selected item code is written into the record only here, just before
                    // saving.
                    if (FailureMonitoringDetail != null && SelectedTransferMethod != null && FailureMonitoringDetail.OilRecordDetail != null)
                    {
                        FailureMonitoringDetail.OilRecordDetail.WasteTypeSubItemId = SelectedTransferMethod.EnoId;
                        FailureMonitoringDetail.OilRecordDetail.WasteTypeSubItemOptionType = SelectedTransferMethod.EalIdOptionType;
                    }


                    FailureMonitoringDetail.DischargeTypeId = _param.DischargedTypeId;

                    if (AdditionalDetalControlList != null && FailureMonitoringDetail.Entity != null)
                    {
                        // Additional details are rebuilt from the controls' entities on every
                        // save.
                        FailureMonitoringDetail.Entity.AdditionalDetails = new List<EnvironmentAdditionalDetailEventMappingResponse>();
                        FailureMonitoringDetail.Entity.AdditionalDetails
                            .AddRange(this.AdditionalDetalControlList.Select(x => x.Entity));

                        // For user-defined list controls, every existing answer of the matching
                        // detail (same EllId) is overwritten with the control's selected value. A
                        // detail with no answers gets one answer holding that value. For example,
                        // a single answer with EllId A and a selection B becomes B.
                        if (AdditionalDetalControlList.Any(x => x.IsUserDefineListControl == true))
                        {
                            if (FailureMonitoringDetail.Entity.AdditionalDetails.Any())
                            {
                                FailureMonitoringDetail.Entity.AdditionalDetails.ForEach(y =>
                                {
                                    this.AdditionalDetalControlList.Where(a => a.IsUserDefineListControl && a.EllId == y.EllId).
                                    ForEach(f =>
                                    {
                                        if (y.AnswerList != null && y.AnswerList.Any())
                                        {
                                            y.AnswerList.ForEach(d =>
                                            {
                                                if (f.SelectedUserDefinedListValue != null && d.EllId != f.SelectedUserDefinedListValue.EllId)
                                                {
                                                    d.EllId = f.SelectedUserDefinedListValue.EllId;
                                                }
                                            });
                                        }
                                        else if (y.AnswerList == null && f.SelectedUserDefinedListValue != null)
                                        {
                                            y.AnswerList = new List<Framework.Common.DataServiceContracts.Custom.EnvironmentalManagement.EnvmanAdditionalDetailsAnswerListResponse>()
                                            { new Framework.Common.DataServiceContracts.Custom.EnvironmentalManagement.EnvmanAdditionalDetailsAnswerListResponse() { EllId = f.SelectedUserDefinedListValue.EllId } };
                                        }
                                    });
                                });
                            }
                        }
                    }
                    // Closing and attachment upload are not done here; they continue in
                    // FailureMonitoringDetailSaveExecuted once the detail reports its save.
                    await FailureMonitoringDetail.Save();
                }
                else if (!_isEntityCreated)
                {
                    // Nothing was saved on this path, so only the attachments of the already
                    // stored discharge are uploaded before the same notifications and close as
                    // after a save.
                    if (this.Items != null && this.Items.Any())
                    {
                        await this.Items.UploadAttachments(_vesselId, FailureMonitoringDetail.Entity.WasteDischargeDetail.DischargeId, DocumentCategory.EnvironmentManager);
                    }
                    DischargeType discharge = GetDischargeType();
                    Messenger.Default.Send<string>(null, "EnvironmentAttachmentUploaded");
                    // Here the change type depends only on whether a discharge id was passed in:
                    // blank gives Add, otherwise Update.
                    Messenger.Default.Send(new DischargeEntityChangeMessage(FailureMonitoringDetail.Entity.WasteDischargeDetail.DischargeId,
                    discharge, string.IsNullOrWhiteSpace(_param.WasteDischargeId) ? ChangeTypes.AddAction : ChangeTypes.UpdateAction));
                    if (_param != null && !string.IsNullOrWhiteSpace(_param.ParentId))
                    {
                        Messenger.Default.Send<string>(FailureMonitoringDetail.Entity.WasteDischargeDetail.DischargeId, _param.ParentId);
                    }
                    ClearAllIsDirty();
                    ClearIsBusy();
                    CloseAfterSave();
                }
            }
            catch (OperationCanceledException )
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Binds the Crew Look up
        /// </summary>
        private void BindCrewLookUp()
        {
            // When an officer is stored, a single crew entry is built from the officer's id and
            // names so the lookup opens with that officer shown; the full name is set separately
            // on the view model.
            BaseScrollItem<OnboardCrewSearchResponseViewModel> logCrew = null;
            if (FailureMonitoringDetail != null && FailureMonitoringDetail.OilRecordDetail != null
                && !string.IsNullOrWhiteSpace(FailureMonitoringDetail.OilRecordDetail.OfficerId))
            {
                OnboardCrewSearchResponseViewModel crewViewModel = new OnboardCrewSearchResponseViewModel(
                    new OnboardCrewSearchResponse()
                    {
                        CrewId = FailureMonitoringDetail.OilRecordDetail.OfficerId,
                        FirstName = FailureMonitoringDetail.OilRecordDetail.OfficerFirstName,
                        LastName = FailureMonitoringDetail.OilRecordDetail.OfficerLastName
                    }, NavigationContext);
                crewViewModel.FullName = FailureMonitoringDetail.OilRecordDetail.OfficerFullName;
                logCrew = new BaseScrollItem<OnboardCrewSearchResponseViewModel>(crewViewModel);
            }

            // A new lookup replaces any earlier one without cleanup; its selections flow into
            // SelectedCrewChanged.
            CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, logCrew, SelectedCrewChanged, false);
            CrewLookup.VesselId = _vesselId;
        }


        /// <summary>
        /// Initialising latitude and longitude direction list
        /// </summary>
        private void InitialiseLatitudeLongitudeDirection()
        {
            // Fixed direction choices.
            LatitudeDirectionList = new List<string>() { "N", "S" };
            LongitudeDirectionList = new List<string>() { "E", "W" };
        }

        /// <summary>
        /// Gets Electronic Log book lock date
        /// </summary>
        /// <param name="token">cancellation token</param>
        private async Task GetElectronicLogbookLockDate(CancellationToken token)
        {
            // Requires a vessel id. The lock date is requested for the Draft status of the logbook
            // type chosen by GetORBEnum.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                EnvironmentalLogbookDetail request = new EnvironmentalLogbookDetail
                {
                    VesselId = _vesselId,
                    StatusId = EnvironmentalStatus.Draft.GetKeyValue(),
                    LogbookTypeId = GetORBEnum().GetKeyValue()
                };

                EnvironmentalLogbookDetail response = null;

                AddIsBusy();

                try
                {
                    response = await VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException )
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // The message is built only when a lock date comes back.
                if (response != null && response.LogbookLockDate.HasValue)
                {
                    ElectronicLockDate = response.LogbookLockDate;
                    CutOffDateMessage = $"The {GetORBEnum().GetDescription()} has been approved till {ElectronicLockDate.Value.ToLongDateString()}. No past dated entries can be added.";
                }

                //Setting Lock Date to control
                if (FailureMonitoringDetail != null && FailureMonitoringDetail.WasteDischarge != null)
                {
                    // MaxValidDate is set even when no date came back, passing on null or the
                    // previous value together with the "Cut Off" label.
                    FailureMonitoringDetail.WasteDischarge.MaxValidDate = ElectronicLockDate;
                    FailureMonitoringDetail.WasteDischarge.ValidEvent = "Cut Off";
                }
            }
        }
        /// <summary>
        /// Gets the Environmental manager log type based on model copy received parameter
        /// </summary>
        /// <returns></returns>
        private EnvironmentalManagerLogbookType GetORBEnum()
        {
            // WasteDischarged maps to the waste discharge logbook; every other discharge type,
            // including routine inspection and flag state visit, maps to the garbage discharge
            // logbook.
            return _param != null && _param.DischargedType == DischargeType.WasteDischarged ?
                                     EnvironmentalManagerLogbookType.WasteDischarge : EnvironmentalManagerLogbookType.GarbageDischarge;
        }

        /// <summary>
        /// For Initialising File Attachments
        /// </summary>
        private void InitialiseFileAttachments(string dischargeId = null)
        {
            // The collection is created once per view model. A copy gets a null SourceId, so it
            // starts without the source record's attachments, and every change action is gated by
            // CanUpdateAttachment.
            if (Items == null)
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                {
                    SourceId = _param.CopyDischarge ? null : dischargeId,
                    VesselId = _vesselId,
                    IsAuditLog = true,
                    DocumentSubModule = SubModule.Environment,
                    CanAddFunc = CanUpdateAttachment,
                    CanDeleteFunc = CanUpdateAttachment,
                    CanEditFunc = CanUpdateAttachment,
                    Category = DocumentCategory.EnvironmentManager,
                    EtxId = "GLAS00000083"
                });
                Items.OnDocumentCollectionChanged += RaiseCommandChanges;
            }

            // Existing attachments are loaded only for a stored, non-copied record; new records
            // and copies start empty.
            if (!string.IsNullOrWhiteSpace(dischargeId) && _param.CopyDischarge == false)
            {
                Items.Refresh();
            }
        }

        /// <summary>
        /// Asynchronously gets waste type for the Discharge type.
        /// </summary>
        /// <param name="dischargeMethod">The discharge method.</param>
        /// <param name="token">The cancellation token.</param>
        private async Task GetWasteTypeAsync(DischargeMethod dischargeMethod, CancellationToken token)
        {
            // Fills WasteTypeList for the current discharge type and method. It defaults the waste
            // type when none is stored, and on the first load for a new record marks dirty state
            // and builds item codes.
            AddIsBusy();
            List<Lookup> response = null;
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetCargoWasteType(new Framework.Common.Model.VesselDetails.GetCargoWasteTypeRequest
                {
                    DischargeType = GetDischargeType(),
                    Method = dischargeMethod
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (WasteTypeList == null)
            {
                WasteTypeList = new SpecialisedObservableCollection<Lookup>(NavigationContext);
            }
            else
            {
                WasteTypeList.Cleanup();
            }

            if (response != null && response.Any())
            {
                WasteTypeList.AddRange(response);

                // With no stored waste type the first returned entry is chosen; its Description
                // becomes the code, which raises WasteTypeCodeChanged when the child reports that
                // change.
                if (string.IsNullOrWhiteSpace(FailureMonitoringDetail.OilRecordDetail.WasteTypeCodeId))
                {
                    FailureMonitoringDetail.OilRecordDetail.WasteTypeLookup = WasteTypeList.FirstOrDefault();
                    FailureMonitoringDetail.OilRecordDetail.WasteTypeCode = WasteTypeList.FirstOrDefault().Description;

                }

                // Runs at most once, for a new record before loading has settled; afterwards
                // _isEntityCreated stops it from repeating on later method changes.
                if (!_isEntityCreated && FailureMonitoringDetail.IsNew)
                {
                    //This will make wastedischarge tagged as IsDirty 
                    FailureMonitoringDetail.SetStartMarkDirty();
                    if (FailureMonitoringDetail.WasteDischarge != null)
                    {
                        FailureMonitoringDetail.WasteDischarge.SetStartMarkDirty();
                    }

                    if (FailureMonitoringDetail.OilRecordDetail != null)
                    {
                        FailureMonitoringDetail.OilRecordDetail.SetStartMarkDirty();
                    }

                    await UpdateListTransferMethodByBoolean(GetCurrentCancellationToken());
                    RaisePropertyChanged(() => IsWasteTypeCodeNotNull);
                    _isEntityCreated = true;
                }
            }
        }

        /// <summary>
        /// On selected crew changed
        /// </summary>
        /// <param name="selectedCrewDetails"></param>
        private void SelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrewDetails)
        {
            // Clearing the crew selection clears id, first and last name together, so no partial
            // officer remains; OfficerFullName is not touched here.
            if (FailureMonitoringDetail != null && FailureMonitoringDetail.OilRecordDetail != null)
            {
                if (selectedCrewDetails != null && selectedCrewDetails.Entity != null)
                {
                    FailureMonitoringDetail.OilRecordDetail.OfficerId = selectedCrewDetails.Entity.CrewId;
                    FailureMonitoringDetail.OilRecordDetail.OfficerFirstName = selectedCrewDetails.Entity.FirstName;
                    FailureMonitoringDetail.OilRecordDetail.OfficerLastName = selectedCrewDetails.Entity.LastName;
                }
                else
                {
                    FailureMonitoringDetail.OilRecordDetail.OfficerId = null;
                    FailureMonitoringDetail.OilRecordDetail.OfficerFirstName = null;
                    FailureMonitoringDetail.OilRecordDetail.OfficerLastName = null;
                }
            }
        }

        /// <summary>
        /// Clears dirty state bottom-up: attachments, explorer and its components, the detail and
        /// both children, then this view model. This lets the close after a save go through without
        /// an unsaved-changes prompt.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(item => item.ClearIsDirty());
            }
            if (HierarchyExplorer != null)
            {
                HierarchyExplorer.ClearIsDirty();
                if (HierarchyExplorer.ComponentList != null && HierarchyExplorer.ComponentList.Any())
                {
                    HierarchyExplorer.ComponentList.ToList().ForEach(x => x.ClearIsDirty());
                }
            }
            if (FailureMonitoringDetail != null)
            {
                FailureMonitoringDetail.ClearIsDirty();
                if (FailureMonitoringDetail.WasteDischarge != null)
                {
                    FailureMonitoringDetail.WasteDischarge.ClearIsDirty();
                }
                if (FailureMonitoringDetail.OilRecordDetail != null)
                {
                    FailureMonitoringDetail.OilRecordDetail.ClearIsDirty();
                }
            }
            ClearIsDirty();
        }


        private async Task GetEnvironmentalManagerAttributeListing(CancellationToken token)
        {
            // Runs only when Param1 supplied a lookup code, which GetEnumById turns into the
            // attribute enum sent as the single request item.
            List<EnvironmentalManagerAttributeLookup> _attributeList = null;
            if (!string.IsNullOrWhiteSpace(_dropDownLookupCode))
            {
                List<EnvironmentAttributeLookup> request = new List<EnvironmentAttributeLookup>
                    {
                        _dropDownLookupCode.GetEnumById<EvraTo.DataServices.Shared.Enumerations.Vessel.EnvironmentAttributeLookup>()
                    };

                if (request != null && request.Any())
                {
                    AddIsBusy();

                    try
                    {
                        _attributeList = await VMService.DataService.VesselEnvManService.GetEnvironmentalManagerAttributeLookup(request, token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                }

                // An empty or failed response leaves DropDownAttributeList at its previous value.
                if (_attributeList != null && _attributeList.Any())
                {
                    DropDownAttributeList = _attributeList.OrderBy(y => y.SortOrder).ToList();
                }
            }
        }

        /// <summary>
        /// Performs GC operations when the view model is done performing it's operations.
        /// </summary>
        public override void Cleanup()
        {
            // Messenger registrations are removed first so no message reaches a half-cleaned
            // instance; then each child is detached from its handlers before its own Cleanup.
            Messenger.Default.Unregister<Dictionary<string, object>>(this, ID, NavigateAddDefect);
            Messenger.Default.Unregister<DefectWorkOrderViewModel>(this, ID, DefectAdded);
            Messenger.Default.Unregister<List<DefectWorkBasketResponseViewModel>>(this, $"{ID}LinkDefect", OnDefectLinked);

            if (FailureMonitoringDetail != null)
            {
                FailureMonitoringDetail.SaveExecuted -= FailureMonitoringDetailSaveExecuted;
                FailureMonitoringDetail.PropertyChanged -= OnPropertyChange;

                if (FailureMonitoringDetail.WasteDischarge != null)
                {
                    FailureMonitoringDetail.WasteDischarge.PropertyChanged -= OnPropertyChange;
                    FailureMonitoringDetail.WasteDischarge.StartOnlyDateChange -= FetchVoyageDetails;
                }

                if (FailureMonitoringDetail.OilRecordDetail != null)
                {
                    FailureMonitoringDetail.OilRecordDetail.PropertyChanged -= OnPropertyChange;
                }

                FailureMonitoringDetail.Cleanup();
                // The detail is cleaned up and released after its handlers are removed, so it can
                // no longer call back into this view model.
                FailureMonitoringDetail = null;
            }

            if (HierarchyExplorer != null)
            {
                HierarchyExplorer.Cleanup();
                if (HierarchyExplorer.ComponentList != null)
                {
                    HierarchyExplorer.ComponentList.Cleanup();
                    HierarchyExplorer.ComponentList = null;
                }
                HierarchyExplorer = null;
            }
            if (Items != null)
            {
                Items.OnDocumentCollectionChanged -= RaiseCommandChanges;
                Items.Cleanup();
                Items = null;
            }
            if (Defectlist != null)
            {
                Defectlist.Cleanup();
                Defectlist = null;
            }

            if (LatitudeDirectionList != null)
            {
                LatitudeDirectionList.Clear();
                LatitudeDirectionList = null;
            }
            if (LongitudeDirectionList != null)
            {
                LongitudeDirectionList.Clear();
                LongitudeDirectionList = null;
            }

            if (CrewLookup != null)
            {
                CrewLookup.Cleanup();
                CrewLookup = null;
            }
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (VoyageDetails != null)
            {
                VoyageDetails.Cleanup();
                VoyageDetails = null;
            }

            // These fields are cleared through their backing fields, so no PropertyChanged is
            // raised while the screen is closing.
            if (_transferMethodByBoolean != null)
            {
                _transferMethodByBoolean.Cleanup();
                _transferMethodByBoolean = null;
            }

            if (_selectedTransferMethodMethod != null)
            {
                _selectedTransferMethodMethod.Cleanup();
                _selectedTransferMethodMethod = null;
            }

            if (_dropDownAttributeList != null)
            {
                _dropDownAttributeList.Clear();
                _dropDownAttributeList = null;
            }
            if (_selectedDropDownAttribute != null)
            {
                _selectedDropDownAttribute = null;
            }

            if (AdditionalDetalControlList != null)
            {
                // Each control's handler is removed before the list is cleaned up, mirroring the
                // hook-up in GetAditionalDetaillsAsync.
                AdditionalDetalControlList.ToList().ForEach(x =>
                {
                    x.PropertyChanged -= AdditionalDetalControlList_PropertyChanged;
                });
                this.AdditionalDetalControlList.Cleanup();
                this.AdditionalDetalControlList = null;
            }

            if (_voyageLookupControl != null)
            {
                _voyageLookupControl.Cleanup();
                _voyageLookupControl = null;
            }
            // Dropping the cached command means any later access creates a new one instead of
            // reusing it.
            _saveCommand = null;
            base.Cleanup();
        }
        #endregion

    }
}
