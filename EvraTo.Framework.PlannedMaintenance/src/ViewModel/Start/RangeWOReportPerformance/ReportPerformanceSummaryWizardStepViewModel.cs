/*
 * Backs the summary step of a range work-order performance wizard, the step numbered 5. The
 * constructor copies component, header, vessel, hierarchy and actual-work details from the
 * reschedule parameters. It also picks the supporting work-order group box title from the shared
 * data's reschedule flag. OnSelected rebuilds AssociatedJobs from the shared data's non-deleted
 * work orders, and Validate accepts only when both the base step and the shared data are valid.
 * Cleanup releases every child view model and drops the command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrderReschedule;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RangeWOReportPerformance
{
    /// <summary>
    /// The generic argument is the shared data model also used by the supporting jobs step; here it
    /// supplies the work orders shown in the summary and the final validation.
    /// </summary>
    public class ReportPerformanceSummaryWizardStepViewModel : WizardStepViewModel<ReportPerformanceRangeWODetailViewModel>
    {
        #region Member Variables

        private ComponentSearchResponseViewModel _componentDetails;
        private WorkOrderRescheduleHeaderDetailViewModel _headerDetails;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;

        /// <summary>
        /// Created on first OnSelected with the navigation context and refilled on every later
        /// call, so rows always mirror the shared data at selection time.
        /// </summary>
        private SpecialisedObservableCollection<ReportPerformanceMappedWODetailViewModel> _associatedJobs;
        private string _supportingWorkOrderGroupBoxHeader;
        private RescheduleActualDetailsViewModel _actualDetails;

        /// <summary>
        /// Built lazily by NavigateComponentDetailCommand and set to null in Cleanup.
        /// </summary>
        RelayCommand _navigateComponentDetailCommand;

        #endregion

        #region Constructor

        /// <summary>
        /// isAcknowledged only controls whether the acknowledgement option is visible;
        /// IsAcknowledged itself starts false. A null parameters object leaves all detail
        /// properties null.
        /// </summary>
        public ReportPerformanceSummaryWizardStepViewModel(INavigationContext context, ReportPerformanceRangeWODetailViewModel sharedData,
            Action raiseCommandChangesAction, RescheduleWorkOrderParameters parameters, bool isAcknowledged)
            : base(context, "Summary", raiseCommandChangesAction, sharedData, 5)
        {
            IsAcknowledgeVisible=isAcknowledged;
            if (parameters != null)
            {
                ComponentDetails = parameters.ComponentDetails;
                HeaderDetails = parameters.HeaderDetails;
                VesselHeaderDetail = parameters.VesselHeaderDetail;
                ComponentHierarchy = parameters.ComponentHierarchy;
                ActualDetails = parameters.ActualWorkOrderDetails;
            }

            if (sharedData != null)
            {
                // The property has no setter, so the field is written directly. A reschedule
                // request gives "Create supporting work order"; otherwise the title is "Supporting
                // Work Order".
                _supportingWorkOrderGroupBoxHeader = sharedData.IsRescheduleRequest
                    ? "Create supporting work order"
                    : "Supporting Work Order";

                // Needed because the field was assigned directly, bypassing Set, so bindings would
                // not otherwise learn of the new title.
                RaisePropertyChanged(() => SupportingWorkOrderGroupBoxHeader);
            }
        }
        #endregion

        /// <summary>
        /// Design time
        /// </summary>
        public ReportPerformanceSummaryWizardStepViewModel()
            : base(NavigationContext.DesignContext(), "Summary", null, null, 5)
        {

        }

        #region Properties
         /// <summary>
         /// The backing fields are declared further down, in the Commands region. Set raises a
         /// change notification only when the value actually changes.
         /// </summary>
         public bool IsAcknowledged
        {
            get { return _isAcknowledged; }
            set
            {
                Set(() => IsAcknowledged, ref _isAcknowledged, value);
            }
        }
         public bool IsAcknowledgeVisible
        {
            get { return _isAcknowledgeVisible; }
            set
            {
                Set(() => IsAcknowledgeVisible, ref _isAcknowledgeVisible, value);
            }
        }
        
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        public WorkOrderRescheduleHeaderDetailViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        public SpecialisedObservableCollection<ReportPerformanceMappedWODetailViewModel> AssociatedJobs
        {
            get { return _associatedJobs; }
            set { Set(() => AssociatedJobs, ref _associatedJobs, value); }
        }

        /// <summary>
        /// Read-only; fixed in the constructor and unchanged when no shared data is passed, as in
        /// the design-time constructor.
        /// </summary>
        public string SupportingWorkOrderGroupBoxHeader
        {
            get { return _supportingWorkOrderGroupBoxHeader; }
        }

        public RescheduleActualDetailsViewModel ActualDetails
        {
            get { return _actualDetails; }
            set { Set(() => ActualDetails, ref _actualDetails, value); }
        }
        #endregion

        #region Commands
        private bool _isAcknowledged;
        private bool _isAcknowledgeVisible;

        public RelayCommand NavigateComponentDetailCommand
        {
            // No CanExecute is given, so the command is always enabled; NavigateComponentDetail
            // itself ignores the request when no vessel is known.
            get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail)); }
        }
        #endregion

        #region Methods
        protected override void OnSelected()
        {
            if (AssociatedJobs == null)
            {
                AssociatedJobs = new SpecialisedObservableCollection<ReportPerformanceMappedWODetailViewModel>(NavigationContext);
            }

            // Existing rows are cleaned up before being removed, and the list is emptied, so
            // reselecting the step never duplicates rows.
            AssociatedJobs.CleanupItems();
            AssociatedJobs.Clear();


            //Get the work orders to reschedule detail
            if (SharedData != null)
            {
                // Deleted work orders are excluded. For example, three work orders with one marked
                // IsDeleted give two rows, each built with the true flag and the shared reschedule
                // flag.
                if (SharedData.Entity != null && SharedData.Entity.WorkOrdersToReschedule != null &&
                    SharedData.Entity.WorkOrdersToReschedule.Any(x => !x.IsDeleted))
                {
                    AssociatedJobs.AddRange(SharedData.Entity.WorkOrdersToReschedule.Where(x => !x.IsDeleted)
                        .Select(x => new ReportPerformanceMappedWODetailViewModel(x, NavigationContext, true, SharedData.IsRescheduleRequest)));
                }
            }
        }

        public override bool Validate()
        {
            // Short-circuits on the base result; a step without shared data is never valid.
            return base.Validate() && (SharedData != null && SharedData.Validate());
        }

        private void NavigateComponentDetail()
        {
            // Navigation needs a vessel. ComponentId is passed as null when ComponentDetails is
            // missing, and GetSelectedVessel builds a fresh menu item on each call.
            if (GetSelectedVessel() != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null,
                    ComponentDetails?.ComponentId, ID, GetSelectedVessel(), null, true, false, false);
            }
        }

        private UserMenuItem GetSelectedVessel()
        {
            // Null when the vessel header or its VesselDetail is missing; otherwise the result is
            // a Vessel-typed menu item carrying the vessel's name and id.
            return _vesselHeaderDetail?.VesselDetail != null
                ? new UserMenuItem { DisplayText = _vesselHeaderDetail.VesselDetail.Name, Identifier = _vesselHeaderDetail.VesselDetail.Id, UserMenuItemType = UserMenuItemType.Vessel }
                : null;
        }

        public override void Cleanup()
        {
            // Each child is cleaned up and its field set to null, so a repeated Cleanup call skips
            // children that were already released.
            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }

            if (_headerDetails != null)
            {
                _headerDetails.Cleanup();
                _headerDetails = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_componentHierarchy != null)
            {
                // Each hierarchy item is cleaned up before the list itself is cleared and dropped.
                if (_componentHierarchy.Any())
                {
                    _componentHierarchy.ForEach(x => x.Cleanup());
                }
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }

            if (_associatedJobs != null)
            {
                _associatedJobs.Cleanup();
                _associatedJobs = null;
            }

            if (_actualDetails != null)
            {
                _actualDetails.Cleanup();
                _actualDetails = null;
            }

            _navigateComponentDetailCommand = null;

            // Base cleanup runs last, after this step's own children are released.
            base.Cleanup();
        }
        #endregion
    }
}
