/*
 * Holds the state for a tab titled "RESCHEDULE REQUEST" that shows one work order's reschedule
 * request next to its header and its active log entries. The main constructor takes contract
 * objects that are already loaded and wraps the header, the request and each active log in view
 * models. It also derives an earliest reschedulable date and a calendar-based flag from its
 * arguments. Selecting the tab invokes the Selected callback with false. Cleanup tears down each
 * child view model, then drops the callback and runs the base cleanup. The parameterless
 * constructor fills in sample data only in design mode.
 */
namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.RescheduleAndApproveReschedule
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Contracts.Custom.HotelDefectManager;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

    public partial class HotelDefectApproveRescheduleRequestTabViewModel : TabItemViewModel
    {
        # region Properties & Commands

        #region Public Events

        /// <summary>
        /// Plain delegate field rather than an event, so the owner assigns it directly and any
        /// holder of the instance can replace it; OnSelected null-checks it before invoking, and
        /// Cleanup sets it back to null.
        /// </summary>
        public Action<bool> Selected;
        #endregion

        #region Private Variables

        private string _workOrderId;

        private HotelDefectWORescheduleHeaderDetailViewModel _headerDetail;

        private SpecialisedObservableCollection<RescheduleHMMWorkOrderViewModel> _logs;

        private RescheduleHMMWorkOrderViewModel _rescheduleRequestDetail;

        private RescheduleHMMWorkOrderViewModel _selectedLog;

        /// <summary>
        /// Stays at the DateTime default when the constructor receives no request detail, because
        /// it is only assigned inside that null check.
        /// </summary>
        private DateTime _reschedulableDate;

        /// <summary>
        /// True only when the job interval type id given to the constructor equals the key of
        /// ScheduleJobIntervalType.NewCalender; any other id, including null, gives false.
        /// </summary>
        private bool _isCalendarBasedJob;

        #endregion

        #region Public Properties

        public HotelDefectWORescheduleHeaderDetailViewModel HeaderDetail
        {
            get { return _headerDetail; }
            set { this.Set(() => HeaderDetail, ref _headerDetail, value); }
        }

        public SpecialisedObservableCollection<RescheduleHMMWorkOrderViewModel> Logs 
        { 
            get{ return _logs; } 
            set{ this.Set(() => Logs, ref _logs, value); }
        }

        public RescheduleHMMWorkOrderViewModel RescheduleRequestDetail
        {
            get { return _rescheduleRequestDetail; }
            set { this.Set(() => RescheduleRequestDetail, ref _rescheduleRequestDetail, value); }
        }

        public RescheduleHMMWorkOrderViewModel SelectedLog
        {
            get { return _selectedLog; }
            set { this.Set(() => SelectedLog, ref _selectedLog, value); }
        }

        public DateTime ReschedulableDate
        {
            get { return _reschedulableDate; }
            set { this.Set(() => ReschedulableDate, ref _reschedulableDate, value); }
        }

        /// <summary>
        /// Has no setter, so the value is fixed at construction.
        /// </summary>
        public bool IsCalendarBasedJob
        {
            get { return _isCalendarBasedJob; }
        }

        #endregion
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the HotelDefectApproveRescheduleRequestTabViewModel class.
        /// </summary>
        public HotelDefectApproveRescheduleRequestTabViewModel(INavigationContext navigationContext, string workOrderId, DateTime dueDate,
            RescheduleHMMWorkOrderViewModel rescheduleRequestDetail, HotelDefectWORescheduleHeaderDetail headerDetail, 
            List<RescheduleHMMWorkOrder> logs, string jobIntervalTypeId)
            : base(navigationContext, "RESCHEDULE REQUEST", true, true)
        {
            // Declare the viewmodel variables
            this._isCalendarBasedJob = jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.NewCalender);

            // The field above is written directly instead of through Set, so bindings get the
            // change notification from this explicit call.
            this.RaisePropertyChanged(() => this.IsCalendarBasedJob);

            this._workOrderId = workOrderId;

            // Assigned through the property so that change notification is raised; the null check
            // below then reads the same value back.
            this.RescheduleRequestDetail = rescheduleRequestDetail;

            if(this.RescheduleRequestDetail != null)
            {
                // The earliest selectable date is the day after the previous due date: a previous
                // due date on the 10th yields the 11th, and a month end rolls into the next month
                // through AddDays.
                this.ReschedulableDate = this.RescheduleRequestDetail.PreviousDueDate.AddDays(1);
            }

            if (headerDetail != null)
            {
                this.HeaderDetail = new HotelDefectWORescheduleHeaderDetailViewModel(headerDetail, navigationContext, false);
                // The due date passed in replaces the one the header view model was built with,
                // and it is set before SetStartMarkDirty is called.
                this.HeaderDetail.DueDate = dueDate;
                this.HeaderDetail.SetStartMarkDirty();
            }
            else
            {
                // Create a HeaderDetail with just the data necessary to save
                this.HeaderDetail = new HotelDefectWORescheduleHeaderDetailViewModel(navigationContext);
            }
            
            // Entries whose IsActive is not true are dropped; when logs is null or holds no active
            // entry, an empty collection is created instead, so Logs is never null between
            // construction and Cleanup.
            if (logs != null && logs.Any(x=> x.IsActive == true))
            {
                // Each active log contract is wrapped in its own RescheduleHMMWorkOrderViewModel
                // that shares this tab's navigation context.
                this.Logs = new SpecialisedObservableCollection<RescheduleHMMWorkOrderViewModel>(
                    this.NavigationContext, logs.Where(x=> x.IsActive == true).Select(x => new RescheduleHMMWorkOrderViewModel(x, this.NavigationContext)));
            }
            else
            {
                this.Logs = new SpecialisedObservableCollection<RescheduleHMMWorkOrderViewModel>(this.NavigationContext);
            }
        }

        /// <summary>
        /// Initializes a new instance of the HotelDefectApproveRescheduleRequestTabViewModel class for the design viewmodel.
        /// </summary>
        public HotelDefectApproveRescheduleRequestTabViewModel()
            : base(DefaultNavigationContext.DesignContext(), "RESCHEDULE REQUEST", false)
        {
            // Outside design mode this constructor leaves HeaderDetail, RescheduleRequestDetail
            // and Logs null.
            if (this.IsInDesignMode)
            {
                this.HeaderDetail = new HotelDefectWORescheduleHeaderDetailViewModel(new HotelDefectWORescheduleHeaderDetail
                    {
                        ComponentName = "Main Engine",
                        JobName = "Test job",
                        IntervalTypeShortName = "M",
                        IntervalValue = 1
                    }, DefaultNavigationContext.DesignContext());

                this.RescheduleRequestDetail = new RescheduleHMMWorkOrderViewModel(new RescheduleHMMWorkOrder
                    {
                        RequestedDueDate = new DateTime(2017, 11, 8),
                        NewDueDate =  new DateTime(2017, 11, 8),
                        ApproverComment = "Approved",
                        RequestedBy = "John Doe",
                        RequestedOn = new DateTime(2017, 10, 25),
                        WorkOrderReasonDescription = "Initial Inspection",
                        RequesterComment = "No spares"
                    }, DefaultNavigationContext.DesignContext());

                this.Logs = new SpecialisedObservableCollection<RescheduleHMMWorkOrderViewModel>(this.NavigationContext);

                // This sample entry passes false as a third constructor argument and sets its
                // display fields on the view model itself, not on the empty contract.
                this.Logs.Add(new RescheduleHMMWorkOrderViewModel(new RescheduleHMMWorkOrder(), this.NavigationContext, false)
                {
                    RequestedDueDate = DateTime.Today,
                    NewDueDate = DateTime.Today.AddDays(87),
                    WorkOrderReasonDescription = "Test reason.",
                    StatusShortCode = "RE",
                    ApproverRoleDescription = "Engineer",
                    ApprovedBy = "Jane Doe",
                    RequestedBy = "Peter Parker",
                    RequesterRoleDescription = "Asst. Engineer"
                });
            }
        }

        #endregion

        #region [Overrides/Event handlers]

        /// <summary>
        /// Called when [selected].
        /// </summary>
        protected override void OnSelected()
        {
            // This tab passes false, while the logs and job description tabs in this folder pass
            // true.
            if (Selected != null)
                this.Selected(false);

            base.OnSelected();
        }

        /// <summary>
        /// Cleanup the object
        /// </summary>
        public override void Cleanup()
        {
            // Each child is cleaned up before its reference is cleared, so its own resources are
            // released before this view model lets go of it.
            if (this.HeaderDetail != null)
            {
                this.HeaderDetail.Cleanup();
                this.HeaderDetail = null;
            }

            if (this.Logs != null)
            {
                // Items are cleaned up before Clear; clearing first would drop the references to
                // the item view models without calling their Cleanup.
                this.Logs.CleanupItems();
                this.Logs.Clear();

                this.Logs.Cleanup();
                this.Logs = null;
            }

            if (this.RescheduleRequestDetail != null)
            {
                this.RescheduleRequestDetail.Cleanup();
                this.RescheduleRequestDetail = null;
            }

            if (this.SelectedLog != null)
            {
                this.SelectedLog.Cleanup();
                this.SelectedLog = null;
            }

            // Clearing the callback means the owner's handler is no longer referenced from this
            // tab after cleanup.
            if (Selected != null)
                Selected = null;


            // The base cleanup runs last, after every child view model has been torn down.
            base.Cleanup();
        }

        #endregion
    }
}
