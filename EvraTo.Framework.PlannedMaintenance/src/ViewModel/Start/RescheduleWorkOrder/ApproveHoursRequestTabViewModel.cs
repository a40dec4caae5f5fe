/*
 * Backs the "RESCHEDULE REQUEST" tab, which edits the given hours request together with its linked
 * jobs and supporting work orders. Its commands open other planned-maintenance screens
 * (guidelines, link jobs, supporting work order) through the module navigation service, passing
 * this tab's ID as ParentId. Results come back as Messenger messages registered under that same
 * ID: a List<WorkHistoryResponse> is handed to the hours request, and an
 * UnplannedWorkOrderDetailViewModel is merged into its SupportingWorkOrders. Each incoming message
 * marks the tab dirty and calls Selected with false. Cleanup unregisters both messages before
 * releasing the child view models.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RescheduleWorkOrder
{
    public class ApproveHoursRequestTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Callback for the owner; RaiseSelected is the only caller and always passes false, on tab
        /// selection and after each incoming message.
        /// </summary>
        public Action<bool> Selected;

        #region FIELDS

        private string _vesselId;
        private string _vesselName;

        private UnplannedWorkOrderDetailViewModel _selectedSupportingWO;


        private RescheduleCounterWODetailViewModel _hoursRequest;
        private string _instructions;
        private BaseViewModel _saveRequest;
        private string _componentId;
        private string _systemAreaId;
        /// <summary>
        /// Cached count of supporting work orders not flagged IsDeleted; it is recomputed only by
        /// UpdateSupportingWorkOrderCount, so it stays 0 until the first add or confirmed removal.
        /// </summary>
        private int _supportingWorkOrderCount;

        #endregion FIELDS

        #region PROPERTIES

        public UnplannedWorkOrderDetailViewModel SelectedSupportingWO
        {
            get { return _selectedSupportingWO; }
            // Set returns true only when the value actually changed, and only then are the
            // Add/Edit/Remove CanExecute states re-queried, so Edit and Remove follow whether
            // anything is selected.
            set { if (Set(() => SelectedSupportingWO, ref _selectedSupportingWO, value)) { RaiseCommandChanges(); } }
        }

        public RescheduleCounterWODetailViewModel HoursRequest
        {
            get { return _hoursRequest; }
            set { Set(() => HoursRequest, ref _hoursRequest, value); }
        }

        public string Instructions
        {
            // No setter: the value is filled by GetInstructions during Refresh and is null before
            // the first Refresh.
            get { return _instructions; }
        }

        public BaseViewModel SaveRequest
        {
            get { return _saveRequest; }
            set { Set(() => SaveRequest, ref _saveRequest, value); }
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

        public int SupportingWorkOrderCount
        {
            get
            {
                return _supportingWorkOrderCount;
            }
        }

        #endregion PROPERTIES

        #region COMMANDS

        private RelayCommand _linkJobsCommand;
        public RelayCommand LinkJobsCommand => _linkJobsCommand ?? (_linkJobsCommand = new RelayCommand(LinkJobs));

        private RelayCommand _viewGuidelinesCommand;
        public RelayCommand ViewGuidelinesCommand => _viewGuidelinesCommand ?? (_viewGuidelinesCommand = new RelayCommand(NavigateViewGuidelines));

        private RelayCommand _addWorkOrderCommand;
        /// <summary>
        /// Add and Edit run the same navigation method, so Add also sends the current selection
        /// when one exists; only their CanExecute rules differ.
        /// </summary>
        public RelayCommand AddWorkOrderCommand => _addWorkOrderCommand ?? (_addWorkOrderCommand = new RelayCommand(NavigateToSupportingWorkOrder, CanNavigateToSupportingWorkOrder));

        private RelayCommand _editWorkOrderCommand;
        public RelayCommand EditWorkOrderCommand => _editWorkOrderCommand ?? (_editWorkOrderCommand = new RelayCommand(NavigateToSupportingWorkOrder, CanEditSupportingWorkOrder));

        private RelayCommand _removeWorkOrderCommand;
        public RelayCommand RemoveWorkOrderCommand => _removeWorkOrderCommand ?? (_removeWorkOrderCommand = new RelayCommand(RemoveSupportingWorkOrder, CanRemoveSupportingWorkOrder));

        #endregion COMMANDS

        #region CONSTRUCTOR

        public ApproveHoursRequestTabViewModel(INavigationContext context, string vesselId, string vesselName, RescheduleCounterWODetailViewModel hoursRequest, BaseViewModel saveRequest)
            : base(context, "RESCHEDULE REQUEST", true, true)
        {
            SaveRequest = saveRequest;

            _vesselId = vesselId;
            _vesselName = vesselName;
            HoursRequest = hoursRequest;

            // The ID token limits delivery to messages sent for this tab instance, and the same ID
            // goes out as ParentId in the navigation parameters.
            Messenger.Default.Register<List<WorkHistoryResponse>>(this, ID, LinkJobs);

            Messenger.Default.Register<UnplannedWorkOrderDetailViewModel>(this, ID, AddSupportingWorkOrders);
        }

        /// <summary>
        /// Design-time constructor: uses the design navigation context and sets no vessel, request
        /// or message registrations.
        /// </summary>
        public ApproveHoursRequestTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "RESCHEDULE REQUEST", true, true)
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion CONSTRUCTOR

        protected override void OnSelected()
        {
            // The owner is notified before the base selection logic runs.
            RaiseSelected();

            base.OnSelected();
        }

        /// <summary>
        /// The parameter is ignored; a refresh only rebuilds the guideline text.
        /// </summary>
        public override void Refresh(object parameter)
        {
            GetInstructions();
        }

        private void RaiseCommandChanges()
        {
            // Reading these properties creates each command on first use, so this call also
            // instantiates commands the view has not yet bound.
            if (AddWorkOrderCommand != null)
            {
                AddWorkOrderCommand.RaiseCanExecuteChanged();
            }

            if (EditWorkOrderCommand != null)
            {
                EditWorkOrderCommand.RaiseCanExecuteChanged();
            }

            if (RemoveWorkOrderCommand != null)
            {
                RemoveWorkOrderCommand.RaiseCanExecuteChanged();
            }
        }

        #region NAVIGATION MESSAGES
        private void NavigateViewGuidelines()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewGuidelines(NavigationContext, Instructions);
        }

        private void LinkJobs()
        {
            // Navigation is skipped when the vessel id is blank, because the builder then returns
            // null; the dictionary is built a second time for the actual call.
            if (GetLinkJobsParameters() != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateLinkJobs(NavigationContext, GetLinkJobsParameters());
            }
        }

        private Dictionary<string, object> GetLinkJobsParameters()
        {
            // JobIdListKey carries the job ids already linked on the request, or an empty list
            // when there is no request; ComponentId and SystemAreaKey come from the properties set
            // by the owner.
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                return new Dictionary<string, object>()
                {
                    {"VesselId", _vesselId},
                    {"VesselName", _vesselName},
                    {"ParentId", ID},
                    {"JobIdListKey", GetLinkedJobs()},
                    {"ComponentId", _componentId},
                    {"SystemAreaKey", _systemAreaId},
                };
            }

            return null;
        }

        private List<string> GetLinkedJobs()
        {
            if (_hoursRequest != null)
            {
                return _hoursRequest.GetLinkedJobs();
            }

            return new List<string>();
        }

        /// <summary>
        /// Message handler for the link-jobs result; the tab is marked dirty and the owner notified
        /// even when there is no request to receive the list.
        /// </summary>
        private void LinkJobs(List<WorkHistoryResponse> linkJobs)
        {
            if (_hoursRequest != null)
            {
                _hoursRequest.LinkJobs(linkJobs);
            }

            AddIsDirty();
            RaiseSelected();
        }


        /// <summary>
        /// Message handler for a supporting work order coming back from its screen.
        /// </summary>
        private void AddSupportingWorkOrders(UnplannedWorkOrderDetailViewModel workOrder)
        {
            if (_hoursRequest != null)
            {
                if (_hoursRequest.SupportingWorkOrders == null)
                {
                    // The collection is created lazily so the first work order has somewhere to
                    // go.
                    _hoursRequest.SupportingWorkOrders = new SpecialisedObservableCollection<UnplannedWorkOrderDetailViewModel>(NavigationContext);
                }

                if (workOrder != null)
                {
                    // Matching is by ID: if a work order with ID "7" is already listed, a second
                    // one with ID "7" is ignored and the count is left unchanged.
                    if (!_hoursRequest.SupportingWorkOrders.Any(x => x.ID == workOrder.ID))
                    {
                        _hoursRequest.SupportingWorkOrders.Add(workOrder);
                        UpdateSupportingWorkOrderCount();
                    }
                }
            }

            // Runs for every message, including a null or duplicate work order.
            AddIsDirty();
            RaiseSelected();
        }

        private void RaiseSelected()
        {
            if(Selected != null)
            {
                Selected(false);
            }
        }
        private bool CanNavigateToSupportingWorkOrder()
        {
            // Adding is always allowed.
            return true;
        }

        private bool CanEditSupportingWorkOrder()
        {
            return SelectedSupportingWO != null;
        }

        private void NavigateToSupportingWorkOrder()
        {
            // This is a deferred sequence of the IsSelected flags, one bool per mapped component,
            // not the components themselves; HoursRequest must be set here.
            var availableComponentAssociation = HoursRequest.MappedComponents.Select(x => x.IsSelected);
            // The system area id is sent as CategoryId; with no selection, WorkOrderId and
            // SelectedWorkOrder are both null.
            var parameter = new Dictionary<string, object>()
            {
                { "ParentId", ID },
                { "VesselId", _vesselId},
                {"ComponentId", _componentId },
                { "CategoryId", _systemAreaId },
                { "WorkOrderId", SelectedSupportingWO?.WorkOrderId },
                { "VesselName", _vesselName },
                { "ViewSWO", false },
                { "ComponentListKey", availableComponentAssociation },
                { "SelectedWorkOrder", SelectedSupportingWO }
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToSupportingWorkOrder(NavigationContext, parameter);
        }

        private bool CanRemoveSupportingWorkOrder()
        {
            return SelectedSupportingWO != null;
        }

        private void RemoveSupportingWorkOrder()
        {
            // Guarded again because the command can be executed without checking CanExecute first.
            if (CanRemoveSupportingWorkOrder())
            {
                var parameter = new DialogParameters
                {
                    Content = "Are you sure you want to delete selected item?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = value =>
                    {
                        // Equals is true only for a boxed true from the Yes button; No or closing
                        // the dialog leaves the list untouched.
                        if (Equals(value, true))
                        {
                            if (_hoursRequest != null && _hoursRequest.SupportingWorkOrders != null && _hoursRequest.SupportingWorkOrders.Any())
                            {
                                // The selection is read when the dialog closes. Saved work orders
                                // (non-blank WorkOrderId) stay in the collection flagged
                                // IsDeleted; unsaved ones are removed outright. Example: with
                                // three listed and one saved item removed, the collection keeps 3
                                // entries and the count becomes 2.
                                if (!string.IsNullOrWhiteSpace(SelectedSupportingWO.WorkOrderId))
                                {
                                    SelectedSupportingWO.IsDeleted = true;
                                    // Clearing the selection runs the setter, which disables Edit
                                    // and Remove again.
                                    SelectedSupportingWO = null;
                                }
                                else
                                {
                                    _hoursRequest.SupportingWorkOrders.Remove(SelectedSupportingWO);
                                }
                            }

                            // Recounted even when the list was empty, which sets the count to 0.
                            UpdateSupportingWorkOrderCount();
                        }
                    }
                };

                VMService.DialogService.Confirm(parameter);
            }
        }
        #endregion NAVIGATION MESSAGES

        private void UpdateSupportingWorkOrderCount()
        {
            // Yields 0 when the collection is null or empty, otherwise the number of entries with
            // IsDeleted false; _hoursRequest must be non-null.
            _supportingWorkOrderCount = _hoursRequest.SupportingWorkOrders != null && _hoursRequest.SupportingWorkOrders.Any() ? _hoursRequest.SupportingWorkOrders.Count(x => x.IsDeleted == false) :0;
            RaisePropertyChanged(() => SupportingWorkOrderCount);
        }

        private void GetInstructions()
        {
            _instructions = "1.Select a reason and provide a justification\n" +
                "2.Provide a new interval.The WO will revert to the original interval when completed\n" +
                "3.Identify all the mapped components that the request applies to\n" +
                "4.Identify previous jobs in the supporting job history to support this request(e.g.inspections)\n" +
                "5.Create Supporting WO to ensure that the equipment is in good working condition(e.g.Piston ring inspections, Performance reviews etc.)\n" +
                "6.Provide evidence that a Risk Assessment had been carried and mitigating actions are in place\n" +
                "7.Attached any supporting documents(e.g.photographs, statements, etc.)";
            // Needed because Instructions has no setter that would raise the change.
            RaisePropertyChanged(() => Instructions);
        }

        #region CLEANUP
        public override void Cleanup()
        {
            // Unregistering comes first so that no message reaches this tab after its fields are
            // nulled.
            Messenger.Default.Unregister<List<WorkHistoryResponse>>(this, ID, LinkJobs);

            Messenger.Default.Unregister<UnplannedWorkOrderDetailViewModel>(this, ID, AddSupportingWorkOrders);

            if (_hoursRequest != null)
            {
                _hoursRequest.Cleanup();
                _hoursRequest = null;
            }

            if (_saveRequest != null)
            {
                _saveRequest.Cleanup();
                _saveRequest = null;
            }

            if (_selectedSupportingWO != null)
            {
                _selectedSupportingWO.Cleanup();
                _selectedSupportingWO = null;
            }

            //Commands
            _linkJobsCommand = null;
            // The command getters rebuild a command if one is read again after cleanup.
            _viewGuidelinesCommand = null;
            _addWorkOrderCommand = null;
            _editWorkOrderCommand = null;
            _removeWorkOrderCommand = null;

            Selected = null;

            base.Cleanup();
        }
        #endregion CLEANUP
    }
}
