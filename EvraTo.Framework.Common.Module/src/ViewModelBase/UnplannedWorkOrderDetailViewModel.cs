/*
 * Wraps an unplanned work order entity for an editing screen: the properties read and write the
 * entity directly, mark the wrapper dirty only on a real change, and always notify bindings while
 * an entity exists. OnInitialised builds the child collections, seeds the rank lookup from the
 * stored rank, builds the job description wrapper for saved orders, starts loading approvers and
 * registers the validation rules. A change of responsible department resets the rank lookup and
 * reloads approvers for that department. Saving sends the entity to the vessel service and copies
 * the server's work order ids back. Cleanup detaches delegates and tears down child view models
 * before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class UnplannedWorkOrderDetailViewModel : BaseEntityWrapper<UnplannedWorkOrderDetail>
    {
        #region Public Properties and Variables

        /// <summary>
        /// Returns null when there is no entity, and a set is then ignored. The dirty flag is
        /// raised only when the value really changes, but the change notification fires on every
        /// set so bindings refresh. Validation requires a value.
        /// </summary>
        public DateTime? DueDate
        {
            get => Entity?.DueDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        /// <summary>
        /// Same entity-backed pattern; when IsRecurrence is set, validation limits it to 1–6 for
        /// weekly intervals and 1–12 for monthly ones.
        /// </summary>
        public int? RecurrenceValue
        {
            get => Entity?.RecurrenceValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecurrenceValue, value))
                    {
                        Entity.RecurrenceValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RecurrenceValue);
                }
            }
        }

        /// <summary>
        /// Same entity-backed pattern; no validation rule is registered for it.
        /// </summary>
        public int? NoOfWorkOrderToCreate
        {
            get => Entity?.NoOfWorkOrderToCreate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NoOfWorkOrderToCreate, value))
                    {
                        Entity.NoOfWorkOrderToCreate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NoOfWorkOrderToCreate);
                }
            }
        }

        public DateTime? DoneDate
        {
            get => Entity?.DoneDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DoneDate, value))
                    {
                        Entity.DoneDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DoneDate);
                }
            }
        }

        #endregion Public Properties and Variables

        #region Init

        /// <summary>
        /// Collections are created before anything reads them, and validations are added last, once
        /// every value they check has been set up.
        /// </summary>
        private void OnInitialised()
        {
            InitialiseMappedComponents();
            InitialiseAssociatedJobs();

            // The callback copies each rank picked in the lookup back into ResponsibleRankId and
            // ResponsibleRankDescription.
            RankLookup = new MarineRankLookupControlViewModel(this.NavigationContext, OnSelectedRankChanged);
            // The lookup is seeded only when both the id and the description are present; an id
            // with a blank description leaves it empty.
            if (!string.IsNullOrWhiteSpace(ResponsibleRankId) && !string.IsNullOrWhiteSpace(ResponsibleRankDescription))
            {
                RankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse> { Entity = new SearchCrewRankResponse { RankId = ResponsibleRankId, RankDescription = ResponsibleRankDescription } };
            }

            if (Entity != null)
            {
                // The job description wrapper exists only for an already saved work order, that
                // is, one with a non-blank WorkOrderId.
                if (!string.IsNullOrWhiteSpace(WorkOrderId) && Entity?.JobDescription != null)
                {
                    JobDescriptions = new JobDescriptionViewModel(Entity.JobDescription, NavigationContext);
                }

                // Recurrence is switched on only when the entity already carries an interval id.
                IsRecurrence = !string.IsNullOrWhiteSpace(Entity.RecurrenceIntervalId);
            }

            // The returned task is not awaited, so initialisation carries on while the approver
            // lookup runs.
            var approverList = GetApproverList(ResponsibleDepartmentId);

            CreateValidations();
        }

        #endregion Init

        #region On Property Changed

        /// <summary>
        /// The previous rank belongs to another department, so the lookup is pointed at the new
        /// department, its selection is cleared and the approvers are fetched again.
        /// </summary>
        private void OnResponsibleDepartmentIdChanged()
        {
            if (RankLookup != null)
            {
                RankLookup.DepartmentId = ResponsibleDepartmentId;
                RankLookup.SelectedItem = null;
                var vesselApprover = GetApproverList(ResponsibleDepartmentId);
            }
        }

        #endregion On Property Changed

        #region Commands

        private RelayCommand _viewWorkOrderCommand;

        /// <summary>
        /// Created on first use and kept until Cleanup releases it.
        /// </summary>
        public RelayCommand ViewWorkOrderCommand => _viewWorkOrderCommand ?? (_viewWorkOrderCommand = new RelayCommand(ViewWorkOrderDetail, CanViewWorkOrderDetail));

        #endregion

        #region Actions

        /// <summary>
        /// Ids are copied back only when the call succeeded and returned a result, so later
        /// navigation uses the server-assigned WorkOrderId. A failed or null response is returned
        /// unchanged and leaves the entity as it was.
        /// </summary>
        protected override async Task<UpdateResponse<UnplannedWorkOrderDetail>> ExecuteSave(UnplannedWorkOrderDetail entity, CancellationToken token)
        {
            var response = await VMService.DataService.VesselServiceCoreAPI.SaveUnplannedWorkOrder(entity, true, token);
            if (response != null && response.OperationSuccess && Entity != null && response.Result != null)
            {
                Entity.WorkOrderId = response.Result.WorkOrderId;
                Entity.WorkOrderIds = response.Result.WorkOrderIds;
            }

            return response;
        }

        #endregion

        #region Events

        /// <summary>
        /// Invoked ahead of the base notification. Cleanup also unhooks it from the part list's
        /// value-changed event.
        /// </summary>
        public Action RaiseCommandChanged;

        protected override void RaiseCommandChanges()
        {
            RaiseCommandChanged?.Invoke();
            base.RaiseCommandChanges();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Soft-deleted components are left out: three components with one flagged IsDeleted give a
        /// count of 2. With no collection the count stays as it was.
        /// </summary>
        public void UpdateMappedComponentCount()
        {
            if (MappedComponents != null)
            {
                MappedComponentCount = MappedComponents.Count(component => !component.IsDeleted);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Created only once, so items added earlier survive a second call.
        /// </summary>
        private void InitialiseMappedComponents()
        {
            if (MappedComponents == null)
            {
                MappedComponents = new SpecialisedObservableCollection<MappedComponentDetailViewModel>(NavigationContext);
            }
        }

        private void InitialiseAssociatedJobs()
        {
            if (AssociatedJobs == null)
            {
                AssociatedJobs = new SpecialisedObservableCollection<AssociatedJobViewModel>(NavigationContext);
            }
            // Only entries not flagged as deleted are wrapped and added.
            if (Entity.AssociatedJobs != null && Entity.AssociatedJobs.Any())
            {
                AssociatedJobs.AddRange(Entity.AssociatedJobs.Where(x => !x.IsDeleted).Select(x => new AssociatedJobViewModel(x, NavigationContext)));
            }
        }

        /// <summary>
        /// A null selection, or a selection without an entity, clears both rank fields, so the rank
        /// validation then fails.
        /// </summary>
        private void OnSelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                ResponsibleRankId = selectedItem.Entity.RankId;
                ResponsibleRankDescription = selectedItem.Entity.RankDescription;
            }
            else
            {
                ResponsibleRankId = null;
                ResponsibleRankDescription = null;
            }
        }

        /// <summary>
        /// Each rule returns an empty string when the value is valid and a message otherwise.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => WorkOrderName, () => string.IsNullOrWhiteSpace(WorkOrderName) ? "Work order name cannot be blank." : string.Empty);
            AddPropertyValidation(() => JobTypeId, () => string.IsNullOrWhiteSpace(JobTypeId) ? "Job type cannot be blank." : string.Empty);
            AddPropertyValidation(() => DueDate, () => !DueDate.HasValue ? "Due date cannot be blank." : string.Empty);
            AddPropertyValidation(() => ResponsibleDepartmentId, () => string.IsNullOrWhiteSpace(ResponsibleDepartmentId) ? "Responsiblity department cannot be blank." : string.Empty);
            AddPropertyValidation(() => ResponsibleRankId, () => string.IsNullOrWhiteSpace(ResponsibleRankId) ? "Responsiblity cannot be blank." : string.Empty);
            // An approver is required only when the order is not from break in passage and HOD
            // approval is required.
            AddPropertyValidation(() => ApproverId, () => (IsFromBreakInPassage || !IsHODApprovalRequired || !string.IsNullOrWhiteSpace(ApproverId)) ? string.Empty : "Approver cannot be blank.");
            // Interval types other than week and month need only a non-null value. Example: a
            // weekly interval with value 8 returns "Recurrence value should be between 1 and 6
            // week(s)".
            AddPropertyValidation(() => RecurrenceValue, () =>
            {
                if (IsRecurrence)
                {
                    if (RecurrenceValue == null)
                    {
                        return "Interval cannot be blank.";
                    }
                    else
                    {
                        if (RecurrenceIntervalId == EnumsHelper.GetKeyValue(JobIntervalType.WeekJob))
                        {
                            if (RecurrenceValue < 1 || RecurrenceValue > 6)
                            {
                                return string.Format("Recurrence value should be between {0} and {1} {2}", 1, 6, "week(s)");
                            }
                        }
                        if (RecurrenceIntervalId == EnumsHelper.GetKeyValue(JobIntervalType.MonthJob))
                        {
                            if (RecurrenceValue < 1 || RecurrenceValue > 12)
                            {
                                return string.Format("Recurrence value should be between {0} and {1} {2}", 1, 12, "month(s)");
                            }
                        }
                    }
                }

                return string.Empty;
            });
        }

        /// <summary>
        /// The whole load is skipped for break-in-passage orders. A fresh cancellation token is
        /// created for each request, and the busy counter is released in finally even when the call
        /// throws.
        /// </summary>
        public async Task GetApproverList(string departmentId)
        {
            if (IsFromBreakInPassage == false)
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                List<Lookup> result = null;
                try
                {
                    // A blank department makes no call; result stays null and the list below is
                    // emptied.
                    if (!string.IsNullOrWhiteSpace(departmentId))
                    {
                        result = await VMService.DataService.VesselServiceCoreAPI.GetCrewRanks(departmentId, cancelToken);
                    }
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }

                if (Approvers == null)
                {
                    Approvers = new SpecialisedObservableCollection<Lookup>(NavigationContext);
                }
                // Cleared on every load so approvers from the previous department never remain.
                Approvers.Clear();
                if (result != null && result.Any())
                {
                    Approvers.AddRange(result);
                }
            }
        }

        private void ViewWorkOrderDetail()
        {
            // Listeners hear about the click before navigation starts.
            RaiseOnViewWorkOrderClicked();

            // An order with a history id opens the work history detail; any other order opens the
            // unplanned work order screen in view mode.
            if (!string.IsNullOrWhiteSpace(WorkOrderHistoryId))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkHistoryDetail(NavigationContext
                    , _selectedVessel
                    , WorkOrderId
                    , WorkOrderHistoryId
                    , null
                    , ComponentId
                    , null, false, null, false, false);
            }
            else
            {
                // Vessel id and name are passed as null when no vessel is selected.
                Dictionary<string, object> navigationParams = new Dictionary<string, object>
                {
                    { "VesselId" , (_selectedVessel != null ? _selectedVessel.Identifier : null ) },
                    { "ComponentId" , ComponentId },
                    { "CategoryId" , SystemAreaId},
                    { "AddSWO" , false},
                    { "ViewSWO" , true},
                    { "WorkOrderId" , WorkOrderId},
                    { "VesselName" , (_selectedVessel != null ? _selectedVessel.DisplayText : null)},
                    { "ComponentListKey", null},
                };
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateUnplannedWorkOrder(NavigationContext, navigationParams);
            }
        }

        #endregion

        #region Dispose Events

        /// <summary>
        /// Invoked each time the view command runs, before any navigation.
        /// </summary>
        public Action OnViewWorkOrderClicked;

        private void RaiseOnViewWorkOrderClicked()
        {
            OnViewWorkOrderClicked?.Invoke();
        }

        /// <summary>
        /// Delegates are cleared first so no handler runs during teardown. The part list is
        /// unhooked from RaiseCommandChanged before its own cleanup, and each field is nulled so a
        /// second call does nothing to it. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            OnViewWorkOrderClicked = null;
            if (_mappedComponents != null)
            {
                _mappedComponents.Cleanup();
                _mappedComponents = null;
            }
            if (JobDescriptions != null)
            {
                JobDescriptions.Cleanup();
                JobDescriptions = null;
            }
            if (_partList != null)
            {
                _partList.OnValueChanged -= RaiseCommandChanged;
                _partList.Cleanup();
                _partList = null;
            }
            _viewWorkOrderCommand = null;

            RaiseCommandChanged = null;

            if (_attachments != null)
            {
                _attachments.Cleanup();
                _attachments = null;
            }

            base.Cleanup();
        }

        #endregion

        #region Private variables

        private int _mappedComponentCount;
        private SpecialisedObservableCollection<MappedComponentDetailViewModel> _mappedComponents;
        private JobDescriptionViewModel _jobDescriptions;
        private MarineRankLookupControlViewModel _rankLookup;
        private SpecialisedObservableCollection<Lookup> _approvers;
        private SpecialisedObservableCollection<AssociatedJobViewModel> _associatedJobs;
        private bool _isRecurrence;
        private UserMenuItem _selectedVessel;
        private bool _isRWDCheckboxVisible;
        private bool _isAddMode;
        private bool _isViewMode;
        private string _vesselName;
        private string _hierarchyTemplateId;
        private string _categoryId;
        private bool _showDeleteSWOButton;
        private bool _showEditRWDButton;
        private string _componentName;
        private string _ptrId;
        private bool _isFromBreakInPassage;
        private bool _isFromPortCallEvent;
        private DocumentDetailCollectionViewModel _attachments;
        private WorkOrderSpareCollectionViewModel _partList;
        private bool _shouldRWDAfterSave;

        #endregion
    }
}
