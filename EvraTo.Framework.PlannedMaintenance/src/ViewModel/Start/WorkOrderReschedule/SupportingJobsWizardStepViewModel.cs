/*
 * A reschedule wizard step for linking supporting jobs to the work order, taking its header,
 * vessel and component details from the parameters object and keeping linked jobs in the shared
 * reschedule data. LinkJobs navigates to the link-jobs screen, passing the vessel id, this step's
 * ID as the parent, the current linked job ids and the component id. A
 * List<RescheduleLinkedWorkOrder> message sent on this step's ID token is handed to
 * SharedData.LinkJobs. SharedData.ExternalChanges points at RaiseCommandChanged, so changes made
 * through the shared data re-query this step's commands and the base ones. Cleanup unregisters the
 * message and cleans up every child view model.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrderReschedule
{
    public class SupportingJobsWizardStepViewModel : WizardStepViewModel<RescheduleWorkOrderDetailViewModel>
    {
        string _componentId;
        string _systemAreaId;

        private ComponentSearchResponseViewModel _componentDetails = null;
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        private WorkOrderRescheduleHeaderDetailViewModel _headerDetails = null;
        public WorkOrderRescheduleHeaderDetailViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail = null;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private List<ComponentHierarchyResponseViewModel> _componentHierarchy = null;
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        RelayCommand _linkJobsCommand = null;
        public RelayCommand LinkJobsCommand
        {
            get
            {
                return _linkJobsCommand ?? (_linkJobsCommand = new RelayCommand(LinkJobs, CanLinkJobs));
            }
        }

        RelayCommand _navigateComponentDetailCommand = null;
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }

        /// <summary>
        /// The constructor copies the details out of parameters, subscribes to linked-job messages
        /// and hooks the shared data before the first command refresh.
        /// </summary>
        public SupportingJobsWizardStepViewModel(INavigationContext context, RescheduleWorkOrderDetailViewModel sharedData, Action raiseCommandChangesAction, RescheduleWorkOrderParameters parameters)
        : base(context, "Supporting Jobs", raiseCommandChangesAction, sharedData, 2)
        {
            // With null parameters all details stay null, which disables LinkJobs and makes
            // NavigateComponentDetail do nothing.
            if (parameters != null)
            {
                ComponentDetails = parameters.ComponentDetails;
                HeaderDetails = parameters.HeaderDetails;
                VesselHeaderDetail = parameters.VesselHeaderDetail;
                ComponentHierarchy = parameters.ComponentHierarchy;
                _componentId = parameters.ComponentId;
                _systemAreaId = parameters.SystemAreaId;
            }

            // The token is this.ID, the same value sent as "ParentId" in GetLinkJobsParameters, so
            // only messages addressed to this step arrive; Cleanup must unregister with the same
            // token and handler.
            Messenger.Default.Register<List<RescheduleLinkedWorkOrder>>(this, this.ID, LinkJobs);

            if (this.SharedData != null)
            {
                // Lets the shared data trigger this step's command refresh whenever it changes.
                this.SharedData.ExternalChanges = RaiseCommandChanged;
            }

            // At this point _linkJobsCommand is still null, so only the base commands are
            // refreshed.
            RaiseCommandChanged();
        }

        /// <summary>
        /// Designer constructor: no shared data, no parameters, so every detail is null.
        /// </summary>
        public SupportingJobsWizardStepViewModel()
            : base(NavigationContext.DesignContext(), "Supporting Jobs", null, null, 2)
        {
        }

        private void NavigateComponentDetail()
        {
            // GetSelectedVessel builds a new menu item on each call; without vessel detail there
            // is no navigation.
            if (GetSelectedVessel() != null)
            {
                // The component id is null when ComponentDetails is null.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(this.ID, null, ComponentDetails?.ComponentId,
                    ID, GetSelectedVessel(), null, true);
            }
        }

        private UserMenuItem GetSelectedVessel()
        {
            if (_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null)
            {
                return new UserMenuItem() { DisplayText = _vesselHeaderDetail.VesselDetail.Name, Identifier = _vesselHeaderDetail.VesselDetail.Id, UserMenuItemType = UserMenuItemType.VesselCard };
            }
            return null;
        }

        private void RaiseCommandChanged()
        {
            // Null until LinkJobsCommand is first read, so there is nothing to refresh before
            // binding.
            if (_linkJobsCommand != null)
            {

                _linkJobsCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Message handler overload, told apart from the parameterless command action by its
        /// signature.
        /// </summary>
        void LinkJobs(List<RescheduleLinkedWorkOrder> linkJobs)
        {
            if (SharedData != null)
            {
                SharedData.LinkJobs(linkJobs);
            }

            RaiseCommandChanged();
        }

        private bool CanLinkJobs()
        {
            // Whitespace counts as a missing vessel id.
            return _vesselHeaderDetail != null && !string.IsNullOrWhiteSpace(_vesselHeaderDetail.VesselId);
        }

        private void LinkJobs()
        {
            // The parameters are null whenever CanLinkJobs is false, so navigation is skipped; the
            // dictionary is built a second time for the call itself.
            if (GetLinkJobsParameters() != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateLinkJobs(NavigationContext, GetLinkJobsParameters());
            }
        }

        private Dictionary<string, object> GetLinkJobsParameters()
        {
            if (CanLinkJobs())
            {
                return new Dictionary<string, object> {
                    {"VesselId", _vesselHeaderDetail?.VesselId },
                    {"ParentId",ID },
                    {"JobIdListKey", GetLinkedJobs() },
                    {"ParentComponentIdKey",ComponentDetails?.ComponentId }
                };
            }
            return null;
        }

        /// <summary>
        /// Returns an empty list when there is no shared data, so the "JobIdListKey" entry is never
        /// null.
        /// </summary>
        private List<string> GetLinkedJobs()
        {
            if (SharedData != null)
                return SharedData.GetLinkedJobs();
            return new List<string>();
        }

        public override void Cleanup()
        {
            // Matches the Register call so this step stops receiving linked-job messages.
            Messenger.Default.Unregister<List<RescheduleLinkedWorkOrder>>(this, this.ID, LinkJobs);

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
                // Each hierarchy item is cleaned up before the list is cleared and dropped.
                if (_componentHierarchy.Any())
                {
                    _componentHierarchy.ForEach(x => x.Cleanup());
                }
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }

            _linkJobsCommand = null;
            _navigateComponentDetailCommand = null;
            // Children and commands are released before the base cleanup runs.
            base.Cleanup();
        }
    }
}
