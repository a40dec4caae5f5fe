/*
 * Carries the parameters for a forms report as a change-notifying view model. It holds string
 * identifiers for parent, grouping, work order, form, vessel and component, along with the
 * reporter, the report date, two layout flags, and three nested view models for vessel, component
 * and work order detail. Every property reads its backing field and writes through the base class
 * Set helper, so bound views see each change. Cleanup releases the nested view models before
 * handing over to the base cleanup.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using VesselPreviewViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// Forms Report Parameters
    /// </summary>
    public class ReportFormParameters : BaseViewModel
    {
        /// <summary>
        /// Identifiers are held as plain strings with no format check, and each starts as null
        /// until its setter runs.
        /// </summary>
        private string _parentId, _groupingId, _workOrderId, _workOrderHistoryId, _formId,
            _vesselName, _jobName, _componentName, _systemAreaId, _reportedBy, _vesselId, _componentId;
        /// <summary>
        /// Nullable, so a missing reported date stays null rather than becoming a default DateTime.
        /// </summary>
        private DateTime? _reportedOn;
        /// <summary>
        /// Both flags start false until set.
        /// </summary>
        private bool _isDataMigrationRequired, _showBottonMargin;
        private FormParentTable _parentTable;
        private FormGroupTable _groupTable;
        /// <summary>
        /// Typed through the VesselPreviewViewModel alias, which pins the name to the type in the
        /// VesselDashboard namespace.
        /// </summary>
        private VesselPreviewViewModel _vesselDetails;
        /// <summary>
        /// The three nested view models are owned here: Cleanup calls their own Cleanup and then
        /// drops the references.
        /// </summary>
        private ComponentSearchResponseViewModel _componentDetails;
        private WorkOrderHeaderDetailViewModel _workOrderDetail;

        /// <summary>
        /// Parent Id
        /// </summary>
        public string ParentId
        {
            get { return _parentId; }
            // Each setter passes Set a lambda naming the property, so the change notice carries
            // the property name rather than the field name.
            set { Set(() => ParentId, ref _parentId, value); }
        }

        /// <summary>
        /// Parent Table
        /// </summary>
        public FormParentTable ParentTable
        {
            get { return _parentTable; }
            set { Set(() => ParentTable, ref _parentTable, value); }
        }

        /// <summary>
        /// Grouping Id
        /// </summary>
        public string GroupingId
        {
            get { return _groupingId; }
            set { Set(() => GroupingId, ref _groupingId, value); }
        }

        /// <summary>
        /// Grouping TablWe
        /// </summary>
        public FormGroupTable GroupTable
        {
            get { return _groupTable; }
            set { Set(() => GroupTable, ref _groupTable, value); }
        }

        /// <summary>
        /// Data Migration Flag
        /// </summary>
        public bool IsDataMigrationRequired
        {
            get { return _isDataMigrationRequired; }
            set { Set(() => IsDataMigrationRequired, ref _isDataMigrationRequired, value); }
        }

        /// <summary>
        /// Work Order Id
        /// </summary>
        public string WorkOrderId
        {
            get { return _workOrderId; }
            set { Set(() => WorkOrderId, ref _workOrderId, value); }
        }

        /// <summary>
        /// History work order id
        /// </summary>
        public string WorkOrderHistoryId
        {
            get { return _workOrderHistoryId; }
            set { Set(() => WorkOrderHistoryId, ref _workOrderHistoryId, value); }
        }

        /// <summary>
        /// Form Id
        /// </summary>
        public string FormId
        {
            get { return _formId; }
            set { Set(() => FormId, ref _formId, value); }
        }

        /// <summary>
        /// Vessel Name
        /// </summary>
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        /// <summary>
        /// Job Name
        /// </summary>
        public string JobName
        {
            get { return _jobName; }
            set { Set(() => JobName, ref _jobName, value); }
        }

        /// <summary>
        /// Component Name
        /// </summary>
        public string ComponentName
        {
            get { return _componentName; }
            set { Set(() => ComponentName, ref _componentName, value); }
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
        /// Reported By
        /// </summary>
        public string ReportedBy
        {
            get { return _reportedBy; }
            set { Set(() => ReportedBy, ref _reportedBy, value); }
        }

        /// <summary>
        /// Reported On
        /// </summary>
        public DateTime? ReportedOn
        {
            get { return _reportedOn; }
            set { Set(() => ReportedOn, ref _reportedOn, value); }
        }

        /// <summary>
        /// Flag to include aesthetic bottom margin of report
        /// </summary>
        public bool ShowBottomMargin
        {
            get { return _showBottonMargin; }
            set { Set(() => ShowBottomMargin, ref _showBottonMargin, value); }
        }

        /// <summary>
        /// Vessel Id
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        /// <summary>
        /// Component Id
        /// </summary>
        public string ComponentId
        {
            get { return _componentId; }
            set { Set(() => ComponentId, ref _componentId, value); }
        }

        /// <summary>
        /// Vessel Detail
        /// </summary>
        public VesselPreviewViewModel VesselDetails
        {
            get { return _vesselDetails; }
            set { Set(() => VesselDetails, ref _vesselDetails, value); }
        }

        /// <summary>
        /// Component Detail
        /// </summary>
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        /// <summary>
        /// Work order header detail, released in Cleanup like the vessel and component detail.
        /// </summary>
        public WorkOrderHeaderDetailViewModel WorkOrderDetail
        {
            get { return _workOrderDetail; }
            set { Set(() => WorkOrderDetail, ref _workOrderDetail, value); }
        }

        /// <summary>
        /// Releases the nested view models first and then the base class; after it runs, the three
        /// detail properties read null.
        /// </summary>
        public override void Cleanup()
        {
            // The null checks let Cleanup run when a detail was never set, and make repeated calls
            // harmless, since each reference is nulled after its first release.
            if (_vesselDetails != null)
            {
                _vesselDetails.Cleanup();
                // The field is cleared directly rather than through the setter, so this reset
                // raises no change notification.
                _vesselDetails = null;
            }
            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }
            if(_workOrderDetail != null)
            {
                _workOrderDetail.Cleanup();
                _workOrderDetail = null;
            }
            // Base cleanup runs last, once this class has released what it owns.
            base.Cleanup();
        }
    }
}
