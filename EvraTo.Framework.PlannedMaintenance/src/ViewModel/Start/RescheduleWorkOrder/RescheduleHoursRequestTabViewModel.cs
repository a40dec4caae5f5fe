/*
 * Backs the reschedule request tab for an hours-based work order. It wraps a
 * RescheduleCounterWODetailViewModel, loads work order reasons into it, and lets the user link
 * previous jobs and add, edit or remove supporting work orders. Linked jobs and new supporting
 * work orders come back as MvvmLight messages registered with this tab's ID as the token, so only
 * messages sent to that token reach LinkJobs and AddSupportingWorkOrders. Each change, including
 * those the detail reports through its ExternalChanges hook, marks the tab dirty and is passed on
 * through this tab's own ExternalChanges. Cleanup unregisters the messages and releases the
 * detail, the history and the commands.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleWorkOrder
{
    public class RescheduleHoursRequestTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Assigned by the owner; RaiseOnSelected invokes it with false each time this tab is
        /// selected.
        /// </summary>
        public Action<bool> Selected;
        /// <summary>
        /// Assigned by the owner; invoked by MakeTabDirty right after the tab is marked dirty.
        /// </summary>
        public Action ExternalChanges;

        /// <summary>
        /// Handed in by the constructor and passed unchanged to the history navigation; Cleanup
        /// clears it, which empties the caller's list too because it is the same instance.
        /// </summary>
        private List<ReviseRescheduleHistory> _reviseRescheduleHistory;
       
        private bool _isCalendarBasedJob;
        private List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> _reasonsList;
        private RescheduleCounterWODetailViewModel _hoursRequest;

        private string _vesselName;
        private string _vesselId;
        private string _componentId;
        private string _systemAreaId;

        private UnplannedWorkOrderDetailViewModel _selectedSupportingWO;
        private string _instructions;
        /// <summary>
        /// Counts only supporting work orders whose IsDeleted is false; only
        /// UpdateSupportingWorkOrderCount writes it, and that method raises the change for
        /// SupportingWorkOrderCount.
        /// </summary>
        private int _supportingWorkOrderCount;


        RelayCommand _linkJobsCommand;
        RelayCommand _addWorkOrderCommand;
        RelayCommand _editWorkOrderCommand;
        RelayCommand _removeWorkOrderCommand;
        RelayCommand _navigateReviseHistoryCommand;

        public bool IsCalendarBasedJob
        {
            get { return _isCalendarBasedJob; }
            set { Set(() => IsCalendarBasedJob, ref _isCalendarBasedJob, value); }
        }

        public List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> ReasonsList
        {
            get { return _reasonsList; }
            set { Set(() => ReasonsList, ref _reasonsList, value); }
        }

        public RescheduleCounterWODetailViewModel HoursRequest
        {
            get { return _hoursRequest; }
            set { Set(() => HoursRequest, ref _hoursRequest, value); }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        public string ComponentId
        {
            get { return _componentId; }
            set { Set(() => ComponentId, ref _componentId, value); }
        }

        public string SystemAreaId
        {
            get { return _systemAreaId; }
            set { Set(() => SystemAreaId, ref _systemAreaId, value); }
        }

        public UnplannedWorkOrderDetailViewModel SelectedSupportingWO
        {
            get { return _selectedSupportingWO; }
            set
            {
                // Set returns true only when the value really changed, so CanExecute is
                // re-evaluated only then; Edit and Remove depend on this selection.
                if (Set(() => SelectedSupportingWO, ref _selectedSupportingWO, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Read-only; GetInstructions fills the field and raises the change itself.
        /// </summary>
        public string Instructions
        {
            get { return _instructions; }
        }

        public int SupportingWorkOrderCount
        {
            get
            {
                return _supportingWorkOrderCount;
            }
        }


        #region Commands

        public RelayCommand LinkJobsCommand
        {
            get
            {
                // Each command is built on first access and cached; Cleanup nulls the fields so a
                // later access would build new ones.
                return _linkJobsCommand ?? (_linkJobsCommand = new RelayCommand(LinkJobs, CanLinkJobs));
            }
        }

        public RelayCommand AddWorkOrderCommand
        {
            get
            {
                return _addWorkOrderCommand ?? (_addWorkOrderCommand = new RelayCommand(NavigateToSupportingWorkOrder, CanNavigateToSupportingWorkOrder));
            }
        }

        public RelayCommand EditWorkOrderCommand
        {
            get
            {
                // Shares its action with AddWorkOrderCommand; the only difference in the
                // navigation is whether SelectedSupportingWO is set, which decides the WorkOrderId
                // and SelectedWorkOrder parameters.
                return _editWorkOrderCommand ?? (_editWorkOrderCommand = new RelayCommand(NavigateToSupportingWorkOrder, CanEditSupportingWorkOrder));
            }
        }

        public RelayCommand RemoveWorkOrderCommand
        {
            get
            {
                return _removeWorkOrderCommand ?? (_removeWorkOrderCommand = new RelayCommand(RemoveSupportingWorkOrder, CanRemoveSupportingWorkOrder));
            }
        }

        public RelayCommand NavigateReviseHistoryCommand
        {
            get
            {
                return _navigateReviseHistoryCommand ?? (_navigateReviseHistoryCommand = new RelayCommand(NavigateReviseHistory));
            }
        }

        #endregion


        #region Constructors
        /// <summary>
        /// HoursRequest must be set before SubscribeActions hooks its ExternalChanges and before
        /// Refresh, whose reason load copies the reasons into it.
        /// </summary>
        public RescheduleHoursRequestTabViewModel(INavigationContext context,
            RescheduleCounterWODetailViewModel hoursRequest,
            List<ReviseRescheduleHistory> reviseRescheduleHistory)
            : base(context, "RESCHEDULE REQUEST", true, true)
        {
            _reviseRescheduleHistory = reviseRescheduleHistory;
            HoursRequest = hoursRequest;
            // ID is the messenger token, so this tab only receives messages sent with its own ID;
            // Cleanup unregisters both with the same token.
            Messenger.Default.Register<UnplannedWorkOrderDetailViewModel>(this, ID, AddSupportingWorkOrders);
            Messenger.Default.Register<List<WorkHistoryResponse>>(this, ID, LinkJobs);
            SubscribeActions();
            Refresh(null);
        }

        /// <summary>
        /// Design-time constructor: uses a design navigation context and loads nothing, so
        /// HoursRequest stays null.
        /// </summary>
        public RescheduleHoursRequestTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "RESCHEDULE REQUEST", true, true)
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// The reason load is started and not awaited, so the instructions are set synchronously
        /// and appear before the reasons arrive.
        /// </summary>
        public override void Refresh(object parameter)
        {
            var reasonsTask = GetWorkOrderReasons();
            GetInstructions();
        }

        protected override void OnSelected()
        {
            RaiseOnSelected();
            base.OnSelected();
        }

        /// <summary>
        /// Reading the command properties builds any command not yet created before its CanExecute
        /// is re-raised.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (AddWorkOrderCommand != null) AddWorkOrderCommand.RaiseCanExecuteChanged();
            if (EditWorkOrderCommand != null) EditWorkOrderCommand.RaiseCanExecuteChanged();
            if (RemoveWorkOrderCommand != null) RemoveWorkOrderCommand.RaiseCanExecuteChanged();
        }

        private void NavigateReviseHistory()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateRevisitRescheduleHistory(
                NavigationContext, _reviseRescheduleHistory);
        }

        /// <summary>
        /// Message handler for jobs chosen in the link jobs navigation; the tab is marked dirty
        /// even when there is no detail to receive them.
        /// </summary>
        private void LinkJobs(List<WorkHistoryResponse> linkJobs)
        {
            if (_hoursRequest != null)
            {
                _hoursRequest.LinkJobs(linkJobs);
            }
            MakeTabDirty();
        }

        /// <summary>
        /// Message handler for a supporting work order. Duplicates are skipped by ID: if an order
        /// with ID 5 is already listed, a second message with ID 5 adds nothing and leaves the
        /// count unchanged, yet the tab is still marked dirty.
        /// </summary>
        private void AddSupportingWorkOrders(UnplannedWorkOrderDetailViewModel workOrder)
        {
            if (_hoursRequest != null)
            {
                if (_hoursRequest.SupportingWorkOrders == null)
                    _hoursRequest.SupportingWorkOrders = new SpecialisedObservableCollection<UnplannedWorkOrderDetailViewModel>(NavigationContext);

                if (workOrder != null)
                {
                    if (!_hoursRequest.SupportingWorkOrders.Any(x => x.ID == workOrder.ID))
                    {
                        _hoursRequest.SupportingWorkOrders.Add(workOrder);
                        UpdateSupportingWorkOrderCount();
                    }
                }
            }

            MakeTabDirty();
        }

        private void SubscribeActions()
        {
            if (HoursRequest != null)
            {
                // Edits made inside the detail then mark this tab dirty and reach this tab's own
                // ExternalChanges.
                HoursRequest.ExternalChanges = MakeTabDirty;
            }
        }

        private async Task GetWorkOrderReasons()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // The busy mark is added before the call and removed in finally, so it stays balanced
            // whether the call succeeds, is cancelled or throws.
            AddIsBusy();

            try
            {
                ReasonsList = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderReasons(true, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // After a cancelled call ReasonsList still holds its previous value, and that value is
            // pushed to the detail.
            SetReasonsList();
        }

        /// <summary>
        /// ReasonsList must be set before SetDetails runs on the detail; the detail receives the
        /// same list instance, not a copy.
        /// </summary>
        private void SetReasonsList()
        {
            if (_hoursRequest != null)
            {
                _hoursRequest.ReasonsList = _reasonsList;
                _hoursRequest.SetDetails();
            }
        }

        /// <summary>
        /// Always passes false to the owner's callback.
        /// </summary>
        private void RaiseOnSelected()
        {
            if (Selected != null)
            {
                Selected(false);
            }
        }

        private void MakeTabDirty()
        {
            AddIsDirty();
            RaiseExternalChanges();
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        private bool CanLinkJobs()
        {
            return true;
        }

        /// <summary>
        /// Does nothing when no vessel ID is set, since GetLinkJobsParameters then returns null.
        /// </summary>
        private void LinkJobs()
        {
            if (GetLinkJobsParameters() != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateLinkJobs(NavigationContext, GetLinkJobsParameters());
            }
        }

        /// <summary>
        /// ParentId carries this tab's ID, the same value used as the messenger token; JobIdListKey
        /// holds the currently linked job IDs, or an empty list when there is no detail.
        /// </summary>
        private Dictionary<string, object> GetLinkJobsParameters()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                return new Dictionary<string, object>
                {
                    {"VesselId", _vesselId},
                    {"VesselName", _vesselName},
                    {"ParentId", ID},
                    {"JobIdListKey",  GetLinkedJobs()},
                    {"ComponentId", _componentId},
                    {"SystemAreaKey", _systemAreaId}
                };
            }
            else return null;
        }

        private List<string> GetLinkedJobs()
        {
            if (_hoursRequest != null)
            {
                return _hoursRequest.GetLinkedJobs();
            }
            else return new List<string>();
        }

        private bool CanNavigateToSupportingWorkOrder()
        {
            return true;
        }

        private bool CanEditSupportingWorkOrder()
        {
            return SelectedSupportingWO != null;
        }

        /// <summary>
        /// Used for both add and edit: with no selection WorkOrderId and SelectedWorkOrder are
        /// null.
        /// </summary>
        private void NavigateToSupportingWorkOrder()
        {
            // A deferred LINQ sequence of one IsSelected flag per mapped component, in their
            // order; it is evaluated only when the receiver enumerates it.
            var isSelected = HoursRequest.MappedComponents.Select(x => x.IsSelected);

            var parameters = new Dictionary<string, object>
            {
                {"ParentId", ID},
                {"VesselId", _vesselId},
                {"ComponentId", _componentId},
                {"CategoryId", _systemAreaId},
                {"WorkOrderId", SelectedSupportingWO != null ? SelectedSupportingWO.WorkOrderId : null},
                {"VesselName", _vesselName},
                {"ViewSWO", false},
                {"ComponentListKey", isSelected},
                {"SelectedWorkOrder", SelectedSupportingWO}
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToSupportingWorkOrder(NavigationContext, parameters);
        }

        private bool CanRemoveSupportingWorkOrder()
        {
            return SelectedSupportingWO != null;
        }

        private void RemoveSupportingWorkOrder()
        {
            // Rechecked because the command's action can run without its CanExecute having been
            // consulted.
            if (CanRemoveSupportingWorkOrder())
            {
                var closeDialog = new DialogParameters()
                {
                    Content = "Are you sure you want to delete selected item?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = (value) =>
                    {
                        // The dialog passes true only when Yes is chosen; any other result leaves
                        // the list untouched.
                        if (Equals(value, true))
                        {
                            if (_hoursRequest != null && _hoursRequest.SupportingWorkOrders != null && _hoursRequest.SupportingWorkOrders.Any())
                            {
                                // An order that already has a WorkOrderId stays in the collection
                                // with IsDeleted set, so it drops out of SupportingWorkOrderCount,
                                // and the selection is cleared; an order without one is removed
                                // outright.
                                if (!string.IsNullOrWhiteSpace(SelectedSupportingWO.WorkOrderId))
                                {
                                    SelectedSupportingWO.IsDeleted = true;
                                    SelectedSupportingWO = null;
                                }
                                else
                                {
                                    _hoursRequest.SupportingWorkOrders.Remove(SelectedSupportingWO);
                                }
                            }
                            // Runs on every Yes, even when the collection was empty or missing.
                            UpdateSupportingWorkOrderCount();
                        }
                    }
                };

                VMService.DialogService.Confirm(closeDialog);
            }
        }
        
        /// <summary>
        /// Example: three supporting orders, one with IsDeleted set, give a count of 2; a null or
        /// empty collection gives 0.
        /// </summary>
        private void UpdateSupportingWorkOrderCount()
        {
            _supportingWorkOrderCount = _hoursRequest.SupportingWorkOrders != null && _hoursRequest.SupportingWorkOrders.Any() ? _hoursRequest.SupportingWorkOrders.Count(x => !x.IsDeleted) : 0;
            RaisePropertyChanged(() => SupportingWorkOrderCount);
        }

        private void GetInstructions()
        {
            // Fixed guidance text for the request form; it is not loaded from any service.
            _instructions = "1. Select a reason and provide a justification\n2. Provide a new interval.The WO will revert to the original interval when completed\n3. Identify all the mapped components that the request applies to\n4. Identify previous jobs in the supporting job history to support this request(e.g.inspections)\n5. Create Supporting WO to ensure that the equipment is in good working condition(e.g.Piston ring inspections, Performance reviews etc.)\n6. Provide evidence that a Risk Assessment had been carried and mitigating actions are in place\n7. Attach any supporting documents(e.g.photographs, statements, etc.)";
            RaisePropertyChanged(() => Instructions);
        }

        /// <summary>
        /// Messages are unregistered first so no late message reaches the detail after it is
        /// released.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<List<WorkHistoryResponse>>(this, ID, LinkJobs);
            Messenger.Default.Unregister<UnplannedWorkOrderDetailViewModel>(this, ID, AddSupportingWorkOrders);

            // The detail received this same list instance in SetReasonsList, so clearing it also
            // empties the detail's reasons.
            if (ReasonsList != null)
            {
                ReasonsList.Clear();
                ReasonsList = null;
            }

            if (_hoursRequest != null)
            {
                _hoursRequest.Cleanup();
                _hoursRequest = null;
            }

            if (_reviseRescheduleHistory != null)
            {
                _reviseRescheduleHistory.Clear();
                _reviseRescheduleHistory = null;
            }

            // Dropping the callbacks and cached commands releases the references to the owner and
            // to this tab's handlers.
            Selected = null;
            _navigateReviseHistoryCommand = null;
            ExternalChanges = null;
            _addWorkOrderCommand = null;
            _editWorkOrderCommand = null;
            _linkJobsCommand = null;
            _removeWorkOrderCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
