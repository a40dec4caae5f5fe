/*
 * Detail pane of the PC inventory module. It hosts a tab collection holding only the overview tab,
 * and on Refresh it records the selected vessel, starts loading that vessel's header detail and
 * passes the same parameter on to the tabs. The header view model is created once and reused, with
 * only its VesselId changed on each refresh. Cleanup releases the position and header view models
 * and drops the stored vessel and parameter before the base cleanup.
 */
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.PCInventory.ViewModel.Start.Overview;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.PCInventory.ViewModel.Start
{
    public class PcInventoryStartItemViewModel : DetailViewModel<PcInventorySummaryViewModel>
    {
        #region Private members
        private string _vesselId;
        /// <summary>
        /// Holds the last Refresh parameter cast to the summary type; it is null when the parameter
        /// is of another type.
        /// </summary>
        private PcInventorySummaryViewModel _parameter = null;
        private VesselPostionViewModel _vesselNextPosition;
        private UserMenuItem _selectedVessel;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        #endregion

        #region Properties
        public VesselPostionViewModel VesselNextPosition
        {
            get => _vesselNextPosition;
            set => Set(() => VesselNextPosition, ref _vesselNextPosition, value);
        }
        /// <summary>
        /// Besides Refresh, PcInventoryStartViewModel assigns this directly outside vessel view,
        /// before its own base refresh.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get => _selectedVessel;
            set
            {
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                }
            }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }
        #endregion
        public PcInventoryStartItemViewModel(INavigationContext navigationContext) : base(navigationContext) { }
        public PcInventoryStartItemViewModel() : base(NavigationContext.DesignContext()) { }

        /// <summary>
        /// The single overview tab is given this pane's NavigationContext.
        /// </summary>
        protected override INavigationChildCollection InitialiseItems()
        {
            return new TabCollectionViewModel(NavigationContext, true, new TabItemViewModel[]
            {
                new OverviewViewModel(NavigationContext)
            });
        }

        /// <summary>
        /// The header load needs both a successful cast and a non-null SelectedVessel; the tabs are
        /// refreshed with the original object in any case.
        /// </summary>
        public override void Refresh(object parameter)
        {
            _parameter = parameter as PcInventorySummaryViewModel;
            if (_parameter != null && _parameter.SelectedVessel != null)
            {
                SelectedVessel = _parameter.SelectedVessel;
                _vesselId = _parameter.VesId;
                // Not awaited, so the tabs are refreshed while the header detail is still loading.
                var task1 = GetVesselHeaderDetail(_vesselId);
            }

            Items?.Refresh(parameter);
            base.Refresh(parameter);
        }

        /// <summary>
        /// The header view model is built on the first call with this pane's ID and reused
        /// afterwards; each call only swaps its VesselId and reloads it.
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
        /// <summary>
        /// Child view models are cleaned up before their references are dropped, and base.Cleanup
        /// runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }
            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            if (_parameter!=null)
            {
                _parameter = null;
            }

            base.Cleanup();
        }
    }
}
