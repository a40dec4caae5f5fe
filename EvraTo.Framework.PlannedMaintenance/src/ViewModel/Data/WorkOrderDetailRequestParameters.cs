/*
 * Carries the identifiers and flags needed to request a work order's details as bindable
 * properties, so a view or navigation call can fill them in one by one. Each setter goes through
 * the base Set helper, which stores the value and raises change notification for the property
 * named in the lambda.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Module.Constants;
using EvraTo.Framework.Resource.Module.Constants.Common;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class WorkOrderDetailRequestParameters : BaseViewModel
    {
        #region local variables
        private string _workOrderId;
        private string _workOrderHistoryId;
        private string _componentId;
        private string _scheduleTaskId;
        private string _jobId;
        private string _workOrderStatusId;
        private string _jobIntervalTypeId;
        /// <summary>
        /// Stays false until a caller sets it.
        /// </summary>
        private bool _isComponentCounterUpdated;
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Nullable, so null means no reschedule count was given, which is distinct from a count of
        /// zero.
        /// </summary>
        private int? _rescheduleCount;

        #endregion
        #region Properties
        public string WorkOrderId
        {
            get { return _workOrderId; }
            // The lambda names the property for the change notification, so it must match the
            // property it sits in.
            set { Set(() => WorkOrderId, ref _workOrderId, value); }
        }
        public string WorkOrderHistoryId
        {
            get { return _workOrderHistoryId; }
            set { Set(() => WorkOrderHistoryId, ref _workOrderHistoryId, value); }
        }

        public string ComponentId
        {
            get { return _componentId; }
            set { Set(() => ComponentId, ref _componentId, value); }

        }
        public string ScheduleTaskId
        {
            get { return _scheduleTaskId; }
            set { Set(() => ScheduleTaskId, ref _scheduleTaskId, value); }

        }
        public string JobId
        {
            get { return _jobId; }
            set { Set(() => JobId, ref _jobId, value); }

        }
        public string WorkOrderStatusId
        {
            get { return _workOrderStatusId; }
            set { Set(() => WorkOrderStatusId, ref _workOrderStatusId, value); }

        }
        public string JobIntervalTypeId
        {
            get { return _jobIntervalTypeId; }
            set { Set(() => JobIntervalTypeId, ref _jobIntervalTypeId, value); }

        }
        public bool IsComponentCounterUpdated
        {
            get { return _isComponentCounterUpdated; }
            set { Set(() => IsComponentCounterUpdated, ref _isComponentCounterUpdated, value); }

        }
        /// <summary>
        /// Holds the vessel as a menu item rather than as a bare id, so the display text travels
        /// with the identifier.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }

        }
        public int? RescheduleCount
        {
            get { return _rescheduleCount; }
            set { Set(() => RescheduleCount, ref _rescheduleCount, value); }
        }
        #endregion
    }
}
