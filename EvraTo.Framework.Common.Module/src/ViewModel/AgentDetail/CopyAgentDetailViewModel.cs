/*
 * Loads what the "Copy Agent Details" popup shows: the port header, the port's list of agents, and
 * whether the vessel is offshore. It then hands the agent the user picks back to the view that
 * opened it. RefreshAsync first copies ids out of the navigation parameter into fields.
 * GetViewData then runs the three loads at the same time, sharing one cancellation token, while
 * the busy indicator is held. Each load turns a cancelled or skipped call into an empty or false
 * state instead of an error. ApplyCommand sends the chosen agent through the MVVM Light messenger,
 * keyed on the parent id, and closes the view.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Linq;


namespace EvraTo.Framework.Common.Module.ViewModel.AgentDetail
{
    public partial class CopyAgentDetailViewModel : BaseNavigationViewModel
    {
        #region Private Fields
        /// <summary>
        /// Ids copied from the navigation parameter. The loads read these fields, so they must be
        /// set before GetViewData runs.
        /// </summary>
        private string _posId;
        private string _portId;
        private string _vesselId;
        /// <summary>
        /// Prefix of the messenger token, so that only the view that opened this one receives the
        /// applied agent.
        /// </summary>
        private string _parentId;

        private PortHeaderDetailsViewModel _portHeaderDetails;
        private PortPlanningHeaderDetailViewModel _portActivityDetail;

        private SpecialisedObservableCollection<AgentDetailResponseViewModel> _agents;

        private bool _hasAgents;

        private bool _isOffshoreVessel;

        private RelayCommand<AgentDetailResponseViewModel> _applyCommand;
        #endregion

        #region Commands
        /// <summary>
        /// Created on first access. Cleanup clears the field, so a later access builds a new
        /// command.
        /// </summary>
        public RelayCommand<AgentDetailResponseViewModel> ApplyCommand => _applyCommand ?? (_applyCommand = new RelayCommand<AgentDetailResponseViewModel>(ApplyAgentDetail));

        #endregion

        #region Constructor
        public CopyAgentDetailViewModel() : base("Copy Agent Details", "Copy Agent Details", (BaseIconViewModel)null)
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Public Methods
        public override async Task RefreshAsync(object parameter)
        {
            // Must run before the loads, because they read the ids it stores.
            ExtractNavigationParameters(parameter);
            await GetViewData();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// A parameter of any other type is ignored, and the fields keep the values from an earlier
        /// refresh. PortActivityDetail is replaced only when the parameter carries one; otherwise
        /// the earlier one stays.
        /// </summary>
        private void ExtractNavigationParameters(object parameter)
        {
            if (parameter is CommonViewNavigationParameter parameters)
            {
                _vesselId = parameters.VesselId;
                _posId = parameters.PosId;
                _portId = parameters.PortId;
                _parentId = parameters.ParentId;

                if (parameters.PortActivityDetail != null)
                {
                    PortActivityDetail = new PortPlanningHeaderDetailViewModel(parameters.PortActivityDetail, NavigationContext);
                }
            }
        }

        private async Task GetViewData()
        {
            AddIsBusy();

            // The previous refresh's token is released before a new one is made, and all three
            // loads below share the new token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // The loads run concurrently. Each catches only OperationCanceledException, so any
                // other exception comes out of RefreshAsync once all three have finished.
                await Task.WhenAll(
                   GetPortHeaderDetails(token),
                   GetPortAgents(token),
                   GetVesselHeaderDetail(token)
               );
            }
            finally
            {
                // In finally so the busy marker added above is removed even when a load throws.
                RemoveIsBusy();
            }
        }

        private async Task GetVesselHeaderDetail(CancellationToken token)
        {
            VesselPreview result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, token);
                }
            }
            catch (OperationCanceledException) { }

            // False when no vessel id was given, the call was cancelled, or nothing came back.
            // True only when the vessel's VgtId equals the key of VesselGenericType.Offshore.
            IsOffshoreVessel = result != null && (result.VgtId == EnumsHelper.GetKeyValue(VesselGenericType.Offshore));
        }
        /// <summary>
        /// Fetch port header details for the given port id.
        /// </summary>
        private async Task GetPortHeaderDetails(CancellationToken token)
        {
            PortHeaderDetails result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_portId))
                {
                    result = await VMService.DataService.MaintainerService.GetPortHeaderDetailsByPortId(_portId, token);
                }
            }
            catch (OperationCanceledException) { }

            // A new view model is assigned either way, so after a refresh the property holds an
            // empty header rather than null or the previous port's data.
            if (result != null)
            {
                PortHeaderDetails = new PortHeaderDetailsViewModel(result, NavigationContext);
            }
            else
            {
                PortHeaderDetails = new PortHeaderDetailsViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Fetch agents for the given port id
        /// </summary>
        private async Task GetPortAgents(CancellationToken token)
        {
            // Only PortId is checked below; an empty PosId is sent as it is.
            AgentDetailRequest request = new AgentDetailRequest()
            {
                PosId = _posId,
                PortId = _portId
            };

            List<AgentDetailResponse> result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_portId))
                {
                    result = await VMService.DataService.VesselPMSService.GetAgentDetails(request,token);
                }
            }
            catch (OperationCanceledException) { }
            
            // A null list and an empty list both give an empty collection, so bindings always get
            // a collection rather than null.
            if (result != null && result.Any())
            {
                Agents = new SpecialisedObservableCollection<AgentDetailResponseViewModel>(NavigationContext,
                    result.Select((agent) => new AgentDetailResponseViewModel(agent, NavigationContext)));
            }
            else
            {
                Agents = new SpecialisedObservableCollection<AgentDetailResponseViewModel>(NavigationContext);
            }

            // Written to the field and raised by hand, which has the same effect as going through
            // the HasAgents setter.
            _hasAgents = Agents != null && Agents.Any();
            RaisePropertyChanged(() => HasAgents);
        }

        private void ApplyAgentDetail(AgentDetailResponseViewModel selectedAgent)
        {
            // The MVVM Light token limits delivery to recipients registered with exactly the same
            // token. A parent id of "P1" gives "P1CopyAgentDetail", and a null parent id gives
            // just "CopyAgentDetail". The view closes right after sending.
            Messenger.Default.Send(selectedAgent, _parentId + "CopyAgentDetail");
            Close();
        }

        #endregion

        #region IVMCleanup
        /// <summary>
        /// Child view models are cleaned up and dropped through their fields, so no property change
        /// is raised, before the base class does its own cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_portHeaderDetails != null)
            {
                _portHeaderDetails.Cleanup();
                _portHeaderDetails = null;
            }

            if (_portActivityDetail != null)
            {
                _portActivityDetail.Cleanup();
                _portActivityDetail = null;
            }

            if (_agents != null)
            {
                _agents.Cleanup();
                _agents = null;
            }

            _applyCommand = null;

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Setting PosId or PortId only notifies bindings. It does not reload; the new value is
        /// used on the next RefreshAsync.
        /// </summary>
        public string PosId
        {
            get { return _posId; }
            set
            {
                _posId = value;
                RaisePropertyChanged(() => PosId);
            }
        }

        public string PortId
        {
            get { return _portId; }
            set
            {
                _portId = value;
                RaisePropertyChanged(() => PortId);
            }
        }

        public PortHeaderDetailsViewModel PortHeaderDetails
        {
            get { return _portHeaderDetails; }
            set
            {
                _portHeaderDetails = value;
                RaisePropertyChanged(() => PortHeaderDetails);
            }
        }

        public PortPlanningHeaderDetailViewModel PortActivityDetail
        {
            get { return _portActivityDetail; }
            set
            {
                _portActivityDetail = value;
                RaisePropertyChanged(() => PortActivityDetail);
            }
        }

        public SpecialisedObservableCollection<AgentDetailResponseViewModel> Agents
        {
            get { return _agents; }
            set
            {
                _agents = value;
                RaisePropertyChanged(() => Agents);
            }
        }

        public bool HasAgents
        {
            get { return _hasAgents; }
            set
            {
                _hasAgents = value;
                RaisePropertyChanged(() => HasAgents);
            }
        }

        public bool IsOffshoreVessel
        {
            get { return _isOffshoreVessel; }
            set
            {
                _isOffshoreVessel = value;
                RaisePropertyChanged(() => IsOffshoreVessel);
            }
        }
    }
}
