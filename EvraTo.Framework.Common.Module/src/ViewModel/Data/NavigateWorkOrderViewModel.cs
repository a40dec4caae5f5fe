/*
 * Carries the values that describe a work order and its context: work order, status, component,
 * job, parent, vessel, schedule task and work planning ids, plus header and component details and
 * a few flags. Every property stores through Set, so bindings are notified only when a value
 * actually changes. The properties are independent: setting VesselId changes neither
 * SelectedVessel nor VesselName, and ComponentId is not derived from ComponentDetails, so callers
 * must keep related values consistent themselves. Cleanup cleans up the header detail it holds and
 * drops the component details.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class NavigateWorkOrderViewModel : BaseViewModel
    {
        #region Callbacks
        /// <summary>
        /// Public delegate field rather than a property, so assigning it raises no change
        /// notification.
        /// </summary>
        public Action ExternalRefreshCall;
        #endregion
        #region Fields
        private string _workOrderId;
        private string _workOrderStatusId;
        private string _componentId;
        private string _jobId;
        private string _parentId;
        private UserMenuItem _selectedVessel;
        private string _workOrderHistoryId;
        private string _jobIntervalTypeId;
        private bool _isComponentCounterUpdated;
        /// <summary>
        /// Nullable so that no count can be told apart from a count of zero.
        /// </summary>
        private int? _rescheduleCount;
        private bool _isCrewTaskView;
        private string _scheduleTaskId;
        private string _vesselId;
        /// <summary>
        /// This view model's Cleanup calls Cleanup on it, so a header assigned here should not
        /// still be in use by another owner when this object is cleaned up.
        /// </summary>
        private WorkOrderHeaderDetailViewModel _headerDetail;
        private string _vesselName;
        /// <summary>
        /// At cleanup only the reference is dropped; no Cleanup is called on it.
        /// </summary>
        private ComponentSearchResponse _componentDetail;
        private bool _pmsWorkOrdersCanUseRiskAssessment;
        private string _workPlanningId;
        private string _workPlanningStatusId;
        #endregion

        #region Properties
        /// <summary>
        /// Ids are kept as plain strings and are not checked here; null and empty values are
        /// accepted.
        /// </summary>
        public string WorkOrderId
        {
            get => _workOrderId;
            set => Set(() => WorkOrderId, ref _workOrderId, value);
        }

        public string WorkOrderStatusId
        {
            get => _workOrderStatusId;
            set => Set(() => WorkOrderStatusId, ref _workOrderStatusId, value);
        }
        public string ComponentId
        {
            get => _componentId;
            set => Set(() => ComponentId, ref _componentId, value);
        }

        public string JobId
        {
            get => _jobId;
            set => Set(() => JobId, ref _jobId, value);
        }
        public string ParentId
        {
            get => _parentId;
            set => Set(() => ParentId, ref _parentId, value);
        }

        public UserMenuItem SelectedVessel
        {
            get => _selectedVessel;
            set => Set(() => SelectedVessel, ref _selectedVessel, value);
        }
        public string WorkOrderHistoryId
        {
            get => _workOrderHistoryId;
            set => Set(() => WorkOrderHistoryId, ref _workOrderHistoryId, value);
        }

        public string JobIntervalTypeId
        {
            get => _jobIntervalTypeId;
            set => Set(() => JobIntervalTypeId, ref _jobIntervalTypeId, value);
        }

        public bool IsComponentCounterUpdated
        {
            get { return _isComponentCounterUpdated; }
            set { Set(() => IsComponentCounterUpdated, ref _isComponentCounterUpdated, value); }
        }

        public int? RescheduleCount
        {
            get { return _rescheduleCount; }
            set { Set(() => RescheduleCount, ref _rescheduleCount, value); }
        }
        public bool IsCrewTaskView
        {
            get { return _isCrewTaskView; }
            set { Set(() => IsCrewTaskView, ref _isCrewTaskView, value); }
        }
        public string ScheduleTaskId
        {
            get => _scheduleTaskId;
            set => Set(() => ScheduleTaskId, ref _scheduleTaskId, value);
        }

        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        public WorkOrderHeaderDetailViewModel HeaderDetail
        {
            get { return _headerDetail; }
            set { Set(() => HeaderDetail, ref _headerDetail, value); }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        /// <summary>
        /// The property name differs from its field, _componentDetail; the Set expression uses the
        /// property name, which is the name bindings are notified with.
        /// </summary>
        public ComponentSearchResponse ComponentDetails
        {
            get => _componentDetail;
            set => Set(() => ComponentDetails, ref _componentDetail, value);
        }

        public bool PmsWorkOrdersCanUseRiskAssessment
        {
            get => _pmsWorkOrdersCanUseRiskAssessment;
            set => Set(() => PmsWorkOrdersCanUseRiskAssessment, ref _pmsWorkOrdersCanUseRiskAssessment, value);
        }

        public string WorkPlanningId
        {
            get { return _workPlanningId; }
            set { Set(() => WorkPlanningId, ref _workPlanningId, value); }
        }

        public string WorkPlanningStatusId
        {
            get { return _workPlanningStatusId; }
            set { Set(() => WorkPlanningStatusId, ref _workPlanningStatusId, value); }
        }
        #endregion

        public override void Cleanup()
        {
            // The backing fields are cleared directly, so no PropertyChanged is raised for
            // HeaderDetail or ComponentDetails during cleanup.
            if (_headerDetail != null)
            {
                _headerDetail.Cleanup();
                _headerDetail = null;
            }
            if (_componentDetail!=null)
            {
                _componentDetail = null;
            }
            // Base cleanup runs last, after the header detail has been cleaned up and released.
            base.Cleanup();
        }
    }
}
