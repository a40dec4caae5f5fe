/*
 * Summary step of a wizard for reporting work done on a job, bound to an
 * HDMReportWorkOrderViewModel handed in as shared data. The runtime constructor stores the
 * selected vessel and starts a status query without waiting for it; the query runs only in vessel
 * view and keeps its result in a private field. The parameterless constructor fills every bindable
 * property with sample data when a designer hosts it. OnSelected refreshes ReportFormAttached each
 * time the step is shown, and Cleanup releases the bound objects before the base cleanup.
 */
namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ReportWorkDone.JobReportWorkDone
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using EvraTo.Contracts;
    using EvraTo.Contracts.Custom;
    using EvraTo.Contracts.Custom.PlannedMaintenance;

    using EvraTo.Framework.Common.Module.Patterns.Wizard;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Module.ViewModel.Marine;
    using EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager;

    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Framework.Common.ViewModel;

    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations.Common;


    [Obsolete()]
    public class HotelReviewWizardStepViewModel : WizardStepViewModel<HDMReportWorkOrderViewModel>
    {
        #region Fields

        /// <summary>
        /// Result of the transfer-to-office status query. It is reset to null at the start of each
        /// query and stays null outside vessel view or when the query is cancelled.
        /// </summary>
        private int? _status;

        #region UI-Bindable Properties

        private UserMenuItem _selectedVessel;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ComponentSearchResponseViewModel _componentDetail;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        #endregion

        #endregion

        #region Properties

        #region UI-Bindable Properties

        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            // Set stores the value and raises change notification, so bindings refresh; the other
            // properties below follow the same pattern.
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        public ComponentSearchResponseViewModel ComponentDetail
        {
            get { return _componentDetail; }
            set { Set(() => ComponentDetail, ref _componentDetail, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Computed with no backing field, so bindings only re-read it when a notification is
        /// raised by hand, as OnSelected does. It is true only when shared data exists and its
        /// PjlId has some non-blank text.
        /// </summary>
        public bool ReportFormAttached
        {
            get { return SharedData != null && !string.IsNullOrWhiteSpace(SharedData.PjlId); }
        }

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// The base receives the step title "Summary", the callback for refreshing command state
        /// and the shared work-order data.
        /// </summary>
        public HotelReviewWizardStepViewModel(INavigationContext context
            , Action raiseCommandChangesAction
            , HDMReportWorkOrderViewModel sharedData, UserMenuItem selectedVessel) 
            : base(context, "Summary", raiseCommandChangesAction, sharedData, length: 4)
        {
            this.SelectedVessel = selectedVessel;

            // The task is kept in a local and not awaited, so the constructor returns at once and
            // the status arrives later; nothing here waits on it or observes its result.
            Task task = GetVesselAttachmentProfile();           
        }

        /// <summary>
        /// Design-time constructor; the base is given a design navigation context instead of one
        /// supplied by a caller.
        /// </summary>
        public HotelReviewWizardStepViewModel()
            : base(NavigationContext.DesignContext(), "Summary")
        {
            // Sample man hours for the single rank entry built below.
            Int64 worktime = 10;

            // Outside design mode nothing is filled in, so all bindable properties and the shared
            // data keep their defaults.
            if (this.IsInDesignMode)
            {
                this.SelectedVessel = new UserMenuItem()
                {
                    DisplayText = "ATHENIAN PHOENIX - 3486",
                    Identifier = "GLAS000001",
                    UserMenuItemType = UserMenuItemType.Vessel
                };

                var context = NavigationContext.DesignContext();

                this.ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>
                {
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse(){Name="MAIN PROPULSION & MANVOURING SYSTEM"}, context),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse(){Name="Main Propulsion Engine (Slow Speed)"}, context),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse(){Name="Main Engine"}, context),
                };

                this.ComponentDetail = new ComponentSearchResponseViewModel(context)
                {
                    ComponentName = "Main Engine",
                    ComponentPosition = "ER",
                    MakerName = "HYUNDAI Heavy Industries Co., Ltd.",
                    Model = "6S60MC-C8"
                };

                this.SharedData = new HDMReportWorkOrderViewModel(context)
                {
                    WorkDoneDate = DateTime.Now,
                    JobName = "Check Length and Remarks",
                    ComponentName = "Main Engine",
                    DueDate = DateTime.Now,
                    DueInterval = 6,
                    DueDateIntervalType = "Months",
                    JobType = "Adjust",
                    ApproverRank = "Chief Engineer",
                    OfficeApprovalRequired = true,
                    IsCalenderBased = true,
                    Remark = "3/E\n03/0902017\nPermission received from Supervisor by phone today.",
                    SelectedAfterCondition = new Lookup() { Description = "Excellent", Identifier = "2" },
                    SelectedBeforeCondition = new Lookup() { Description = "Good", Identifier = "1" },
                    SelectedSymtom = new Lookup() { Description = "Vibration", Identifier = "1" },
                    SelectedReason = new Lookup() { Description = "Dry Dock", Identifier = "1" },
                    CommentForReason = "Dry dock.",
                    HSEAssessmentRequired = true
                };

                // One rank entry (1st Engineer, 10 hours) is wrapped in the observable collection
                // that the view binds to.
                this.SharedData.RankHourDetails = new SpecialisedObservableCollection<HDMReportWorkOrderRankViewModel>(context, new List<HDMReportWorkOrderRankViewModel>()
                {
                    new HDMReportWorkOrderRankViewModel(new Contracts.Custom.HotelDefectManager.HDMReportWorkOrderRank()
                    {
                        ManHours = worktime,
                    }, context)
                    {
                        RankDescription = "1st Engineer",
                    },
                });

                // The total is summed from the entity's WorkOrderRanks rather than from the
                // collection just assigned, then converted to float. It reads 10 only if that
                // entity list holds the sample rank.
                this.SharedData.TotalManHours = Convert.ToSingle(this.SharedData.Entity.WorkOrderRanks.Sum(x => x.ManHours));

                this.SharedData.SparePartsUsed = new SpecialisedObservableCollection<HotelDefectComponentSparesViewModel>(context, new List<HotelDefectComponentSparesViewModel>()
                {
                    new HotelDefectComponentSparesViewModel(new Contracts.Custom.HotelDefectManager.HotelDefectComponentSpares()
                    {
                        VesselInventoryName = "Balancing Cylinder",
                        MakerReferenceNumber = "42",
                        DrawingPosition = "9900",
                        Location = "Location1",
                        QuantityUsed = 1,
                        Condition = "New"
                    },
                    context),
                    new HotelDefectComponentSparesViewModel(new Contracts.Custom.HotelDefectManager.HotelDefectComponentSpares()
                    {
                        VesselInventoryName = "Bell Bearing",
                        MakerReferenceNumber = "20",
                        DrawingPosition = "9901",
                        Location = "Location2",
                        QuantityUsed = 0,
                        Condition = "Reconditioned"
                    },
                    context),
                });

                // RelatedJobs is a plain list, so it is created before the two sample jobs are
                // added.
                this.SharedData.RelatedJobs = new List<HDMRelatedJobDetailViewModel>();

                var RelatedJob1 = new HDMRelatedJobDetailViewModel(new Contracts.Custom.HotelDefectManager.HDMRelatedJobDetail()
                {
                    WorkOrderName = "Check of Fan",
                    Interval = 1260,
                    IntervalType = "hours",
                    DueDate = DateTime.Now.AddDays(3),
                    IsJobCompleted = true,
                    ReportFormRequired = true,
                    JobGuidelineText = "*** ALL NECESSARY SAFETY PRECAUTIONS TO BE OBSERVED***"
                },
                context);

                var RelatedJob2 = new HDMRelatedJobDetailViewModel(new Contracts.Custom.HotelDefectManager.HDMRelatedJobDetail()
                {
                    WorkOrderName = "Pipes, vales, Filters",
                    Interval = 3,
                    IntervalType = "Months",
                    DueDate = DateTime.Now.AddMonths(2),
                    IsJobCompleted = true,
                    ReportFormRequired = true,
                    JobGuidelineText = "*** ALL NECESSARY SAFETY PRECAUTIONS TO BE OBSERVED***"
                },
                context);

                this.SharedData.RelatedJobs.Add(RelatedJob1);
                this.SharedData.RelatedJobs.Add(RelatedJob2);
            }
        }

        #endregion

        /// <summary>
        /// Runs when the wizard moves to this step; PjlId may have changed on an earlier step, so
        /// the computed flag is announced again.
        /// </summary>
        protected override void OnSelected()
        {
            RaisePropertyChanged(() => ReportFormAttached);
        }

        private async Task GetVesselAttachmentProfile()
        {
            // Any earlier token is released before a new one is made, so each query runs with its
            // own token.
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            // Cleared first so a stale value from a previous query is not left behind when this
            // one is skipped or cancelled.
            _status = null;

            // The status is only requested in vessel view; in other views the method ends with
            // _status null.
            if (IsVesselView)
            {
                // The busy marker is paired with RemoveIsBusy in the finally block, so it is
                // removed whether the call completes, is cancelled or throws.
                AddIsBusy();

                try
                {
                    // The token lets the request be cancelled; on success the returned status
                    // replaces the null set above.
                    _status = await VMService.DataService.ReplicationCoreAPI.GetTransferToOfficeStatus(token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    // Runs after the await finishes in any way, keeping the busy markers balanced.
                    RemoveIsBusy();
                }
            }

        }

        /// <summary>
        /// Each branch runs only when its property is set, so a second call finds everything null
        /// and only repeats the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (this.SelectedVessel != null)
                this.SelectedVessel = null;

            if (this.ComponentHierarchy != null)
            {
                // The list is emptied before its reference is dropped, so any other holder of the
                // same list also sees it empty.
                this.ComponentHierarchy.Clear();
                this.ComponentHierarchy = null;
            }

            if (this.ComponentDetail != null)
            {
                // The child view model is cleaned up before the reference is cleared, while it can
                // still be reached.
                this.ComponentDetail.Cleanup();
                this.ComponentDetail = null;
            }

            if (this.VesselHeaderDetail != null)
            {
                this.VesselHeaderDetail.Cleanup();
                this.VesselHeaderDetail = null;
            }

            // Base cleanup runs last, after this step's own properties have been released.
            base.Cleanup();
        }
    }
}
