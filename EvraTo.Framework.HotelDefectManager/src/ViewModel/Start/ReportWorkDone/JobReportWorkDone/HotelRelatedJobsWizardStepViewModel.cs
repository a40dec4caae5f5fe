/*
 * Wizard step that shows the jobs related to a work-order report, tracks which of them are marked
 * completed, and hands the completed ones back to the shared report data when the wizard moves
 * forward. The runtime constructor wraps the supplied jobs in an observable collection and
 * subscribes to item property changes and collection changes, so every edit calls
 * RaiseCommandChanges and the wizard re-evaluates its commands. GoNext writes the completed subset
 * into SharedData twice, as entities and as view models, so both stay in step. The report-form
 * command is enabled per job id, and Cleanup releases nested view models and drops the commands.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ReportWorkDone.JobReportWorkDone
{
    public class HotelRelatedJobsWizardStepViewModel : WizardStepViewModel<HDMReportWorkOrderViewModel>
    {
        /// <summary>
        /// Taken from SharedData.HdwId at construction; stays null when no shared data is passed
        /// in.
        /// </summary>
        string _workOrderId;
        /// <summary>
        /// Taken from the selected vessel's Identifier at construction; stays null when no vessel
        /// is passed in.
        /// </summary>
        string _vesselId;
        string _scheduleTaskId;
        private UserMenuItem _selectedVessel;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ComponentSearchResponseViewModel componentDetail;
        private SpecialisedObservableCollection<HDMRelatedJobDetailViewModel> relatedJobs;
        private bool _isInEditMode;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        RelayCommand<string> navigateReportFormCommand;
        /// <summary>
        /// Created lazily by NavigateComponentDetailCommand and reset to null in Cleanup.
        /// </summary>
        public RelayCommand _navigateComponentDetailCommand;
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                Set(() => SelectedVessel, ref _selectedVessel, value);
            }
        }
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get
            {
                return this._componentHierarchy;
            }
            set
            {
                Set(() => ComponentHierarchy, ref _componentHierarchy, value);
            }
        }
        public ComponentSearchResponseViewModel ComponentDetail
        {
            get
            {
                return this.componentDetail;
            }
            set
            {
                Set(() => ComponentDetail, ref componentDetail, value);
            }
        }
        public SpecialisedObservableCollection<HDMRelatedJobDetailViewModel> RelatedJobs
        {
            get
            {
                return this.relatedJobs;
            }
            set
            {
                Set(() => RelatedJobs, ref relatedJobs, value);
            }
        }
        public bool IsInEditMode
        {
            get
            {
                return this._isInEditMode;
            }
            set
            {
                Set(() => this.IsInEditMode, ref this._isInEditMode, value);
            }
        }
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return this._vesselHeaderDetail;
            }
            set
            {
                Set(() => this.VesselHeaderDetail, ref this._vesselHeaderDetail, value);
            }
        }
        public RelayCommand<string> NavigateReportFormCommand
        {
            get
            {
                // Built on first access and cached; the command's parameter is a job's
                // WorkOrderId. Because Cleanup nulls the field, a later access builds a fresh
                // command.
                return this.navigateReportFormCommand ?? (this.navigateReportFormCommand = new RelayCommand<string>(this.NavigateReportForm, this.CanNavigateReportForm));
            }
        }
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                return this._navigateComponentDetailCommand ?? (this._navigateComponentDetailCommand = new RelayCommand(this.NavigateComponentDetail));
            }
        }
        /// <summary>
        /// When relatedJobs is null or empty, RelatedJobs stays null and no handlers are attached,
        /// so GoNext and CanNavigateReportForm treat the step as having no jobs.
        /// </summary>
        public HotelRelatedJobsWizardStepViewModel(INavigationContext context, Action raiseCommandChangesAction, HDMReportWorkOrderViewModel sharedData, UserMenuItem selectedVessel, List<HDMRelatedJobDetailViewModel> relatedJobs, bool isEdit) : base(context,"Related Jobs", raiseCommandChangesAction, sharedData,3)
        {
            this.SelectedVessel = selectedVessel;
            this.IsInEditMode = isEdit;
            // Guarded because SharedData may be null, in which case the work order id is left
            // unset.
            if (this.SharedData != null)
            {
                this._workOrderId = this.SharedData.HdwId;
            }
            if (this.SelectedVessel != null)
            {
                this._vesselId = this.SelectedVessel.Identifier;
            }
            if (relatedJobs != null && relatedJobs.Any())
            {
                this.RelatedJobs = new SpecialisedObservableCollection<HDMRelatedJobDetailViewModel>(base.NavigationContext, relatedJobs);
                // Each job's PropertyChanged is hooked so toggling IsJobCompleted refreshes
                // command state. Only the items present now are subscribed; items added later
                // raise CollectionChanged but get no property subscription.
                this.RelatedJobs.ToList().ForEach(x => x.PropertyChanged += RelatedJob_PropertyChanged);
                // Adding or removing a job also triggers a command refresh.
                this.RelatedJobs.CollectionChanged += (sender, e) =>
                {
                    RaiseCommandChanges();
                };
            }
        }
        /// <summary>
        /// Parameterless constructor passes no callback and no shared data to the base. It only
        /// builds sample data when IsInDesignMode is true; at runtime it leaves every property
        /// unset.
        /// </summary>
        public HotelRelatedJobsWizardStepViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(),"Related Jobs", null, null, 5)
        {
            if (this.IsInDesignMode)
            {
                this.SelectedVessel = new UserMenuItem()
                {
                    DisplayText = "ATHENIAN PHOENIX - 3486",
                    Identifier = "GLAS000001",
                    UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel,

                };
                // One design context is shared by all the sample view models built below.
                var context= EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                this.ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>()
            {
                new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse()
                {
                    Name = "MAIN PROPULSION & MANVOURING SYSTEM"
                },context),
                  new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse()
                {
                    Name = "Main Propulsion Engine (Slow Speed)"
                },context),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse()
                {
                    Name = "Main Engine"
                },context)
            };
                this.ComponentDetail = new ComponentSearchResponseViewModel(context)

                {
                    ComponentName = "Main Engine",
                    ComponentPosition = "ER",
                    MakerName = "HYUNDAI Heavy Industries Co., Ltd.",
                    Model = "6S60MC-C8"
                };
                this.SharedData = new HDMReportWorkOrderViewModel(new HDMReportWorkOrder() { JobName= "Check Length and Remarks", ComponentName = "Main Engine", DueDate=DateTime.Now, DueInterval= 6, DueDateIntervalType= "Months", JobType="Adjust", ApproverRank = "Chief Engineer", OfficeApprovalRequired = true },context);
                List<HDMRelatedJobDetailViewModel> relatedJobs = new List<HDMRelatedJobDetailViewModel>();
                HDMRelatedJobDetailViewModel sampleRelatedJob1 = new HDMRelatedJobDetailViewModel(new HDMRelatedJobDetail()
                {
                    WorkOrderName = "Check of Fan", Interval = 1260, IntervalType = "hours", DueDate = DateTime.Now.AddDays(3), IsJobCompleted = true, ReportFormRequired = true, JobGuidelineText= "*** ALL NECESSARY SAFETY PRECAUTIONS TO BE OBSERVED***"
                },context);
                sampleRelatedJob1.JobDescription = "1. Complete the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";
                sampleRelatedJob1.JobDescription += "1. Complete the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";
                sampleRelatedJob1.JobDescription += "1. Complete the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";
                HDMRelatedJobDetailViewModel sampleRelatedJob3 = new HDMRelatedJobDetailViewModel(new HDMRelatedJobDetail()
                {
                    WorkOrderName = "Pipes, vales, Filters", Interval = 3, IntervalType = "Months", DueDate = DateTime.Now.AddMonths(2), IsJobCompleted = true, ReportFormRequired = true, JobGuidelineText = "*** ALL NECESSARY SAFETY PRECAUTIONS TO BE OBSERVED***"
                },context);
                sampleRelatedJob3.JobDescription = "1. Complete the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";
                sampleRelatedJob3.JobDescription += "1. Complete the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";
                sampleRelatedJob3.JobDescription += "1. Complete the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";
                relatedJobs.Add(sampleRelatedJob1);
                relatedJobs.Add(sampleRelatedJob3);
                // The design collection gets no change handlers, unlike the runtime constructor.
                this.RelatedJobs = new SpecialisedObservableCollection<HDMRelatedJobDetailViewModel>(context, relatedJobs);
            }
        }
        public override bool CanGoNext()
        {
            return base.CanGoNext();
        }
        /// <summary>
        /// Copies only jobs with IsJobCompleted set, in collection order. For example, three jobs
        /// with the first and third completed give two entries in each of the two SharedData lists.
        /// If RelatedJobs is null or empty, both lists in SharedData are left as they were rather
        /// than cleared.
        /// </summary>
        public override void GoNext()
        {
            if (this.SharedData != null)
            {
                if (RelatedJobs != null && RelatedJobs.Any())
                {
                    // A new list replaces any earlier one, so running GoNext again does not append
                    // duplicates.
                    this.SharedData.Entity.RelatedJobs = new List<EvraTo.Contracts.Custom.HotelDefectManager.HDMRelatedJobDetail>();
                    foreach (var item in RelatedJobs)
                    {
                        if (item.IsJobCompleted)
                        {
                            this.SharedData.Entity.RelatedJobs.Add(item.Entity);
                        }
                    }
                    // The view-model list is filtered with the same IsJobCompleted test as the
                    // entity loop above, so the two lists hold the same jobs.
                    this.SharedData.RelatedJobs = RelatedJobs.Where(x => x.IsJobCompleted).ToList();
                }
            }

        }
        /// <summary>
        /// Any property change on any subscribed job refreshes the wizard's commands, not only
        /// changes to IsJobCompleted.
        /// </summary>
        private void RelatedJob_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventOccurred)
        {
            RaiseCommandChanges();
        }

        private void NavigateComponentDetail()
        {
            // Navigation is skipped silently when either the component detail or the shared data
            // is missing, because both supply arguments below.
            if (this.ComponentDetail != null && this.SharedData != null)
            {
                // Opens the add-or-edit component view for the component's system area and the
                // report's PtrId, passing no component id and no selected component, with the
                // marine flag set and both shore flags cleared.
                this.VMService.ModuleNavigationService.HotelDefectManager.NavigateAddOrEditComponent(
                         base.NavigationContext,
                        id: this.ID,
                        systemAreaId: this.ComponentDetail.SystemAreaId,
                        selectedPTRId: this.SharedData.PtrId,
                        componentId: null,
                        selectedMenu: this._selectedVessel,
                        selectedComponent: null,
                        isMarine: true,
                        isShoreAdd: false,
                        isFromShore: false
                     );
            }
        }
        /// <summary>
        /// Enabled only when a job whose WorkOrderId equals the parameter exists and is completed.
        /// If several jobs share the id, only the first is checked. A null RelatedJobs, an unknown
        /// id or a null parameter with no matching job all give false. For example, with job "A"
        /// completed and job "B" not, "A" gives true and "B" gives false.
        /// </summary>
        private bool CanNavigateReportForm(string scheduleTaskId)
        {
            var IsCompleted = false;
            if (this.RelatedJobs != null)
            {
                var result = this.RelatedJobs.Where(x => x.WorkOrderId == scheduleTaskId);
                if (result != null && result.Any())
                {
                    IsCompleted = result.FirstOrDefault().IsJobCompleted;
                }
            }
            return IsCompleted;
        }

        private void NavigateReportForm(string scheduleTaskId)
        {

        }

        /// <summary>
        /// Tells the UI to re-query CanNavigateReportForm. Reading the property creates the command
        /// if it does not exist yet.
        /// </summary>
        private void RaiseCommandChanged()
        {
            if (this.NavigateReportFormCommand != null)
                this.NavigateReportFormCommand.RaiseCanExecuteChanged();
        }
        /// <summary>
        /// Releases nested view models and collections, nulls the references, and calls
        /// base.Cleanup last, after this class's own state is released.
        /// </summary>
        public override void Cleanup()
        {
            if (this.SelectedVessel != null)
            {
                this.SelectedVessel = null;
            }

            if (this.ComponentHierarchy != null)
            {
                // The list is emptied before the reference is dropped, so any other holder of the
                // same list instance also sees it empty.
                this.ComponentHierarchy.Clear();
                this.ComponentHierarchy = null;
            }
            if (this.ComponentDetail != null)
            {
                this.ComponentDetail.Cleanup();
                this.ComponentDetail = null;
            }
            if (this.RelatedJobs != null)
            {
                // Items are cleaned up while they are still in the collection, before Clear
                // removes them; the collection itself is cleaned up afterwards.
                this.RelatedJobs.CleanupItems();
                this.RelatedJobs.Clear();
                this.RelatedJobs.Cleanup();
                this.RelatedJobs = null;
            }
            if (this.navigateReportFormCommand != null)
            {
                // Dropping the cached command means the getter would lazily create a new one if it
                // is read again after Cleanup.
                this.navigateReportFormCommand = null;
            }
            if (this.VesselHeaderDetail != null)
            {
                this.VesselHeaderDetail.Cleanup();
                this.VesselHeaderDetail = null;
            }
            if (this._navigateComponentDetailCommand != null)
            {
                // Same reset as the report-form command, so a later read of
                // NavigateComponentDetailCommand would build a new command.
                this._navigateComponentDetailCommand = null;
            }
            base.Cleanup();
        }
    }
}
