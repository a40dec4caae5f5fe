/*
 * Backs the "Supporting Jobs" wizard step, where existing jobs are linked to the range work-order
 * report. LinkJobsCommand opens a link-jobs screen through the navigation service. It passes the
 * vessel, this step's ID, the already linked job ids and the component id. The chosen jobs come
 * back as a List<RescheduleLinkedWorkOrder> message sent with this step's ID as token; the handler
 * passes them to the shared data and refreshes command state. The shared data's ExternalChanges is
 * pointed at the same refresh, and Cleanup unregisters the message handler before releasing the
 * child view models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrderReschedule;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RangeWOReportPerformance
{
    public class ReportPerformanceSupportingJobsWizardStepViewModel : WizardStepViewModel<ReportPerformanceRangeWODetailViewModel>
    {
        #region Member Variables

        private string _componentId;
        private string _systemAreaId;

        private ComponentSearchResponseViewModel _componentDetails;
        private WorkOrderRescheduleHeaderDetailViewModel _headerDetails;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;

        private RelayCommand _linkJobsCommand;
        private RelayCommand _navigateComponentDetailCommand;

        #endregion

        #region Constructor

        public ReportPerformanceSupportingJobsWizardStepViewModel(INavigationContext context, ReportPerformanceRangeWODetailViewModel sharedData,
           Action raiseCommandChangesAction, RescheduleWorkOrderParameters parameters)
            : base(context, "Supporting Jobs", raiseCommandChangesAction, sharedData, (int)RPWODashboardWizardSteps.SupportingJobs)
        {
            if (parameters != null)
            {
                ComponentDetails = parameters.ComponentDetails;
                HeaderDetails = parameters.HeaderDetails;
                VesselHeaderDetail = parameters.VesselHeaderDetail;
                ComponentHierarchy = parameters.ComponentHierarchy;
                _componentId = parameters.ComponentId;
                _systemAreaId = parameters.SystemAreaId;
            }

            // The token is this step's ID, so only messages sent with that token reach
            // LinkJobs(list). Cleanup unregisters with the same token and handler.
            Messenger.Default.Register<List<RescheduleLinkedWorkOrder>>(this, ID, LinkJobs);

            if (SharedData != null)
            {
                // Changes reported by the shared data re-evaluate this step's commands.
                SharedData.ExternalChanges = RaiseCommandChanged;
            }

            // Initial refresh so the wizard's command state reflects the values just set.
            RaiseCommandChanged();
        }

        /// <summary>
        /// Design time
        /// </summary>
        public ReportPerformanceSupportingJobsWizardStepViewModel()
            : base(NavigationContext.DesignContext(), "Supporting Jobs", null, null, (int)RPWODashboardWizardSteps.SupportingJobs)
        {

        }
        #endregion

        #region Properties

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
        #endregion

        #region Commands

        public RelayCommand LinkJobsCommand
        {
            // Enabled only while CanLinkJobs holds, that is, while a vessel id is known.
            get { return _linkJobsCommand ?? (_linkJobsCommand = new RelayCommand(LinkJobs, CanLinkJobs)); }
        }

        public RelayCommand NavigateComponentDetailCommand
        {
            get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail)); }
        }
        #endregion

        #region Methods

        private void NavigateComponentDetail()
        {
            if (GetSelectedVessel() != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null,
                    ComponentDetails?.ComponentId, ID, GetSelectedVessel(), null, true, false, false);
            }
        }

        private UserMenuItem GetSelectedVessel()
        {
            return _vesselHeaderDetail?.VesselDetail != null
                ? new UserMenuItem { DisplayText = _vesselHeaderDetail.VesselDetail.Name, Identifier = _vesselHeaderDetail.VesselDetail.Id, UserMenuItemType = UserMenuItemType.Vessel }
                : null;
        }

        /// <summary>
        /// The link command may not exist yet if nothing has read LinkJobsCommand, hence the null
        /// check; the base notification is raised either way.
        /// </summary>
        private void RaiseCommandChanged()
        {
            if (_linkJobsCommand != null)
            {
                _linkJobsCommand.RaiseCanExecuteChanged();
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Message handler: the shared data takes the selected work orders, then command state is
        /// refreshed because the linked set has changed.
        /// </summary>
        private void LinkJobs(List<RescheduleLinkedWorkOrder> linkJobs)
        {
            if (SharedData != null)
            {
                SharedData.LinkJobs(linkJobs);
            }

            RaiseCommandChanged();
        }

        private bool CanLinkJobs()
        {
            // A vessel header whose VesselId is null, empty or whitespace, such as "  ", disables
            // linking.
            return _vesselHeaderDetail != null && !string.IsNullOrWhiteSpace(_vesselHeaderDetail.VesselId);
        }

        /// <summary>
        /// GetLinkJobsParameters is evaluated twice, building two dictionaries. It returns null,
        /// and nothing is opened, when CanLinkJobs is false.
        /// </summary>
        private void LinkJobs()
        {
            if (GetLinkJobsParameters() != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateLinkJobs(NavigationContext, GetLinkJobsParameters());
            }
        }

        /// <summary>
        /// ParentId is the same ID used as the messenger token in the constructor. JobIdListKey
        /// carries the currently linked job ids from the shared data.
        /// </summary>
        private Dictionary<string, object> GetLinkJobsParameters()
        {
            return CanLinkJobs() ? new Dictionary<string, object>
            {
                { "VesselId", _vesselHeaderDetail?.VesselDetail.Id },
                { "ParentId", ID },
                {"JobIdListKey", GetLinkedJobs()},
                { "ParentComponentIdKey", ComponentDetails?.ComponentId }
            }
            : null;
        }

        /// <summary>
        /// Falls back to an empty list, so the parameter dictionary never holds null for the job
        /// list when no shared data exists.
        /// </summary>
        private List<string> GetLinkedJobs()
        {
            return SharedData != null ? SharedData.GetLinkedJobs() : new List<string>();
        }

        public override void Cleanup()
        {
            // Unregistered first, so no message can reach LinkJobs(list) while the children below
            // are being released.
            Messenger.Default.Unregister<List<RescheduleLinkedWorkOrder>>(this, ID, LinkJobs);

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
                    _componentHierarchy.ForEach(x => x.Cleanup());
                }
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }

            // Dropping both commands lets the next property read build fresh instances.
            _linkJobsCommand = null;
            _navigateComponentDetailCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
