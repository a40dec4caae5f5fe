/*
 * Drives the dialog that updates a defect work order's class/flag (COC) status. RefreshAsync reads
 * a dictionary of navigation parameters into private fields and loads the work order and its COC
 * record in parallel. It creates placeholder COC details and an attachment collection when none
 * exist, then loads vessel, component, hierarchy and user data before rebuilding the tabs. The COC
 * tab shares SharedObject and DefectCOCDetails with the dialog. Save validates and saves
 * DefectCOCDetails; a successful SaveExecuted event then uploads COC attachments, sends messenger
 * notifications and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model.Documents;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Documents;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.UpdateCOC
{
    /// <summary>
    /// Module Name : Framework
    /// Description : View Model for the Update Defect COC Dialog View
    /// </summary>
    public class UpdateCOCDetailsDialogViewModel : BaseNavigationViewModel
    {
        #region Variables and Fields
        /// <summary>
        /// Callback parameters
        /// </summary>
        private System.Action<object> _onSaveAction;

        /// <summary>
        /// Update COC details tab
        /// </summary>
        private UpdateCOCDetailsTabViewModel _updateCOCTab;

        /// <summary>
        /// VesselId
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Vessel Name
        /// </summary>
        private string _vesselName;

        /// <summary>
        /// Defect WorkOrder Id
        /// </summary>
        private string _defectWorkOrderId;

        /// <summary>
        /// Defect COc Id
        /// </summary>
        private string _dwcId;

        /// <summary>
        /// Findings Id
        /// </summary>
        private string _findingsId;

        /// <summary>
        /// System Area Id
        /// </summary>
        private string _systemAreaId;

        /// <summary>
        /// Whether navigated from inspection details
        /// </summary>
        private bool _isFromInspectionDetails;

        /// <summary>
        /// Component Id Value
        /// </summary>
        private string _componentId;

        /// <summary>
        /// Documents List
        /// </summary>
        private List<DefectDocument> _documents;

        /// <summary>
        /// Damage Form Label
        /// </summary>
        private string _damageFormLabel;

        /// <summary>
        /// ParentComponentId value
        /// </summary>
        private string _parentComponentId;

        /// <summary>
        /// Current User
        /// </summary>
        private User _currentUser;

        /// <summary>
        /// is GuaranteeClaims
        /// </summary>
        private bool _isGuaranteeClaim;

        /// <summary>
        /// Component association to be added
        /// </summary>
        private VesModuleAssociationDetail _associationDetail;

        /// <summary>
        /// Details of Defect to be added from dashboard
        /// </summary>
        private AddDefectNavigationViewParameters _defectParameters;

        /// <summary>
        /// Get or Set Selected Tree Component
        /// </summary>
        private EvraTo.Framework.Common.Module.ViewModelBase.ComponentCategoryTreeResponseViewModel _selectedTreeComponent;

        /// <summary>
        /// Get or Set Is View Mode
        /// </summary>
        private bool _isViewMode;

        /// <summary>
        /// Get or Set Can Add Attachment In View Mode
        /// </summary>
        private bool _canAddAttachmentInViewMode;

        /// <summary>
        /// Get or Set Parent Id
        /// </summary>
        private string _parentId;

        /// <summary>
        /// ImrId
        /// </summary>
        private string _imrId;

        /// <summary>
        /// Holds the COC status
        /// </summary>
        private string _cocStatus;

        /// <summary>
        /// Holds the Flag status
        /// </summary>
        private string _flagStatus;

        /// <summary>
        /// Whether navigated from break in passage
        /// </summary>
        private bool _isFromBreakInPassage;

        /// <summary>
        /// Vessel header detail
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        /// <summary>
        /// Shared object
        /// </summary>
        private DefectWorkOrderViewModel _sharedObject;

        /// <summary>
        /// Tab items
        /// </summary>
        private TabCollectionViewModel _tabItems;

        /// <summary>
        /// System area path
        /// </summary>
        private string _systemAreaPath;

        /// <summary>
        /// Component details
        /// </summary>
        private ComponentSearchResponseViewModel _componentDetails;

        /// <summary>
        /// Document items
        /// </summary>
        private DocumentDetailCollectionViewModel _items;

        /// <summary>
        /// Component hierarchy
        /// </summary>
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;

        /// <summary>
        /// Defect COC details
        /// </summary>
        private UpdateDefectCOCDetailsResponseViewModel _defectCOCDetails;

        /// <summary>
        /// Guidance document detail
        /// </summary>
        private GuidanceDocumentDetailViewModel _guidanceDocumentDetail;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the VesselHeaderDetail.
        /// </summary>
        /// <value>
        /// The VesselHeaderDetail.
        /// </value>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            // Set raises PropertyChanged only when the new reference differs;
            // GetVesselHeaderDetail assigns a new header only when none exists yet.
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Get or Sets the Shared Object
        /// </summary>
        public DefectWorkOrderViewModel SharedObject
        {
            get { return _sharedObject; }
            // GetEditDetails replaces this with a view model built from the loaded work order, and
            // the tabs receive whatever instance is current when InitialiseAddDefectTabs runs.
            set { this.Set(() => SharedObject, ref _sharedObject, value); }
        }

        /// <summary>
        /// Get or Sets the Tabs 
        /// </summary>
        public TabCollectionViewModel TabItems
        {
            get { return _tabItems; }
            // Replaced with a new collection on every refresh by InitialiseAddDefectTabs, and
            // scanned by CanSave for dirty tabs.
            set { Set(() => TabItems, ref _tabItems, value); }
        }

        /// <summary>
        /// Get or Sets the System Area Path
        /// </summary>
        public string SystemAreaPath
        {
            get { return _systemAreaPath; }
            set { Set(() => SystemAreaPath, ref _systemAreaPath, value); }
        }

        /// <summary>
        /// Get or Sets the Component Details
        /// </summary>
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            // Set by GetComponentDetails, and reset to null when no component id is known or the
            // lookup returns nothing.
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        /// <summary>
        /// Get or Sets the Items
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            // Created once in RefreshAsync and handed to both the specification tab and the
            // attachments tab, so they work on the same document collection.
            set { Set(() => Items, ref _items, value); }
        }

        /// <summary>
        /// Get or Sets the Component Hierarchy
        /// </summary>
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            // Held in descending Index order, as arranged by GetSystemAreaPath.
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        /// <summary>
        /// Get or Sets the Defect COC Details
        /// </summary>
        public UpdateDefectCOCDetailsResponseViewModel DefectCOCDetails
        {
            get { return _defectCOCDetails; }
            // Holds either the record loaded by GetDefectCOCDetails or a placeholder built in
            // RefreshAsync; its SaveExecuted event is what finishes a save.
            set { Set(() => DefectCOCDetails, ref _defectCOCDetails, value); }
        }

        /// <summary>
        /// Gets or sets the GuidanceDocumentDetail.
        /// </summary>
        /// <value>
        /// The GuidanceDocumentDetail.
        /// </value>
        public GuidanceDocumentDetailViewModel GuidanceDocumentDetail
        {
            get { return _guidanceDocumentDetail; }
            // Created lazily by the first NavigateToGuidanceDocument call.
            set { Set(() => GuidanceDocumentDetail, ref _guidanceDocumentDetail, value); }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Save Command
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access; RelayCommand calls CanSave whenever CanExecute is
                // queried, and RaiseCommandChanges forces that query.
                return _saveCommand ??
                    (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        /// <summary>
        /// Navigate Component Detail Command field
        /// </summary>
        public RelayCommand _navigateComponentDetailCommand;

        /// <summary>
        /// Navigate Component Detail Command
        /// </summary>
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                // Created on first access with no CanExecute delegate, so the command is always
                // enabled.
                return _navigateComponentDetailCommand ??
                  (_navigateComponentDetailCommand = new RelayCommand(this.NavigateComponentDetail));
            }
        }
        #endregion

        /// <summary>
        /// Save Command
        /// </summary>
        private RelayCommand _saveCommand = null;

        /// <summary>
        /// Navigate to guidance document command
        /// </summary>
        private RelayCommand _navigateToGuidanceDocumentCommand;

        /// <summary>
        /// Navigate to Guidance Document Command
        /// </summary>
        public RelayCommand NavigateToGuidanceDocumentCommand
        {
            get
            {
                // Created on first access; like the component command, it has no CanExecute
                // delegate.
                return _navigateToGuidanceDocumentCommand ??
                    (_navigateToGuidanceDocumentCommand = new RelayCommand(this.NavigateToGuidanceDocument));
            }
        }

        #region Constructor
        /// <summary>
        /// UpdateCOCDetailsDialogViewModel
        /// </summary>
        public UpdateCOCDetailsDialogViewModel()
           : base("Update Class/Flag Status", "Update Class/Flag Status")
        {
            // Designer-only placeholder, so a design surface has a defect name to show.
            if (this.IsInDesignMode)
            {
                this.SharedObject = new DefectWorkOrderViewModel
                {
                    DefectName = "Defect Name",
                };
            }
            // Created here so the RankId check in RefreshAsync can read it without a null check.
            _defectParameters = new AddDefectNavigationViewParameters();

        }
        #endregion

        #region Events and Handlers/Events occured
        /// <summary>
        /// Method to navigate to component detail
        /// </summary>
        private void NavigateComponentDetail()
        {
            // Wraps the current vessel as a menu item, the form the planned maintenance navigation
            // expects for its vessel argument.
            var vessel = new UserMenuItem();
            vessel.Identifier = _vesselId;
            vessel.DisplayText = _vesselName;

            // Uses the current system area, component and parent component ids, which
            // RefreshAsync, GetEditDetails or RefreshHeaderDetail may have overwritten since the
            // dialog opened.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, _systemAreaId, _componentId, _parentComponentId,
                vessel, null, true, false, false, null, false);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Get the Data
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // A parameter that is not a dictionary leaves the fields from any earlier refresh
            // unchanged.
            var callback = parameter as Dictionary<string, object>;
            if (callback != null)
            {
                // The indexer throws KeyNotFoundException when a key is absent, so every key read
                // this way must be supplied; "as string" turns a non-string value into null.
                this._systemAreaId = callback["SystemAreaKey"] as string;
                this._componentId = callback["ComponentId"] as string;
                this._vesselId = callback["VesselId"] as string;
                this._vesselName = callback["VesselName"] as string;
                this._defectWorkOrderId = callback["DefectWorkOrderId"] as string;
                this._dwcId = callback["DefectCOCId"] as string;
                this._parentComponentId = callback["ParentComponentIdKey"] as string;
                // View mode is forced on whatever the parameters hold; GetEditDetails later copies
                // it onto SharedObject.IsViewMode.
                this._isViewMode = true;
                this._parentId = callback["ParentId"] as string;
                this._cocStatus = callback["Status"] as string;
                this._flagStatus = callback["FlagStatus"] as string;
                // Optional key: when absent the flag is false; Convert.ToBoolean accepts a bool or
                // a string such as "True", and turns null into false.
                this._isFromBreakInPassage = callback.ContainsKey("IsFromBreakInPassage") ? Convert.ToBoolean(callback["IsFromBreakInPassage"]) : false;
                // Also null when the stored value is not an Action<object>.
                this._onSaveAction = callback.ContainsKey("SaveAction") ? callback["SaveAction"] as Action<object> : null;
            }

            // The earlier token is released before a new one is created, so every load below
            // shares one token for this refresh.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
            {
                // The two loads run concurrently and write different properties: GetEditDetails
                // sets SharedObject and GetDefectCOCDetails sets DefectCOCDetails.
                await Task.WhenAll(
                    GetEditDetails(token),
                    GetDefectCOCDetails(token));
            }
            // Reached when there is no COC id, the fetch returned null or was cancelled; details
            // kept from an earlier refresh are not rebuilt.
            if (DefectCOCDetails == null)
            {
                var defectCOCDetails = new UpdateDefectCOCDetailsResponse();
                defectCOCDetails.DwoId = _defectWorkOrderId;
                defectCOCDetails.VesId = _vesselId;
                defectCOCDetails.DWC_ID = _dwcId;

                // In the break in passage flow a missing COC id is taken from the work order; this
                // reads SharedObject without a null check, so it relies on SharedObject being set.
                if (_isFromBreakInPassage && string.IsNullOrWhiteSpace(defectCOCDetails.DWC_ID))
                {
                    defectCOCDetails.DWC_ID = SharedObject.DwcId;
                }

                DefectCOCDetails = new UpdateDefectCOCDetailsResponseViewModel(defectCOCDetails, NavigationContext);
            }
            // Built only on the first refresh, with the work order id as source and the DWO
            // transaction category; later refreshes reuse it.
            if (Items == null)
            {
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                {
                    SourceId = _defectWorkOrderId,
                    VesselId = _vesselId,
                    DocumentSubModule = DataServices.Shared.Enumerations.Common.SubModule.DWO,
                    Category = DocumentCategory.DWOTransaction,
                    EtxId = "GLAS00000089"
                });
            }

            // Document additions or removals re-evaluate whether Save is enabled.
            Items.OnDocumentCollectionChanged += RaiseCommandChanges;
            Items.Refresh();
            if (DefectCOCDetails != null)
            {
                // SaveExecuted fires after DefectCOCDetails.Save; SharedObject_SaveExecuted then
                // uploads attachments and closes the dialog.
                DefectCOCDetails.SaveExecuted += SharedObject_SaveExecuted;
            }
            // Without a vessel id or a SharedObject none of these loads run, so _currentUser stays
            // null and the tabs receive null user id and name.
            if (!string.IsNullOrWhiteSpace(_vesselId) && SharedObject != null)
            {
                await Task.WhenAll(
                    SharedObject.InitialiseAsync(),
                    GetSystemAreaPath(token),
                    GetVesselHeaderDetail(_vesselId),
                    GetComponentDetails(token),
                    GetCurrentUser(token));
            }
            // Only for a new defect: a rank supplied in the defect parameters is preselected in
            // the rank lookup.
            if (string.IsNullOrWhiteSpace(_defectWorkOrderId))
            {
                if (!string.IsNullOrEmpty(_defectParameters.RankId) && this.SharedObject.RankLookupControl != null)
                {
                    this.SharedObject.RankLookupControl.SelectedItem = new BaseScrollItem<EvraTo.DataServices.Shared.Contracts.Crew.SearchCrewRankResponse>(new DataServices.Shared.Contracts.Crew.SearchCrewRankResponse { RankId = _defectParameters.RankId, RankDescription = _defectParameters.Rank }, NavigationContext);
                }
            }

            // Tabs are built last so they receive the SharedObject, DefectCOCDetails and current
            // user loaded above.
            InitialiseAddDefectTabs();
            this.TabItems.Refresh(parameter);
        }

        /// <summary>
        /// Raise Command changes
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Makes the Save button re-query CanSave, for example after a tab becomes dirty.
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Validate all data present in this dialog
        /// </summary>
        /// <returns>True, if all data are valid else false</returns>
        public override bool Validate()
        {
            var isValid = true;

            // Overwrites the initial value; false whenever the COC tab has not been built yet, so
            // Validate fails before the first refresh finishes.
            isValid = _updateCOCTab != null && _updateCOCTab.Validate();

            // Both the base validation and the COC tab validation must pass.
            return base.Validate() && isValid;
        }

        /// <summary>
        /// Get Edit Details of the defect work order
        /// </summary>
        private async Task GetEditDetails(System.Threading.CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
            {
                DefectWorkOrder defectEntity = null;
                // Each AddIsBusy is matched by the RemoveIsBusy in the finally block, even when
                // the call throws.
                AddIsBusy();
                try
                {
                    // Cancellation is swallowed and leaves defectEntity null, so SharedObject
                    // stays as it was; other exceptions propagate out through Task.WhenAll to
                    // RefreshAsync.
                    defectEntity = await VMService.DataService.VesselServiceCoreAPI.GetDefectWorkOrderForEdit(_defectWorkOrderId, token);
                }
                catch (System.OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (defectEntity != null)
                {
                    // A fresh view model replaces any previous SharedObject.
                    SharedObject = new DefectWorkOrderViewModel(defectEntity, this.NavigationContext, false)
                    {
                        DamageFormLabel = _damageFormLabel
                    };
                    // The loaded work order's system area and component ids replace those from the
                    // parameters, so the component lookups and navigation use the stored values.
                    _systemAreaId = SharedObject.PgrId;
                    _componentId = SharedObject.PtrId;
                    SharedObject.IsViewMode = _isViewMode;
                    if (!string.IsNullOrWhiteSpace(SharedObject.StatusId) && !_canAddAttachmentInViewMode)
                    {
                        _canAddAttachmentInViewMode = false;
                    }
                    // Component Load Details
                    if (SharedObject.Entity != null && SharedObject.Entity.AccessoryWork != null && SharedObject.Entity.AccessoryWork.Any(work => work.DalId == "GLAS00000057" || work.DalId == "GLAS00000058"))
                    {
                        SharedObject.OwnerSpecificId = SharedObject.Entity.AccessoryWork.FirstOrDefault(work => work.DalId == "GLAS00000057" || work.DalId == "GLAS00000058").DalId;
                        SharedObject.SpecificAttributeValue = SharedObject.Entity.AccessoryWork.FirstOrDefault(work => work.DalId == "GLAS00000057" || work.DalId == "GLAS00000058").SpecificValue;
                    }
                }
            }
        }

        /// <summary>
        /// Get the COC Details of the defect
        /// </summary>
        private async Task GetDefectCOCDetails(System.Threading.CancellationToken token)
        {
            // Without a COC id nothing is fetched, and RefreshAsync builds placeholder details
            // instead.
            if (!string.IsNullOrWhiteSpace(_dwcId))
            {
                UpdateDefectCOCDetailsResponse cocDetail = null;
                AddIsBusy();
                try
                {
                    // The COC record is looked up with its own id together with the work order and
                    // vessel ids.
                    cocDetail = await VMService.DataService.VesselPMSService.GetDefectCOCDetailsResponse(_dwcId, _defectWorkOrderId, _vesselId, token);
                }
                catch (System.OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A null or cancelled result keeps any DefectCOCDetails from an earlier refresh.
                if (cocDetail != null)
                {
                    DefectCOCDetails = new UpdateDefectCOCDetailsResponseViewModel(cocDetail, this.NavigationContext);
                }
            }
        }

        /// <summary>
        /// Shared Object Save Action
        /// </summary>
        /// <param name="sender">Sender class Object</param>
        /// <param name="eventOccurred">Save result</param>
        private void SharedObject_SaveExecuted(object sender, EvraTo.Framework.Common.Events.EventArgs<bool> eventOccurred)
        {
            // Only a successful save (Data true) goes on to attachments and closing; a failed save
            // leaves the dialog open.
            if (eventOccurred != null && eventOccurred.Data)
            {
                // The task is discarded, so the handler returns before the upload, notifications
                // and closing finish.
                _ = SaveDefectAttachments();
            }
        }

        /// <summary>
        /// Upload the COC attachments and notify the listeners
        /// </summary>
        /// <returns>Async task</returns>
        private async Task SaveDefectAttachments()
        {
            // Upload happens only when the COC tab holds attachment items and the saved COC record
            // has an id; otherwise the code goes straight to the notifications.
            if (_updateCOCTab != null && _updateCOCTab.Items != null && _updateCOCTab.Items.Any() && DefectCOCDetails != null && DefectCOCDetails.Entity != null && !string.IsNullOrWhiteSpace(DefectCOCDetails.Entity.DWC_ID))
            {
                AddIsBusy();
                try
                {
                    // COC attachments are stored under the COC record id with the DWC transaction
                    // category, unlike Items, which use the work order id.
                    await _updateCOCTab.Items.UploadAttachments(_vesselId, DefectCOCDetails.Entity.DWC_ID, DocumentCategory.DWCTransaction);
                }
                catch (System.OperationCanceledException)
                {
                }
                finally
                {
                    ClearIsBusy();
                }
            }
            // Messenger delivers token messages only to recipients registered for that message
            // type with the same token; here listeners on _parentId get a bool, the work order id
            // and, when there is no association, the work order view model.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(true, _parentId);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(SharedObject.DwoId, _parentId);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(true, "DefectReportWorkDoneToken");
            if (_associationDetail == null)
            {
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(SharedObject, _parentId);
            }

            // Only the break in passage flow gets the caller's callback, which receives the saved
            // work order view model.
            if (_isFromBreakInPassage)
            {
                _onSaveAction?.Invoke(SharedObject);
            }

            // Closing comes last, after the upload and every notification.
            CloseAfterSave();
        }

        /// <summary>
        /// Shared Object Property Changed Action
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="eventOccurred">SharedObject_EventOccurred.</param>
        private void SharedObject_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventOccurred)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Get Details of Component to be used for component HeaderInformation
        /// </summary>
        /// <param name="cancelToken">Cancel token</param>
        /// <returns>Awaitable task</returns>
        private async Task GetComponentDetails(System.Threading.CancellationToken cancelToken)
        {
            EvraTo.Contracts.Custom.PlannedMaintenance.ComponentSearchResponse componentDetail = null;
            try
            {
                // With no component id no request is made, componentDetail stays null and
                // ComponentDetails is cleared below.
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, cancelToken);
                }
            }
            catch (System.OperationCanceledException)
            {
            }

            // Runs concurrently with GetSystemAreaPath; both read _componentId and neither changes
            // it.
            if (componentDetail != null)
            {
                this.ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, this.NavigationContext);

                if (SharedObject != null)
                {
                    SharedObject.ComponentName = componentDetail.ComponentName;

                    // The component's system area fills PgrId only when it is empty, so a system
                    // area from a loaded work order is kept.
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
        /// This function is used to Get the System Area and Component Path
        /// </summary>
        /// <returns>Asynchronous Task Representing the details</returns>
        private async Task GetSystemAreaPath(System.Threading.CancellationToken token)
        {
            List<EvraTo.Contracts.Custom.PlannedMaintenance.ComponentHierarchyResponse> componentHierarchy = null;

            #region Get Component Hierarchy

            // With a component id the hierarchy is requested for that component and systemAreaId
            // stays null; otherwise it is requested for the system area plus the parent component
            // id. For example, an empty _componentId, system area "A" and parent "P" send
            // SystemAreaId "A" and ComponentId "P".
            string systemAreaId = null;
            string componentId;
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
                componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new Framework.Common.Model.VesselDetails.GetComponentHierarchyRequest()
                {
                    VesselId = _vesselId,
                    ComponentId = componentId,
                    SystemAreaId = systemAreaId
                }, token);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null, empty or cancelled result keeps the previous hierarchy.
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentHierarchy = new List<EvraTo.Framework.Common.Module.ViewModelBase.ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                // Re-sorted by descending Index: entries with Index 0, 1, 2 end up ordered 2, 1,
                // 0.
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            #endregion
        }

        /// <summary>
        /// Get the Header Details of the Required Vessel
        /// </summary>
        /// <param name="vesselId">The Vessel Id to fetch Details</param>
        /// <returns>Aynchronous Task to provide no returns</returns>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created once with this dialog's ID and reused; later
            // refreshes only change its vessel id.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Method to check whether the details can be saved
        /// </summary>
        /// <returns>Boolean Value to Represent</returns>
        private bool CanSave()
        {
            // Any dirty tab enables Save at once; otherwise Save needs a dirty navigation context
            // or dirty COC details. For example, two clean tabs and dirty COC details return true
            // from the second operand of the final expression.
            if (TabItems != null)
            {
                foreach (var tab in TabItems)
                {
                    if (tab.IsDirty)
                    {
                        return true;
                    }
                }
            }

            return (NavigationContext != null && NavigationContext.IsDirty)
                || (DefectCOCDetails != null && DefectCOCDetails.IsDirty);
        }

        /// <summary>
        /// Save Defect work order
        /// </summary>
        private void Save()
        {
            // Save does nothing unless a work order with an entity is loaded, at least one tab
            // exists and Validate passes.
            if (SharedObject != null && SharedObject.Entity != null && TabItems != null && TabItems.Any() && this.Validate())
            {
                if (_updateCOCTab != null)
                {
                    // Runs before SaveAsync so the COC tab can apply its data before
                    // DefectCOCDetails.Save runs.
                    _updateCOCTab.SetSaveData();
                }
                // Fire-and-forget; the outcome arrives through the SaveExecuted event, not through
                // this call.
                _ = SaveAsync();
            }
        }

        /// <summary>
        /// Save data
        /// </summary>
        /// <returns>asynch task</returns>
        private async Task SaveAsync()
        {
            AddIsBusy();
            // DefectCOCDetails is assigned by RefreshAsync, either loaded or as a placeholder, so
            // Save relies on a refresh having run first.
            await DefectCOCDetails.Save();
            RemoveIsBusy();
        }

        /// <summary>
        /// Initialize Add Defect Tabs
        /// </summary>
        private void InitialiseAddDefectTabs()
        {
            // The old collection is cleaned up before replacement only when it holds tabs.
            if (this.TabItems != null
                && this.TabItems.Any())
            {
                this.TabItems.Cleanup();
                this.TabItems = null;
            }

            this.TabItems = new TabCollectionViewModel(this.NavigationContext);


            // The COC tab comes first and shares SharedObject and DefectCOCDetails with the
            // dialog; user id and name are null when no user was loaded, and the class and flag
            // statuses come from the navigation parameters.
            _updateCOCTab = new UpdateCOCDetailsTabViewModel(NavigationContext, _vesselId, _vesselName, SharedObject, DefectCOCDetails,
                RaiseCommandChanges, _currentUser != null ? _currentUser.UserId : null, _currentUser != null ? _currentUser.UserDisplayName : null,
                true, false, isFromDefectReport: true)
            {
                CocStatus = _cocStatus,
                FlagStatus = _flagStatus
            };

            TabItems.Add(_updateCOCTab);

            // The view-only repair job and specification tabs appear only when a loaded work order
            // carries view mode, which GetEditDetails copies from the forced _isViewMode.
            if (SharedObject != null && SharedObject.IsViewMode)
            {
                TabItems.Add(new RepairJobDetailsViewOnlyViewModel(this.NavigationContext, _vesselId, _vesselName, SharedObject,
                    _currentUser != null ? _currentUser.UserId : null, _currentUser != null ? _currentUser.UserDisplayName : null, _isGuaranteeClaim));
                TabItems.Add(new SpecificationTabViewOnlyViewModel(NavigationContext, SharedObject, Items));
            }

            // The link tab needs an existing work order and is left out for guarantee claims.
            if (!_isGuaranteeClaim)
            {
                if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
                {
                    TabItems.Add(new DefectLinkTabViewModel(NavigationContext, _vesselId, _vesselName, SharedObject, RaiseCommandChanges, _parentComponentId, _systemAreaId,
                        (reportTypeId) =>
                        {
                            // A non-empty report type turns off survey report opening on the work
                            // order; the second callback ignores the selection.
                            if (reportTypeId != default(Guid))
                            {
                                if (SharedObject != null)
                                {
                                    SharedObject.CanOpenSurveyReport = false;
                                }
                            }
                        },
                        (selected) =>
                        {
                        }));
                }
            }

            // Without a loaded defect the attachments tab uses the dialog's own view mode.
            TabItems.Add(new DefectAttachmentsTabViewModel(NavigationContext, _vesselId, _defectWorkOrderId, Items, RaiseCommandChanges, SharedObject != null ? SharedObject.IsViewMode : _isViewMode, false));

            if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
            {
                // The audit log uses the loaded work order id when a work order is loaded, and the
                // parameter id otherwise.
                TabItems.Add(new DefectAuditLogTabViewModel(NavigationContext, SharedObject != null ? SharedObject.DwoId : _defectWorkOrderId));
            }
        }

        /// <summary>
        /// Refresh Header Detail
        /// </summary>
        /// <param name="selectedItem">Header Detail refresh</param>
        /// <returns>Async Task</returns>
        private async Task RefreshHeaderDetail(EvraTo.Framework.Common.Module.ViewModelBase.ComponentCategoryTreeResponseViewModel selectedItem)
        {
            // A null selection changes nothing.
            if (selectedItem != null)
            {
                // As in RefreshAsync, a fresh token is created for the loads started below.
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();

                // The fields are updated before the loads because both loads read them.
                this._componentId = selectedItem.ComponentId;
                this._systemAreaId = selectedItem.CategoryId;
                this._parentComponentId = selectedItem.ParentComponentId;

                await Task.WhenAll(
                    GetSystemAreaPath(token),
                    GetComponentDetails(token));

                if (SharedObject != null)
                {
                    // Runs after the loads, so these ids overwrite any PgrId that
                    // GetComponentDetails filled in.
                    SharedObject.PgrId = _systemAreaId;
                    SharedObject.PtrId = _componentId;
                }
            }
        }

        /// <summary>
        /// Get the current user
        /// </summary>
        private async Task GetCurrentUser(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // The user is cached for InitialiseAddDefectTabs, which passes its UserId and
                // UserDisplayName to the tabs; a cancelled call leaves any earlier value.
                _currentUser = await this.VMService.UserSessionData.GetCurrentUser();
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
        /// Method to navigate to guidance document page
        /// </summary>
        private void NavigateToGuidanceDocument()
        {
            // Only the first call creates the guidance view model; later calls keep the existing
            // one.
            if (GuidanceDocumentDetail == null)
            {
                GuidanceDocumentDetail = new GuidanceDocumentDetailViewModel(NavigationContext, new AttachmentParameters
                {
                    DocumentSubModule = DataServices.Shared.Enumerations.Common.SubModule.Guidance,
                    Category = DocumentCategory.DocumentationCategory,
                    SourceId = EnumsHelper.GetKeyValue(DocumentCategoryType.SpecializedDWOGuidanceAttachments),
                    DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.SpecializedDWOGuidanceAttachments),
                    EtxId = "GLAS00000129"
                }, null);
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Cleanup all objects
        /// </summary>
        public override void Cleanup()
        {
            // Each child is cleaned up and its reference dropped so the dialog holds no view
            // models after closing.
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

            if (this.TabItems != null)
            {
                this.TabItems.Cleanup();
                this.TabItems = null;
            }

            if (_updateCOCTab != null)
            {
                _updateCOCTab.Cleanup();
                _updateCOCTab = null;
            }

            if (this.SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }

            if (this.GuidanceDocumentDetail != null)
            {
                GuidanceDocumentDetail.Cleanup();
                GuidanceDocumentDetail = null;
            }

            // The SaveExecuted handler is removed before cleanup so a late save event cannot
            // upload or close through a cleaned-up dialog.
            if (DefectCOCDetails != null)
            {
                DefectCOCDetails.SaveExecuted -= this.SharedObject_SaveExecuted;
                DefectCOCDetails.Cleanup();
                DefectCOCDetails = null;
            }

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

            // Each hierarchy entry is cleaned up individually before the list is cleared.
            if (ComponentHierarchy != null)
            {
                ComponentHierarchy.ForEach(x => x.Cleanup());
                ComponentHierarchy.Clear();
                ComponentHierarchy = null;
            }

            // Commands are dropped; their getters would create new ones if accessed again.
            this._navigateToGuidanceDocumentCommand = null;
            this._onSaveAction = null;
            // Base cleanup runs last, after every child has been released.
            base.Cleanup();
        }
        #endregion
    }
}
