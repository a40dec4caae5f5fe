/*
 * View model for a dialog that postpones a work order's due date. RefreshAsync copies the
 * navigation parameter into private fields. It then loads the vessel header, component hierarchy,
 * component details and work order header in parallel. After that it loads any stored postponement
 * for the work order, or builds a new one seeded from the work order header, and writes a note
 * using the allowed number of days. Edits on that detail re-check whether Save is enabled; Save
 * validates and hands persistence to the detail, and a successful save notifies the parent and
 * closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PostponeWO
{
    public class PostponeDialogViewModel : BaseNavigationViewModel
    {
        #region Local Variables
        /// <summary>
        /// Identifiers copied from PMSNavigationParameter by ExtractParameters; every fetch method
        /// reads these, so they must be filled before any of them runs.
        /// </summary>
        private string _vesselId;
        private string _componentId;
        private string _workOrderId;
        private string _scheduleTaskId;
        private string _jobIntervalTypeId;
        private string _parentId;
        /// <summary>
        /// Set from the work order header's interval type; once set to true, nothing in this class
        /// sets these flags back to false.
        /// </summary>
        private bool _isCalendarBased;
        private bool _isCounterBased;
        /// <summary>
        /// Maximum number of postponement days from the navigation parameter; it is copied into the
        /// detail's MaxAllowedDays and shown in the important note.
        /// </summary>
        private int _validDays;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ComponentSearchResponseViewModel _componentDetails;
        private WorkOrderHeaderDetailViewModel _workOrderHeaderDetails;
        private PostponeWODetailViewModel _workOrderDetail;
        private int? _maximumAllowedDays;
        private string _importantNote;
        #endregion

        #region Properties
        public VesselHeaderDetailViewModel VesselHeaderDetail { get => _vesselHeaderDetail; set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy { get => _componentHierarchy; set => Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        public ComponentSearchResponseViewModel ComponentDetails { get => _componentDetails; set => Set(() => ComponentDetails, ref _componentDetails, value); }
        public WorkOrderHeaderDetailViewModel WorkOrderHeaderDetails { get => _workOrderHeaderDetails; set => Set(() => WorkOrderHeaderDetails, ref _workOrderHeaderDetails, value); }
        public PostponeWODetailViewModel WorkOrderDetail { get => _workOrderDetail; set => Set(() => WorkOrderDetail, ref _workOrderDetail, value); }
        public int? MaximumAllowedDays { get => _maximumAllowedDays; set => Set(() => MaximumAllowedDays, ref _maximumAllowedDays, value); }
        public string ImportantNote { get => _importantNote; set => Set(() => ImportantNote, ref _importantNote, value); }

        #endregion

        #region Commands
        /// <summary>
        /// Created lazily on first access; CanSave keeps the command disabled until a work order
        /// detail exists and reports changes.
        /// </summary>
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        private RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// In design mode only, fills every bound property with sample data so the designer has
        /// something to show; at run time all data comes from RefreshAsync.
        /// </summary>
        public PostponeDialogViewModel() : base("Postpone", "Postpone", null)
        {
            if (IsInDesignMode)
            {
                var designContext = NavigationContext.DesignContext();
                ImportantNote = string.Format("Calendar based Work Orders can be postponed for a maximum of {0} days. A Work Order can be postponed only once. \nAfterwards, it is required to do Report Work Done or use a Reschedule WO request option.", 30);
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>()
                {
                   new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse{
                       Name ="Main Engine"
                   },designContext),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse{
                        Name = "Cylinder Units"
                    },designContext),
                     new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse{
                        Name = "Cylinder Cover"
                    },designContext)
                };

                ComponentDetails = new ComponentSearchResponseViewModel(designContext)
                {
                    ComponentName = "Main Engine",
                    ComponentPosition = "ER",
                    MakerName = "HYUNDAI Heavy Industries Co., Ltd.",
                    Model = "6S60MC-C8"
                };

                WorkOrderHeaderDetails = new WorkOrderHeaderDetailViewModel(new WorkOrderHeaderDetail
                {
                    ComponentName = "Main Engine",
                    WorkOrderStatus = "Work Order",
                    WorkOrderStatusCode = "WO",
                    MakerName = "Wu Xi Hailian Marine Fittings Co., Ltd.",
                    Model = "",
                    Designer = "",
                    DueDate = DateTime.Now,
                    IntervalValue = 2,
                    DueDateIntervalType = (EnumsHelper.GetDescription(JobIntervalType.CalendarMonths)),
                    DueDateIntervalTypeId = (EnumsHelper.GetKeyValue<JobIntervalType>(JobIntervalType.CalendarMonths)),
                    JobTypeDescription = (EnumsHelper.GetDescription(JobType.Overhaul)),
                    JobTypeShortCode = "OVH",
                }, designContext);

                // The design-time detail takes its original due date from the sample header built
                // just above.
                WorkOrderDetail = new PostponeWODetailViewModel(designContext);
                if (_workOrderHeaderDetails != null)
                    WorkOrderDetail.OriginalDueDate = _workOrderHeaderDetails.DueDate;

            }

        }
        #endregion

        #region Implemented Override Functions

        public async override Task RefreshAsync(object parameter)
        {
            // The steps must run in this order: parameters first because every fetch reads the
            // fields, then header details because InitialiseWorkOrderDetail copies the header's
            // due date, and then the note, which uses _validDays.
            ExtractParameters(parameter);
            await GetHeaderDetails();
            await GetPostponementDetails();
            SetImportantNote();
        }

        public override void RaiseCommandChanges()
        {
            // Makes bound controls query CanSave again; WorkOrderDetail_PropertyChanged calls this
            // after each edit, so Save turns on once the detail becomes dirty.
            SaveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        #endregion
        public override bool Validate()
        {
            // The detail's validation runs before base validation is checked, so it runs even if
            // base validation fails. A missing detail always makes the dialog invalid.
            bool isValidPostponeWODetail = _workOrderDetail != null ? _workOrderDetail.Validate() : false;
            return base.Validate() && isValidPostponeWODetail;
        }
        #region Private Functions

        private async Task GetPostponementDetails()
        {
            // AddIsBusy here is matched by RemoveIsBusy in the finally block, so a cancelled or
            // finished request always releases its busy mark.
            AddIsBusy();
            PostponeWODetail data = null;
            // Replaces the token created by GetHeaderDetails; those header loads have already
            // finished by this point.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                // With no vessel or work order id there is nothing to look up. data stays null and
                // a blank detail is built below.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workOrderId))
                {
                    data = await VMService.DataService.VesselServiceCoreAPI.GetPostponeWorkOrderDetail(new GetPostponeWorkOrderDetailRequest
                    {
                        VesselId = _vesselId,
                        WorkOrderId = _workOrderId

                    }, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally { RemoveIsBusy(); }

            if (data != null)
            {
                // A postponement already exists. The detail is built from the stored data and
                // takes its limit from the navigation parameter. Handlers are attached only after
                // SetStartMarkDirty, so the seeding above does not fire them.
                WorkOrderDetail = new PostponeWODetailViewModel(data, NavigationContext, false);
                WorkOrderDetail.MaxAllowedDays = _validDays;
                WorkOrderDetail.SetStartMarkDirty();
                WorkOrderDetail.PropertyChanged += WorkOrderDetail_PropertyChanged;
                WorkOrderDetail.SaveExecuted += WorkOrderDetail_SaveExecuted;
            }
            else
            {
                InitialiseWorkOrderDetail();
            }

        }

        /// <summary>
        /// Builds an empty postponement for a work order that has none yet. Its original due date,
        /// ids and day limit are copied only when the header loaded; otherwise these fields keep
        /// their defaults.
        /// </summary>
        private void InitialiseWorkOrderDetail()
        {
            WorkOrderDetail = new PostponeWODetailViewModel(NavigationContext, false);

            if (_workOrderHeaderDetails != null)
            {
                WorkOrderDetail.OriginalDueDate = _workOrderHeaderDetails.DueDate;
                WorkOrderDetail.PwoId = _workOrderId;
                WorkOrderDetail.VesselId = _vesselId;
                WorkOrderDetail.MaxAllowedDays = _validDays;
            }

            // Called after all seeding assignments, so those values are set before the detail is
            // marked and before change handlers are attached.
            WorkOrderDetail.SetStartMarkDirty();
            WorkOrderDetail.PropertyChanged += WorkOrderDetail_PropertyChanged;
            WorkOrderDetail.SaveExecuted += WorkOrderDetail_SaveExecuted;
        }

        private void NavigateComponentDetail()
        {
            // Does nothing if no component id was passed in. The vessel name is sent only if the
            // vessel header and its details have loaded; otherwise null is passed.
            if (!string.IsNullOrWhiteSpace(_componentId))
            {
                var item = new UserMenuItem
                {
                    Identifier = _vesselId,
                    DisplayText = _vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Name : null
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, _componentId, null, item, null);
            }
        }

        private void ExtractParameters(object parameter)
        {
            // A parameter of any other type, or null, leaves every field with its previous value.
            var data = parameter as PMSNavigationParameter;

            if (data != null)
            {
                _vesselId = data.VesselId;
                _scheduleTaskId = data.ScheduleTaskId;
                _workOrderId = data.WorkOrderId;
                _componentId = data.ComponentId;
                _jobIntervalTypeId = data.JobIntervalTypeId;
                _parentId = data.ParentId;
                _validDays = data.ValidDays;
            }
        }

        private void SetImportantNote()
        {
            // With _validDays = 15 this yields "…extended for a maximum of 15 days. In case the
            // non trading period is extended you can postpone the same again."
            ImportantNote = string.Format($"The Planned for option allows the due date for Work Orders to be extended for a maximum of { _validDays } days.") + " In case the non trading period is extended you can postpone the same again.";
        }
        private async Task GetHeaderDetails()
        {
            // Cancels any previous load, then starts all four loads together under one fresh
            // token, so they complete in any order. Each one writes only its own property.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            await Task.WhenAll(GetVesselHeaderDetail(), GetComponentHierarchy(token), GetComponentDetails(token), GetWorkOrderHeaderDetails(token));
        }

        /// <summary>
        /// Reuses the existing vessel header view model when there is one, and points it at the
        /// current vessel before refreshing. This load does not receive the cancellation token.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            // Starts as an empty list, so a skipped call (missing vessel or component id) and a
            // cancelled call both end in the else branch, which sets ComponentHierarchy to null.
            var data = new List<ComponentHierarchyResponse>();

            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                {
                    data = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest
                    {
                        VesselId = _vesselId,
                        ComponentId = _componentId,
                        SystemAreaId = null,
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally { RemoveIsBusy(); }

            if (data != null && data.Any())
            {
                // The list is built and then replaced by a copy sorted by Index from highest to
                // lowest, so property-changed fires twice. For example, indices 0, 1, 2 come out
                // as 2, 1, 0.
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(data.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                ComponentHierarchy = null;
            }
        }

        private async Task GetComponentDetails(CancellationToken token)
        {
            ComponentSearchResponse componentDetail = null;
            AddIsBusy();
            try
            {
                // No component id means no request; ComponentDetails then keeps its previous value
                // instead of being cleared.
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally { RemoveIsBusy(); }

            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        private async Task GetWorkOrderHeaderDetails(CancellationToken cancelToken)
        {
            WorkOrderHeaderDetail data = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    // A schedule task id marks a planned work order, whose header comes from the
                    // core vessel API. Without one, the header comes from the unplanned-work
                    // service.
                    if (!string.IsNullOrWhiteSpace(_scheduleTaskId))
                        data = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHeaderDetail(_workOrderId, cancelToken);
                    else
                        data = await VMService.DataService.VesselPMSService.GetUnplannedWorkHeaderDetail(_workOrderId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally { RemoveIsBusy(); }

            if (data != null)
            {
                WorkOrderHeaderDetails = new WorkOrderHeaderDetailViewModel(data, NavigationContext, _vesselId);
                // An empty interval type id, CalendarDays or CalendarMonths counts as calendar
                // based; any other interval type id counts as counter based.
                if (string.IsNullOrEmpty(data.DueDateIntervalTypeId) || data.DueDateIntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.CalendarDays) || data.DueDateIntervalTypeId == EnumsHelper.GetKeyValue(JobIntervalType.CalendarMonths))
                {
                    _isCalendarBased = true;
                }
                else
                {
                    _isCounterBased = true;
                }
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Any property change on the detail, including its dirty state, re-evaluates the Save
        /// command.
        /// </summary>
        private void WorkOrderDetail_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        private void WorkOrderDetail_SaveExecuted(object sender, Framework.Common.Events.EventArgs<bool> eventArgs)
        {
            // Only a true save result reaches the parent. Messenger sends the bool with _parentId
            // as its token, so only recipients registered under that id receive it. The dialog
            // then closes.
            if (eventArgs != null && eventArgs.Data)
            {
                Messenger.Default.Send<bool>(eventArgs.Data, _parentId);
                CloseAfterSave();
            }
        }
        #endregion

        #region Save Command
        private bool CanSave()
        {
            // Requires a loaded detail with unsaved changes. A freshly loaded detail passes only
            // once the user edits it.
            return WorkOrderDetail != null && WorkOrderDetail.IsDirty;
        }

        private void Save()
        {
            // An invalid form does nothing. On a valid form the save starts without being awaited,
            // and the dialog closes later through SaveExecuted.
            if (Validate())
            {
                _ = SaveAsync();
            }
        }

        private async Task SaveAsync()
        {
            AddIsBusy();
            try
            {
                // Checks the backing field, then saves through the property; both refer to the
                // same detail.
                if (_workOrderDetail != null)
                {
                    await WorkOrderDetail.Save();
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally { RemoveIsBusy(); }
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Handlers are detached before the detail is cleaned up, so later events from it no longer
        /// reach this view model. The cached commands are dropped, and the getters would build new
        /// ones if accessed again.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_componentHierarchy != null)
            {
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }
            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }
            if (_workOrderHeaderDetails != null)
            {
                _workOrderHeaderDetails.Cleanup();
                _workOrderHeaderDetails = null;
            }
            if (_workOrderDetail != null)
            {
                WorkOrderDetail.PropertyChanged -= WorkOrderDetail_PropertyChanged;
                WorkOrderDetail.SaveExecuted -= WorkOrderDetail_SaveExecuted;
                _workOrderDetail.Cleanup();
                _workOrderDetail = null;
            }
            _saveCommand = null;
            _navigateComponentDetailCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
