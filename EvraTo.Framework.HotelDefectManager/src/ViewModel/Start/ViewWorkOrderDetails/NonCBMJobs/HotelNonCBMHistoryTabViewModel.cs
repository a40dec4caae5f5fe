/*
 * Presents the history of one completed non-CBM work order in a tab. The constructor takes a work
 * order view model, its related jobs and display flags, then derives from the work order's entity
 * the parts-used and rank collections, a total of man hours and the symptom text. A
 * reschedule-history command is enabled only when the work order was rescheduled and carries an
 * HrwId. Cleanup tears down the child view models and collections. A parameterless constructor
 * fills the same properties with fixed values when running in design mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using WorkOrderDetail = EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderDetail;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails.NonCBMJobs
{
    /// <summary>
    /// ViewModel associated with the HotelNonCBMHistoryTab
    /// </summary>
    public class HotelNonCBMHistoryTabViewModel : BaseViewModel
    {
        #region FIELDS

        bool _showReportForms;
        decimal? _totalManHours;
        SpecialisedObservableCollection<HDMRelatedJobDetailViewModel> _relatedJobs;

        /// <summary>
        /// Starts true, so order quantity shows unless the constructor is told this is a previous
        /// work order.
        /// </summary>
        private bool _isOrderQuantityVisible = true;
        #endregion

        #region Property - Input
        public bool IsOrderQuantityVisible
        {
            get
            {
                return _isOrderQuantityVisible;
            }
            set
            {
                Set(() => IsOrderQuantityVisible, ref _isOrderQuantityVisible, value);
            }
        }
        /// <summary>
        /// Bindings can only read this value, which is fixed at construction, so the constructor
        /// writes the backing field and raises the change notification itself.
        /// </summary>
        public bool ShowReportForms { get { return _showReportForms; } }
        /// <summary>
        /// Sum of ManHours across the work order's ranks; it stays null when the work order has no
        /// ranks.
        /// </summary>
        public decimal? TotalManHours { get { return _totalManHours; } set { Set(() => TotalManHours, ref _totalManHours, value); } }
        public SpecialisedObservableCollection<HDMRelatedJobDetailViewModel> RelatedJobs { get { return _relatedJobs; } set { Set(() => RelatedJobs, ref _relatedJobs, value); } }


        private string _symptomsObserved;
        /// <summary>
        /// Comma-separated descriptions of all symptoms on the work order, including the Other one;
        /// for example, two symptoms "Noise" and "Vibration" give "Noise, Vibration".
        /// </summary>
        public string SymptomsObserved
        {
            get
            {
                return _symptomsObserved;
            }
            set
            {
                Set(() => SymptomsObserved, ref _symptomsObserved, value);
            }
        }

        bool _showOtherSymptom;
        /// <summary>
        /// True when any symptom's PwsId equals the key of WorkOrderSymptom.Other; this decides
        /// whether OtherSymptoms is relevant.
        /// </summary>
        public bool ShowOtherSymptom
        {
            get
            {
                return _showOtherSymptom;
            }
            set
            {
                Set(() => ShowOtherSymptom, ref _showOtherSymptom, value);
            }
        }

        private string _otherSymptoms;
        /// <summary>
        /// Description of the first symptom keyed as Other; it stays null when there is no such
        /// symptom.
        /// </summary>
        public string OtherSymptoms
        {
            get
            {
                return _otherSymptoms;
            }
            set
            {
                Set(() => OtherSymptoms, ref _otherSymptoms, value);
            }
        }

        private HDMReportWorkOrderViewModel _workOrderDetail;
        /// <summary>
        /// Bounded to child forms to display none CBM jobs details.
        /// </summary>
        public HDMReportWorkOrderViewModel WorkOrderDetail
        {
            get { return _workOrderDetail; }
            set
            {
                Set(() => WorkOrderDetail, ref _workOrderDetail, value);
            }
        }


        private SpecialisedObservableCollection<HDMReportWorkOrderRankViewModel> _rankDetails;
        /// <summary>
        /// Built from the entity's WorkOrderRanks only when that list has entries; otherwise it
        /// stays null.
        /// </summary>
        public SpecialisedObservableCollection<HDMReportWorkOrderRankViewModel> RankDetails
        {
            get { return _rankDetails; }
            set
            {
                Set(() => RankDetails, ref _rankDetails, value);
            }
        }


        private SpecialisedObservableCollection<HotelDefectComponentSparesViewModel> _partsUsed;
        /// <summary>
        /// Built from the entity's PartsUsed only when that list has entries; otherwise it stays
        /// null.
        /// </summary>
        public SpecialisedObservableCollection<HotelDefectComponentSparesViewModel> PartsUsed
        {
            get { return _partsUsed; }
            set
            {
                Set(() => PartsUsed, ref _partsUsed, value);
            }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _rescheduleWorkOrderCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand RescheduleWorkOrderCommand
        {
            get
            {

                // Created on first read and then cached; Cleanup clears the field, so a read after
                // Cleanup builds a new command.
                return _rescheduleWorkOrderCommand ?? (_rescheduleWorkOrderCommand = new GalaSoft.MvvmLight.Command.RelayCommand(NavigateRescheduleHistory, CanNavigateRescheduleHistory));
            }
        }

        #endregion

        #region Ctor

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="context">Navigation context</param>
        /// <param name="workOrderDetail"><see cref="HDMReportWorkOrderViewModel"/> - detail of none CBM jobs</param>
        public HotelNonCBMHistoryTabViewModel(INavigationContext context, HDMReportWorkOrderViewModel workOrderDetail, SpecialisedObservableCollection<HDMRelatedJobDetailViewModel> relatedJobs, bool showReportForms, bool isPrevoiusWorkOrder = false)
            : base(context)
        {
            // WorkOrderDetail must be assigned before SetOtherWorkOrderDetails runs, because that
            // method reads the property as well as its argument.
            WorkOrderDetail = workOrderDetail;
            RelatedJobs = relatedJobs;
            _showReportForms = showReportForms;
            // ShowReportForms has no setter, so the notification is raised by hand for bindings to
            // pick up the field value.
            RaisePropertyChanged(() => ShowReportForms);

            // A previous work order hides the order quantity; otherwise the default of true is
            // kept.
            if (isPrevoiusWorkOrder)
            {
                IsOrderQuantityVisible = false;
            }

            SetOtherWorkOrderDetails(WorkOrderDetail);
        }

        /// <summary>
        /// Constructor to be used only at design time.
        /// </summary>
        public HotelNonCBMHistoryTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Man hours for the single design-time rank; with one rank of 10, the derived
            // TotalManHours is 10.
            int number = 10;
            // The base already receives a design context; the body fills data only when the
            // designer is running, so at run time this constructor leaves every property at its
            // default.
            if (IsInDesignMode)
            {
                _showReportForms = true;
                INavigationContext context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                WorkOrderDetail = new HDMReportWorkOrderViewModel(new HDMReportWorkOrder()
                {
                    WorkDoneDate = DateTime.Now,
                    Remark = "3/E\n03/0902017\nPermission received from Supervisor by phone today.3/E\n03/0902017\nPermission received from Supervisor by phone today.",
                    AfterCondition = "Excellent",
                    BeforeCondition = "Good",
                    Reason = "Dry Dock",
                    CommentForReason = "Dry dock.",
                    RunningHoursReading = 200,
                    WorkOrderRanks = new List<HDMReportWorkOrderRank>() { new HDMReportWorkOrderRank() { RankDescription = "1st Engineer", ManHours = number } },
                    PartsUsed = new List<HotelDefectComponentSpares>() { new HotelDefectComponentSpares() { VesselInventoryName = "Balancing Cylinder", MakerReferenceNumber = "42", DrawingPosition = "9900",
                    Location = "Location1", QuantityUsed = 1, Condition = "New" } },
                }, context);

                // Repeats the parts and rank derivation of SetOtherWorkOrderDetails with the local
                // design context, but sets no symptom text.
                if (WorkOrderDetail != null && WorkOrderDetail.Entity != null)
                {
                    if (WorkOrderDetail.Entity.PartsUsed != null && WorkOrderDetail.Entity.PartsUsed.Any())
                        PartsUsed = new SpecialisedObservableCollection<HotelDefectComponentSparesViewModel>(context, WorkOrderDetail.Entity.PartsUsed.Select(x => new HotelDefectComponentSparesViewModel(x, context)));
                    if (WorkOrderDetail.Entity.WorkOrderRanks != null && WorkOrderDetail.Entity.WorkOrderRanks.Any())
                    {
                        RankDetails = new SpecialisedObservableCollection<HDMReportWorkOrderRankViewModel>(context, WorkOrderDetail.Entity.WorkOrderRanks.Select(x => new HDMReportWorkOrderRankViewModel(x, context)));
                        TotalManHours = WorkOrderDetail.Entity.WorkOrderRanks.Sum(x => x.ManHours);
                    }
                }
                RelatedJobs = new SpecialisedObservableCollection<HDMRelatedJobDetailViewModel>(context, new List<HDMRelatedJobDetailViewModel>() { new HDMRelatedJobDetailViewModel(new HDMRelatedJobDetail() { WorkOrderName = "Check of Fan", Interval = 1260, IntervalType = "Hours", DueDate = DateTime.Now.AddDays(3), IsJobCompleted = true, JobGuidelineText = "*** ALL NECESSARY SAFETY PRECAUTIONS TO BE OBSERVED***" }, context) });
            }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Method to check if the reschedule history of the work order can be opened.
        /// </summary>
        /// <returns>If true the reschedule history can be opened.</returns>
        private bool CanNavigateRescheduleHistory()
        {
            // All three conditions must hold: a work order exists, it is marked as rescheduled,
            // and its HrwId is not null, empty or whitespace. That HrwId is what
            // NavigateRescheduleHistory passes on.
            return (WorkOrderDetail != null && WorkOrderDetail.HasRescheduled && !String.IsNullOrWhiteSpace(WorkOrderDetail.HrwId));
        }

        /// <summary>
        /// Method to navigate to the reschedule history of the work order.
        /// </summary>
        private void NavigateRescheduleHistory()
        {
            // Reads WorkOrderDetail.HrwId directly, relying on the precondition that
            // CanNavigateRescheduleHistory held; the HrwId is the key handed to the module
            // navigation service.
            VMService.ModuleNavigationService.HotelDefectManager.NavigateReschduleHistory(NavigationContext, null,
                WorkOrderDetail.HrwId, false);
        }

        /// <summary>
        /// Derives the display collections and texts from the work order entity. Each is assigned
        /// only when its source list is non-null and non-empty, so missing data leaves the property
        /// at its earlier value, which is null after construction.
        /// </summary>
        private void SetOtherWorkOrderDetails(HDMReportWorkOrderViewModel workOrderDetail)
        {
            if (workOrderDetail != null)
            {
                if (WorkOrderDetail.Entity.PartsUsed != null && WorkOrderDetail.Entity.PartsUsed.Any())
                    PartsUsed = new SpecialisedObservableCollection<HotelDefectComponentSparesViewModel>(NavigationContext, WorkOrderDetail.Entity.PartsUsed.Select(x => new HotelDefectComponentSparesViewModel(x, NavigationContext)));
                if (WorkOrderDetail.Entity.WorkOrderRanks != null && WorkOrderDetail.Entity.WorkOrderRanks.Any())
                {
                    RankDetails = new SpecialisedObservableCollection<HDMReportWorkOrderRankViewModel>(NavigationContext, WorkOrderDetail.Entity.WorkOrderRanks.Select(x => new HDMReportWorkOrderRankViewModel(x, NavigationContext)));
                    // Example: ranks with 3 and 4.5 man hours give a TotalManHours of 7.5.
                    TotalManHours = WorkOrderDetail.Entity.WorkOrderRanks.Sum(x => x.ManHours);
                }

                if (workOrderDetail.Entity.WorkOrderSymptoms != null && workOrderDetail.Entity.WorkOrderSymptoms.Any())
                {
                    SymptomsObserved = String.Join(", ", workOrderDetail.Entity.WorkOrderSymptoms.Select(x => x.SymptomDescription));
                    // The Other key is obtained through EnumsHelper, so the comparison is against
                    // the same key form that the symptoms' PwsId values hold.
                    ShowOtherSymptom = workOrderDetail.Entity.WorkOrderSymptoms.Any(x => x.PwsId == (EnumsHelper.GetKeyValue(WorkOrderSymptom.Other)));

                    if (ShowOtherSymptom)
                    {
                        // Searches again for the first Other symptom; only its description goes
                        // into OtherSymptoms, while SymptomsObserved already lists it with the
                        // rest.
                        var s = workOrderDetail.Entity.WorkOrderSymptoms.FirstOrDefault(x => x.PwsId == (EnumsHelper.GetKeyValue(WorkOrderSymptom.Other)));
                        if (s != null)
                        {
                            OtherSymptoms = s.SymptomDescription;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each child is cleaned up before its reference is dropped, and setting the properties to
        /// null notifies bindings; base.Cleanup runs last, after the children are released.
        /// </summary>
        public override void Cleanup()
        {
            if (RankDetails != null)
            {
                RankDetails.Cleanup();
                RankDetails = null;
            }
            if (PartsUsed != null)
            {
                PartsUsed.Cleanup();
                PartsUsed = null;
            }
            if (WorkOrderDetail != null)
            {
                WorkOrderDetail.Cleanup();
                WorkOrderDetail = null;
            }
            if (RelatedJobs != null)
            {
                RelatedJobs.Cleanup();
                RelatedJobs = null;
            }
            // Only the cached reference is dropped, so the next read of RescheduleWorkOrderCommand
            // creates a fresh command.
            if (_rescheduleWorkOrderCommand != null)
            {
                _rescheduleWorkOrderCommand = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
