/*
 * Keeps the grid of findings for one rating of an inspection on a vessel. Refresh sends the
 * vessel, rating and inspection ids, taken from the navigation parameter or from ResetIds, to the
 * vessel service, wraps each returned finding in a detail view model and recomputes the due,
 * overdue and pending counts. View, edit and delete share one path: the command sets one of three
 * mode flags, and GetFindingDetails fetches the full finding for the selected row. It then opens
 * the finding dialog read-only or editable, or asks for confirmation and deletes. Adding a defect
 * opens the defect dialog directly when a component id is known, or otherwise opens the system
 * area and component tree. A dictionary message under this view model's ID then drives
 * NavigateAddDefect. Cleanup must run to drop the messenger registrations made in the constructor.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Inspection.ViewModel.Start.Findings;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.DtoClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Framework.Inspection.ViewModel.Data
{



    public partial class RatingFindingCollectionViewModel : BaseEntityCollection<InspectionRatingFindingDetailViewModel>
    {
        #region Public Members

        /// <summary>
        /// Action to be ran on complete refresh 
        /// </summary>
        public Action OnRefreshComplete;

        #endregion Public Members

        #region Private Members

        /// <summary>
        /// Together with _ratingId and _vesselId, this feeds GetRequest. Refresh calls the service
        /// only when the vessel and rating ids are non-blank, so a blank inspection id still loads.
        /// </summary>
        private string _inspectionId;

        private string _ratingId;

        private string _vesselId;

        /// <summary>
        /// Exactly one of the three mode flags is set true by ViewFinding, ExecuteEdit or
        /// ExecuteDelete before GetFindingDetails reads them. Nothing resets them afterwards, so
        /// the last command chosen stays in force.
        /// </summary>
        private bool _isEditFinding;

        private bool _isViewFinding;

        private bool _isDeleteFinding;

        /// <summary>
        /// Inspection Type id
        /// </summary>
        private string _inspectionTypeId;

        /// <summary>
        /// Inspection Type name
        /// </summary>
        private string _inspectionTypeName;

        /// <summary>
        /// Is root and direct causes mandatory
        /// </summary>
        private bool _isRootAndDirectCauseMandatory;

        /// <summary>
        /// Written only by UpdateCounts, through DueCount, after each Refresh.
        /// </summary>
        private int _dueCount;

        /// <summary>
        /// Gets or sets the count of findings that are not yet overdue.
        /// </summary>
        public int DueCount
        {
            get { return _dueCount; }
            // MvvmLight's Set raises PropertyChanged only when the new value differs from the
            // stored one, so recomputing an unchanged count notifies nothing.
            set { Set(() => DueCount, ref _dueCount, value); }
        }        

        /// <summary>
        /// Backing field for OverDueCount; see UpdateCounts for how a finding is classed.
        /// </summary>
        private int _overdueCount;
        /// <summary>
        /// Gets or sets the count of overdue findings that are not cleared.
        /// </summary>
        public int OverDueCount
        {
            get { return _overdueCount; }
            set { Set(() => OverDueCount, ref _overdueCount, value); }
        }

        /// <summary>
        /// Backing field for PendingCount; a finding counted here can also be counted as due or
        /// overdue.
        /// </summary>
        private int _pendingCount;

        /// <summary>
        /// Gets or sets the count of pending findings without a technical defect.
        /// </summary>
        public int PendingCount
        {
            get { return _pendingCount; }
            set { Set(() => PendingCount, ref _pendingCount, value); }
        }

        /// <summary>
        /// Vessel name
        /// </summary>
        private string _vesselName;

        /// <summary>
        /// Gets or sets the vessel name.
        /// </summary>
        public string VesselName
        {
            get { return _vesselName; }

            set { Set(() => VesselName, ref _vesselName, value); }
        }

        /// <summary>
        /// PTR Id
        /// </summary>
        private string _ptrId;

        /// <summary>
        /// Gets or sets pTR Id.
        /// </summary>
        public string PtrId
        {
            // A non-blank PtrId makes AddDefect skip the component tree and use this id as the
            // component id of the new defect.
            get { return _ptrId; }

            set { Set(() => PtrId, ref _ptrId, value); }
        }

        /// <summary>
        /// Inspection Closed date
        /// </summary>
        private DateTime? _inspectionClosedDate;

        /// <summary>
        /// Gets or sets inspection Closed date.
        /// </summary>
        public DateTime? InspectionClosedDate
        {
            // Any value here disables adding, editing and deleting findings. SetDetail writes the
            // backing field directly, so that path raises no change notification.
            get { return _inspectionClosedDate; }

            set { Set(() => InspectionClosedDate, ref _inspectionClosedDate, value); }
        }

        /// <summary>
        /// Filled from SetDetail, this property, or the selected finding in AddDefect when still
        /// blank. It is sent to the component tree under the key PgrId.
        /// </summary>
        private string _systemAreaId;

        /// <summary>
        /// Gets or sets the system area id.
        /// </summary>
        public string SystemAreaId
        {
            get { return _systemAreaId; }

            set { Set(() => SystemAreaId, ref _systemAreaId, value); }
        }

        /// <summary>
        /// Inspection Start Date
        /// </summary>
        private DateTime? _inspectionStartDate;

        /// <summary>
        /// Gets or sets inspection Start date.
        /// </summary>
        public DateTime? InspectionStartDate
        {
            // ExecuteAdd uses this as the issue date of a new finding and as the base of its due
            // date.
            get { return _inspectionStartDate; }

            set { Set(() => InspectionStartDate, ref _inspectionStartDate, value); }
        }
        #endregion Private Members

        #region Constructor

        /// <summary>
        /// Constructor to initialize with navigation context and parameters.
        /// </summary>
        /// <param name="context">Instance of <see cref="INavigationContext"/>.</param>
        /// <param name="navigationParameter">Instance of <see cref="InspectionNavigationParameter"/>.</param>
        public RatingFindingCollectionViewModel(INavigationContext context, InspectionNavigationParameter navigationParameter) : base(context)
        {
            // Dictionary messages under this instance's ID token drive NavigateAddDefect. Bool
            // messages under the shared refresh token or under ID both reload the list. The three
            // Unregister calls in Cleanup mirror these exactly and must stay in step with them.
            Messenger.Default.Register<Dictionary<string, object>>(this, ID, NavigateAddDefect);
            Messenger.Default.Register<bool>(this, "RefreshTabsToken", RefreshList);
            Messenger.Default.Register<bool>(this, ID, RefreshList);

            // With a null parameter all ids stay null, so Refresh skips the service call and the
            // grid stays empty until ResetIds supplies ids.
            if (navigationParameter != null)
            {
                _vesselId = navigationParameter.VesselId;
                _inspectionId = navigationParameter.InspectionId;
                _ratingId = navigationParameter.RatingId;
                _inspectionTypeId = navigationParameter.InspectionTypeId;
                _inspectionTypeName = navigationParameter.InspectionType;
                // Unlike the ids above, which go into backing fields, these go through properties
                // and so notify the view.
                InspectionClosedDate = navigationParameter.InspectionClosedDate;
                PtrId = navigationParameter.PtrId;
                InspectionStartDate = navigationParameter.InspectionStartDate;
                _isRootAndDirectCauseMandatory = navigationParameter.IsRootAndDirectCauseMandatory;
            }
        }

        /// <summary>
        /// Design-time constructor: outside the designer it adds nothing. In the designer it shows
        /// one empty finding row built on a design navigation context.
        /// </summary>
        public RatingFindingCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                INavigationContext context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                Add(new InspectionRatingFindingDetailViewModel(new InspectionRatingFindingDetail(), context));
            }
        }

        #endregion Constructor

        #region Command Members

        private RelayCommand _addDefectCommand;
        /// <summary>
        /// Command to add a defect for the selected finding
        /// </summary>
        public RelayCommand AddDefectCommand
        {
            // Created on first read. Its can-execute is re-run by RaiseCommandChanges on every
            // selection change.
            get { return _addDefectCommand ?? (_addDefectCommand = new RelayCommand(AddDefect, CanAddDefect)); }
        }

        private RelayCommand _viewFindingCommand;
        /// <summary>
        /// Command to view finding detail
        /// </summary>
        public RelayCommand ViewFindingCommand
        {
            // View needs only a selection with a finding id, not an open inspection or a
            // permission.
            get { return _viewFindingCommand ?? (_viewFindingCommand = new RelayCommand(ViewFinding, CanViewFinding)); }
        }

        private RelayCommand _navigateManageActionsCommand;
        /// <summary>
        /// Command to view Manage Actions
        /// </summary>
        public RelayCommand NavigateManageActionsCommand
        {
            // Enabled whenever a row is selected.
            get { return _navigateManageActionsCommand ?? (_navigateManageActionsCommand = new RelayCommand(NavigateManageActions, CanNavigateManageActions)); }
        }

        private RelayCommand<InspectionRatingFindingDetailViewModel> _openAttachmentCommand;
        /// <summary>
        /// Gets the command to open attachment for adding and deleting.
        /// </summary>
        public RelayCommand<InspectionRatingFindingDetailViewModel> OpenAttachmentCommand
        {
            // No can-execute check; the row comes in as the command parameter rather than from
            // SelectedItem, and OpenAttachment ignores null.
            get { return _openAttachmentCommand ?? (_openAttachmentCommand = new RelayCommand<InspectionRatingFindingDetailViewModel>(OpenAttachment)); }
        }

        #endregion Command Members

        /// <summary>
        /// Re-runs the selection-dependent can-execute checks. Reading AddDefectCommand and
        /// NavigateManageActionsCommand creates them if needed, while ViewFindingCommand is
        /// refreshed only once something has created it through its property.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (AddDefectCommand != null)
            {
                AddDefectCommand.RaiseCanExecuteChanged();
            }
            if (NavigateManageActionsCommand != null)
            {
                NavigateManageActionsCommand.RaiseCanExecuteChanged();
            }

            if (_viewFindingCommand != null)
            {
                ViewFindingCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// A cancelled request is swallowed and leaves result null. Then no rows are added, but
        /// UpdateCounts and OnRefreshComplete still run over whatever Items already holds.
        /// </summary>
        protected async override Task Refresh(CancellationToken token)
        {
            AddIsBusy();
            List<InspectionRatingFindingDetail> result = null;
            InspectionRatingFindingRequest request = GetRequest();
            try
            {
                // Example: a vessel id of "" or a null rating id skips the service call entirely,
                // which ends the same way as an empty result.
                if (request != null && !string.IsNullOrWhiteSpace(request.VesselId) && !string.IsNullOrWhiteSpace(request.RatingId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetRatingFindingList(request, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Removing the busy state in finally keeps the busy counter balanced, whether the
                // call succeeds, is cancelled or throws.
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                // Each row gets this collection's vessel name, inspection id, closed date and ID
                // as ParentId, which the service result does not carry.
                AddRange(result.Select(finding => new InspectionRatingFindingDetailViewModel(finding, NavigationContext)
                {
                    VesselName = _vesselName,
                    InspectionId = _inspectionId,
                    ParentId = ID,
                    InspectionClosedDate = _inspectionClosedDate,
                }));
            }
            // Runs even when nothing was loaded, so the counts always match the rows present.
            UpdateCounts();
            // OnRefreshComplete fires after the new rows are added, so a handler sees the grid
            // with this refresh's results.
            RaiseOnRefreshComplete();
        }
        /// <summary>
        /// If user is allowed to add the observation in the inspection/audit observation/finding grid
        /// </summary>
        protected override bool CanAdd()
        {
            // Adding is allowed only while the inspection has no closed date and the user holds
            // the Inspection security key given here.
            return (!_inspectionClosedDate.HasValue && VMService.ModuleService.GetSecurityKey("Inspection", "211CB626-8D18-4702-8E2F-0A5986392398").Permission);
        }

        /// <summary>
        /// Execute actions to add observation / finding
        /// </summary>
        protected override void ExecuteAdd()
        {
            // Time of day is stripped before adding one month. A start on the 31st of a month
            // followed by a 30-day month lands on the 30th, because AddMonths clamps the day.
            DateTime? monthLater = InspectionStartDate.HasValue ? 
                new DateTime(InspectionStartDate.Value.Year, InspectionStartDate.Value.Month, InspectionStartDate.Value.Day).AddMonths(1) :
                new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day).AddMonths(1);
            // DateIssued keeps the start date with its time, or today's date without a time when
            // no start date is known. VisId carries the rating id.
            InspectionFindingLite inspectionFindingLite = new InspectionFindingLite
            {
                InspectionId = _inspectionId,
                VesselId = _vesselId,
                VesselName = VesselName,
                DateIssued = InspectionStartDate.HasValue ? InspectionStartDate.Value : DateTime.Now.Date,
                DateDue = monthLater,
                VisId = _ratingId           
            };
            // The reference numbers of all loaded rows go to the dialog, or an empty list when the
            // grid has no rows.
            var referenceNoList = Items != null && Items.Any() ? Items.Select(x => x.InspectionReferenceNo).ToList() : new List<string>();
            // The final flag is false here and in the edit path, and true only in the view path of
            // GetFindingDetails.
            FindingsDialogParameters findingParameters = new FindingsDialogParameters(inspectionFindingLite, false, _inspectionTypeName, referenceNoList, _inspectionTypeId, _isRootAndDirectCauseMandatory, false);
            VMService.ModuleNavigationService.Inspection.NavigateToAddEditFindingsView(NavigationContext, findingParameters);
        }

        /// <summary>
        /// Check if user can edit observation / finding details
        /// </summary>
        protected override bool CanEdit()
        {
            // Editing needs a selected row with a finding id, an open inspection and the edit
            // security key.
            return (SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.FindingId) && !_inspectionClosedDate.HasValue && VMService.ModuleService.GetSecurityKey("Inspection", "59E86A3F-BA46-409F-8500-6D8608AA427C").Permission);
        }

        /// <summary>
        /// check if user can view the finding / observation details
        /// </summary>
        private bool CanViewFinding()
        {
            // No closed-date or permission check, so findings stay viewable on closed inspections.
            return (SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.FindingId));
        }

        /// <summary>
        /// Opens the View Observation / finding dialog
        /// </summary>
        private void ViewFinding()
        {
            // The task is discarded, so ViewFinding returns before the finding is fetched and the
            // dialog opens.
            _isViewFinding = true;
            _isEditFinding = false;
            _isDeleteFinding = false;
            _ = GetFindingDetails();
        }

        /// <summary>
        /// Execute action to edit the observation / finding
        /// </summary>
        protected override void ExecuteEdit(InspectionRatingFindingDetailViewModel item)
        {
            // The finding fetched is the one in SelectedItem; the item argument is not read here.
            _isEditFinding = true;
            _isViewFinding = false;
            _isDeleteFinding = false;
            _ = GetFindingDetails();
        }
        /// <summary>
        /// Check if user can delete the finding / observation
        /// </summary>
        protected override bool CanDelete()
        {
            // Deleting needs a selected row with a finding id, an open inspection and the delete
            // security key.
            return (SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.FindingId) && !_inspectionClosedDate.HasValue && VMService.ModuleService.GetSecurityKey("Inspection", "FC792529-9310-43B2-80CE-8E79E36E37DA").Permission);
        }

        /// <summary>
        /// Execute action to delete the observation / finding
        /// </summary>
        protected async override Task ExecuteDelete(InspectionRatingFindingDetailViewModel item)
        {
            // The await covers the fetch and the call to Confirm. The delete itself starts later
            // from the confirmation callback.
            _isDeleteFinding = true;
            _isEditFinding = false;
            _isViewFinding = false;
            await GetFindingDetails();
        }
        /// <summary>
        /// Raise events on selected item
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            // Commands are refreshed before the base handler runs, so they reflect the new
            // selection first.
            RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Resets the member that needs to be refreshed
        /// </summary>
        /// <param name="inspectionId"></param>
        /// <param name="ratingId"></param>
        public void ResetIds(string inspectionId, string ratingId)
        {
            // Only the inspection and rating ids change; the vessel id stays. Nothing reloads
            // here, so a caller must refresh for the grid to follow.
            _inspectionId = inspectionId;
            _ratingId = ratingId;
        }

        #region Private Methods

        /// <summary>
        /// Method that responds to the generic refeash message sent around when something else needs to update observation datagrid as well.
        /// </summary>
        /// <param name="shouldRefresh"></param>
        private void RefreshList(bool shouldRefresh)
        {
            // A false message is ignored.
            if (shouldRefresh)
            {
                Refresh();
            }
        }

        /// <summary>
        /// Update the count based on the current list
        /// </summary>
        private void UpdateCounts()
        {
            if (Items != null)
            {
                // Due includes findings due today and does not look at the cleared date. Overdue
                // needs a due date before today and no cleared date. Example, with today as the
                // 10th: due on the 10th counts as due, due on the 9th and uncleared counts as
                // overdue, due on the 9th and cleared counts as neither, and no due date counts as
                // neither.
                DueCount = Items.Count(finding => finding.DueDate.HasValue && finding.DueDate.Value.Date >= DateTime.Now.Date);
                OverDueCount = Items.Count(finding => finding.DueDate.HasValue && finding.DueDate.Value.Date < DateTime.Now.Date && !finding.DateCleared.HasValue);
                // Pending counts only rows flagged pending that have no technical defect yet.
                PendingCount = Items.Count(finding => finding.IsPending && !finding.HasTechDefect);
            }
        }

        /// <summary>
        /// Get inspection rating finding request
        /// </summary>
        private InspectionRatingFindingRequest GetRequest()
        {
            // Built fresh from the current fields on each call, so ids changed by ResetIds take
            // effect on the next Refresh.
            InspectionRatingFindingRequest request = new InspectionRatingFindingRequest
            {
                InspectionId = _inspectionId,
                RatingId = _ratingId,
                VesselId = _vesselId
            };
            return request;
        }

        /// <summary>
        /// Navigates to the add defect form once a component has been selected
        /// </summary>
        /// <param name="parameter"></param>
        private void NavigateAddDefect(Dictionary<string, object> parameter)
        {
            // Ignored without a selection. The dictionary must hold both keys, since the indexer
            // throws KeyNotFoundException otherwise. ComponentTreeResponse must hold a
            // ComponentCategoryTreeResponseViewModel and ComponentSelectionMandatory must hold a
            // bool.
            var parameters = parameter;
            if (parameters != null && SelectedItem != null)
            {
                var tree = parameters["ComponentTreeResponse"] as ComponentCategoryTreeResponseViewModel;
                var isMandatory = (bool)parameters["ComponentSelectionMandatory"];
                // The form name falls back to the fixed "TEC01" when the module service, its
                // settings or DefectFormName are missing or blank. GetDefectParameters repeats the
                // same expression, so change both together.
                VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefectFromInspection(NavigationContext, tree.CategoryId,
                                                                                                    tree.ComponentId, SelectedItem.VesselId,
                                                                                                    VesselName, null,
                                    VMService.ModuleService == null || VMService.ModuleService.GlobalSettings == null || string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName) ? "TEC01" : VMService.ModuleService.GlobalSettings.DefectFormName,
                                                                                                        tree.ParentComponentId, isMandatory, SelectedItem.Description, SelectedItem.RankName, SelectedItem.RankId, SelectedItem.RiskAssessmentCategoryId,
                                                                                                        SelectedItem.DateIssued, SelectedItem.DueDate, SelectedItem.FindingId, ID);
            }
        }

        /// <summary>
        /// Check if user can add defect 
        /// </summary>
        private bool CanAddDefect()
        {
            // A defect can be added only for a selected, uncleared finding that has no technical
            // defect yet, and only with the add-defect security key.
            return (SelectedItem != null && !SelectedItem.DateCleared.HasValue && !SelectedItem.HasTechDefect && VMService.ModuleService.GetSecurityKey("Inspection", "FD070605-7744-443C-BCDE-F066877C7BD4").Permission);
        }

        /// <summary>
        /// Adds a defect for the selected finding
        /// </summary>
        private void AddDefect()
        {
            // Example: a blank ComponentId with a PtrId set still goes straight to the defect
            // dialog, with PtrId used as the component id.
            if (!string.IsNullOrWhiteSpace(SelectedItem.ComponentId) || !string.IsNullOrWhiteSpace(_ptrId))
            {
                VMService.ModuleNavigationService.DefectManager.NavigateToAddEditDefectDialog(NavigationContext, GetDefectParameters());
            }
            else
            {
                // The finding's system area is copied only when none is set, so a value from
                // SetDetail wins. Once copied, it stays for later selections too.
                if (string.IsNullOrWhiteSpace(_systemAreaId) && !string.IsNullOrWhiteSpace(SelectedItem.SystemAreaId))
                {
                    _systemAreaId = SelectedItem.SystemAreaId;
                }
                VMService.ModuleNavigationService.Common.NavigateSystemAreaComponentTreeView(NavigationContext, GetHierarchyExploreParameters());
            }
        }

        /// <summary>
        /// Get hierarchy explore parameters to navigate to the system area and component tree
        /// </summary>
        /// <returns>Parameters for navigation</returns>
        private Dictionary<string, object> GetHierarchyExploreParameters()
        {
            // The tree opens located on the system area only when one is known. This path never
            // makes component selection mandatory.
            return new Dictionary<string, object>
            {
                { "VesselId", _vesselId },
                { "VesselName", _vesselName },
                { "ChangeSystemArea", false },
                { "ComponentSelectionMandatory", false },
                { "ParentId", ID },
                { "SystemAreaOriginModule", EnumsHelper.GetKeyValue(VesselModules.Inspection) },
                { "PgrId", _systemAreaId },
                { "LocateSystemArea", !string.IsNullOrWhiteSpace(_systemAreaId) },
            };
        }

        /// <summary>
        /// Get defect details to navigate to the add and edit defect form
        /// </summary>
        private AddDefectNavigationViewParameters GetDefectParameters()
        {
            // Component precedence is the finding's component, then PtrId, then null. System area
            // precedence is the finding's own, then the collection's, then null.
            string componentId = !string.IsNullOrWhiteSpace(SelectedItem.ComponentId) ? SelectedItem.ComponentId : !string.IsNullOrWhiteSpace(_ptrId) ? _ptrId : null;
            string systemAreaId = !string.IsNullOrWhiteSpace(SelectedItem.SystemAreaId) ? SelectedItem.SystemAreaId : !string.IsNullOrWhiteSpace(_systemAreaId) ? _systemAreaId : null;
            // Component selection is passed as not mandatory. IsFromInspection marks the defect as
            // coming from an inspection finding.
            AddDefectNavigationViewParameters defectParameters = new AddDefectNavigationViewParameters(systemAreaId, componentId, SelectedItem.VesselId,
                                                       VesselName, null,
                    VMService.ModuleService == null || VMService.ModuleService.GlobalSettings == null || string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName) ? "TEC01" : VMService.ModuleService.GlobalSettings.DefectFormName,
                                       SelectedItem.ParentComponentId, false, SelectedItem.Description, SelectedItem.RankName, SelectedItem.RankId, SelectedItem.RiskAssessmentCategoryId,
                                       SelectedItem.DateIssued, SelectedItem.DueDate, SelectedItem.FindingId, ID)
            {
                IsFromInspection = true,
            };

            return defectParameters;
        }

        /// <summary>
        /// OnRefreshComplete is a public field, null when nobody subscribed and after Cleanup.
        /// </summary>
        private void RaiseOnRefreshComplete()
        {
            if (OnRefreshComplete != null)
            {
                OnRefreshComplete.Invoke();
            }
        }
        #region Get Observation/Finding Detail

        /// <summary>
        /// Gets an observation/finding detail record specified by SelectedItem.FindingId
        /// </summary>
        private async Task GetFindingDetails()
        {
            // A fresh cancellation token is created for each fetch after releasing the current
            // one, and the busy state is held until the fetch ends.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken cancelToken = CreateCurrentCancelationToken();
            InspectionFindingLite entity = default(InspectionFindingLite);

            try
            {
                // SelectedItem is dereferenced here. The can-execute checks for view, edit and
                // delete each require a selection with a non-blank FindingId.
                if (!string.IsNullOrWhiteSpace(SelectedItem.FindingId))
                {
                    entity = await VMService.DataService.VesselServiceCoreAPI.GetInspectionFindingById(SelectedItem.FindingId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // After a cancelled fetch, entity stays null, and the chosen branch still runs with
            // that null value.
            if (_isViewFinding)
            {
                var referenceNoList = Items != null && Items.Any() ? Items.Select(x => x.InspectionReferenceNo).ToList() : new List<string>();
                FindingsDialogParameters findingParameters = new FindingsDialogParameters(entity, false, _inspectionTypeName, referenceNoList, _inspectionTypeId, _isRootAndDirectCauseMandatory, true);
                VMService.ModuleNavigationService.Inspection.NavigateToAddEditFindingsView(NavigationContext, findingParameters);
            }
            else if (_isEditFinding)
            {
                var referenceNoList = Items != null && Items.Any() ? Items.Select(x => x.InspectionReferenceNo).ToList() : new List<string>();
                FindingsDialogParameters findingParameters = new FindingsDialogParameters(entity, false, _inspectionTypeName, referenceNoList, _inspectionTypeId, _isRootAndDirectCauseMandatory, false);
                VMService.ModuleNavigationService.Inspection.NavigateToAddEditFindingsView(NavigationContext, findingParameters);
            }
            else if (_isDeleteFinding)
            {
                // The callback's answer goes through Convert.ToBoolean. Only true starts the
                // delete, using the entity fetched above, and its task is discarded.
                VMService.DialogService.Confirm("Are you sure you want to delete the selected finding?", (shouldDelete) =>
                {
                    if (Convert.ToBoolean(shouldDelete))
                    {
                        _ = DeleteFindingDetail(entity);
                    }
                });
            }
        }

        #endregion Get Observation/Finding Detail

        #region Delete Observation / Finding

        /// <summary>
        /// Deletes an observation/finding detail record specified by SelectedItem.FindingId
        /// </summary>
        private async Task DeleteFindingDetail(InspectionFindingLite findingEntity)
        {
            // A cancelled delete leaves response null, which shows the failure alert.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken token = GetCurrentCancellationToken();
            UpdateResponse<InspectionFindingLite> response = null;
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.DeleteInspectionFinding(findingEntity, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // On success the grid and counts reload through Refresh. Any other outcome, including
            // OperationSuccess false, shows the error alert.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Finding deleted successfully.");
                Refresh();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Finding failed to delete.");
            }
        }

        #endregion Delete Observation / Finding
        /// <summary>
        /// Sets detail data needed to edit/create findings
        /// </summary>
        /// <param name="systemAreaId"></param>
        /// <param name="inspectionClosedDate"></param>
        public void SetDetail(string systemAreaId, DateTime? inspectionClosedDate = null)
        {
            // Both values go into backing fields directly, so no change is raised and commands are
            // not re-evaluated. Passing only a system area clears any closed date and reopens add,
            // edit and delete.
            _systemAreaId = systemAreaId;
            _inspectionClosedDate = inspectionClosedDate;
        }

        private bool CanNavigateManageActions()
        {
            return SelectedItem != null;
        }

        private void NavigateManageActions()
        {
            // The finding's cleared date and the inspection's closed date travel with the ids, so
            // the actions dialog gets both states.
            InspectionNavigationParameter inspectionNavigationParameter = new InspectionNavigationParameter
            {
                VesselId = _vesselId,
                ParentId = ID,
                InspectionId = _inspectionId,
                FindingId = SelectedItem.FindingId,
                VesselName = _vesselName,
                InspectionClosedDate = _inspectionClosedDate,
                FindingClearedDate = SelectedItem.DateCleared
            };
            VMService.ModuleNavigationService.Inspection.NavigateManageActionDialog(NavigationContext, inspectionNavigationParameter);
        }
        /// <summary>
        /// Attachments can be deleted only while the finding has no cleared date, since the delete
        /// check captures that date.
        /// </summary>
        /// <summary>
        /// Opens the attachments of the finding; cleared findings keep their documents.
        /// </summary>
        private void OpenAttachment(InspectionRatingFindingDetailViewModel finding)
        {
            // A null row from the command parameter opens nothing.
            if (finding == null)
            {
                return;
            }

            // Refresh is handed over as OnSaveAction, and the template view model receives the row
            // itself.
            var parameters = new EvraTo.Framework.Common.Module.ViewModel.Data.ViewDocumentsParameters(NavigationContext)
            {
                AttachmentsParameters = GetAttachmentParameters(finding.FindingId, finding.VesselId, finding.DateCleared),
                ParentId = ID,
                SourceId = finding.FindingId,
                TemplateViewModel = new EvraTo.Framework.Common.Module.ViewModel.ViewAttachments.AttachmentViewModels.InspectionFindingsAttachmentViewModel(NavigationContext, finding),
                OnSaveAction = Refresh
            };
            VMService.ModuleNavigationService.Common.NavigateCommonAttachmentsDialog(NavigationContext, parameters);
        }

        /// <summary>
        /// CanDeleteFunc ignores its argument x, so it gives the same answer for every document
        /// shown. IsFinalSave is false, and the EtxId is a fixed code passed through as is.
        /// </summary>
        private AttachmentParameters GetAttachmentParameters(string sourceId, string vesselId, DateTime? dateCleared)
        {
            return new AttachmentParameters
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.InspectionFinding,
                VesselId = vesselId,
                Category = DocumentCategory.Inspection,
                SourceId = sourceId,
                CanDeleteFunc = x => !dateCleared.HasValue,
                EtxId = "GLAS00000192"
            };
        }

        /// <summary>
        /// The Unregister calls mirror the constructor's registrations token by token. Dropping
        /// OnRefreshComplete releases its subscribers, and the nulled command fields are rebuilt on
        /// the next property read.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<Dictionary<string, object>>(this, ID, NavigateAddDefect);
            Messenger.Default.Unregister<bool>(this, "RefreshTabsToken", RefreshList);
            Messenger.Default.Unregister<bool>(this, ID, RefreshList);

            _addDefectCommand = null;
            _navigateManageActionsCommand = null;
            OnRefreshComplete = null;
            _openAttachmentCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
