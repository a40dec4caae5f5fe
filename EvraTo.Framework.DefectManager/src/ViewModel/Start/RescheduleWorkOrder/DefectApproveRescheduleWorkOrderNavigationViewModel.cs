/*
 * Loads a defect work order's reschedule request and shows it for approval or rejection, together
 * with the defect details, the reschedule log and, when the defect has COC data, a COC tab.
 * RefreshAsync sets the order: defect details come first because they set the component and
 * system-area ids; then breadcrumb, vessel header, component, log and request load in parallel;
 * then COC details, which need the loaded request and breadcrumb; then the tabs are built from
 * these shared private fields. Save approves or rejects, saves the request and then the COC
 * details, notifies listeners through the Messenger and closes the page.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.DefectManager.ViewModel.Data.Enumerations;
using EvraTo.Framework.DefectManager.ViewModel.Start.UpdateCOC;
using EvraTo.Framework.DefectManager.ViewModel.Data;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.RescheduleWorkOrder
{
    ///<summary>
    /// The Approve Reschedule Work Order Navigation page view model.
    /// </summary>
    public class DefectApproveRescheduleWorkOrderNavigationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// COC view model built by GetDefectCOCDetails. It is handed to the COC tab and saved after
        /// approve or reject, and its SaveExecuted event starts the attachment upload and the
        /// close.
        /// </summary>
        private UpdateDefectCOCDetailsResponseViewModel _defectCOCDetails;
        /// <summary>
        /// Created only in InitialiseTabs when COC applies and null otherwise, which is why every
        /// method that uses it checks for null first.
        /// </summary>
        private UpdateCOCDetailsTabViewModel _updateCOCTab;
        /// <summary>
        /// Set in RefreshAsync. It decides whether COC details are loaded, whether the COC tab
        /// exists, whether Validate checks that tab and which SaveExecuted handler closes the page.
        /// </summary>
        private bool _isCOCApplicable;
        /// <summary>
        /// Name of the last breadcrumb entry, set by GetSystemAreaPath and used in the COC note, so
        /// the breadcrumb must load before GetDefectCOCDetails runs.
        /// </summary>
        private string _defectCreatedOnName;
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// Key for the defect, log and reschedule request loads; when blank, none of those are
        /// requested.
        /// </summary>
        private string _defectWorkOrderId;
        /// <summary>
        /// Set only in the branch of GetDefectDetails where the defect has no PtrId; otherwise it
        /// keeps its earlier value.
        /// </summary>
        private string _systemAreaId;
        /// <summary>
        /// Set by GetDefectDetails and used by the component lookup, the hierarchy request and
        /// component navigation.
        /// </summary>
        private string _componentId;
        private DefectDetail _defectDetail;
        private List<RescheduleDefectWorkOrder> _logs;
        private RescheduleDefectWorkOrderViewModel _rescheduleRequestDetail;
        /// <summary>
        /// Compared with _globalRescheduleCount in ApproveRescheduleRequest to decide whether the
        /// approver must confirm first.
        /// </summary>
        private int? _rescheduleCount;
        /// <summary>
        /// Limit taken from the module's global settings; stays null if settings were never
        /// available, which turns off the confirmation.
        /// </summary>
        private int? _globalRescheduleCount;
        /// <summary>
        /// Messenger token used to tell the opening page that a save finished.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Server values kept so OnDueDateChange can restore them when the request is no longer
        /// marked Approved.
        /// </summary>
        private DateTime? _cocExpiryDate = null;
        private string _parentComponentId;
        private DateTime? _flagExpiryDate;
        private string _classFlagComment;
        /// <summary>
        /// Passed unchanged to the request tab.
        /// </summary>
        private bool _checkRescheduleRules;

        /// <summary>
        /// Vessel header group for this page
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Created on first use in GetVesselHeaderDetail and reused by later refreshes.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                // MvvmLight Set assigns the field and raises PropertyChanged only when the value
                // differs.
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        /// <summary>
        /// Tabitem of page
        /// </summary>
        private TabCollectionViewModel _tabItems;
        /// <summary>
        /// Replaced by a new collection on every refresh in InitialiseTabs.
        /// </summary>
        public TabCollectionViewModel TabItems
        {
            get
            {
                return this._tabItems;
            }
            set
            {
                Set(() => TabItems, ref _tabItems, value);
            }
        }

        /// <summary>
        /// System / area path
        /// </summary>
        private string _systemAreaPath;
        public string SystemAreaPath
        {
            get
            {
                return _systemAreaPath;
            }
            set
            {
                Set(() => SystemAreaPath, ref _systemAreaPath, value);
            }
        }

        /// <summary>
        /// Component details
        /// </summary>
        private ComponentSearchResponseViewModel _componentDetails;
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get
            {
                return _componentDetails;
            }
            set
            {
                Set(() => ComponentDetails, ref _componentDetails, value);
            }
        }

        /// <summary>
        /// Defect attribute
        /// </summary>
        private DefectHeaderDetail _defectAttribute;
        public DefectHeaderDetail DefectAttribute
        {
            get
            {
                return _defectAttribute;
            }
            set
            {
                Set(() => DefectAttribute, ref _defectAttribute, value);
            }
        }

        /// <summary>
        /// ComponentList for breadcrum
        /// </summary>
        private List<ComponentHierarchyResponse> _componentPathList;
        /// <summary>
        /// After loading, GetSystemAreaPath replaces this with a copy sorted by descending Index.
        /// </summary>
        public List<ComponentHierarchyResponse> ComponentPathList
        {
            get
            {
                return _componentPathList;
            }
            set
            {
                Set(() => ComponentPathList, ref _componentPathList, value);
            }
        }

        /// <summary>
        /// Cancel/Close button
        /// </summary>
        private string _buttonText;
        /// <summary>
        /// Switched between "Cancel" and "Close" by SetButtonsForTab as tabs are selected.
        /// </summary>
        public string ButtonText
        {
            get
            {
                return _buttonText;
            }
            set
            {
                Set(() => ButtonText, ref _buttonText, value);
            }
        }
        /// <summary>
        /// Whether to show close button or not
        /// </summary>
        private bool _showCloseButton;
        public bool ShowCloseButton
        {
            get
            {
                return _showCloseButton;
            }
            set
            {
                Set(() => ShowCloseButton, ref _showCloseButton, value);
            }
        }

        #region Methods

        /// <summary>
        /// VM constructor
        /// </summary>
        public DefectApproveRescheduleWorkOrderNavigationViewModel() : base("Approve Reschedule Work Order", "Approve Reschedule Work Order", null)
        {
            // Fills sample data so the designer can render the page; at run time everything stays
            // empty until RefreshAsync.
            if (IsInDesignMode)
            {
                ShowCloseButton = false;
                ButtonText = "Cancel";
                var navigationContext = NavigationContext.DesignContext();
                //Breadcrumb
                ComponentPathList = new List<ComponentHierarchyResponse>()
                {
                    new ComponentHierarchyResponse() { Name="Main Propulsion" },
                    new ComponentHierarchyResponse() { Name="Main Engine" },
                };
                ComponentDetails = new ComponentSearchResponseViewModel(new ComponentSearchResponse(), NavigationContext)
                { ComponentName = "Air Duster", MakerName = "Shengen", Model = "FN-10", Designer = "A&C Ltd.", WarrantyDate = DateTime.Today, AlternativeNumberType = "BGN", AlternativeNumber = "1245BG" };
                DefectAttribute = new DefectHeaderDetail() { DefectName = "Main Engine sparking", DefectNumber = "V/17/2018", Priority = "High", SiteType = "At Port", StaffType = "Shore Staff" };
                //Tabs
                TabItems = new TabCollectionViewModel(navigationContext,
                    new DefectApproveRescheduleRequestTabViewModel(),
                    new DefectDetailTabViewModel(),
                    new DefectRescheduleLogTabViewModel());
            }
        }

        /// <summary>
        /// Gets the defect reschedule work order data from the server asynchronously
        /// </summary>
        /// <param name="parameter">Refresh parameters</param>
        public override async Task RefreshAsync(Object parameter)
        {
            // The indexer throws KeyNotFoundException if any of these keys is missing, and the
            // bool cast throws if that value is null or not a bool. If the parameter is not such a
            // dictionary, the fields keep their earlier values.
            if (parameter is Dictionary<string, object> refreshParameter)
            {
                _vesselId = refreshParameter["VesselId"] as string;
                _vesselName = refreshParameter["VesselName"] as string;
                _defectWorkOrderId = refreshParameter["DefectWorkOrderId"] as string;
                // The as cast yields null when the value is not a boxed int, which later skips the
                // confirmation check.
                _rescheduleCount = refreshParameter["RescheduleCount"] as int?;
                _parentId = refreshParameter["ParentId"] as string;
                _checkRescheduleRules = (bool)refreshParameter["CanCheckDefectRescheduleRules"];
            }

            // When settings are null, the previous limit is kept.
            if ((VMService.ModuleService.GlobalSettings != null))
                _globalRescheduleCount = VMService.ModuleService.GlobalSettings.DMWorkOrderRescheduleMaxLimit;

            // Every load in this refresh shares the freshly created token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            //Defect Details
            if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
                await GetDefectDetails(token);

            // COC applies only when defect details loaded, carry a DwcId and are not in
            // PENDING_FOR_APPROVAL status; a failed or cancelled defect load makes this false.
            _isCOCApplicable = (_defectDetail != null) && !string.IsNullOrWhiteSpace(_defectDetail.DwcId) &&
                (_defectDetail.COCStatusId != EnumsHelper.GetKeyValue(DefectCocStatus.PENDING_FOR_APPROVAL));

            // These calls read _componentId and _systemAreaId, so they start only after
            // GetDefectDetails has been awaited. The header refresh takes no token.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                //Breadcrumb
                await Task.WhenAll(GetSystemAreaPath(token),
                    GetVesselHeaderDetail(_vesselId),
                    GetComponentDetails(token),
                    GetLogs(token),
                    GetRescheduleRequestDetails(token));
            }
            //doc: 1.15 --start
            //Defect COC Tab 
            if (_isCOCApplicable)
            {
                //Defect COC
                await GetDefectCOCDetails(token);
            }
            //doc: 1.15 --end

            ButtonText = "Cancel";

            // Runs after COC details load because the COC tab and the request tab's tag and note
            // read _defectCOCDetails.
            InitialiseTabs();

            // The same refresh parameter is passed on to the tabs.
            TabItems.Refresh(parameter);
        }

        /// <summary>
        /// Runs after the request loads, so the COC and flag expiry shown default to the request's
        /// new due date. With a new due date of 15 March and a server COC expiry of 1 March, both
        /// fields show 15 March; with no request loaded they fall back to the server dates.
        /// </summary>
        private async Task GetDefectCOCDetails(CancellationToken token)
        {
            if (_defectDetail != null && !string.IsNullOrWhiteSpace(_defectDetail.DwcId))
            {
                UpdateDefectCOCDetailsResponse cocDetail = null;
                // The busy counter is decremented in finally, so cancellation cannot leave the
                // page busy; a cancelled call leaves cocDetail null and nothing is built.
                AddIsBusy();
                try
                {
                    // DOC: 1.15 - new parameter vesselId is also passed to fetch the latest COC Expiry/Flag Expiry dates from PMS HRD.COC details
                    cocDetail = await VMService.DataService.VesselPMSService.GetDefectCOCDetailsResponse(_defectDetail.DwcId, _defectWorkOrderId, _vesselId, token).ConfigureAwait(true);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (cocDetail != null)
                {
                    // Kept so OnDueDateChange can put these values back.
                    _cocExpiryDate = cocDetail.COCExpiryDate;
                    _flagExpiryDate = cocDetail.FlagExpiryDate;
                    _classFlagComment = cocDetail.Comment;

                    string cocRequiredNote = string.Format("This defect created for {0} may require class/flag approval. Work on this defect cannot be reported until clarification on approval is provided by the office.", _defectCreatedOnName);
                    _defectCOCDetails = new UpdateDefectCOCDetailsResponseViewModel(cocDetail, NavigationContext, false)
                    { IsCocTagVisible = true, COCExpiryDate = _rescheduleRequestDetail?.NewDueDate ?? _cocExpiryDate, FlagExpiryDate = _rescheduleRequestDetail?.NewDueDate ?? _flagExpiryDate, CocRequiredNote = cocRequiredNote };
                    // A successful COC save triggers SaveDefectAttachments, which also closes the
                    // page.
                    _defectCOCDetails.SaveExecuted += DefectCOCDetails_SaveExecuted;
                    _defectCOCDetails.SetStartMarkDirty();
                }
            }
        }

        /// <summary>
        /// Only a save reported as successful (Data true) continues; the upload task is started
        /// without awaiting it.
        /// </summary>
        private void DefectCOCDetails_SaveExecuted(object sender, EventArgs<bool> eventOccurred)
        {
            if (eventOccurred != null && eventOccurred.Data == true)
            {
                // Exceptions other than cancellation are not observed here.
                Task _ = SaveDefectAttachments();
            }
        }

        /// <summary>
        /// Saves defect attachments after Reschedule request approve status changes
        /// </summary>
        /// <returns></returns>
        private async Task SaveDefectAttachments()
        {
            // If any condition fails, the upload is skipped, but the notifications and close below
            // still run.
            if (_updateCOCTab != null && _updateCOCTab.Items != null && _updateCOCTab.Items.Any() && _defectCOCDetails != null
                && _defectCOCDetails.Entity != null && !string.IsNullOrWhiteSpace(_defectCOCDetails.Entity.DWC_ID))
            {
                AddIsBusy();
                try
                {
                    // DOC: 1.15 - dwoId is not required, since only attachments from PMS HRD 2 are uploaded at approval for the COC tab fields edited
                    await _updateCOCTab.Items.UploadAttachments(_vesselId, _defectCOCDetails.Entity.DWC_ID, DocumentCategory.PMS_HRD2, null).ConfigureAwait(true);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            // Tells the opening page (by _parentId) and the pending-review list that data changed.
            Messenger.Default.Send(true, _parentId);
            Messenger.Default.Send(true, "RefreshPendingReviewToken");
            // This method can be called after approve/reject; calling 'CloseAfterSave' multiple times will cause close navigation count mismatch with NavigationService
            CloseAfterSave();
        }

        private RelayCommand _navigateVesselCommand;
        /// <summary>
        /// NavigateVessel Command
        /// </summary>
        public RelayCommand NavigateVesselCommand
        {
            get
            {
                // Created lazily and cached until Cleanup clears it.
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }

        #region Save
        private RelayCommand _saveCommand;
        /// <summary>
        /// Save command
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // CanSave always returns true, but RaiseCommandChanges still asks the command to
                // re-query it.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        /// <summary>
        /// The button is always enabled; the checks in Save and Validate decide whether anything
        /// happens.
        /// </summary>
        private bool CanSave()
        {
            return true;
        }

        /// <summary>
        /// Save's reschedule request
        /// </summary>
        private void Save()
        {
            // Only Approved and Rejected statuses act. Any other status, or a request that failed
            // to load, makes Save do nothing.
            if (_rescheduleRequestDetail?.RescheduleStatus == DefectWorkOrderRescheduleStatus.APPROVED)
                ApproveRescheduleRequest();
            else if (_rescheduleRequestDetail?.RescheduleStatus == DefectWorkOrderRescheduleStatus.REJECTED)
                RejectRescheduleRequest();
        }

        /// <summary>
        /// Approves the reschedule request
        /// </summary>
        private void ApproveRescheduleRequest()
        {
            // Nothing happens when the request failed to load.
            if (_rescheduleRequestDetail != null)
            {
                //Due to accessing from Defect from Crew ship, proceed further if REASON for Rescheduling is 'Planned Maint no.'
                if (!string.IsNullOrWhiteSpace(_rescheduleRequestDetail.PwrId) && _rescheduleRequestDetail.PwrId == EnumsHelper.GetKeyValue(PPMWorkOrderReason.PlannedMaintNo))
                    _rescheduleRequestDetail.DwoSiteTypeId = EnumsHelper.GetKeyValue(DefectSiteType.Drydock);

                // Both the request and the COC tab (through Validate) must pass before anything is
                // saved.
                if (_rescheduleRequestDetail.Validate() && Validate())
                {
                    // The confirmation appears only on the approval just before the limit: with a
                    // limit of 3 and a count of 2 the user must confirm, while a count of 1
                    // approves directly. If either value is null, no confirmation is asked.
                    if (_rescheduleCount.HasValue && _globalRescheduleCount.HasValue && _rescheduleCount == _globalRescheduleCount - 1)
                    {
                        // The dialog callback starts the save; declining leaves the request
                        // unsaved.
                        VMService.DialogService.Confirm("Kindly discuss with fleet manager prior to approval.\nDo you want to continue?", ConfirmApprovedRescheduleWorkOrder);
                    }
                    else
                    {
                        // The alert is shown and the save starts right away without waiting for
                        // it; this alert is never shown on the confirmation path.
                        if (!string.IsNullOrWhiteSpace(_rescheduleRequestDetail.DwoSiteTypeId))
                            VMService.DialogService.Alert("The selected defect will be reported during the Drydock period. Once the reschedule request is approved, the 'Planned For' field will be updated to 'Drydock'.");

                        Task _ = ApproveRescheduleRequestAsync();
                    }
                }
            }
        }

        /// <summary>
        /// Only an explicit yes continues; no or a dismissed dialog (null) saves nothing.
        /// </summary>
        private void ConfirmApprovedRescheduleWorkOrder(bool? confirm)
        {
            if (confirm == true)
            {
                Task _ = ApproveRescheduleRequestAsync();
            }
        }

        /// <summary>
        /// Saves the request first and the COC details second.
        /// </summary>
        private async Task ApproveRescheduleRequestAsync()
        {
            AddIsBusy();
            await _rescheduleRequestDetail.Save().ConfigureAwait(true);

            // When COC applies, the request's SaveExecuted handler does not close the page; the
            // COC save's handler does, so CloseAfterSave runs only once.
            if (_isCOCApplicable && _updateCOCTab != null)
            {
                _updateCOCTab.SetSaveData();
                if (_defectCOCDetails != null)
                {
                    // Both approval and rejection put the COC record into PENDING_APPROVAL before
                    // saving it.
                    _defectCOCDetails.COCStatusId = EnumsHelper.GetKeyValue(DefectCocStatus.PENDING_APPROVAL);
                    await _defectCOCDetails.Save().ConfigureAwait(true);
                }
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// Called by Save only when the status is already REJECTED.
        /// </summary>
        private void RejectRescheduleRequest()
        {
            if (_rescheduleRequestDetail != null)
            {
                // The approver's comment is copied into the COC comment before validation, so it
                // is saved with the COC record.
                if (_defectCOCDetails != null)
                {
                    _defectCOCDetails.Comment = _rescheduleRequestDetail.ApproverComment;
                }
                if (_rescheduleRequestDetail.Validate() && Validate())
                {
                    _rescheduleRequestDetail.RescheduleStatus = DefectWorkOrderRescheduleStatus.REJECTED;

                    Task _ = RejectRescheduleRequestAsync();
                }
            }
        }

        /// <summary>
        /// Same save order and COC handling as ApproveRescheduleRequestAsync.
        /// </summary>
        private async Task RejectRescheduleRequestAsync()
        {
            AddIsBusy();
            await _rescheduleRequestDetail.Save().ConfigureAwait(true);
            if (_isCOCApplicable && _updateCOCTab != null)
            {
                _updateCOCTab.SetSaveData();
                if (_defectCOCDetails != null)
                {
                    _defectCOCDetails.COCStatusId = EnumsHelper.GetKeyValue(DefectCocStatus.PENDING_APPROVAL);
                    await _defectCOCDetails.Save().ConfigureAwait(true);
                }
            }
            RemoveIsBusy();
        }
        #endregion

        /// <summary>
        /// Navigates to the vessel page
        /// </summary>
        private void NavigateVessel()
        {
            // Opens the vessel listing item for the current vessel id.
            VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(_vesselId);
        }

        /// <summary>
        /// Get Component Log asynchronously
        /// </summary>
        /// <param name="cancelToken">Cancellation token</param>
        private async Task GetLogs(CancellationToken cancelToken)
        {
            // Runs in parallel with the other loads; if cancelled or the id is blank, _logs keeps
            // its earlier value and that is what the request tab receives.
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
                    _logs = await VMService.DataService.VesselServiceCoreAPI.GetDefectWORescheduleLog(_defectWorkOrderId, cancelToken).ConfigureAwait(true);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Set as the Selected callback of the request, detail and log tabs; the COC tab gets no
        /// such callback here.
        /// </summary>
        public void SetButtonsForTab(bool showCloseButton)
        {
            if (showCloseButton)
            {
                ButtonText = "Close";
                ShowCloseButton = showCloseButton;
            }
            else
            {
                ButtonText = "Cancel";
                ShowCloseButton = showCloseButton;
            }
        }

        /// <summary>
        /// Get Defect Reschedule data on starting
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task GetRescheduleRequestDetails(CancellationToken cancelToken)
        {
            // Shows no busy indicator. When cancelled or the id is blank, data stays null and
            // _rescheduleRequestDetail is left as it was.
            RescheduleDefectWorkOrder data = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
                    data = await VMService.DataService.VesselServiceCoreAPI.GetDefectWORescheduleForEdit(_defectWorkOrderId, cancelToken).ConfigureAwait(true);
            }
            catch (OperationCanceledException)
            { }

            if (data != null)
            {
                // The editable new due date starts as the date the requester asked for.
                _rescheduleRequestDetail = new RescheduleDefectWorkOrderViewModel(data, NavigationContext, _vesselId, _vesselName, false)
                {
                    DwoId = _defectWorkOrderId,
                    NewDueDate = data.RequestedDueDate
                };
                // Any change to the request re-queries the Save command.
                _rescheduleRequestDetail.PropertyChanged += (sender, e) => RaiseCommandChanges();
                // Lets the request view model tell this page when its due date changes, so the COC
                // dates can follow it.
                _rescheduleRequestDetail.NewDueDateChange = OnDueDateChange;
                _rescheduleRequestDetail.SaveExecuted += (sender, eventOccurred) =>
                        {
                            // Closes only when no COC save will follow; otherwise
                            // SaveDefectAttachments does the notifying and closing.
                            if (eventOccurred != null && eventOccurred.Data == true && (!_isCOCApplicable || _updateCOCTab == null))
                            {
                                //NOTE:Currently we dont do refresh on job details.
                                Messenger.Default.Send(true, _parentId);
                                Messenger.Default.Send(true, "RefreshPendingReviewToken");
                                CloseAfterSave();
                            }
                        };
            }
            // Runs even when nothing loaded, so the command state matches the current request.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Keeps the COC dates in line with the request. If the server COC expiry is 1 March and
        /// the new due date is 15 March, Approved sets both COC and flag expiry to 15 March; any
        /// other status restores 1 March, the stored flag date and comment, and clears both changed
        /// flags.
        /// </summary>
        private void OnDueDateChange()
        {
            if (_rescheduleRequestDetail != null && _updateCOCTab != null && _updateCOCTab.DefectCOCDetails != null && _isCOCApplicable)
            {
                if (_rescheduleRequestDetail.RescheduleStatus == DefectWorkOrderRescheduleStatus.APPROVED)
                {
                    _updateCOCTab.DefectCOCDetails.COCExpiryDate = _rescheduleRequestDetail.NewDueDate;
                    _updateCOCTab.DefectCOCDetails.FlagExpiryDate = _rescheduleRequestDetail.NewDueDate;
                }
                else
                {
                    _updateCOCTab.DefectCOCDetails.COCExpiryDate = _cocExpiryDate;
                    _updateCOCTab.DefectCOCDetails.FlagExpiryDate = _flagExpiryDate;
                    _updateCOCTab.DefectCOCDetails.Comment = _classFlagComment;
                    _updateCOCTab.DefectCOCDetails.ExpiryDateChanged = false;
                    _updateCOCTab.DefectCOCDetails.FlagExpiryDateChanged = false;
                }
            }
        }

        /// <summary>
        /// Intialising page tab
        /// </summary>
        private void InitialiseTabs()
        {
            //doc: 1.15 --start
            if (_isCOCApplicable)
            {
                // A minimal work order view model carrying only the work order id, for the COC
                // tab.
                var workOrderVm = new DefectWorkOrderViewModel(NavigationContext, false)
                { DwoId = this._defectWorkOrderId };

                // RaiseCommandChanges is passed in so edits in the COC tab re-query the Save
                // command.
                _updateCOCTab = new UpdateCOCDetailsTabViewModel(NavigationContext, _vesselId, _vesselName, workOrderVm, _defectCOCDetails, RaiseCommandChanges, null, null, false, true, true);
            }

            // With COC, the COC tab goes third, and the request tab copies the tag visibility and
            // note from the COC details when they exist.
            if (_isCOCApplicable)
            {
                TabItems = new TabCollectionViewModel(NavigationContext,
                new DefectApproveRescheduleRequestTabViewModel(NavigationContext, _rescheduleRequestDetail, _logs, _vesselId, _vesselName, _checkRescheduleRules) { Selected = SetButtonsForTab, IsCocTagVisible = (_defectCOCDetails != null ? _defectCOCDetails.IsCocTagVisible : false), CocRequiredNote = (_defectCOCDetails != null ? _defectCOCDetails.CocRequiredNote : null) },
                new DefectDetailTabViewModel(NavigationContext, _defectDetail) { Selected = SetButtonsForTab },
                _updateCOCTab,
                new DefectRescheduleLogTabViewModel(NavigationContext) { Selected = SetButtonsForTab });
            }
            else
            {
                // Without COC, only the request, detail and log tabs are shown.
                TabItems = new TabCollectionViewModel(NavigationContext,
                new DefectApproveRescheduleRequestTabViewModel(NavigationContext, _rescheduleRequestDetail, _logs, _vesselId, _vesselName, _checkRescheduleRules) { Selected = SetButtonsForTab },
                new DefectDetailTabViewModel(NavigationContext, _defectDetail) { Selected = SetButtonsForTab },
                new DefectRescheduleLogTabViewModel(NavigationContext) { Selected = SetButtonsForTab });
            }
            //doc: 1.15 --end
        }

        /// <summary>
        /// Get Defect Details
        /// </summary>
        /// <param name="token">Cancellation Token</param>
        private async Task GetDefectDetails(CancellationToken token)
        {
            // Loads the defect and picks the ids used by the later parallel loads.
            AddIsBusy();
            try
            {
                _defectDetail = await VMService.DataService.VesselServiceCoreAPI.GetWODetailForReportDefect(_defectWorkOrderId, token).ConfigureAwait(true);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // If the load fails or is cancelled, DefectAttribute and the ids keep their earlier
            // values.
            if (_defectDetail != null && _defectDetail.HeaderDetail != null)
            {
                DefectAttribute = _defectDetail.HeaderDetail;

                // With a PtrId, that is the component and ParentComponentId is its parent. Without
                // one, ParentComponentId becomes the component and PgrId the system area.
                if (!string.IsNullOrWhiteSpace(DefectAttribute.PtrId))
                {
                    _componentId = DefectAttribute.PtrId;
                    _parentComponentId = DefectAttribute.ParentComponentId;
                }
                else
                {
                    _componentId = DefectAttribute.ParentComponentId;
                    _systemAreaId = DefectAttribute.PgrId;
                }
            }
        }

        /// <summary>
        /// Get Component Details
        /// </summary>
        /// <param name="cancelToken">Cancellation token</param>
        private async Task GetComponentDetails(CancellationToken cancelToken)
        {
            // Shows no busy indicator; a blank id, cancellation or empty result sets
            // ComponentDetails to null.
            ComponentSearchResponse componentDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, cancelToken).ConfigureAwait(true);
            }
            catch (OperationCanceledException)
            { }

            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
            else
            {
                ComponentDetails = null;
            }
        }

        /// <summary>
        /// Gets the system path of the breadcrumb for the component asynhronously.
        /// </summary>
        /// <param name="token"></param>
        private async Task GetSystemAreaPath(CancellationToken token)
        {
            // Sends the vessel, component and system-area ids chosen by GetDefectDetails.
            AddIsBusy();
            try
            {
                ComponentPathList = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(
                    new GetComponentHierarchyRequest
                    {
                        VesselId = _vesselId,
                        ComponentId = _componentId,
                        SystemAreaId = _systemAreaId
                    }, token).ConfigureAwait(true);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // Entries with Index 2 "Main Propulsion" and 1 "Main Engine" sort to [2, 1], so
            // _defectCreatedOnName becomes "Main Engine".
            if (ComponentPathList != null && ComponentPathList.Any())
            {
                ComponentPathList = ComponentPathList.OrderByDescending(x => x.Index).ToList();
                _defectCreatedOnName = ComponentPathList.LastOrDefault()?.Name;
            }
        }


        /// <summary>
        /// Gets the latest vessel header detail from api
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // Created only once and reused; later refreshes only change the vessel id.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            // The id must be set before RefreshDetail so the header loads this vessel.
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail().ConfigureAwait(true);
            RemoveIsBusy();
        }

        /// <summary>
        /// Navigate to Component Details
        /// </summary>
        public RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }
        /// <summary>
        /// Navigation to component detail screen
        /// </summary>
        private void NavigateComponentDetail()
        {
            // The menu item carries the vessel id and name as Identifier and DisplayText for the
            // planned maintenance navigation.
            EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem country = new DataServices.Shared.Contracts.Common.UserMenuItem();
            country.Identifier = _vesselId;
            country.DisplayText = _vesselName;

            // Uses the ids set by GetDefectDetails; the final argument is true.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, _systemAreaId, _componentId, _parentComponentId, country, null, true);
        }

        #endregion

        /// <summary>
        /// Cleans up child view models, empties the lists, drops cached commands and then runs the
        /// base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (ComponentDetails != null)
            {
                ComponentDetails.Cleanup();
                ComponentDetails = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (TabItems != null)
            {
                TabItems.Cleanup();
                TabItems = null;
            }

            if (_defectDetail != null)
            {
                _defectDetail = null;
            }

            if (DefectAttribute != null)
            {
                DefectAttribute = null;
            }

            if (ComponentPathList != null)
            {
                ComponentPathList.Clear();
                ComponentPathList = null;
            }

            if (_rescheduleRequestDetail != null)
            {
                _rescheduleRequestDetail.Cleanup();
                _rescheduleRequestDetail = null;
            }

            if (_defectCOCDetails != null)
            {
                _defectCOCDetails.Cleanup();
                _defectCOCDetails = null;
            }

            if (_saveCommand != null)
            {
                _saveCommand = null;
            }

            if (_navigateVesselCommand != null)
            {
                _navigateVesselCommand = null;
            }

            if (_logs != null)
            {
                _logs.Clear();
                _logs = null;
            }

            _navigateComponentDetailCommand = null;

            base.Cleanup();
        }

        /// <summary>
        /// Re-queries the Save command before the base class refreshes its own commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The page may close when it is not busy, or when a loaded request is itself not busy.
        /// </summary>
        public override bool CanClose()
        {
            return (!IsBusy || (_rescheduleRequestDetail != null && !_rescheduleRequestDetail.IsBusy));
        }

        /// <summary>
        /// Checks only the COC tab, and only when COC applies; then a missing tab fails validation.
        /// Approve and reject call this alongside the request's own validation.
        /// </summary>
        public override bool Validate()
        {
            bool isCocTabValid = true;
            if (this._isCOCApplicable)
            {
                isCocTabValid = _updateCOCTab != null && _updateCOCTab.Validate();
            }
            return isCocTabValid;
        }
    }
}
