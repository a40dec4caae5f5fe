/*
 * Holds the input for the work order reschedule workflow in one bindable object. It carries the
 * selected component, job, vessel, hierarchy, interval, history and extension limits. Each
 * property stores its value through Set, which raises a change notification only when the new
 * value differs from the old one. The summary step copies ComponentDetails, HeaderDetails,
 * VesselHeaderDetail, ComponentHierarchy and ActualWorkOrderDetails from it. It exposes
 * ActualWorkOrderDetails under the name ActualDetails.
 */
using System.Collections.Generic;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrderReschedule
{
    public class RescheduleWorkOrderParameters : BaseViewModel
    {
        #region Data Members

        private ComponentSearchResponseViewModel _componentDetails;
        private WorkOrderRescheduleHeaderDetailViewModel _headerDetails;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Adding or removing items in this list raises no notification; only assigning a different
        /// list instance does.
        /// </summary>
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private string _componentId;
        private string _jobId;
        private string _systemAreaId;
        private string _intervalTypeId;
        /// <summary>
        /// Nullable, so an unset interval is null rather than zero.
        /// </summary>
        private int? _intervalValue;
        /// <summary>
        /// Null until assigned. Changes inside the list are not reported, only replacing the list.
        /// </summary>
        private List<ReviseRescheduleHistory> _reviseRescheduleHistory;
        private string _selectedWorkOrderId;
        /// <summary>
        /// Defaults to zero when never assigned, since the type is a plain int.
        /// </summary>
        private int _maxExtensionMonths;
        /// <summary>
        /// Also a plain int, so it reads zero until set.
        /// </summary>
        private int _maxExtensionPercentage;
        /// <summary>
        /// Cleaned up by the summary step that receives it.
        /// </summary>
        private RescheduleActualDetailsViewModel _actualWorkOrderDetails;

        #endregion Data Members

        #region Public Properties

        /// <summary>
        /// Selected Component Details
        /// </summary>
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        /// <summary>
        /// header details of the selected job.
        /// </summary>
        public WorkOrderRescheduleHeaderDetailViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }

        /// <summary>
        /// selected vessel details.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// component hierarchy.
        /// </summary>
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            // Passing the same list instance again raises no change notification, because Set sees
            // an equal reference.
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        /// <summary>
        /// component Id
        /// </summary>
        public string ComponentId
        {
            get { return _componentId; }
            set { Set(() => ComponentId, ref _componentId, value); }
        }

        /// <summary>
        /// Job Id
        /// </summary>
        public string JobId
        {
            get { return _jobId; }
            set { Set(() => JobId, ref _jobId, value); }
        }

        /// <summary>
        /// System Area Id
        /// </summary>
        public string SystemAreaId
        {
            get { return _systemAreaId; }
            set { Set(() => SystemAreaId, ref _systemAreaId, value); }
        }

        /// <summary>
        /// Interval Type Id
        /// </summary>
        public string IntervalTypeId
        {
            get { return _intervalTypeId; }
            set { Set(() => IntervalTypeId, ref _intervalTypeId, value); }
        }

        /// <summary>
        /// Interval Value
        /// </summary>
        public int? IntervalValue
        {
            get { return _intervalValue; }
            set { Set(() => IntervalValue, ref _intervalValue, value); }
        }

        /// <summary>
        /// Revise Reschedule History list
        /// </summary>
        public List<ReviseRescheduleHistory> ReviseRescheduleHistory
        {
            get { return _reviseRescheduleHistory; }
            set { Set(() => ReviseRescheduleHistory, ref _reviseRescheduleHistory, value); }
        }

        /// <summary>
        /// Wo id of the job
        /// </summary>
        public string SelectedWorkOrderId
        {
            get { return _selectedWorkOrderId; }
            set { Set(() => SelectedWorkOrderId, ref _selectedWorkOrderId, value); }
        }

        /// <summary>
        /// Max extension month
        /// </summary>
        public int MaxExtensionMonths
        {
            get { return _maxExtensionMonths; }
            set { Set(() => MaxExtensionMonths, ref _maxExtensionMonths, value); }
        }

        /// <summary>
        /// max extension percentage
        /// </summary>
        public int MaxExtensionPercentage
        {
            get { return _maxExtensionPercentage; }
            set { Set(() => MaxExtensionPercentage, ref _maxExtensionPercentage, value); }
        }

        /// <summary>
        /// Actual details
        /// </summary>
        public RescheduleActualDetailsViewModel ActualWorkOrderDetails
        {
            get { return _actualWorkOrderDetails; }
            set { Set(() => ActualWorkOrderDetails, ref _actualWorkOrderDetails, value); }
        }

        #endregion Public Properties
    }
}
