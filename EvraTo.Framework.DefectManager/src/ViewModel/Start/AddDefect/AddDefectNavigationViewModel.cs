/*
 * Drives the add, edit, view and reopen screen for one vessel defect work order. RefreshAsync
 * reads the navigation parameters into private fields. It then loads the existing defect, or
 * builds a new DefectWorkOrderViewModel, as SharedObject, and loads risk, COC, voyage, component,
 * system area and user data before InitialiseAddDefectTabs builds the tabs around that shared
 * object. Save pushes each tab's edits into SharedObject, validates, and starts SharedObject.Save.
 * Its SaveExecuted event then runs a chain that stores links, causation, corrective actions,
 * spares, risk data and attachments, messages the parent view, and closes or navigates. Service
 * loads share one cancellation token, which each refresh or tree selection replaces.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Causation;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Voyage;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DefectManager.ViewModel.Start.UpdateCOC;
using EvraTo.Framework.DefectManager.ViewModel.Start.VChat;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect
{
    /// <summary>
    /// State lives in fields that persist across calls to RefreshAsync, so a second refresh on the
    /// same instance starts from whatever the first one left. The constructor subscribes to the
    /// "ChangedSystemArea" message, and Cleanup removes that subscription.
    /// </summary>
    public class AddDefectNavigationViewModel : BaseNavigationViewModel
    {
        #region Private Members
        /// <summary>
        /// Handed to the operational index dialog as its OnSaveAction. It comes from the typed
        /// parameters, SaveDefectAttachments replaces it for break-in and port-call flows, and
        /// Cleanup sets it to null.
        /// </summary>
        private Action _onVOIRatingSave = null;

        /// <summary>
        /// Filled only by GetDefectCOCDetails when the service returns details. It is passed
        /// unchanged into the COC tab when _isCOCApplicable is set.
        /// </summary>
        private UpdateDefectCOCDetailsResponseViewModel _defectCOCDetails = null;

        /// <summary>
        /// The vessel key, used as VesId on new defects and in most service requests. When it is
        /// blank, RefreshAsync skips the parallel block that loads the user, the header, the
        /// component and the system area path.
        /// </summary>
        private string _vesselId = null;

        private string _vesselName = null;

        /// <summary>
        /// Decides between the two load paths. A non-blank value makes RefreshAsync fetch and edit
        /// that defect, and a blank value builds a new one. It also gates URL recording, the voyage
        /// header lookups and the audit log tab.
        /// </summary>
        private string _defectWorkOrderId = null;

        /// <summary>
        /// Only the typed parameters set this. SaveAsync copies it to InspectionFindingId just
        /// before the defect is saved, and only when it is not blank.
        /// </summary>
        private string _findingsId = null;

        /// <summary>
        /// Starts from the parameters. GetEditDetails overwrites it with the loaded defect's PgrId,
        /// and RefreshHeaderDetail overwrites it with a tree selection. It feeds the hierarchy
        /// lookup, the attribute lookup and several tabs.
        /// </summary>
        private string _systemAreaId = null;

        /// <summary>
        /// When view mode is off, this picks the inspection branch of tab building, which marks the
        /// repair job tab as coming from an inspection.
        /// </summary>
        private bool _isFromInspectionDetails = false;

        /// <summary>
        /// The break-in values are applied to a defect only when the break-in or port-call flag is
        /// set and this title is not blank.
        /// </summary>
        private string _breakPassageTitle = null;

        private DateTime? _breakPassageEndTime = null;

        private DateTime? _breakPassageStartTime = null;

        /// <summary>
        /// Assigned only while an existing defect is loaded. A new-defect refresh leaves the
        /// earlier value, which is false on a fresh instance. It controls both the COC fetch and
        /// whether the COC tab is added.
        /// </summary>
        private bool _isCOCApplicable = false;

        private string _componentId = null;

        private List<DefectDocument> _documents = null;

        /// <summary>
        /// Copied onto SharedObject both when a new defect is built and when an existing one is
        /// loaded.
        /// </summary>
        private string _damageFormLabel = null;

        /// <summary>
        /// Used for the hierarchy lookup when no component is set, and passed to the corrective
        /// action and links tabs and to component navigation.
        /// </summary>
        private string _parentComponentId = null;

        /// <summary>
        /// Loaded by GetCurrentUser. InitialiseAddDefectTabs reads its UserId, UserDisplayName and,
        /// for reopen, PrimaryRole without null checks, so it must hold a user before the tabs are
        /// built.
        /// </summary>
        private User _currentUser;

        /// <summary>
        /// A guarantee claim changes the titles, skips the risk header and the risk, additional
        /// job, causation, corrective action and links tabs, and sends the save chain down the
        /// separate guarantee-claim off-hire link path.
        /// </summary>
        private bool _isGuaranteeClaim = false;

        /// <summary>
        /// When set, Save writes it into Entity.DefectMapping, and SaveDefectAttachments does not
        /// send the full view model to the parent.
        /// </summary>
        private EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail _associationDetail = null;

        /// <summary>
        /// Created in the constructor so that the new-defect branch can read DateIssued, DateDue,
        /// Rank, RankId and Description even when the parameters come as a dictionary, which never
        /// replaces this object.
        /// </summary>
        private AddDefectNavigationViewParameters _defectParameters = null;

        private ComponentCategoryTreeResponseViewModel _selectedTreeComponent = null;

        private bool _isViewMode = false;

        /// <summary>
        /// Comes from the parameters. GetEditDetails can raise it to true for closed or completed
        /// defects but never lowers it. The report tab receives it.
        /// </summary>
        private bool _canAddAttachmentInViewMode = false;

        /// <summary>
        /// The messenger token for every message sent to the parent view after a save. With
        /// "CreateDefect" appended, it also forms the token for the break-in navigation message.
        /// </summary>
        private string _parentId = null;

        /// <summary>
        /// Copied to SharedObject.HazzocId on every refresh, including when it is null.
        /// </summary>
        private string _imrId = null;

        /// <summary>
        /// Fetched only when _systemAreaId is not blank. If no fetch happens, the value from an
        /// earlier call stays and is used for the COC flag and the system area name.
        /// </summary>
        private SystemAreaAttributeDetails _systemAreaAttributeDetails = null;

        /// <summary>
        /// When set, GetHDMDefectWorkOrderDetail loads the hotel work order and copies its name,
        /// due date and first comment over the defect's values.
        /// </summary>
        private string _hdwId = null;

        /// <summary>
        /// Set in the new-defect branch of RefreshAsync. SaveDefectAttachments uses it to decide
        /// whether to re-read the saved defect and open the operational index dialog.
        /// </summary>
        private bool _isNewDefect = false;

        /// <summary>
        /// The tab references below are kept so the save chain, the commands and the callbacks can
        /// reach tabs that InitialiseAddDefectTabs builds. Each stays null until those tabs are
        /// first built.
        /// </summary>
        private DefectLinkTabViewModel _linksTab = null;

        private CausationTabViewModel _causationTab = null;

        private DefectCorrectiveActionTabViewModel _correctiveActionTab = null;

        private RepairJobDetailsTabViewModel _repairJobDetailsTab = null;

        private RiskAssessmentTabViewModel _riskAndSafetyTab = null;

        #endregion

        #region Public Members
        /// <summary>
        /// Created once by GetVesselHeaderDetail and then reused, with only its VesselId changed on
        /// later refreshes.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail = null;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// The defect view model that all tabs edit. Each refresh can replace it, after which its
        /// PropertyChanged and SaveExecuted handlers are attached to the new object.
        /// </summary>
        private DefectWorkOrderViewModel _sharedObject = null;
        public DefectWorkOrderViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        private TabCollectionViewModel _tabItems = null;
        public TabCollectionViewModel TabItems
        {
            get { return _tabItems; }
            set { Set(() => TabItems, ref _tabItems, value); }
        }

        private string _systemAreaPath = null;
        public string SystemAreaPath
        {
            get { return _systemAreaPath; }
            set { Set(() => SystemAreaPath, ref _systemAreaPath, value); }
        }

        /// <summary>
        /// Set to null when no component is loaded, so the critical-component test in
        /// GetSystemAreaAttributeDetailsAsync reflects the current component only.
        /// </summary>
        private ComponentSearchResponseViewModel _componentDetails = null;
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        /// <summary>
        /// Passed to the risk assessment tab so that it can open already selected.
        /// </summary>
        private bool _isRiskAssessmentTabSelected = false;

        /// <summary>
        /// The attachment collection. The specification and attachments tabs share it, and
        /// SaveDefectAttachments uploads it. It is created on the first refresh and kept until
        /// Cleanup.
        /// </summary>
        private DocumentDetailCollectionViewModel _items = null;
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        /// <summary>
        /// Replaced only when the hierarchy service returns rows. An empty or cancelled result
        /// keeps the earlier hierarchy.
        /// </summary>
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy = null;
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        private bool _isAddtoPurchBasketButtonVisible = false;
        /// <summary>
        /// Read-only for the view. InitialiseAddDefectTabs writes the backing field and raises the
        /// change by hand.
        /// </summary>
        public bool IsAddtoPurchBasketButtonVisible { get { return _isAddtoPurchBasketButtonVisible; } }

        /// <summary>
        /// Read from the global settings on every refresh. A missing settings object counts as
        /// false.
        /// </summary>
        private bool _isEnableDefectCausationTab = false;

        /// <summary>
        /// Passed to the corrective action tab so that it can open already selected.
        /// </summary>
        private bool _isSelectedCorrectiveActionTab = false;

        /// <summary>
        /// Filled from the typed parameters, from GetLinkedBreakInPassageDetails, or from a single
        /// port-call break. GetVoyageHeaders and GetSeaPassageHeaderDetails test it for null to
        /// decide what to fetch.
        /// </summary>
        private List<BreakInHeaderResponseViewModel> _linkedBreakInList = null;
        public List<BreakInHeaderResponseViewModel> LinkedBreakInList
        {
            get { return _linkedBreakInList; }
            set { Set(() => LinkedBreakInList, ref _linkedBreakInList, value); }
        }

        /// <summary>
        /// When the typed parameters supply this header, GetVoyageHeaders skips the sea passage
        /// lookup.
        /// </summary>
        private SeaPassageHeaderDetailResponseViewModel _seaPassageHeader = null;
        public SeaPassageHeaderDetailResponseViewModel SeaPassageHeader
        {
            get { return _seaPassageHeader; }
            set { Set(() => SeaPassageHeader, ref _seaPassageHeader, value); }
        }

        /// <summary>
        /// SaveDefectAttachments and InitialiseAddDefectTabs read the backing fields of these flags
        /// directly. Both share values with the properties, so either route sees the same state.
        /// </summary>
        private bool _isFromBreakInPassage = false;

        public bool IsFromBreakInPassage
        {
            get { return _isFromBreakInPassage; }
            set { Set(() => IsFromBreakInPassage, ref _isFromBreakInPassage, value); }
        }

        private bool _isFromUpdateCausationAction = false;

        public bool IsFromUpdateCausationAction
        {
            get { return _isFromUpdateCausationAction; }
            set { Set(() => IsFromUpdateCausationAction, ref _isFromUpdateCausationAction, value); }
        }

        /// <summary>
        /// Replaced by GetMaxRiskAndSafetyForHeaderAsync for existing defects, or set to an empty
        /// header for new non-guarantee defects. UpdateRiskAndSafetyHeader adjusts its colour and
        /// count.
        /// </summary>
        private MaxRiskAndSafetyHeaderResponseViewModel _riskAndSafetyHeader = null;
        public MaxRiskAndSafetyHeaderResponseViewModel RiskAndSafetyHeader
        {
            get { return _riskAndSafetyHeader; }
            set { Set(() => RiskAndSafetyHeader, ref _riskAndSafetyHeader, value); }
        }

        /// <summary>
        /// Besides the setter, GetMaxRiskAndSafetyForHeaderAsync and UpdateRiskAndSafetyHeader
        /// write this backing field and raise the change themselves.
        /// </summary>
        private int _safetyPrecautionCount = 0;
        public int SafetyPrecautionCount
        {
            get { return _safetyPrecautionCount; }
            set { Set(() => SafetyPrecautionCount, ref _safetyPrecautionCount, value); }
        }

        private string _maxRiskDesc = null;
        public string MaxRiskDesc
        {
            get { return _maxRiskDesc; }
            set { Set(() => MaxRiskDesc, ref _maxRiskDesc, value); }
        }

        private bool _isFromPortCallEvent = false;

        public bool IsFromPortCallEvent
        {
            get { return _isFromPortCallEvent; }
            set { Set(() => IsFromPortCallEvent, ref _isFromPortCallEvent, value); }
        }

        /// <summary>
        /// When the typed parameters supply this header, the port-call lookups in GetVoyageHeaders
        /// are skipped.
        /// </summary>
        private PortcallHeaderDetailResponseViewModel _portCallHeader = null;
        public PortcallHeaderDetailResponseViewModel PortcallHeader
        {
            get { return _portCallHeader; }
            set { Set(() => PortcallHeader, ref _portCallHeader, value); }
        }

        /// <summary>
        /// Copied to PlkIdOffHireType only inside the break-in default block of RefreshAsync.
        /// </summary>
        public string _offHireIdentifier = null;

        private bool _isFromReopenDefect = false;

        private bool _isEditReopenedDefect = false;

        public bool IsFromReopenDefect
        {
            get { return _isFromReopenDefect; }
            set { Set(() => IsFromReopenDefect, ref _isFromReopenDefect, value); }
        }

        public bool IsEditReopenedDefect
        {
            get { return _isEditReopenedDefect; }
            set { Set(() => IsEditReopenedDefect, ref _isEditReopenedDefect, value); }
        }
        #endregion

        #region Command Implementations

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // Created on first read. CanSave is re-evaluated whenever RaiseCommandChanges runs,
            // which happens on every SharedObject property change and on attachment changes.
            get { return this._saveCommand ?? (this._saveCommand = new RelayCommand(this.Save, this.CanSave)); }
        }
        public RelayCommand _navigateComponentDetailCommand = null;
        public RelayCommand NavigateComponentDetailCommand
        {
            // Opens the component editor for the current system area and component, in this view's
            // context.
            get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail)); }
        }

        private RelayCommand _addtoPurchaseBasketAndCloseCommand;
        public RelayCommand AddtoPurchaseBasketAndCloseCommand
        {
            // Its can-execute check always returns true, so the button's visibility is driven by
            // IsAddtoPurchBasketButtonVisible.
            get { return _addtoPurchaseBasketAndCloseCommand ?? (_addtoPurchaseBasketAndCloseCommand = new RelayCommand(AddtoPurchaseBasketAndClose, CanAddtoPurchaseBasketAndClose)); }
        }

        private RelayCommand _viewSafetyPrecautionCommand;
        public RelayCommand ViewSafetyPrecautionCommand
        {
            // Both risk commands only select tabs. They do nothing when no risk tab exists, as
            // with guarantee claims.
            get { return _viewSafetyPrecautionCommand ?? (_viewSafetyPrecautionCommand = new RelayCommand(ViewSafetyPrecaution)); }
        }

        private RelayCommand _viewHseCommand;
        public RelayCommand ViewHseCommand
        {
            get { return _viewHseCommand ?? (_viewHseCommand = new RelayCommand(ViewHse)); }
        }

        #endregion

        #region .ctor
        /// <summary>
        /// The base receives the default title and description. RefreshAsync later replaces both
        /// according to the mode.
        /// </summary>
        public AddDefectNavigationViewModel()
            : base("Add Defect", "Add Defect")
        {
            // Design-time data only, so a designer shows a named defect without any services.
            if (IsInDesignMode)
            {
                SharedObject = new DefectWorkOrderViewModel() { DefectName = "Defect Name" };
            }
            // Tree selections elsewhere reach this view through the "ChangedSystemArea" token. The
            // Unregister call in Cleanup must use the same token and handler.
            Messenger.Default.Register<Dictionary<string, object>>(this, "ChangedSystemArea", ChangeSystemArea);
            // Creating this object here keeps _defectParameters non-null for dictionary-shaped
            // parameters.
            _defectParameters = new AddDefectNavigationViewParameters();
        }
        #endregion

        #region Refresh Method Implementation
        /// <summary>
        /// Load order matters. The parameters are read first, then the existing defect is fetched
        /// (or a new one is built), then the attachments, headers, user and system area, and the
        /// tabs are built last. The tabs read _currentUser, the COC details and the StatusId set by
        /// the steps before them.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            // A null parameter leaves every field and tab as it was, with no reload.
            if (parameter != null)
            {
                // Must run first, because every step below reads the fields it fills.
                ExtractParameters(parameter);

                // Any load still running from an earlier refresh is cancelled, so late results
                // cannot overwrite the defect that is now loading.
                ReleaseCurrentCancelationToken();
                CancellationToken currentToken = CreateCurrentCancelationToken();

                #region Tab Details
                if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
                {
                    #region Edit Defect Details      

                    // If the fetch is cancelled or returns nothing, SharedObject keeps its earlier
                    // value, which is null on the first refresh.
                    await GetEditDetails(currentToken);

                    if (!_isGuaranteeClaim)
                    {
                        // It reads SharedObject.DwoId and VesId, so it has to run after
                        // GetEditDetails has replaced SharedObject.
                        await GetMaxRiskAndSafetyForHeaderAsync(currentToken);
                    }
                    // COC applies only to a defect that has a DwcId and whose COC status is not
                    // NOTREQUIRED. This flag decides both the COC fetch and the COC tab.
                    _isCOCApplicable = SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.DwcId) && SharedObject.DalIdCOCStatus != EnumsHelper.GetKeyValue<DefectCocStatus>(DefectCocStatus.NOTREQUIRED);
                    if (_isCOCApplicable)
                    {
                        await GetDefectCOCDetails(currentToken);
                    }
                    // Title precedence: causation update, then reopen, then edit-reopened, then
                    // view-only, then plain edit. The first flag that is set wins.
                    if (IsFromUpdateCausationAction)
                    {
                        Title = "Update Causation and Action";
                        Description = "Update Causation and Action";
                    }
                    else if (IsFromReopenDefect)
                    {
                        Title = Constant.ReopenLabel;
                        Description = Constant.ReopenLabel;
                    }
                    else if (IsEditReopenedDefect)
                    {
                        Title = Constant.EditLabel;
                        Description = Constant.EditLabel;
                    }
                    else if (_isViewMode)
                    {
                        Title = Constant.ViewLabel;
                        Description = Constant.ViewLabel;
                    }
                    else
                    {
                        // A plain edit of a guarantee claim gets its own title. Every other plain
                        // edit uses the shared edit label.
                        Title = _isGuaranteeClaim ? "Edit Guarantee Claim" : Constant.EditLabel;
                        Description = _isGuaranteeClaim ? "Edit Guarantee Claim" : Constant.EditLabel;
                    }
                    #endregion
                }
                else
                {
                    #region New Defect
                    // The same guarantee-claim switch as the edit titles, applied to new records.
                    Title = _isGuaranteeClaim ? "Add Guarantee Claim" : "Add Defect";
                    Description = _isGuaranteeClaim ? "Add Guarantee Claim" : "Add Defect";

                    // The off-hire callback checks _linksTab itself. Until the tabs are built, a
                    // linked off-hire does nothing to the links tab.
                    SharedObject = new DefectWorkOrderViewModel(NavigationContext, false, _vesselId)
                    {
                        OnOffhireLinkedRefreshLinks = RefreshLinksTabForOffhireLink
                    };

                    if (!_isGuaranteeClaim)
                    {
                        // New defects get an empty header so that the risk header bindings have an
                        // object to read before any risk data exists.
                        RiskAndSafetyHeader = new MaxRiskAndSafetyHeaderResponseViewModel(NavigationContext);
                    }

                    // A new defect starts with no guarantee claim requirement, whatever the mode.
                    SharedObject.GuaranteeClaimRequired = false;

                    // The found date falls back to today at midnight when no issue date was passed
                    // in, so no time of day is stored for new defects.
                    SharedObject.FoundDate = _defectParameters.DateIssued.HasValue && _defectParameters.DateIssued.HasValue ? _defectParameters.DateIssued : new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day); ;
                    // The new defect takes its vessel, system area and component from the
                    // parameters. PgrId can still be filled later from the component when it is
                    // blank here.
                    SharedObject.VesId = _vesselId;
                    SharedObject.PgrId = _systemAreaId;
                    SharedObject.PtrId = _componentId;
                    SharedObject.DamageFormLabel = _damageFormLabel;
                    SharedObject.EstimatedCompletionDate = _defectParameters.DateDue == null ? null : _defectParameters.DateDue;
                    SharedObject.RankDescription = _defectParameters.Rank;
                    SharedObject.RnkId = _defectParameters.RankId;
                    SharedObject.DefectDescription = _defectParameters.Description;
                    // View mode is copied onto the defect, because the tab builder and the
                    // attachments tab read SharedObject.IsViewMode rather than the field.
                    SharedObject.IsViewMode = _isViewMode;
                    _isNewDefect = true;

                    #endregion
                }

                // The attachment collection is kept across refreshes. The changed handler is
                // attached again on every refresh.
                if (Items == null)
                {
                    // SourceId and VesselId are fixed when the collection is first created.
                    // CanDeleteFunc gives false for a defect with a blank StatusId, such as one
                    // not yet saved, and for a Closed defect.
                    Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
                    {
                        SourceId = _defectWorkOrderId,
                        VesselId = _vesselId,
                        DocumentSubModule = SubModule.DefectManager,
                        Category = DocumentCategory.DefectJobOrderAttachments,
                        EtxId = "GLAS00000089",
                        HasDocumentManagerLinking = true,
                        CanDeleteFunc = (x => SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.StatusId) && SharedObject.StatusId != EnumsHelper.GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Closed))
                    });
                }
                // RaiseCommandChanges re-evaluates Save when attachments change, so adding or
                // removing a file can enable it.
                Items.OnDocumentCollectionChanged += RaiseCommandChanges;
                Items.Refresh();

                var defectWorkOrderViewModel = SharedObject;
                if (defectWorkOrderViewModel != null)
                {
                    // Property changes re-evaluate the commands. A successful save starts the
                    // follow-up chain in SharedObject_SaveExecuted.
                    SharedObject.PropertyChanged += SharedObject_PropertyChanged;
                    SharedObject.SaveExecuted += SharedObject_SaveExecuted;
                    // The off-hire defaults are filled in only when a break-in title was passed. A
                    // break-in or port-call flag alone leaves the off-hire fields as they are.
                    if (_isFromBreakInPassage || _isFromPortCallEvent)
                    {
                        if (!string.IsNullOrWhiteSpace(_breakPassageTitle))
                        {
                            // The break-in title becomes the defect name, and off-hire is switched
                            // on with both dates set to the current time.
                            SharedObject.DefectName = _breakPassageTitle;
                            SharedObject.IsOffHireRequired = true;
                            SharedObject.IsFromBreakInPassage = _isFromBreakInPassage;
                            SharedObject.IsFromPortCallEvent = _isFromPortCallEvent;
                            SharedObject.ProposedStartDate = DateTime.Now;
                            SharedObject.EstimatedCompletionDate = DateTime.Now;
                            if (_breakPassageEndTime != null && _breakPassageStartTime != null)
                            {
                                // The duration is split into whole hours and minutes. For example,
                                // a 3 h 45 min break gives OffHireHours 3 and OffHireMins 45.
                                TimeSpan breakInDuration = _breakPassageEndTime.Value - _breakPassageStartTime.Value;
                                SharedObject.OffHireHours = breakInDuration.Hours;
                                SharedObject.OffHireMins = breakInDuration.Minutes;
                            }
                            // This is set whenever a break-in title was passed, even if the start
                            // or end time is missing.
                            SharedObject.PlkIdOffHireType = _offHireIdentifier;
                        }
                    }
                    if (_isFromReopenDefect)
                    {
                        // Only a true value is pushed, so a defect already flagged is never
                        // cleared here.
                        SharedObject.IsFromReopenDefect = true;
                    }
                    SharedObject.HazzocId = _imrId;
                    // Validations are added after the break-in values are set, so those values are
                    // already present when the rules are attached.
                    SharedObject.AddValidations();
                }
                if (!string.IsNullOrWhiteSpace(_vesselId) && SharedObject != null)
                {
                    // These loads run in parallel. GetCurrentUser must finish before
                    // InitialiseAddDefectTabs, which reads _currentUser.UserId.
                    await Task.WhenAll(SharedObject.InitialiseAsync(),
                        GetSystemAreaPath(currentToken),
                        GetVesselHeaderDetail(_vesselId), GetComponentDetails(currentToken), GetCurrentUser(currentToken));
                }

                // The rank lookup is filled in only for a new defect, and only after
                // InitialiseAsync has created RankLookupControl.
                if (string.IsNullOrWhiteSpace(_defectWorkOrderId) && !string.IsNullOrEmpty(_defectParameters.RankId) && SharedObject.RankLookupControl != null)
                {
                    // A fresh scroll item is built from the passed rank ID and description, so the
                    // lookup shows the rank without a search.
                    SharedObject.RankLookupControl.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse()
                    {
                        RankId = _defectParameters.RankId,
                        RankDescription = _defectParameters.Rank
                    }, NavigationContext);
                }
                // System area attributes are loaded for new defects, and for existing ones that
                // have a DwcId.
                if (string.IsNullOrWhiteSpace(_defectWorkOrderId) || ((SharedObject != null) && !string.IsNullOrWhiteSpace(SharedObject.DwcId)))
                {
                    // Runs after GetComponentDetails has finished, so that the critical-component
                    // check sees the loaded ComponentDetails.
                    await GetSystemAreaAttributeDetailsAsync(currentToken);
                }
                _isEnableDefectCausationTab = VMService.ModuleService.GlobalSettings != null ? VMService.ModuleService.GlobalSettings.EnableDefectCausationTab : false;
                // Both of these run after the main loads. The hotel work order values therefore
                // overwrite the name, due date and description that InitialiseAsync and the
                // parameters set.
                await Task.WhenAll(
                    GetHDMDefectWorkOrderDetail(currentToken),
                    GetVoyageHeaders(currentToken)
                    );

                // The tabs are rebuilt from scratch each time, using the COC, user, status and
                // flag values gathered above.
                InitialiseAddDefectTabs();
                // Dirty tracking starts only after all loaded values are in place, so the load
                // itself does not enable Save.
                SharedObject.SetStartMarkDirty();
                // The same navigation parameter object is handed on to the tabs.
                TabItems.Refresh(parameter);
                #endregion

                // This runs last, because it reads SharedObject.DefectNumber, which is only known
                // after the existing defect has loaded.
                SetURLParameters(parameter);
                // This assigns a fresh local token. It does not touch the token created for this
                // refresh.
                currentToken = new CancellationToken();
            }
        }

        /// <summary>
        /// A page URL is recorded only for an existing defect. The tag and UTC display flags are
        /// switched off on the same parameter object that is stored with the URL.
        /// </summary>
        private void SetURLParameters(object parameter)
        {
            // A new defect has no ID yet, so it gets no page URL.
            if (string.IsNullOrWhiteSpace(_defectWorkOrderId) || parameter == null)
            {
                return;
            }

            // Missing values become empty strings, so the tag object always has all four members.
            // DefectMumber is used as spelled.
            var tags = new
            {
                VesselId = !string.IsNullOrWhiteSpace(_vesselId) ? _vesselId : string.Empty,
                VesselName = !string.IsNullOrWhiteSpace(_vesselName) ? _vesselName : string.Empty,
                DefectMumber = SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.DefectNumber) ? SharedObject.DefectNumber : string.Empty,
                DefectId = !string.IsNullOrWhiteSpace(_defectWorkOrderId) ? _defectWorkOrderId : string.Empty
            };

            // The caller's parameter object is changed in place. Any later use of the same object
            // sees showTags and showUtc as false.
            if (parameter is AddDefectNavigationViewParameters)
            {
                ((AddDefectNavigationViewParameters)parameter).showTags = false;
                ((AddDefectNavigationViewParameters)parameter).showUtc = false;
            }
            else if (parameter is Dictionary<string, object>)
            {
                ((Dictionary<string, object>)parameter)["showTags"] = false;
                ((Dictionary<string, object>)parameter)["showUtc"] = false;
            }

            // The stored navigation details let the same view be reopened with the same parameter
            // object.
            var source = new PageSourceParameters()
            {
                PageTags = ContextDataHelper.GenerateSourceTags(tags),
                NavigationDetails = new PageSourceNavigationDetails()
                {
                    ModuleName = "DefectManager",
                    ViewName = "AddDefectNavigationView",
                    Param = parameter
                }
            };

            // The URL is recorded only after the tags and the parameter have been prepared above.
            SetURL(source);
        }

        /// <summary>
        /// Each header is fetched only if the parameters did not already supply it. The sea passage
        /// request is built from the break-in or port-call header, so it must be fetched after
        /// those two.
        /// </summary>
        private async Task GetVoyageHeaders(CancellationToken token)
        {
            // A cancellation at any await ends the method quietly. Headers fetched before it stay
            // set, and the flag updates at the end are skipped.
            try
            {
                // A list passed in with the parameters is kept, and only an empty list triggers
                // the lookup.
                if (LinkedBreakInList == null)
                {
                    await GetLinkedBreakInPassageDetails(token);
                }
                if (PortcallHeader == null)
                {
                    await GetPortCallHeaderDetail(token);
                }
                // The port-call break lookup runs only when no port event link was found. On
                // success it also fills the break-in list and sets the break-in flag.
                if (PortcallHeader == null)
                {
                    await GetLinkedPortCallBreakDetails(token);
                }
                // Checked after the break-in and port-call steps, because the sea passage request
                // is built from their results.
                if (_seaPassageHeader == null)
                {
                    await GetSeaPassageHeaderDetails(token);
                }

                // The break-in flag stays set only when a linked break-in list actually exists.
                IsFromBreakInPassage = (LinkedBreakInList != null && _isFromBreakInPassage) ? true : false;

                // The view model's flags are copied from this view after the lookups, so a link
                // found only by lookup also reaches the defect.
                if (SharedObject != null)
                {
                    SharedObject.IsFromPortCallEvent = IsFromPortCallEvent;
                    SharedObject.IsFromBreakInPassage = IsFromBreakInPassage;
                }
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Only an existing defect can have a port event link. For a new defect nothing is fetched
        /// and PortcallHeader stays null.
        /// </summary>
        private async Task GetPortCallHeaderDetail(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
            {
                var request = GetVesModuleAssociationPortCallRequest();
                List<PortcallHeaderDetailResponse> response = null;
                try
                {
                    // A cancellation leaves response null, so the header and flag below stay
                    // unchanged.
                    response = await VMService.DataService.VoyageCoreAPI.GetLinkedPortCallHeaderDetails(request, token);
                }
                catch (OperationCanceledException) { }

                if (response != null && response.Any())
                {
                    // Only the first linked port call is used, and any others are ignored.
                    var fetchresponse = response.FirstOrDefault();
                    if (fetchresponse != null)
                    {
                        PortcallHeader = new PortcallHeaderDetailResponseViewModel(fetchresponse, NavigationContext);
                        // Finding a link turns on the port-call flow, which later changes how
                        // SaveDefectAttachments closes the view.
                        IsFromPortCallEvent = true;
                    }
                }
            }
        }

        /// <summary>
        /// The request is sent only when both the vessel and the defect IDs are present. Otherwise
        /// the busy count is still balanced by the finally block.
        /// </summary>
        public async Task GetLinkedPortCallBreakDetails(CancellationToken token)
        {
            // The busy count is raised before the ID check, which is why the finally block must
            // run on every path.
            AddIsBusy();
            List<PortcallHeaderDetailResponse> response = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_defectWorkOrderId))
                {
                    var request = new LinkedModuleDetailRequest()
                    {
                        AssociationTypeId = EnumsHelper.GetKeyValue<VesselModuleAssociationType>(VesselModuleAssociationType.DefectManagerActionReport),
                        SourceName = EnumsHelper.GetKeyValue<VesselModuleAssociationTable>(VesselModuleAssociationTable.DefectWorkOrder),
                        RelatedToName = EnumsHelper.GetKeyValue<VesselModuleAssociationTable>(VesselModuleAssociationTable.PortCallBreak),
                        SourceId = _defectWorkOrderId,
                        VesselId = _vesselId,
                        IsSource = true
                    };

                    // The defect is the source of a link to a port call break, tagged with the
                    // action report association type.
                    response = await VMService.DataService.VoyageCoreAPI.GetLinkedPortCallBreakDetails(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // Only the first break row is used. It becomes both the port-call header and a
                // one-item break-in list.
                var fetchresponse = response.FirstOrDefault();
                if (fetchresponse != null)
                {
                    PortcallHeader = new PortcallHeaderDetailResponseViewModel(fetchresponse, NavigationContext);
                    IsFromBreakInPassage = true;
                    var breakInresponse = new List<BreakInHeaderResponseViewModel>();

                    // The port-call activity name, dates and position are reshaped into a break-in
                    // header, so the break-in screens can show a port call break.
                    breakInresponse.Add(new BreakInHeaderResponseViewModel(new BreakInHeaderResponse()
                    {
                        BreakReason = fetchresponse.ActivityTypeName,
                        StartDate = fetchresponse.StartDate,
                        EndDate = fetchresponse.EndDate,
                        PosId = fetchresponse.PosId,
                        VesId = fetchresponse.VesId
                    }, NavigationContext)
                    {
                        // PsfId is set on the view model rather than on the response, so it is
                        // assigned after construction.
                        PsfId = fetchresponse.PsfId
                    });

                    LinkedBreakInList = breakInresponse;
                }
            }
        }

        /// <summary>
        /// The defect is the source and port call details are the related table, with RelatedId
        /// null so that every linked port call is returned.
        /// </summary>
        private LinkedModuleDetailRequest GetVesModuleAssociationPortCallRequest()
        {
            return new LinkedModuleDetailRequest()
            {
                VesselId = _vesselId,
                RelatedId = null,
                SourceId = _defectWorkOrderId,
                RelatedToName = EnumsHelper.GetKeyValue<VesselModuleAssociationTable>(VesselModuleAssociationTable.PortCallDetails),
                SourceName = EnumsHelper.GetKeyValue<Framework.Common.Module.ViewModel.Data.Enumerations.VesselModuleAssociationTable>(Framework.Common.Module.ViewModel.Data.Enumerations.VesselModuleAssociationTable.DefectWorkOrder),
                AssociationTypeId = EnumsHelper.GetKeyValue<VesselModuleAssociationType>(VesselModuleAssociationType.PortEvent),
                IsSource = true
            };
        }

        /// <summary>
        /// Only an existing defect can have saved break-in links. For a new defect the list is left
        /// untouched.
        /// </summary>
        private async Task GetLinkedBreakInPassageDetails(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
            {
                // The old list is cleared and dropped first, so a defect with no linked break-ins
                // ends with a null list rather than stale entries.
                if (_linkedBreakInList != null)
                {
                    // Clearing the backing field does not raise a change. The view sees the new
                    // value only if the lookup below assigns one through the property.
                    _linkedBreakInList.Clear();
                    _linkedBreakInList = null;
                }
                var request = GetVesModuleAssociationRequest();
                List<BreakInHeaderResponse> response = null;
                try
                {
                    response = await VMService.DataService.SSMarineAPI.GetLinkedBreakInPassageDetails(request, token);
                }
                catch (OperationCanceledException) { }

                if (response != null && response.Any())
                {
                    // Each returned header is wrapped in its own view model, in service order.
                    // GetSeaPassageHeaderDetails uses the first.
                    LinkedBreakInList = new List<BreakInHeaderResponseViewModel>(response.Select(x => new BreakInHeaderResponseViewModel(x, NavigationContext) { }));
                }
            }
        }

        /// <summary>
        /// The defect is the source and the break passage is the related table. Unlike the
        /// port-call request, IsSource is false here.
        /// </summary>
        private EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail GetVesModuleAssociationRequest()
        {
            return new EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail()
            {
                VesId = _vesselId,
                RelatedId = null,
                SourceId = _defectWorkOrderId,
                RelatedTo = EnumsHelper.GetKeyValue<Framework.Common.Module.ViewModel.Data.Enumerations.VesselModuleAssociationTable>(Framework.Common.Module.ViewModel.Data.Enumerations.VesselModuleAssociationTable.BreakPassage),
                SourceName = EnumsHelper.GetKeyValue<Framework.Common.Module.ViewModel.Data.Enumerations.VesselModuleAssociationTable>(Framework.Common.Module.ViewModel.Data.Enumerations.VesselModuleAssociationTable.DefectWorkOrder),
                AssociationTypeId = EnumsHelper.GetKeyValue<EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationType>(EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationType.DefectBreakIn),
                IsSource = false
            };
        }

        /// <summary>
        /// Break-in data takes priority over port-call data when both are present. The sea passage
        /// header is only looked up from the first linked break-in.
        /// </summary>
        private async Task GetSeaPassageHeaderDetails(CancellationToken token)
        {
            // A new defect has no linked voyage data, so no sea passage lookup is made.
            if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
            {
                SeaPassageHeaderRequest request = null;
                if (_linkedBreakInList != null && _linkedBreakInList.Any())
                {
                    var selectedBreak = _linkedBreakInList.FirstOrDefault();
                    if (selectedBreak != null)
                        request = new SeaPassageHeaderRequest()
                        {
                            VesId = selectedBreak.VesId,
                            PosId = selectedBreak.PosId
                        };
                }
                else if (IsFromPortCallEvent && PortcallHeader != null)
                {
                    // With no break-in list, the port-call header supplies both the vessel and the
                    // position key.
                    request = new SeaPassageHeaderRequest()
                    {
                        VesId = PortcallHeader.VesId,
                        PosId = PortcallHeader != null ? PortcallHeader.PosId : null
                    };
                }
                // When neither source gave a request, SeaPassageHeader stays as it was.
                if (request != null)
                {
                    SeaPassageHeaderDetailResponse response = null;
                    try
                    {
                        response = await VMService.DataService.SSMarineAPI.GetSeaPassageHeaderDetails(request, token);
                    }
                    catch (OperationCanceledException) { }

                    if (response != null)
                    {
                        // A cancelled or empty response leaves the header unchanged.
                        SeaPassageHeader = new SeaPassageHeaderDetailResponseViewModel(response, NavigationContext);

                    }
                }
            }
        }

        /// <summary>
        /// Two parameter shapes are accepted. With the dictionary form, the keys read without
        /// ContainsKey must be present, and the bool entries must hold boxed bools, or the lookup
        /// and cast throw.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            // The typed form copies every value, including the voyage headers, the callbacks and
            // the tab selection flags.
            if (parameter is AddDefectNavigationViewParameters)
            {
                _defectParameters = parameter as AddDefectNavigationViewParameters;
                _systemAreaId = _defectParameters.SystemAreaId;
                _componentId = _defectParameters.ComponentId;
                _isFromInspectionDetails = _defectParameters.IsFromInspection;
                // The flags are set through their properties so that bindings are notified at
                // once.
                IsFromBreakInPassage = _defectParameters.IsFromBreakInPassage;
                _offHireIdentifier = _defectParameters.OffHireIdentifier;
                _breakPassageTitle = _defectParameters.BreakInPassageTitle;
                _breakPassageEndTime = _defectParameters.BreakInPassageEndTime;
                _breakPassageStartTime = _defectParameters.BreakInPassageStartTime;
                _vesselId = _defectParameters.VesselId;
                _vesselName = _defectParameters.VesselName;
                _defectWorkOrderId = _defectParameters.DefectWorkOrderId;
                _findingsId = _defectParameters.FindingsId;
                _damageFormLabel = _defectParameters.DamageFormLabel;
                _parentComponentId = _defectParameters.ParentComponentIdKey;
                _isGuaranteeClaim = _defectParameters.IsGuaranteeClaim;
                _parentId = _defectParameters.ParentId;
                _imrId = _defectParameters.HazoccId;
                _isViewMode = _defectParameters.IsViewMode;
                _canAddAttachmentInViewMode = _defectParameters.CanAddAttachmentInViewMode;
                _associationDetail = _defectParameters.AssociationDetail;
                _hdwId = _defectParameters.HdwId;
                _onVOIRatingSave = _defectParameters.OnVOIRatingSave;
                _isRiskAssessmentTabSelected = _defectParameters.IsNavigateToRiskMappingTab;
                _isSelectedCorrectiveActionTab = _defectParameters.IsSelectedCorrectiveActionTab;
                IsFromUpdateCausationAction = _defectParameters.IsFromUpdateCausationAction;
                var seaPassageHeader = _defectParameters.SeaPassageHeader;
                var breakInPassageHeader = _defectParameters.BreakInPassageHeader;
                var portCallHeader = _defectParameters.PortCallHeader;
                IsFromPortCallEvent = _defectParameters.IsFromPortCallEvent;
                IsFromReopenDefect = _defectParameters.IsFromReopenDefect;
                IsEditReopenedDefect = _defectParameters.IsEditReopenedDefect;

                // The voyage list parameter only matters when a port-call header is supplied,
                // because it is passed into that header's view model.
                var voyageListParameter = _defectParameters.voyageListParameter;

                // Headers supplied here make GetVoyageHeaders skip the matching service lookups.
                if (seaPassageHeader != null)
                {
                    SeaPassageHeader = new SeaPassageHeaderDetailResponseViewModel(seaPassageHeader, NavigationContext);
                }
                if (breakInPassageHeader != null)
                {
                    // A single break-in header becomes a one-item list, the same shape the lookup
                    // would produce.
                    LinkedBreakInList = new List<BreakInHeaderResponseViewModel>() { new BreakInHeaderResponseViewModel(breakInPassageHeader, NavigationContext) };
                }

                if (portCallHeader != null)
                {
                    PortcallHeader = new PortcallHeaderDetailResponseViewModel(portCallHeader, NavigationContext, voyageListParameter);
                }
            }
            else if (parameter is Dictionary<string, object>)
            {
                // The dictionary form leaves _defectParameters as it was. It also leaves the
                // findings ID, the inspection flag, the break-in values, the port-call flag and
                // the reopen flags unchanged from any earlier refresh.
                var param = parameter as Dictionary<string, object>;
                if (param != null)
                {
                    // Keys read through the indexer here and for ParentId must exist, and an entry
                    // of the wrong type becomes null through as string.
                    _systemAreaId = param["SystemAreaKey"] as string;
                    _componentId = param["ComponentId"] as string;
                    _vesselId = param["VesselId"] as string;
                    _vesselName = param["VesselName"] as string;
                    _defectWorkOrderId = param["DefectWorkOrderId"] as string;
                    _damageFormLabel = param["DamageFormLabel"] as string;
                    _parentComponentId = param["ParentComponentIdKey"] as string;
                    _isGuaranteeClaim = (bool)param["IsGuaranteeClaim"];
                    _isViewMode = (bool)param["IsViewMode"];
                    _canAddAttachmentInViewMode = (bool)param["CanAddAttachmentInViewMode"];
                    // The optional keys fall back to null or false when absent.
                    _associationDetail = param.ContainsKey("VesModuleAssociation") ? param["VesModuleAssociation"] as EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail : null;
                    _parentId = param["ParentId"] as string;
                    _imrId = param.ContainsKey("HazOccId") ? param["HazOccId"] as string : null;
                    _hdwId = param.ContainsKey("HotelDefectWorkOrderId") ? param["HotelDefectWorkOrderId"] as string : null;
                    // Convert.ToBoolean gives false for a null entry and also accepts strings such
                    // as "True".
                    IsFromBreakInPassage = param.ContainsKey("IsFromBreakInPassage") ? Convert.ToBoolean(param["IsFromBreakInPassage"]) : false;
                    _isSelectedCorrectiveActionTab = param.ContainsKey("IsSelectedCorrectiveActionTab") ? Convert.ToBoolean(param["IsSelectedCorrectiveActionTab"]) : false;
                    IsFromUpdateCausationAction = param.ContainsKey("IsFromUpdateCausationAction") ? Convert.ToBoolean(param["IsFromUpdateCausationAction"]) : false;
                }
            }
        }

        /// <summary>
        /// A hotel defect work order, when one is given, overwrites the name, due date and
        /// description with its own values. Its first comment becomes the description.
        /// </summary>
        private async Task GetHDMDefectWorkOrderDetail(CancellationToken token)
        {
            // Runs in parallel with GetVoyageHeaders, which writes different SharedObject members.
            HotelDefectWorkOrder workOrderDetail = null;
            AddIsBusy();
            try
            {
                // Without a hotel work order ID, no request is sent and the defect keeps its own
                // values.
                if (!string.IsNullOrWhiteSpace(_hdwId))
                {
                    workOrderDetail = await VMService.DataService.VesselHDMService.GetHotelDefectWOForEdit(new GetHotelDefectWOForEditRequest()
                    {
                        VesselId = _vesselId,
                        HdwId = _hdwId
                    }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (workOrderDetail != null)
            {
                // The hotel order's description becomes the defect name and its due date becomes
                // the estimated completion date.
                SharedObject.DefectName = workOrderDetail.DefectDescription;
                SharedObject.EstimatedCompletionDate = workOrderDetail.DueDate;
                // Only the first comment is used. With no comments, the description is set to null
                // and overwrites any earlier value.
                SharedObject.DefectDescription = workOrderDetail.CommentList != null && workOrderDetail.CommentList.Any() ? workOrderDetail.CommentList.FirstOrDefault().Comment : null;
                SharedObject.HotelDefectWorkOrderId = _hdwId;
            }
        }

        /// <summary>
        /// The DwcId check repeats the caller's condition, so the method does nothing if called
        /// directly for a defect without one.
        /// </summary>
        private async Task GetDefectCOCDetails(CancellationToken token)
        {
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.DwcId))
            {
                UpdateDefectCOCDetailsResponse cocDetail = null;
                AddIsBusy();
                try
                {
                    // The lookup uses the defect's DwcId, the defect ID and the vessel.
                    cocDetail = await VMService.DataService.VesselPMSService.GetDefectCOCDetailsResponse(SharedObject.DwcId, _defectWorkOrderId, _vesselId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (cocDetail != null)
                {
                    // A null or cancelled result leaves _defectCOCDetails at its earlier value.
                    _defectCOCDetails = new UpdateDefectCOCDetailsResponseViewModel(cocDetail, this.NavigationContext, false);
                }
            }
        }

        /// <summary>
        /// Reading SaveCommand creates the command on first use, so that check always passes. The
        /// basket command is checked through its field, so raising changes never creates it.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            if (_addtoPurchaseBasketAndCloseCommand != null)
            {
                AddtoPurchaseBasketAndCloseCommand.RaiseCanExecuteChanged();
            }
            // The base implementation runs last, after this view's own commands are refreshed.
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Only spare lines marked for reorder are validated here. Every line is validated, using a
        /// non-short-circuit &amp;, so all errors are shown at once.
        /// </summary>
        public override bool Validate()
        {
            // A tab list with no report tab leaves this true, so the result depends only on base
            // validation.
            bool isValid = true;

            if (TabItems != null && TabItems.Any())
            {
                foreach (var tab in TabItems)
                {
                    // The exact type is compared, so a subclass of the report tab would not be
                    // matched.
                    if (tab.GetType() == typeof(DefectReportWorkOrderTabViewModel))
                    {
                        var workOrderTab = (DefectReportWorkOrderTabViewModel)tab;
                        if (workOrderTab != null && workOrderTab.Items != null && workOrderTab.Items.Any())
                        {
                            foreach (var defectReportTab in workOrderTab.Items)
                            {
                                if (defectReportTab.GetType() == typeof(DefectReportDetailsSubTabViewModel))
                                {
                                    var defectReportTabItem = (DefectReportDetailsSubTabViewModel)defectReportTab;
                                    if (defectReportTabItem != null && defectReportTabItem.PartsUsed != null && defectReportTabItem.PartsUsed.Any(x => x.IsMarkedForReorder == true))
                                    {
                                        defectReportTabItem.PartsUsed.Where(x => x.IsMarkedForReorder == true).ToList().ForEach(x =>
                                        {
                                            isValid = x.Validate() & isValid;
                                        });
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // base.Validate is always evaluated, even when a spare line has already failed.
            return base.Validate() & isValid;
        }

        /// <summary>
        /// Both the SafetyPrecautionCount and MaxRiskDesc backing fields are written directly, so
        /// each change is raised by hand.
        /// </summary>
        private async Task GetMaxRiskAndSafetyForHeaderAsync(CancellationToken token)
        {
            // The request is keyed by the loaded defect's DwoId and VesId, with the defect manager
            // as the source of both risk and precautions.
            MaxRiskAndSafetyHeaderResponse response = null;
            MaxRiskAndSafetyHeaderRequest request = new MaxRiskAndSafetyHeaderRequest()
            {
                SourceId = SharedObject.DwoId,
                RiskAssessmentSourceTypeId = EnumsHelper.GetKeyValue<RiskAssessmentSource>(RiskAssessmentSource.DefectManager),
                SafetyPrecautionsSourceTypeId = EnumsHelper.GetKeyValue<SafetyPrecautionSource>(SafetyPrecautionSource.Defect),
                VesselId = SharedObject.VesId
            };

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetMaxRiskAndSafetyForHeader(request, token);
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
                // The count and description are copied into backing fields and raised by hand, so
                // both bindings refresh after the header is replaced.
                RiskAndSafetyHeader = new MaxRiskAndSafetyHeaderResponseViewModel(response, NavigationContext);
                _safetyPrecautionCount = RiskAndSafetyHeader.SafetyPrecautionsCount;
                _maxRiskDesc = RiskAndSafetyHeader.MaxRiskFactorDesc;
                RaisePropertyChanged(() => SafetyPrecautionCount);
                RaisePropertyChanged(() => MaxRiskDesc);
            }
        }

        /// <summary>
        /// Selecting the outer risk tab first makes the inner safety precaution sub tab visible
        /// before it is selected.
        /// </summary>
        private void ViewSafetyPrecaution()
        {
            if (_riskAndSafetyTab != null)
            {
                if (!_riskAndSafetyTab.IsSelected)
                {
                    _riskAndSafetyTab.IsSelected = true;
                }
                if (_riskAndSafetyTab.SafetyPrecautionsTab != null)
                {
                    _riskAndSafetyTab.SafetyPrecautionsTab.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Works like ViewSafetyPrecaution, but selects the HSE sub tab instead.
        /// </summary>
        private void ViewHse()
        {
            if (_riskAndSafetyTab != null)
            {
                if (!_riskAndSafetyTab.IsSelected)
                {
                    _riskAndSafetyTab.IsSelected = true;
                }
                if (_riskAndSafetyTab.HseTab != null)
                {
                    _riskAndSafetyTab.HseTab.IsSelected = true;
                }
            }
        }

        private void NavigateComponentDetail()
        {
            // The menu item carries only the vessel ID and name for the target view.
            var param = new UserMenuItem();
            param.Identifier = this._vesselId;
            param.DisplayText = this._vesselName;

            // It uses the current system area and component, which a tree selection may have
            // changed since loading.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, _systemAreaId, _componentId, _parentComponentId, param);
        }

        /// <summary>
        /// The system area and component IDs are taken from the loaded defect and replace any
        /// passed in. A closed or completed defect always allows attachments in view mode.
        /// </summary>
        private async Task GetEditDetails(CancellationToken token)
        {
            // Called only from the edit branch, which has already checked the ID. The check keeps
            // the method harmless if called on its own.
            if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
            {
                DefectWorkOrder sharedObject = null;
                AddIsBusy();
                try
                {
                    sharedObject = await VMService.DataService.VesselServiceCoreAPI.GetDefectWorkOrderForEdit(_defectWorkOrderId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (sharedObject != null)
                {
                    // The damage form label from the parameters is kept, and the off-hire link
                    // callback is wired again on the new view model.
                    SharedObject = new DefectWorkOrderViewModel(sharedObject, NavigationContext, false)
                    {
                        DamageFormLabel = _damageFormLabel,
                        OnOffhireLinkedRefreshLinks = RefreshLinksTabForOffhireLink
                    };
                    _systemAreaId = SharedObject.PgrId;
                    _componentId = SharedObject.PtrId;
                    // The tabs read view mode from the defect, so the parameter value is copied
                    // across.
                    SharedObject.IsViewMode = _isViewMode;

                    if (!string.IsNullOrWhiteSpace(SharedObject.StatusId))
                    {
                        // An explicit true from the parameters is kept. Otherwise the status
                        // decides, so a Closed defect gives true and an Open one gives false.
                        if (!_canAddAttachmentInViewMode)
                        {
                            _canAddAttachmentInViewMode = SharedObject.StatusId.Equals(EnumsHelper.GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Closed))
                            || SharedObject.StatusId.Equals(EnumsHelper.GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Completed));
                        }
                    }

                    // Only the first accessory work row with one of these two DalIds is copied
                    // into the owner-specific fields.
                    if (SharedObject.Entity != null && SharedObject.Entity.AccessoryWork != null && SharedObject.Entity.AccessoryWork.Any(work => work.DalId == "GLAS00000057" || work.DalId == "GLAS00000058"))
                    {
                        SharedObject.OwnerSpecificId = SharedObject.Entity.AccessoryWork.FirstOrDefault(work => work.DalId == "GLAS00000057" || work.DalId == "GLAS00000058").DalId;
                        SharedObject.SpecificAttributeValue = SharedObject.Entity.AccessoryWork.FirstOrDefault(work => work.DalId == "GLAS00000057" || work.DalId == "GLAS00000058").SpecificValue;
                    }
                }
            }
        }

        /// <summary>
        /// The single onboard-incident link is replaced by the new off-hire incidents. A link that
        /// is already saved (has a VmaId) is marked as deleted so the removal is persisted. An
        /// unsaved link is simply dropped.
        /// </summary>
        private void RefreshLinksTabForOffhireLink(IEnumerable<HazoccLinkResponseViewModel> linkedOffhire)
        {
            // Nothing happens when no incidents are given or the links tab is not built yet. When
            // no onboard incident is linked, the incidents are just added.
            if (linkedOffhire != null && linkedOffhire.Any() && _linksTab != null && _linksTab.HazoccExpander != null && _linksTab.HazoccExpander.Hazoccs != null)
            {
                if (_linksTab.HazoccExpander.Hazoccs.Any(x => x.CategoryId == EnumsHelper.GetKeyValue<HazOccReportCodes>(HazOccReportCodes.ONBOARDINCIDENT)))
                {
                    if (!string.IsNullOrWhiteSpace(_defectWorkOrderId) && !string.IsNullOrWhiteSpace(_linksTab.HazoccExpander.Hazoccs.FirstOrDefault(x => x.CategoryId == EnumsHelper.GetKeyValue<HazOccReportCodes>(HazOccReportCodes.ONBOARDINCIDENT)).VmaId))
                    {
                        _linksTab.HazoccExpander.Hazoccs.FirstOrDefault(x => x.CategoryId == EnumsHelper.GetKeyValue<HazOccReportCodes>(HazOccReportCodes.ONBOARDINCIDENT)).IsDeleted = true;
                    }
                    else
                    {
                        _linksTab.HazoccExpander.Hazoccs.Remove(_linksTab.HazoccExpander.Hazoccs.Where(x => x.CategoryId == EnumsHelper.GetKeyValue<HazOccReportCodes>(HazOccReportCodes.ONBOARDINCIDENT)).FirstOrDefault());
                    }
                }
                // The new off-hire incidents are added in both cases, after the old onboard
                // incident has been handled.
                _linksTab.HazoccExpander.Hazoccs.AddLinkedOffhireIncident(linkedOffhire);
            }
        }

        /// <summary>
        /// The links, tabs and attachments are saved only after the main defect save reports
        /// success. Before that there is no DwoId to attach them to.
        /// </summary>
        private void SharedObject_SaveExecuted(object sender, EventArgs<bool> eventOccurred)
        {
            // A false Data value means the main save failed. In that case none of the dependent
            // saves or the closing steps run.
            if (eventOccurred != null && eventOccurred.Data)
            {
                // The task is not awaited, so the event handler returns at once. Exceptions from
                // the follow-up saves are not observed here.
                var saveLinksTask = SaveOtherModuleAssociationLinksAsync();
            }
        }

        /// <summary>
        /// Order matters: links first, then causation, corrective actions, spares and risk, then
        /// attachments. Only SaveDefectAttachments closes the view or navigates, so it must stay
        /// last.
        /// </summary>
        private async Task SaveOtherModuleAssociationLinksAsync()
        {
            // Only a saved defect has a DwoId. The links tab saves its own associations in that
            // case.
            if (_linksTab != null && SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.DwoId))
            {
                await _linksTab.SaveOtherModuleAssociationLinks();
            }
            else if (_isGuaranteeClaim)
            {
                // Guarantee claims build their off-hire link request here, because no links tab is
                // built for them.
                VesselModuleAssociationRequest linkRequest = new VesselModuleAssociationRequest() { ModuleAssociations = new List<EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail>() };
                if (SharedObject != null)
                {
                    // The currently linked off-hire incident is sent with its own VmaId and
                    // deletion flag, so the service can add, keep or remove it.
                    if (SharedObject.LinkedOffhireIncident != null)
                    {
                        linkRequest.ModuleAssociations.Add(new EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail()
                        {
                            AssociationTypeId = EnumsHelper.GetKeyValue<VesselModuleAssociationType>(VesselModuleAssociationType.GuaranteeClaimOffhire),
                            RelatedTo = EnumsHelper.GetKeyValue<VesselModuleAssociationTable>(VesselModuleAssociationTable.DefectWorkOrder),
                            RelatedId = _defectWorkOrderId,
                            SourceName = EnumsHelper.GetKeyValue<VesselModuleAssociationTable>(VesselModuleAssociationTable.OffHire),
                            VesId = _vesselId,
                            SourceId = SharedObject.LinkedOffhireIncident.Identifier,
                            VmaId = SharedObject.LinkedOffhireIncident.VmaId,
                            IsDeleted = SharedObject.LinkedOffhireIncident.IsDeleted
                        });
                    }
                    // An incident that was unlinked is sent as deleted, with its existing VmaId,
                    // so the stored link is removed.
                    if (SharedObject.OffhireIncidentForDelete != null)
                    {
                        linkRequest.ModuleAssociations.Add(new EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail()
                        {
                            AssociationTypeId = EnumsHelper.GetKeyValue<VesselModuleAssociationType>(VesselModuleAssociationType.GuaranteeClaimOffhire),
                            RelatedTo = EnumsHelper.GetKeyValue<VesselModuleAssociationTable>(VesselModuleAssociationTable.DefectWorkOrder),
                            RelatedId = _defectWorkOrderId,
                            SourceName = EnumsHelper.GetKeyValue<VesselModuleAssociationTable>(VesselModuleAssociationTable.OffHire),
                            VesId = _vesselId,
                            SourceId = SharedObject.OffhireIncidentForDelete.Identifier,
                            VmaId = SharedObject.OffhireIncidentForDelete.VmaId,
                            IsDeleted = true
                        });
                    }
                }

                // The request is sent only when at least one association was collected.
                if (linkRequest.ModuleAssociations != null && linkRequest.ModuleAssociations.Any())
                {
                    UpdateResponse<bool> response = null;
                    AddIsBusy();
                    try
                    {
                        // The call uses the token current at save time, which a later refresh
                        // could cancel.
                        response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(linkRequest, GetCurrentCancellationToken());
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    if (response != null)
                    {
                        // The success alert appears for any non-null response, whatever its
                        // content.
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Links Updated successfully");
                    }
                }
            }
            //Added Code for Causation
            if (_causationTab != null && SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.DwoId))
            {
                // Causation and corrective actions are awaited one after the other, and both need
                // the new DwoId.
                await _causationTab.SaveCausations(SharedObject.DwoId);
            }
            if (_correctiveActionTab != null && SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.DwoId))
            {
                await _correctiveActionTab.SaveCorrectionActionDetails(SharedObject.DwoId);
            }
            //Added Code for Spares
            if (_repairJobDetailsTab != null && SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.DwoId) && (string.IsNullOrWhiteSpace(SharedObject.StatusId) || !SharedObject.StatusId.Equals(EnumsHelper.GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Closed))) && !IsFromUpdateCausationAction)
            {
                // Spares are skipped for Closed defects and in the causation update flow. This
                // call is not awaited here.
                _repairJobDetailsTab.SaveEquipmentComponentSpare(SharedObject.DwoId);
            }
            // The DwoId check reads SharedObject without a null check. This relies on the save
            // having produced SharedObject earlier in the chain.
            if (_riskAndSafetyTab != null && !string.IsNullOrWhiteSpace(SharedObject.DwoId) && (string.IsNullOrWhiteSpace(SharedObject.StatusId) || !SharedObject.StatusId.Equals(EnumsHelper.GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Closed))) && !IsFromUpdateCausationAction)
            {
                // The risk data shares the spares conditions, so a Closed defect or a causation
                // update saves no risk changes.
                await _riskAndSafetyTab.SaveRiskAssessmentAndSafetyPrecautions(SharedObject.DwoId);
            }

            await SaveDefectAttachments();
        }

        /// <summary>
        /// The messages and closing steps below run even when there are no attachments to upload.
        /// </summary>
        private async Task SaveDefectAttachments()
        {
            if (Items != null && Items.Any() && SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.DwoId))
            {
                AddIsBusy();
                try
                {
                    // Files are uploaded against the new DwoId, so this needs the main save to
                    // have succeeded first.
                    await Items.UploadAttachments(_vesselId, SharedObject.DwoId, DocumentCategory.DefectJobOrderAttachments);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // ClearIsBusy is used here, not RemoveIsBusy, so every busy count still
                    // pending from the save chain is reset before the closing steps.
                    ClearIsBusy();
                }
            }

            //updating flag in parent
            Messenger.Default.Send<bool>(true, _parentId);
            // The parent first receives a true flag and then the new DwoId, both on the _parentId
            // token.
            Messenger.Default.Send<string>(SharedObject.DwoId, _parentId);

            if (_associationDetail == null)
            {
                // With an association detail, the link was already written into the entity, and
                // the parent does not receive the full view model.
                Messenger.Default.Send<DefectWorkOrderViewModel>(SharedObject, _parentId);
            }

            if (_isFromBreakInPassage || _isFromPortCallEvent)
            {
                // This replaces any callback that came in with the parameters. After the rating
                // dialog closes, the view moves on to the break-in or port-call window instead of
                // running the caller's action.
                _onVOIRatingSave = new Action(NavigateToBreakInPassage);// here it will be moved to vessel dialog close delegate so that after closing the vessle dialog we can navigate to the break in passage window
            }

            // The defect is re-read from the service only for a new defect opened inside a parent
            // context. A non-null result here is the only way the operational index dialog is
            // shown, and it also decides the navigation below.
            DefectWorkOrder defectDetails = null;
            if (SharedObject != null && _isNewDefect && NavigationContext != null && NavigationContext.ParentNavigationContext != null)
            {
                // The token is recreated because the refresh token may already have been released.
                // The detail fetch must not be cancelled by an earlier load.
                ReleaseCurrentCancelationToken();
                // GetCurrentCancellationToken is read right after the release, so this fetch gets
                // a token that no earlier load holds.
                CancellationToken token = GetCurrentCancellationToken();
                AddIsBusy();
                try
                {
                    // The saved defect is re-read so the dialog works from the stored values, not
                    // from the edited view model.
                    defectDetails = await VMService.DataService.VesselServiceCoreAPI.GetDefectWorkOrderDetail(SharedObject.DwoId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (defectDetails != null)
                {
                    // The dialog gets a new view model built from the re-read defect and the save
                    // callback, which for break-in flows leads to NavigateToBreakInPassage.
                    var param = new CommonViewNavigationParameter()
                    {
                        VesselId = _vesselId,
                        SourcePrimaryKeyId = SharedObject.DwoId,
                        ModuleId = EnumsHelper.GetKeyValue<Framework.Common.Module.ViewModel.Data.Enumerations.VOISource>(Framework.Common.Module.ViewModel.Data.Enumerations.VOISource.DefectManagerActionReport),
                        OnSaveAction = _onVOIRatingSave,
                        TemplateViewModel = new DefectWorkOrderViewModel(defectDetails, NavigationContext, false)
                    };
                    // The dialog opens on the parent navigation context, so it can stay open after
                    // this view closes.
                    VMService.ModuleNavigationService.Common.NavigateVesselOperationalIndexDialogView(NavigationContext.ParentNavigationContext, param);
                }
            }
            // For the break-in and port-call flows, the dialog's save action (set above to
            // NavigateToBreakInPassage) does the navigation once the dialog opens. The direct call
            // here runs only when no dialog was shown, so the navigation happens once on either
            // path.
            if ((_isFromBreakInPassage || _isFromPortCallEvent) && defectDetails == null)
            {
                NavigateToBreakInPassage();
            }
            else if (!_isFromBreakInPassage && !_isFromPortCallEvent)
            {
                // In the ordinary flow the view closes right away, whether or not the dialog was
                // opened.
                CloseAfterSave();
            }
        }


        /// <summary>
        /// The view model is captured before closing, because CloseAfterSave may clean up and null
        /// SharedObject before the message is sent.
        /// </summary>
        private void NavigateToBreakInPassage()
        {
            var defectWorkOrderViewModel = SharedObject;
            CloseAfterSave();
            // The appended "CreateDefect" token keeps this message apart from the plain messages
            // sent on _parentId.
            Messenger.Default.Send<DefectWorkOrderViewModel>(defectWorkOrderViewModel, _parentId + "CreateDefect");
        }

        private void SharedObject_PropertyChanged(object sender, PropertyChangedEventArgs eventOccurred)
        {
            // Any change on the defect can change whether Save is allowed, so the commands are
            // re-evaluated.
            RaiseCommandChanges();
        }

        /// <summary>
        /// No busy count is taken here. A blank component ID skips the request and clears
        /// ComponentDetails below.
        /// </summary>
        private async Task GetComponentDetails(CancellationToken cancelToken)
        {
            ComponentSearchResponse componentDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, cancelToken);
                }

            }
            catch (OperationCanceledException) { }

            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
                if (SharedObject != null)
                {
                    // Name and criticality are copied onto the defect. IsCritical also feeds the
                    // COC applicability check.
                    SharedObject.ComponentName = componentDetail.ComponentName;
                    SharedObject.IsCritical = componentDetail.IsCritical;
                    // The component's system area is used only when the defect has none, so an
                    // explicit system area wins.
                    if (string.IsNullOrWhiteSpace(SharedObject.PgrId))
                    {
                        SharedObject.PgrId = componentDetail.SystemAreaId;
                    }
                }
            }
            else
            {
                ComponentDetails = null;
            }
        }

        /// <summary>
        /// With a component, the hierarchy is built from that component alone. Otherwise it is
        /// built from the system area and the parent component. The result is sorted by descending
        /// Index.
        /// </summary>
        private async Task GetSystemAreaPath(CancellationToken token)
        {
            List<ComponentHierarchyResponse> componentHierarchy = null;
            string systemAreaId = null;
            string componentId;
            // A component alone identifies its place in the tree. Without one, the system area and
            // the parent component are sent instead.
            if (!string.IsNullOrWhiteSpace(_componentId))
            {
                componentId = _componentId;
            }
            else
            {
                systemAreaId = _systemAreaId;
                componentId = _parentComponentId;
            }
            AddIsBusy();
            try
            {
                componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(
                    new GetComponentHierarchyRequest()
                    {
                        VesselId = _vesselId,
                        ComponentId = componentId,
                        SystemAreaId = systemAreaId
                    }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                // Each returned row is wrapped in a view model before sorting.
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                // Sorting by descending Index reverses the service's numbering. For example, rows
                // with Index 0, 1 and 2 are listed as 2, 1, 0.
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
        }

        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created only once and then reused.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            // The busy count covers only the detail refresh of the header.
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Save is enabled when any tab, the navigation context or the defect itself is dirty.
        /// </summary>
        private bool CanSave()
        {
            // The checks stop at the first dirty source, in the order tabs, navigation context,
            // then the defect itself.
            bool isSaveEnabled = false;

            if (TabItems != null)
            {
                foreach (var tabItem in TabItems)
                {
                    if (tabItem.IsDirty)
                    {
                        isSaveEnabled = true;
                        break;
                    }
                }
            }

            if (!isSaveEnabled && NavigationContext != null)
            {
                isSaveEnabled = NavigationContext.IsDirty;
            }

            if (SharedObject != null && !isSaveEnabled)
            {
                isSaveEnabled = SharedObject.IsDirty;
            }

            return isSaveEnabled;
        }

        /// <summary>
        /// Each tab pushes its edits into the shared defect before validation. The COC and risk
        /// tabs are left out of the validation pass, and every other tab is validated so that all
        /// errors show at once.
        /// </summary>
        private void Save()
        {
            // Nothing is saved unless the defect has an entity and at least one tab exists.
            if (SharedObject != null && SharedObject.Entity != null && TabItems != null && TabItems.Any())
            {
                // The loop runs over a copy, so tab code cannot disturb it by changing TabItems
                // during SetSaveData.
                var otherTabItems = TabItems.ToList();
                foreach (TabItemViewModel tabItem in otherTabItems)
                {
                    // Only these exact tab types push data. Other tabs either edit SharedObject
                    // directly or save later in the follow-up chain.
                    if (tabItem != null && tabItem.GetType() == typeof(RepairJobDetailsTabViewModel))
                    {
                        RepairJobDetailsTabViewModel repairJodDetailsTab = tabItem as RepairJobDetailsTabViewModel;
                        if (repairJodDetailsTab != null)
                        {
                            repairJodDetailsTab.SetSaveData();
                        }
                    }

                    if (tabItem != null && tabItem.GetType() == typeof(SpecificationTabViewModel))
                    {
                        SpecificationTabViewModel specificationJobDetailsTab = tabItem as SpecificationTabViewModel;
                        if (specificationJobDetailsTab != null)
                        {
                            specificationJobDetailsTab.SetSaveData();
                        }
                    }

                    if (tabItem != null && tabItem.GetType() == typeof(RequisitionsTabViewModel))
                    {
                        RequisitionsTabViewModel requisitionTab = tabItem as RequisitionsTabViewModel;
                        if (requisitionTab != null)
                        {
                            requisitionTab.SetSaveData();
                        }
                    }

                    if (tabItem != null && tabItem.GetType() == typeof(DefectLinkTabViewModel))
                    {
                        DefectLinkTabViewModel linksTab = tabItem as DefectLinkTabViewModel;
                        if (linksTab != null)
                        {
                            linksTab.SetSaveData();
                        }
                    }
                    if (tabItem != null && tabItem.GetType() == typeof(DefectAdditionalJobTabViewModel))
                    {
                        var defectAdditionalJobTabViewModel = tabItem as DefectAdditionalJobTabViewModel;
                        if (defectAdditionalJobTabViewModel != null)
                        {
                            defectAdditionalJobTabViewModel.SetSaveData();
                        }
                    }
                }

                // The causation tab's investigation text is copied from its findings sub tab into
                // the defect before saving.
                if (SharedObject != null && _causationTab != null && _causationTab.TabItems != null && _causationTab.TabItems.Any())
                {
                    _causationTab.TabItems.ForEach(tabItem =>
                    {
                        InvestigationFindingsSubTabViewModel investigationFindingsTab = tabItem as InvestigationFindingsSubTabViewModel;
                        if (investigationFindingsTab != null)
                        {
                            SharedObject.InvestigationAnalysis = investigationFindingsTab.InvestigationAnalysis;
                            SharedObject.InvestigationConclusion = investigationFindingsTab.InvestigationConclusion;
                        }
                    });
                }

                // The association detail from the parameters rides along with the defect save.
                if (SharedObject != null && _associationDetail != null && SharedObject.Entity != null)
                {
                    SharedObject.Entity.DefectMapping = _associationDetail;
                }
                var isValid = true;

                foreach (TabItemViewModel tabItem in TabItems)
                {
                    if (tabItem.GetType() == typeof(UpdateCOCDetailsTabViewModel) || tabItem.GetType() == typeof(RiskAssessmentTabViewModel))
                    {
                        continue;
                    }
                    isValid = tabItem.Validate() & isValid;
                }
                // SharedObject.Validate runs even when a tab failed, so its errors are shown too.
                if (SharedObject.Validate() & isValid)
                {
                    // The approval alert does not block the save. The save starts right after it.
                    if (SharedObject.IsRegulatoryAuthority)
                    {
                        // The alert names the component when one is set, and otherwise the system
                        // area.
                        var defectSetName = $"This defect created for {(!string.IsNullOrWhiteSpace(SharedObject.ComponentName) ? SharedObject.ComponentName : SharedObject.SystemAreaName)} may require class/flag approval. Work on this defect cannot be reported until clarification on approval is provided by the office.";
                        VMService.DialogService.Alert(defectSetName);
                    }
                    // The task is not awaited. The follow-up saves start from the SaveExecuted
                    // event.
                    var doc = SaveAsync();
                }
            }

        }

        /// <summary>
        /// The busy count wraps the main save. The dependent saves start separately, from
        /// SaveExecuted.
        /// </summary>
        private async Task SaveAsync()
        {
            AddIsBusy();
            if (!string.IsNullOrWhiteSpace(_findingsId))
            {
                // A blank findings ID leaves any existing InspectionFindingId on the defect.
                SharedObject.InspectionFindingId = _findingsId;
            }
            await SharedObject.Save();
            RemoveIsBusy();
        }

        /// <summary>
        /// Returns true only when the service reports Result true. A blank DwoId or VesId, a null
        /// result or a cancellation all return false.
        /// </summary>
        public async Task<bool> SaveDefectInvestigationFinding()
        {
            bool res = false;
            if (!string.IsNullOrWhiteSpace(SharedObject.DwoId) && !string.IsNullOrWhiteSpace(SharedObject.VesId))
            {
                var request = new DefectInvestigationFinding()
                {
                    DwoId = SharedObject.DwoId,
                    VesId = SharedObject.VesId,
                    InvestigationAnalysis = SharedObject.InvestigationAnalysis,
                    InvestigationConclusion = SharedObject.InvestigationConclusion
                };
                AddIsBusy();
                try
                {
                    // The request carries only the two investigation texts, keyed by defect and
                    // vessel.
                    var result = await VMService.DataService.VesselServiceCoreAPI.SaveDefectInvestigationFinding(request, GetCurrentCancellationToken());

                    if (result != null && result.Result == true)
                    {
                        res = true;
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

            }
            return res;
        }


        #region Initialize Tabs

        /// <summary>
        /// Which tabs are built depends on the mode. In view mode, closed or completed defects get
        /// the report tab and the purchase basket button, and reopen or causation flows keep the
        /// repair tab editable for impact details only. Guarantee claims get no risk, additional
        /// job, causation, corrective action or links tabs.
        /// </summary>
        private void InitialiseAddDefectTabs()
        {
            // The old tabs are cleaned up before the new set is built, so they do not keep their
            // bindings.
            if (TabItems != null && TabItems.Any())
            {

                TabItems.Cleanup();
                TabItems = null;
            }
            // Stays true unless a viewed defect is Completed or Closed. It is used only by the
            // view-only repair tab.
            var repairJobDetailsEditMode = true;
            TabItems = new TabCollectionViewModel(NavigationContext);

            // _currentUser must already be loaded. If GetCurrentUser was cancelled, this line
            // throws.
            _repairJobDetailsTab = new RepairJobDetailsTabViewModel(NavigationContext, _vesselId, _vesselName, SharedObject, RaiseCommandChanges, _currentUser.UserId, _currentUser.UserDisplayName, _isGuaranteeClaim)
            {
                OnOffhireNotRequired = RemoveOffhireIncidentFromLinksTab
            };

            // View mode is read from the defect, which RefreshAsync set from the parameters.
            if (SharedObject != null && SharedObject.IsViewMode)
            {
                if (SharedObject.StatusId == (EnumsHelper.GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Completed)) || SharedObject.StatusId == (EnumsHelper.GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Closed)))
                {
                    repairJobDetailsEditMode = false;
                    _isAddtoPurchBasketButtonVisible = true;
                    RaisePropertyChanged(() => IsAddtoPurchBasketButtonVisible);
                    // Completed and closed defects show the work order report tab, which holds the
                    // spare parts that the basket command reads.
                    TabItems.Add(new DefectReportWorkOrderTabViewModel(NavigationContext, false, true, _vesselId, SharedObject.DwoId, _canAddAttachmentInViewMode, RaiseCommandChanges));
                }
                // A reopened defect shows the reopen section even when opened only for viewing.
                if (SharedObject.StatusId == (EnumsHelper.GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Reopened)))
                {
                    _repairJobDetailsTab.IsReopenSectionVisible = true;
                }

                // The reopen and causation update flows use the editable repair tab, limited to
                // impact details. A plain view uses the read-only variant.
                if ((_isFromUpdateCausationAction || _isFromReopenDefect) || _isEditReopenedDefect)
                {
                    _repairJobDetailsTab.IsOnlyImpactDetailsEditable = true;
                    if (_isFromReopenDefect || _isEditReopenedDefect)
                    {
                        _isAddtoPurchBasketButtonVisible = true;
                        RaisePropertyChanged(() => IsAddtoPurchBasketButtonVisible);
                        _repairJobDetailsTab.IsReopenSectionVisible = true;
                        if (_isFromReopenDefect)
                        {
                            // The reopen stamp is taken from the current user's primary role, so
                            // that role must be set for this user.
                            SharedObject.ReopenedByUserId = _currentUser.UserId;
                            SharedObject.ReopenedByName = _currentUser.UserDisplayName;
                            SharedObject.ReopenedByRoleId = _currentUser.PrimaryRole.RoleId;
                            SharedObject.ReopenedByRole = _currentUser.PrimaryRole.RoleDescription;
                            SharedObject.ReopenedDate = DateTime.Now;
                        }
                    }
                    TabItems.Add(_repairJobDetailsTab);
                }
                else
                {
                    // The view-only repair tab takes the edit flag computed above, so completed
                    // and closed defects open fully read-only.
                    TabItems.Add(new RepairJobDetailsViewOnlyViewModel(NavigationContext, _vesselId, _vesselName, SharedObject, _currentUser.UserId, _currentUser.UserDisplayName, _isGuaranteeClaim, repairJobDetailsEditMode));
                }
                // In view mode the specification tab is read-only but still shares the attachment
                // collection.
                TabItems.Add(new SpecificationTabViewOnlyViewModel(NavigationContext, SharedObject, Items));
            }
            else if (_isFromInspectionDetails)
            {
                // The inspection flow uses the editable tabs, with the repair tab marked as coming
                // from an inspection.
                _repairJobDetailsTab.IsFromInspectionDetail = true;
                TabItems.Add(_repairJobDetailsTab);
                TabItems.Add(new SpecificationTabViewModel(NavigationContext, SharedObject, Items, RaiseCommandChanges));
            }
            else
            {
                TabItems.Add(_repairJobDetailsTab);
                TabItems.Add(new SpecificationTabViewModel(NavigationContext, SharedObject, Items, RaiseCommandChanges));
            }

            if (!_isGuaranteeClaim)
            {
                // The risk tab is read-only in view mode unless the defect is being reopened. The
                // defect's status is passed on as well.
                _riskAndSafetyTab = new RiskAssessmentTabViewModel(NavigationContext, _vesselId, _defectWorkOrderId, _isViewMode && !IsFromReopenDefect, _isRiskAssessmentTabSelected, SharedObject.StatusId)
                {
                    ExternalChanges = UpdateRiskAndSafetyHeader
                };
                TabItems.Add(_riskAndSafetyTab);
            }


            if (_isCOCApplicable)
            {
                // The COC tab gets the details loaded during refresh, which may be null if that
                // fetch returned nothing.
                TabItems.Add(new UpdateCOCDetailsTabViewModel(NavigationContext, _vesselId, _vesselName, SharedObject, _defectCOCDetails, RaiseCommandChanges, _currentUser.UserId, _currentUser.UserDisplayName, false, true, false));
            }

            if (!_isGuaranteeClaim)
            {
                // The additional job tab is shown for defects with no status, with Open status, or
                // with Deleted status.
                if (!(!string.IsNullOrWhiteSpace(SharedObject.StatusId) && SharedObject.StatusId != EnumsHelper.GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Open)) ||
                SharedObject.StatusId == EnumsHelper.GetKeyValue<DefectWorkOrderStatus>(DefectWorkOrderStatus.Deleted))
                {
                    // For example, a blank StatusId makes the inner test false, so the tab is
                    // shown. A Closed status makes it true, and the tab is hidden unless the
                    // status is Deleted.
                    TabItems.Add(new DefectAdditionalJobTabViewModel(NavigationContext, _vesselId, _vesselName, SharedObject, RaiseCommandChanges));
                }

                // The causation tab needs both the global setting and the permission from the
                // module's security key.
                if (_isEnableDefectCausationTab && VMService.ModuleService.GetSecurityKey("DefectManager", "B4872B05-AF12-42F2-B9F8-BB88FA631382").Permission)
                {
                    // The causation tab is read-only in view mode unless the update causation,
                    // reopen or edit-reopened flow is active. Its investigation texts come from
                    // the loaded defect.
                    _causationTab = new CausationTabViewModel(NavigationContext, SharedObject.DwoId, SharedObject.VesId, _isViewMode && !IsFromUpdateCausationAction && !IsFromReopenDefect && !IsEditReopenedDefect, RaiseCommandChanges, false);
                    _causationTab.InitialiseInvFindingsComments(SharedObject.InvestigationAnalysis, SharedObject.InvestigationConclusion);
                    TabItems.Add(_causationTab);
                }

                // Changes in corrective actions update the links tab count through
                // UpdateLinksTabCount.
                _correctiveActionTab = new DefectCorrectiveActionTabViewModel(NavigationContext, SharedObject, _vesselId, _defectWorkOrderId, RaiseCommandChanges, _isSelectedCorrectiveActionTab, _systemAreaId, _parentComponentId, UpdateLinksTabCount, _isViewMode && !IsFromUpdateCausationAction && !IsFromReopenDefect && !IsEditReopenedDefect);
                TabItems.Add(_correctiveActionTab);

                // The links tab can jump to a corrective action through SelectCorrectiveActionsTab
                // and reload lookups through SharedObject.InitialiseLookup.
                _linksTab = new DefectLinkTabViewModel(NavigationContext, _vesselId, _vesselName, SharedObject, RaiseCommandChanges, _parentComponentId, _systemAreaId, SelectCorrectiveActionsTab, SharedObject.InitialiseLookup);
                TabItems.Add(_linksTab);
            }

            // The attachments tab uses the same read-only rule as the causation tab, applied to
            // the defect's view mode.
            TabItems.Add(new DefectAttachmentsTabViewModel(NavigationContext, _vesselId, _defectWorkOrderId, Items, RaiseCommandChanges, SharedObject.IsViewMode && !IsFromUpdateCausationAction && !IsFromReopenDefect && !IsEditReopenedDefect));

            // Chat is added only for a saved defect with a vessel name and the matching
            // permission.
            var vChatTab = GetVChatTab();
            if (vChatTab != null)
            {
                TabItems.Add(vChatTab);
            }

            // Only a saved defect has an audit history, so new defects get no audit tab.
            if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
            {
                TabItems.Add(new DefectAuditLogTabViewModel(NavigationContext, SharedObject.DwoId));
            }

            // The insurance and COC callbacks are wired only when the links tab exists, which
            // means never for guarantee claims.
            if (_repairJobDetailsTab != null && _linksTab != null)
            {
                SharedObject.OnInsuranceClaimChanged = _linksTab.OnInsuranceClaimChanged;
                SharedObject.OnCocApprovalRequiredChanged = _linksTab.OnCocApprovalChanged;
            }
        }

        /// <summary>
        /// A vessel-side view gets the vessel chat variant, and every other view gets the general
        /// one.
        /// </summary>
        private TabItemViewModel GetVChatTab()
        {
            if (_sharedObject != null && !string.IsNullOrWhiteSpace(_sharedObject.DwoId) &&
                !string.IsNullOrWhiteSpace(_vesselName) && VMService.ModuleService.GetSecurityKey("DefectManager", "77797FF9-FC29-4BE8-BB70-4DCDA9414443").Permission)
            {
                if (IsVesselView)
                {
                    return new DefectManagerVesselVChatTabViewModel(NavigationContext, _sharedObject, _vesselName);
                }
                return new DefectManagerVChatTabViewModel(NavigationContext, _sharedObject, _vesselName);
            }
            return null;
        }

        /// <summary>
        /// The header's max count is read from the first character of MaxRiskFactorDesc. For
        /// example, "3 High" gives 3, and an empty value gives 0.
        /// </summary>
        private void UpdateRiskAndSafetyHeader()
        {
            if (_riskAndSafetyTab != null && RiskAndSafetyHeader != null)
            {
                if (_riskAndSafetyTab.HseTab != null && _riskAndSafetyTab.HseTab.RiskAssessment != null && !string.IsNullOrWhiteSpace(_riskAndSafetyTab.HseTab.RiskAssessment.RiskDesription))
                {
                    // The header description comes from the HSE tab's risk text, while MaxCount is
                    // taken from the header's own description below.
                    _maxRiskDesc = _riskAndSafetyTab.HseTab.RiskAssessment.RiskDesription;
                    RiskAndSafetyHeader.RiskColor = _riskAndSafetyTab.HseTab.RiskAssessment.RiskColor;
                    RiskAndSafetyHeader.MaxCount = !string.IsNullOrWhiteSpace(RiskAndSafetyHeader.MaxRiskFactorDesc) ? Convert.ToInt32(RiskAndSafetyHeader.MaxRiskFactorDesc.Substring(0,1)) : 0;
                    RaisePropertyChanged(() => MaxRiskDesc);
                }
                if (_riskAndSafetyTab.SafetyPrecautionsTab != null && _riskAndSafetyTab.SafetyPrecautionsTab.SafetyPrecaution != null)
                {
                    // The count shown in the header follows the selection in the safety
                    // precautions sub tab.
                    _safetyPrecautionCount = _riskAndSafetyTab.SafetyPrecautionsTab.SafetyPrecaution.SelectedSafetyPrecautionsCount;
                    RaisePropertyChanged(() => SafetyPrecautionCount);
                }
            }
            // Commands are re-evaluated even when no risk tab or header exists.
            RaiseCommandChanges();
        }

        /// <summary>
        /// When off-hire is switched off, the onboard-incident link is removed in the same way as
        /// in RefreshLinksTabForOffhireLink, and the link count is recalculated.
        /// </summary>
        private void RemoveOffhireIncidentFromLinksTab()
        {
            // This runs only when the repair tab reports that off-hire is no longer required and
            // an onboard incident is linked.
            if (_repairJobDetailsTab != null && !_repairJobDetailsTab.IsOffHireRequired && _linksTab != null && _linksTab.HazoccExpander != null && _linksTab.HazoccExpander.Hazoccs != null && _linksTab.HazoccExpander.Hazoccs.Any(x => x.CategoryId == EnumsHelper.GetKeyValue<HazOccReportCodes>(HazOccReportCodes.ONBOARDINCIDENT)))
            {
                if (!string.IsNullOrWhiteSpace(_defectWorkOrderId) && !string.IsNullOrWhiteSpace(_linksTab.HazoccExpander.Hazoccs.FirstOrDefault(x => x.CategoryId == EnumsHelper.GetKeyValue<HazOccReportCodes>(HazOccReportCodes.ONBOARDINCIDENT)).VmaId))
                {
                    _linksTab.HazoccExpander.Hazoccs.FirstOrDefault(x => x.CategoryId == EnumsHelper.GetKeyValue<HazOccReportCodes>(HazOccReportCodes.ONBOARDINCIDENT)).IsDeleted = true;
                }
                else
                {
                    _linksTab.HazoccExpander.Hazoccs.Remove(_linksTab.HazoccExpander.Hazoccs.Where(x => x.CategoryId == EnumsHelper.GetKeyValue<HazOccReportCodes>(HazOccReportCodes.ONBOARDINCIDENT)).FirstOrDefault());
                }
                // The linked count is recalculated here, because an incident may have been removed
                // or marked deleted.
                _linksTab.HazoccExpander.Hazoccs.SetLinkedHazoccCount();
            }

        }

        /// <summary>
        /// The "ChangedSystemArea" message must carry a "ComponentTreeResponse" entry. Otherwise
        /// the indexer throws.
        /// </summary>
        private void ChangeSystemArea(Dictionary<string, object> parameter)
        {
            // A null message does nothing. The header refresh below is started but not awaited.
            if (parameter != null)
            {
                _selectedTreeComponent = parameter["ComponentTreeResponse"] as ComponentCategoryTreeResponseViewModel;
                var doc = RefreshHeaderDetail(_selectedTreeComponent);
            }
        }

        #endregion

        #region Helper methods
        /// <summary>
        /// Any running load is cancelled before the new component and system area are applied. The
        /// defect's IDs are updated only after both lookups finish.
        /// </summary>
        private async Task RefreshHeaderDetail(ComponentCategoryTreeResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                // The tree node's CategoryId is used as the system area ID, and its component and
                // parent component replace the current ones.
                _componentId = selectedItem.ComponentId;
                _systemAreaId = selectedItem.CategoryId;
                _parentComponentId = selectedItem.ParentComponentId;

                // The path and component lookups run in parallel under the new token.
                await Task.WhenAll(GetSystemAreaPath(token), GetComponentDetails(token));
                if (SharedObject != null)
                {
                    SharedObject.PgrId = _systemAreaId;
                    SharedObject.PtrId = _componentId;
                }
            }
        }

        /// <summary>
        /// The token is not passed to the session call. If the call is cancelled or fails,
        /// _currentUser keeps its earlier value.
        /// </summary>
        private async Task GetCurrentUser(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                _currentUser = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion
        #region Add To Purchase Basket
        /// <summary>
        /// Returns true as soon as any report sub tab holds a part marked for reorder.
        /// </summary>
        private bool CanAddToPurchaseBasket()
        {
            if (TabItems != null && TabItems.Any())
            {
                foreach (var tab in TabItems)
                {
                    if (tab.GetType() == typeof(DefectReportWorkOrderTabViewModel))
                    {
                        var workOrderTab = (DefectReportWorkOrderTabViewModel)tab;
                        if (workOrderTab != null && workOrderTab.Items != null && workOrderTab.Items.Any())
                        {
                            foreach (var defectReportTab in workOrderTab.Items)
                            {
                                if (defectReportTab.GetType() == typeof(DefectReportDetailsSubTabViewModel))
                                {
                                    var defectReportTabItem = (DefectReportDetailsSubTabViewModel)defectReportTab;
                                    if (defectReportTabItem != null && defectReportTabItem.PartsUsed != null && defectReportTabItem.PartsUsed.Any(x => x.IsMarkedForReorder == true))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }

                    }
                }
            }
            return false;

        }
        /// <summary>
        /// Each report sub tab with marked parts runs the full validation and then starts its own
        /// basket request, which is not awaited.
        /// </summary>
        private void AddToPurchaseBasket()
        {
            if (TabItems != null && TabItems.Any())
            {
                foreach (var tab in TabItems)
                {
                    if (tab.GetType() == typeof(DefectReportWorkOrderTabViewModel))
                    {
                        var workOrderTab = (DefectReportWorkOrderTabViewModel)tab;
                        if (workOrderTab != null && workOrderTab.Items != null && workOrderTab.Items.Any())
                        {
                            foreach (var defectReportTab in workOrderTab.Items)
                            {
                                if (defectReportTab.GetType() == typeof(DefectReportDetailsSubTabViewModel))
                                {
                                    var defectReportTabItem = (DefectReportDetailsSubTabViewModel)defectReportTab;
                                    if (defectReportTabItem != null && defectReportTabItem.PartsUsed != null && defectReportTabItem.PartsUsed.Any(x => x.IsMarkedForReorder == true))
                                    {
                                        if (Validate())
                                        {
                                            var doc = AddToPurchaseBasketAsync(TransformSparePart(defectReportTabItem.PartsUsed.Where(x => x.IsMarkedForReorder == true).Select(x => x.Entity).ToList()));
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Each used part becomes a spare request line with its component, the VivId, the reorder
        /// quantity and the remark.
        /// </summary>
        private List<SearchSparePartResponse> TransformSparePart(List<DefectReportWorkOrderPartsUsed> partList)
        {
            List<SearchSparePartResponse> sparesrequest = new List<SearchSparePartResponse>();
            partList.ForEach(x =>
            {
                sparesrequest.Add(new SearchSparePartResponse()
                {
                    PtrId = x.ComponentId,
                    VivId = x.VivId,
                    RequestedQuantity = x.ReorderQuantity,
                    Remark = x.Remarks
                });
            });
            return sparesrequest;
        }

        /// <summary>
        /// Only parts with a requested quantity above zero are sent. The view closes only when the
        /// service reports success.
        /// </summary>
        private async Task AddToPurchaseBasketAsync(List<SearchSparePartResponse> partList)
        {
            // A null list returns before the busy count is taken, so nothing needs balancing.
            if (partList == null)
            {
                return;
            }
            AddIsBusy();
            // For example, requested quantities of 2, 0 and 5 send two spares. A zero or negative
            // quantity is dropped.
            List<SearchSparePartResponse> sparesList = partList.Where(spare => spare.RequestedQuantity > 0).ToList();

            var request = new SparePurchaseBasketRequest()
            {
                VesselId = _vesselId,
                MlaIdSource = EnumsHelper.GetKeyValue<PurchaseBasketSource>(PurchaseBasketSource.RepairReport),
                SpareParts = sparesList
            };
            UpdateResponse<bool> response = null;
            // Any load still running is cancelled before the basket request starts.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.SaveSparePurchaseBasket(request, false, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A failed or cancelled request leaves the view open without a message.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Spares added to Purchase Basket successfully.");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Always allowed. Whether spares are sent is decided inside the command.
        /// </summary>
        private bool CanAddtoPurchaseBasketAndClose()
        {
            return true;
        }

        /// <summary>
        /// Confirm sends marked spares to the basket, Decline closes without sending them, and
        /// dismissing the dialog does nothing. The check is repeated inside the callback because
        /// the tabs may have changed while the dialog was open.
        /// </summary>
        private void AddtoPurchaseBasketAndClose()
        {

            // With nothing marked for reorder, the view closes through Close instead of
            // CloseAfterSave.
            if (CanAddToPurchaseBasket())
            {
                VMService.DialogService.Confirm("If any spares are marked for order it will go in purchase basket", (confirmed) =>
                {
                    if (confirmed.HasValue && confirmed.Value)
                    {
                        if (CanAddToPurchaseBasket())
                        {
                            AddToPurchaseBasket();
                        }
                    }
                    else if (confirmed.HasValue && !confirmed.Value)
                    {
                        CloseAfterSave();
                    }
                });
            }
            else
            {
                Close();
            }

        }
        #endregion

        #region System Area Attributes
        /// <summary>
        /// COC applies when the system area requires it or the component is critical. The component
        /// check depends on GetComponentDetails having finished first.
        /// </summary>
        private async Task GetSystemAreaAttributeDetailsAsync(CancellationToken cancelToken)
        {
            // A blank system area skips the request, and the flags below then use whatever
            // attribute details were loaded before.
            try
            {
                if (!string.IsNullOrWhiteSpace(_systemAreaId))
                {
                    _systemAreaAttributeDetails = await VMService.DataService.VesselPMSService.GetSystemAreaAttributeDetails(_systemAreaId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            if (SharedObject != null)
            {
                // For example, a system area that does not require COC with a critical component
                // still gives true. Missing attributes with a non-critical component give false.
                SharedObject.IsCocApplicableForDefect = (_systemAreaAttributeDetails != null && _systemAreaAttributeDetails.IsCOCRequired == true) || (ComponentDetails != null && ComponentDetails.IsCritical == true);
                // The system area name is cleared when no attribute details are held.
                SharedObject.SystemAreaName = _systemAreaAttributeDetails != null ? _systemAreaAttributeDetails.Name : null;
            }
        }

        #endregion

        #region Update Links tab Details
        /// <summary>
        /// The corrective action tab calls this so the links tab count stays in step with its
        /// corrective action links.
        /// </summary>
        private void UpdateLinksTabCount()
        {
            if (_linksTab != null)
            {
                _linksTab.UpdateCorrectiveActionLinksCount();
            }
        }

        /// <summary>
        /// The corrective action tab is selected first. The row is then chosen by matching its
        /// RowIdentifier to the given id through object.Equals.
        /// </summary>
        private void SelectCorrectiveActionsTab(Guid id)
        {
            if (_correctiveActionTab != null)
            {
                _correctiveActionTab.IsSelected = true;
                if (_sharedObject != null && _sharedObject.MarineCorrectiveActionDetails != null && _sharedObject.MarineCorrectiveActionDetails.Any(a => object.Equals(a.RowIdentifier, id)))
                {
                    _sharedObject.MarineCorrectiveActionDetails.SelectedItem = _sharedObject.MarineCorrectiveActionDetails.FirstOrDefault(a => object.Equals(a.RowIdentifier, id));
                }
            }
        }
        #endregion

        /// <summary>
        /// The messenger registration is removed first, so no system area change can arrive during
        /// teardown. Event handlers are detached before SharedObject is cleaned up.
        /// </summary>
        public override void Cleanup()
        {
            // The unregister uses the same token and handler as the constructor's registration.
            Messenger.Default.Unregister<Dictionary<string, object>>(this, "ChangedSystemArea", ChangeSystemArea);

            // The attachment collection is created once per instance, so it is released here.
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }
            if (ComponentDetails != null)
            {
                ComponentDetails.Cleanup();
                ComponentDetails = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            // Both handlers are removed before Cleanup so that the defect's teardown cannot call
            // back into this view.
            if (SharedObject != null)
            {
                SharedObject.SaveExecuted -= SharedObject_SaveExecuted;
                SharedObject.PropertyChanged -= SharedObject_PropertyChanged;
                SharedObject.Cleanup();
                SharedObject = null;
            }
            if (TabItems != null)
            {
                //Clear all the dirty flag bindings for child tabs.
                TabItems.Cleanup();
                // Dirty flags are cleared after TabItems.Cleanup, on the same tab objects, before
                // the collection is dropped.
                TabItems.ToList().ForEach(x => x.ClearIsDirty());
                TabItems = null;
            }
            // Nulling the command fields means a later read of the command properties builds new
            // commands.
            if (_saveCommand != null)
            {
                _saveCommand = null;
            }
            if (_documents != null)
            {
                _documents.Clear();
                _documents = null;
            }
            if (_currentUser != null)
            {
                _currentUser = null;
            }

            if (_selectedTreeComponent != null)
            {
                _selectedTreeComponent.Cleanup();
                _selectedTreeComponent = null;
            }

            if (_navigateComponentDetailCommand != null)
            {
                _navigateComponentDetailCommand = null;
            }

            if (ComponentHierarchy != null)
            {
                // Each hierarchy item is cleaned up before the list is emptied and dropped.
                ComponentHierarchy.ForEach(x => x.Cleanup());
                ComponentHierarchy.Clear();
                ComponentHierarchy = null;
            }

            if (_addtoPurchaseBasketAndCloseCommand != null)
            {
                _addtoPurchaseBasketAndCloseCommand = null;
            }

            if (_riskAndSafetyHeader != null)
            {
                _riskAndSafetyHeader.Cleanup();
                _riskAndSafetyHeader = null;
            }
            if (_portCallHeader != null)
            {
                _portCallHeader.Cleanup();
                _portCallHeader = null;
            }
            // The rating callback can point back to this view through NavigateToBreakInPassage, so
            // it is cleared before the base cleanup.
            _onVOIRatingSave = null;

            // The base cleanup runs last, after all the state owned by this view has been
            // released.
            base.Cleanup();
        }
        #endregion
    }
}
