/*
 * Hosts the awaiting-approval tabs for one vessel together with its header details. RefreshAsync
 * reads a PMSNavigationParameter, loads the vessel header, and then builds the tab collection. The
 * order matters because the reported-work tab takes its vessel name from the loaded header. The
 * tabs are built only on the first refresh, so later refreshes update the stored vessel values and
 * the header but keep the tabs and the vessel values they were created with.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WOAwaitingApproval
{
    public class WOAwaitingApprovalNavigationViewModel : BaseNavigationViewModel
    {
        #region Fields
        private string _vesselId;
        private string _vesselName;
        private string _parentId;
        /// <summary>
        /// Holds the last parameter accepted by RefreshAsync.
        /// </summary>
        private PMSNavigationParameter _refreshParam;

        private UserMenuItem _selectedVessel;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private TabCollectionViewModel _tabItems;
        private RelayCommand _navigateVesselCommand;

        #endregion Fields

        #region Properties

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public TabCollectionViewModel TabItems
        {
            get { return _tabItems; }
            set { Set(() => TabItems, ref _tabItems, value); }
        }
        #endregion Properties

        #region Commands

        public RelayCommand NavigateVesselCommand
        {
            get { return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel)); }
        }

        #endregion Commands

        public WOAwaitingApprovalNavigationViewModel()
            : base("Awaiting Approval", "Awaiting Approval")
        { }

        #region Overrides

        public async override Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            // Awaited before the tabs are built, so the header's vessel name is available to the
            // reported-work tab.
            await GetVesselHeaderDetail();
            InitialiseTabs();

        }

        private void InitialiseTabs()
        {
            // Tabs are created only once; a later refresh with another vessel id does not rebuild
            // them.
            if (_tabItems == null)
            {

                // The reported-work tab gets its vessel name from the header detail, not from the
                // navigation parameter, and gets null when the header has no vessel detail. The
                // other tabs receive _vesselName or only the vessel id.
                TabItems = new TabCollectionViewModel(NavigationContext, new AwaitingApprovalRescheduleTabViewModel(NavigationContext, _vesselId, _vesselName), 
                                                                     new AwaitingApprovalRWOTabViewModel(NavigationContext, _vesselId, _vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Name : null, this._selectedVessel, this._parentId),
                                                                     new AwaitingApprovalJobTabViewModel(NavigationContext, _vesselId),new AwaitingApprovalComponentTabViewModel(NavigationContext, _vesselId)

                                            );
            }
        }
        private void ExtractParameters(object parameter)
        {
            // A parameter of any other type, or null, leaves the previously extracted values
            // unchanged.
            _refreshParam = parameter as PMSNavigationParameter;

            if (_refreshParam != null)
            {
                _vesselId = _refreshParam.VesselId;
                _vesselName = _refreshParam.VesselName;
                _parentId = _refreshParam.ParentId;
                _selectedVessel = _refreshParam.SelectedVessel;
            }
        }

        #endregion Overrides

        #region Navigations
        private void NavigateVessel()
        {
            VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(_vesselId);
        }

        #endregion Navigations

        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                // Created on the first refresh and reused afterwards; only its vessel id is
                // updated each time.
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }


        /// <summary>
        /// Releases the header and the tab collection and nulls them through their properties,
        /// which raises change notifications.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }


            if (TabItems != null)
            {
                TabItems.Cleanup();
                TabItems = null;
            }
        }
    }
}
