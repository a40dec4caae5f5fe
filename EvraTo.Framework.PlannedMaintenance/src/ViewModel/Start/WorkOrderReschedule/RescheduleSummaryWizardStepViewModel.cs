/*
 * Serves as the final summary step of the work order reschedule wizard. The constructor copies
 * display data from a RescheduleWorkOrderParameters object and picks the supporting work order
 * header text from the shared data's reschedule flag. Each time the step is selected, it rebuilds
 * the associated job list from the non-deleted work orders in the shared entity. Validation passes
 * only if the base step and the shared data both validate. A command opens the component detail
 * screen for the vessel shown in the header, and Cleanup releases every child view model before
 * the base cleans up.
 */
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrderReschedule
{
    public class RescheduleSummaryWizardStepViewModel : WizardStepViewModel<RescheduleWorkOrderDetailViewModel>
    {
        #region Data Members

        private bool _isAcknowledged;
        private bool _isAcknowledgeVisible;
        private ComponentSearchResponseViewModel _componentDetails;
        private WorkOrderRescheduleHeaderDetailViewModel _headerDetails;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private SpecialisedObservableCollection<RescheduleMappedWODetailViewModel> _associatedJobs;
        private string _supportingWorkOrderGroupBoxHeader;
        private RescheduleActualDetailsViewModel _actualDetails;
        #endregion Data Members

        #region Public Properties
        public bool IsAcknowledged
        {
            get { return _isAcknowledged; }
            set { Set(() => IsAcknowledged, ref _isAcknowledged, value); }
        }

        /// <summary>
        /// Set only from the constructor's isAcknowledged argument; the constructor never sets
        /// IsAcknowledged itself.
        /// </summary>
        public bool IsAcknowledgeVisible
        {
            get { return _isAcknowledgeVisible; }
            set { Set(() => IsAcknowledgeVisible, ref _isAcknowledgeVisible, value); }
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

        public SpecialisedObservableCollection<RescheduleMappedWODetailViewModel> AssociatedJobs
        {
            get { return _associatedJobs; }
            set { Set(() => AssociatedJobs, ref _associatedJobs, value); }
        }

        /// <summary>
        /// Read-only because the constructor writes the backing field directly and then raises the
        /// change notification by hand.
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

        private RelayCommand _navigateComponentDetailCommand;

        public RelayCommand NavigateComponentDetailCommand
        {
            // Created on first read; Cleanup nulls the field, so a read after cleanup builds a new
            // command.
            get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail)); }
        }
        #endregion Public Properties
        #region Constructor

        /// <summary>
        /// Each property setter raises change notification. With null parameters the detail
        /// properties stay null, and with null sharedData the group box header stays null.
        /// </summary>
        public RescheduleSummaryWizardStepViewModel(INavigationContext context, RescheduleWorkOrderDetailViewModel sharedData, System.Action raiseCommandChangesAction, RescheduleWorkOrderParameters parameters, bool isAcknowledged) : base(context, "Summary", raiseCommandChangesAction, sharedData, 5)
        {
            IsAcknowledgeVisible = isAcknowledged;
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
                // For example, a reschedule request shows "Create supporting work order", and any
                // other case shows "Supporting Work Order".
                _supportingWorkOrderGroupBoxHeader = sharedData.IsRescheduleRequest ? "Create supporting work order" : "Supporting Work Order";
                RaisePropertyChanged(() => SupportingWorkOrderGroupBoxHeader);
            }
        }
        
        #endregion Constructor

        /// <summary>
        /// Uses the design navigation context with no shared data or refresh action, so every
        /// detail property stays null.
        /// </summary>
        public RescheduleSummaryWizardStepViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Summary", null, null, 5)
        {
        }

        /// <summary>
        /// Runs on every selection, so the list always mirrors the shared entity's current work
        /// orders.
        /// </summary>
        protected override void OnSelected()
        {
            if (AssociatedJobs == null)
            {
                AssociatedJobs = new SpecialisedObservableCollection<RescheduleMappedWODetailViewModel>(NavigationContext);
            }
            // The old rows are cleaned up before Clear so their resources are released rather than
            // just dropped from the list.
            AssociatedJobs.CleanupItems();
            AssociatedJobs.Clear();

            if (SharedData != null)
            {
                if (SharedData.Entity != null
                       && SharedData.Entity.WorkOrdersToReschedule != null && SharedData.Entity.WorkOrdersToReschedule.Any(x => x.IsDeleted == false))
                {
                    // For example, three work orders with one marked IsDeleted give two rows, each
                    // wrapped with the current navigation context.
                    AssociatedJobs.AddRange(SharedData.Entity.WorkOrdersToReschedule.Where(x => x.IsDeleted == false).Select(x => new RescheduleMappedWODetailViewModel(x, NavigationContext)));
                }
            }
        }

        public override bool Validate()
        {
            // Short-circuits, so null SharedData returns false without calling
            // SharedData.Validate.
            return base.Validate()
                   && SharedData != null
                   && SharedData.Validate();
        }


        private void NavigateComponentDetail()
        {
            // Does nothing when no vessel can be built. Otherwise GetSelectedVessel runs a second
            // time, building a separate but equal menu item for the call.
            if (GetSelectedVessel() != null)
            {
                // ComponentId is passed as null when ComponentDetails is null.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, ComponentDetails?.ComponentId, ID, 
                            GetSelectedVessel(), null, true, false, false, null, false);
            }
        }

        /// <summary>
        /// Builds a vessel menu item from the header's vessel detail, or returns null when the
        /// header or its VesselDetail is missing.
        /// </summary>
        private DataServices.Shared.Contracts.Common.UserMenuItem GetSelectedVessel()
        {
            if (_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null)
            {
                return new DataServices.Shared.Contracts.Common.UserMenuItem()
                {
                    DisplayText = _vesselHeaderDetail.VesselDetail.Name,
                    Identifier = _vesselHeaderDetail.VesselDetail.Id,
                    UserMenuItemType = DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel
                };
            }
            return null;
        }
        /// <summary>
        /// Each child is cleaned up and then nulled, so a second call skips it.
        /// </summary>
        public override void Cleanup()
        {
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
                if (_componentHierarchy.Any())
                {
                    // List has no Cleanup of its own, so each hierarchy entry is cleaned up
                    // individually before the list is emptied.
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
            // Runs after all the children are released.
            base.Cleanup();
        }
    }
}
