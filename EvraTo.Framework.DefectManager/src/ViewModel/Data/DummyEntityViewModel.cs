/*
 * Holds the bindable fields for one defect or order row, so a view can show defect details, its
 * task list, vessel header data and order status from one object. Every settable property keeps a
 * private backing field and writes through the inherited Set helper, which takes a lambda naming
 * the property so the change notification carries that name. PriorityColor and StatusKPI are
 * worked out on each read from Priority and StatusCode and have no setters. OrderList and
 * DefectTask hold further view models and VesselDetails holds one more. Cleanup releases all three
 * before handing over to the base class, so after it runs those properties read as null.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel.Data
{
    /// <summary>
    /// Carries two independent groups of properties, one for defect details and one for order
    /// details. OrderList holds further instances of this same type, which lets one instance act as
    /// the parent of a list of order rows.
    /// </summary>
    public class DummyEntityViewModel : BaseViewModel
    {

        #region Properties
        /// <summary>
        /// Defect properties
        /// </summary>
        private string _siteTypeId;
        public string SiteTypeId
        {
            get => _siteTypeId;
            // Set assigns _siteTypeId and raises change notification for SiteTypeId. Every other
            // setter in this class follows the same pattern, so a new property needs its own
            // backing field and a lambda naming that same property, or the notification goes out
            // under the wrong name.
            set => Set(() => SiteTypeId, ref _siteTypeId, value);
        }

        private string _categoryId;
        public string CategoryId
        {
            get => _categoryId;
            set => Set(() => CategoryId, ref _categoryId, value);
        }

        private string _projectId;
        public string ProjectId
        {
            get => _projectId;
            set => Set(() => ProjectId, ref _projectId, value);
        }

        private string _componentName;
        public string ComponentName
        {
            get => _componentName;
            set => Set(() => ComponentName, ref _componentName, value);
        }

        /// <summary>
        /// This is a nested view model rather than plain text. Replacing the whole object notifies
        /// VesselDetails, while changing a field such as VesselType on it only notifies inside
        /// VesselHeaderDetails.
        /// </summary>
        private VesselHeaderDetails _vesselDetails;
        public VesselHeaderDetails VesselDetails
        {
            get => _vesselDetails;
            set => Set(() => VesselDetails, ref _vesselDetails, value);
        }

        private string _vesselName;
        public string VesselName
        {
            get => _vesselName;
            set => Set(() => VesselName, ref _vesselName, value);
        }

        private string _vesselIMO;
        public string VesselIMO
        {
            get => _vesselIMO;
            set => Set(() => VesselIMO, ref _vesselIMO, value);
        }

        private string _maker;
        public string Maker
        {
            get => _maker;
            set => Set(() => Maker, ref _maker, value);
        }

        private string _model;
        public string Model
        {
            get => _model;
            set => Set(() => Model, ref _model, value);
        }

        private string _designer;
        public string Designer
        {
            get => _designer;
            set => Set(() => Designer, ref _designer, value);
        }

        private string _systemAreaPath;
        public string SystemAreaPath
        {
            get => _systemAreaPath;
            set => Set(() => SystemAreaPath, ref _systemAreaPath, value);
        }

        private string _staffTypeId;
        public string StaffTypeId
        {
            get => _staffTypeId;
            set => Set(() => StaffTypeId, ref _staffTypeId, value);
        }

        /// <summary>
        /// PriorityId and Priority are stored separately and nothing here keeps them in step;
        /// PriorityColor reads only the Priority text.
        /// </summary>
        private string _priorityId;
        public string PriorityId
        {
            get => _priorityId;
            set => Set(() => PriorityId, ref _priorityId, value);
        }

        /// <summary>
        /// Nullable, so an unset date stays null instead of becoming DateTime.MinValue; the same
        /// holds for every DateTime? property below.
        /// </summary>
        private DateTime? _proposedStartDate;
        public DateTime? ProposedStartDate
        {
            get => _proposedStartDate;
            set => Set(() => ProposedStartDate, ref _proposedStartDate, value);
        }

        private DateTime? _estimatedCompletionDate;
        public DateTime? EstimatedCompletionDate
        {
            get => _estimatedCompletionDate;
            set => Set(() => EstimatedCompletionDate, ref _estimatedCompletionDate, value);
        }

        private DateTime? _foundDate;
        public DateTime? FoundDate
        {
            get => _foundDate;
            set => Set(() => FoundDate, ref _foundDate, value);
        }

        /// <summary>
        /// Held as text, so no numeric parsing or range check happens here; EstimatedCost below is
        /// likewise a string.
        /// </summary>
        private string _cost;
        public string Cost
        {
            get => _cost;
            set => Set(() => Cost, ref _cost, value);
        }

        private string _defectDescription;
        public string DefectDescription
        {
            get => _defectDescription;
            set => Set(() => DefectDescription, ref _defectDescription, value);
        }

        private string _repairSpecification;
        public string RepairSpecification
        {
            get => _repairSpecification;
            set => Set(() => RepairSpecification, ref _repairSpecification, value);
        }

        /// <summary>
        /// IsCritical and IsIncludeInTECO both start false on a new instance.
        /// </summary>
        private bool _isCritical;
        public bool IsCritical
        {
            get => _isCritical;
            set => Set(() => IsCritical, ref _isCritical, value);
        }

        private bool _isIncludeInTECO;
        public bool IsIncludeInTECO
        {
            get => _isIncludeInTECO;
            set => Set(() => IsIncludeInTECO, ref _isIncludeInTECO, value);
        }

        /// <summary>
        /// An int, so a new instance starts at 0 until it is set.
        /// </summary>
        private int _sequenceNumber;
        public int SequenceNumber
        {
            get => _sequenceNumber;
            set => Set(() => SequenceNumber, ref _sequenceNumber, value);
        }

        private string _taskDescription;
        public string TaskDescription
        {
            get => _taskDescription;
            set => Set(() => TaskDescription, ref _taskDescription, value);
        }

        private string _taskListName;
        public string TaskListName
        {
            get => _taskListName;
            set => Set(() => TaskListName, ref _taskListName, value);
        }

        /// <summary>
        /// View state kept on the row next to its data; it starts false.
        /// </summary>
        private bool _isExpanded;
        public bool IsExpanded
        {
            get => _isExpanded;
            set => Set(() => IsExpanded, ref _isExpanded, value);
        }

        private string _dwoId;
        public string DwoId
        {
            get => _dwoId;
            set => Set(() => DwoId, ref _dwoId, value);
        }

        /// <summary>
        /// Rows of TaskList shown under this defect. Cleanup calls Cleanup on the collection and
        /// then sets it to null.
        /// </summary>
        private SpecialisedObservableCollection<TaskList> _defectTask;
        public SpecialisedObservableCollection<TaskList> DefectTask
        {
            get => _defectTask;
            set => Set(() => DefectTask, ref _defectTask, value);
        }

        private string _defectName;
        public string DefectName
        {
            get => _defectName;
            set => Set(() => DefectName, ref _defectName, value);
        }

        private string _approval;
        public string Approval
        {
            get => _approval;
            set => Set(() => Approval, ref _approval, value);
        }

        /// <summary>
        /// Display text that alone decides PriorityColor, so its spelling matters: for example
        /// "normal" in lower case falls through to OverDue.
        /// </summary>
        private string _priority;
        public string Priority
        {
            get => _priority;
            set => Set(() => Priority, ref _priority, value);
        }

        private string _accountCode;
        public string AccountCode
        {
            get => _accountCode;
            set => Set(() => AccountCode, ref _accountCode, value);
        }

        #endregion

        #region Order Properties

        /// <summary>
        /// Child rows of this same type. The setter goes through Set like the others, and Cleanup
        /// calls Cleanup on the collection before nulling it.
        /// </summary>
        private SpecialisedObservableCollection<DummyEntityViewModel> _orderList;

        public SpecialisedObservableCollection<DummyEntityViewModel> OrderList
        {
            get => _orderList;
            set
            {
                Set(() => OrderList, ref _orderList, value);
            }
        }
        private string _defectNumber;

        public string DefectNumber
        {
            get => _defectNumber;
            set => Set(() => DefectNumber, ref _defectNumber, value);
        }

        private string _category;
        public string Category
        {
            get { return _category; }
            set { Set(() => Category, ref _category, value); }
        }

        private string _siteType;
        public string SiteType
        {
            get { return _siteType; }
            set { Set(() => SiteType, ref _siteType, value); }
        }

        private DateTime? _startDate;
        public DateTime? StartDate
        {
            get { return _startDate; }
            set { Set(() => StartDate, ref _startDate, value); }
        }

        private string _projectCode;
        public string ProjectCode
        {
            get { return _projectCode; }
            set { Set(() => ProjectCode, ref _projectCode, value); }
        }

        private string _estimatedCost;
        public string EstimatedCost
        {
            get { return _estimatedCost; }
            set { Set(() => EstimatedCost, ref _estimatedCost, value); }
        }

        private DateTime? _completedDate;
        public DateTime? CompletedDate
        {
            get { return _completedDate; }
            set { Set(() => CompletedDate, ref _completedDate, value); }
        }

        /// <summary>
        /// Description and Specification in this region are separate from DefectDescription and
        /// RepairSpecification above; setting one pair does not fill the other.
        /// </summary>
        private string _description;
        public string Description
        {
            get { return _description; }
            set { Set(() => Description, ref _description, value); }
        }

        private string _specification;
        public string Specification
        {
            get { return _specification; }
            set { Set(() => Specification, ref _specification, value); }
        }

        private string _orderNumber;
        public string OrderNumber
        {
            get { return _orderNumber; }
            set { Set(() => OrderNumber, ref _orderNumber, value); }
        }

        private string _ordertype;
        public string Ordertype
        {
            get { return _ordertype; }
            set { Set(() => Ordertype, ref _ordertype, value); }
        }

        /// <summary>
        /// Computed only, with no backing field and no change notification, so it is read when the
        /// binding evaluates and does not update by itself when Priority changes later. "Normal"
        /// maps to Completed, "Must Be Done" to UnderWorking, and any other text to OverDue. The
        /// match is exact and case sensitive, and a null Priority maps to OverDue.
        /// </summary>
        public KPI PriorityColor
        {
            get
            {
                if ("Normal".Equals(this.Priority)) return KPI.Completed;
                else if ("Must Be Done".Equals(this.Priority)) return KPI.UnderWorking;
                else return KPI.OverDue;
            }
        }

        /// <summary>
        /// Worked out on each read, with no backing field or notification. Both matched statuses,
        /// Requisition and Completed, give KPI.Completed, and every other StatusCode gives
        /// KPI.OverDue.
        /// </summary>
        public KPI StatusKPI
        {
            get
            {
                // Compares the enum name that ToString gives for StatusCode with the text
                // EnumsHelper.GetDescription returns for each status. A branch is taken only when
                // those two strings are equal under ordinal, case-sensitive comparison.
                if (StatusCode.ToString().Equals((EnumsHelper.GetDescription(OrderStatus.Requisition).ToString())))
                {
                    return KPI.Completed;
                }
                else if (StatusCode.ToString().Equals((EnumsHelper.GetDescription(OrderStatus.Completed).ToString())))
                {
                    return KPI.Completed;
                }

                // all other Status
                return KPI.OverDue;
            }
        }

        /// <summary>
        /// Backing field of an enum whose first member is 0, so a new instance starts as
        /// Requisition.
        /// </summary>
        private OrderStatus _statusCode;

        public OrderStatus StatusCode
        {
            get { return _statusCode; }
            set { Set(() => StatusCode, ref _statusCode, value); }
        }

        private string _orderName;
        public string OrderName
        {
            get { return _orderName; }
            set { Set(() => OrderName, ref _orderName, value); }
        }

        private string _department;
        public string Department
        {
            get { return _department; }
            set { Set(() => Department, ref _department, value); }
        }

        /// <summary>
        /// Nested in this class, so outside code names it DummyEntityViewModel.OrderStatus. Each
        /// member carries a Name and a KeyValue through EnumValueData, and Completed takes the
        /// value 1 after Requisition's 0.
        /// </summary>
        public enum OrderStatus
        {
            [EnumValueData(Name = "Requisition", KeyValue = "RE")]
            Requisition = 0,

            [EnumValueData(Name = "Completed", KeyValue = "CP")]
            Completed,
        }

        private DateTime? _requestedDate;
        public DateTime? RequestedDate
        {
            get { return _requestedDate; }
            set { Set(() => RequestedDate, ref _requestedDate, value); }
        }

        private DateTime? _orderedDate;
        public DateTime? OrderedDate
        {
            get { return _orderedDate; }
            set { Set(() => OrderedDate, ref _orderedDate, value); }
        }

        private DateTime? _deliveryDate;
        public DateTime? DeliveryDate
        {
            get { return _deliveryDate; }
            set { Set(() => DeliveryDate, ref _deliveryDate, value); }
        }

        private DateTime? _receivedDate;
        public DateTime? ReceivedDate
        {
            get { return _receivedDate; }
            set { Set(() => ReceivedDate, ref _receivedDate, value); }
        }

        private string _expectedPort;
        public string ExpectedPort
        {
            get { return _expectedPort; }
            set { Set(() => ExpectedPort, ref _expectedPort, value); }
        }

        private RelayCommand _navigateOrderDetailsCommand;
        public RelayCommand NavigateOrderDetailsCommand
        {
            // Created on first read and cached in the field, so every later read returns the same
            // RelayCommand.
            get => _navigateOrderDetailsCommand
                ?? (_navigateOrderDetailsCommand = new RelayCommand(NavigateOrderDetails));
        }



        #endregion

        #region Constructors
        /// <summary>
        /// Passes the navigation context to BaseViewModel; the parameterless form below calls the
        /// base parameterless constructor instead.
        /// </summary>
        public DummyEntityViewModel(INavigationContext context) : base(context) { }
        public DummyEntityViewModel() : base() { }
        #endregion

        #region Relay Commands

        private void NavigateOrderDetails()
        {

        }

        #endregion

        /// <summary>
        /// Releases the nested view models and the cached command, then runs base.Cleanup. Each
        /// child is cleaned up and then set to null through its property, so a second call skips
        /// those steps.
        /// </summary>
        public override void Cleanup()
        {
            if (DefectTask != null)
            {
                DefectTask.Cleanup();
                DefectTask = null;
            }

            if (OrderList != null)
            {
                OrderList.Cleanup();
                OrderList = null;
            }

            if (VesselDetails != null)
            {
                VesselDetails.Cleanup();
                VesselDetails = null;
            }
            // Only the cached reference is dropped, so a later read of NavigateOrderDetailsCommand
            // builds a fresh command.
            if (_navigateOrderDetailsCommand != null)
            {
                _navigateOrderDetailsCommand = null;
            }

            // Runs last, after every child has been released.
            base.Cleanup();
        }
    }
}
