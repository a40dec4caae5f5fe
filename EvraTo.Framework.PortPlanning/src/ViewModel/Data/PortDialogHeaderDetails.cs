/*
 * Holds header data for a port dialog: bindable identifiers and names, a command that opens
 * port-call agent details, and a vessel header child view model. Each property setter uses Set, so
 * bindings are notified of changes. ShowAgentInformation reads the current POS id and vessel id
 * when it runs. GetVesselDetails loads the vessel header for the current VesselId, creating the
 * child on first use. Cleanup cleans up and drops the child.
 */
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public class PortDialogHeaderDetails : BaseViewModel
    {
        #region Properties
        private string _posId;
        public string PosId
        {
            get { return _posId; }
            set { Set(() => PosId, ref _posId, value); }
        }

        private string _vesselId;
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        private string _portId;
        public string PortId
        {
            get { return _portId; }
            set { Set(() => PortId, ref _portId, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private string _activityId;
        public string ActivityId
        {
            get { return _activityId; }
            set { Set(() => ActivityId, ref _activityId, value); }
        }

        private string _activityName;
        public string ActivityName
        {
            get { return _activityName; }
            set { Set(() => ActivityName, ref _activityName, value); }
        }

        private string _portFullName;
        public string PortFullName
        {
            get { return _portFullName; }
            set { Set(() => PortFullName, ref _portFullName, value); }
        }

        private string _countryName;
        public string CountryName
        {
            get { return _countryName; }
            set { Set(() => CountryName, ref _countryName, value); }
        }

        private string _countryId;
        public string CountryId
        {
            get { return _countryId; }
            set { Set(() => CountryId, ref _countryId, value); }
        }

        /// <summary>
        /// Nullable, so "unknown" (null) stays distinct from false.
        /// </summary>
        private bool? _hasPortAgent;
        public bool? HasPortAgent
        {
            get { return _hasPortAgent; }
            set { Set(() => HasPortAgent, ref _hasPortAgent, value); }
        }

        private RelayCommand _showAgentInformationCommand;
        public RelayCommand ShowAgentInformationCommand
        {
            // Created without a CanExecute delegate, so the command is always enabled.
            get { return _showAgentInformationCommand ??
                    (_showAgentInformationCommand = new RelayCommand(ShowAgentInformation)); }
        }
        #endregion

        #region Constructors

        public PortDialogHeaderDetails(INavigationContext context) : base(context)
        {
        }

        #endregion

        #region Methods
        /// <summary>
        /// Sends the POS id and vessel id current at the time of the click, so they must be set
        /// before the command runs.
        /// </summary>
        private void ShowAgentInformation()
        {
            VMService.ModuleNavigationService.Common.NavigateToPortCallAgentsDetails(NavigationContext, GetAgentPortCallParameter());
        }

        private VoyageListParameter GetAgentPortCallParameter()
        {
            return new VoyageListParameter
            {
                PosId = _posId,
                VesselId = _vesselId
            };
        }


        /// <summary>
        /// Starts the load without awaiting it, so this returns before the header is refreshed;
        /// VesselId must be set first because its current value is the one passed on.
        /// </summary>
        public void GetVesselDetails()
        {
            var task = GetVesselHeaderDetail(_vesselId);
        }

        /// <summary>
        /// The child is created once, with this view model's ID, and then reused; later calls only
        /// change its VesselId and refresh it. The busy count brackets the refresh so the dialog
        /// shows progress while it runs.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {        
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// The child is cleaned up and nulled, so a later GetVesselDetails would build a new one.
        /// </summary>
        public override void Cleanup()
        {
            _showAgentInformationCommand = null;
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
