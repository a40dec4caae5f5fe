/*
 * Hosts the pending-requests screen for one vessel. RefreshAsync first reads the vessel and parent
 * ids from a PMSNavigationParameter, then reloads the vessel header, and on the first refresh only
 * it builds the four pending-request tabs. The order matters because the work-done approval tab is
 * given the vessel name from the header loaded just before. Later refreshes update the header but
 * keep the existing tabs with the vessel id they were built with.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.PlannedMaintenance.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WOPendingRequest
{
    public class WOPendingRequestsNavigationViewModel:BaseNavigationViewModel
    {
        #region Variables
        private string _vesselId;
        private string _modId;
        private string _parentId; 
        /// <summary>
        /// Holds the last navigation parameter that was a PMSNavigationParameter.
        /// </summary>
        private PMSNavigationParameter _refreshParam;
        #endregion

        #region Properties

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        private TabCollectionViewModel _tabItems;
        public TabCollectionViewModel TabItems
        {
            get => _tabItems;
            set
            {
                Set(() => TabItems, ref _tabItems, value);
            }
        }

        #endregion

        #region Constructor
        public WOPendingRequestsNavigationViewModel():base("Pending Requests", "Pending Requests", null)
        {

        }

        #endregion

        #region Override Methods

        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            await GetVesselHeaderDetail();

            // Runs after the header await so that the vessel name is available to the approval
            // tab.
            InitialiseTabs();
        }

        #endregion

        #region Methods

        private void InitialiseTabs()
        {
            // The tabs are built only once; a later refresh with a different vessel id does not
            // rebuild them.
            if (_tabItems == null)
            {
                // The array order fixes the tab order; the approval tab receives null as the name
                // when the header or its VesselDetail is missing.
                TabItems = new TabCollectionViewModel(NavigationContext,
                                                      new TabItemViewModel[]
                                                      { new PendingRequestRescheduleTabViewModel(NavigationContext, _vesselId),
                                                        new PendingRWOApprovalTabViewModel(NavigationContext, _vesselId,_vesselHeaderDetail!=null && _vesselHeaderDetail.VesselDetail!=null? _vesselHeaderDetail.VesselDetail.Name : null),
                                                        new PendingRequestJobTabViewModel(NavigationContext, _vesselId),
                                                        new PendingRequestComponentTabViewModel(NavigationContext, _vesselId),                                                     
                                                      });
            }
        }

        private void ExtractParameters(object parameter)
        {

            // The as-cast yields null for any other parameter type or for null, and in that case
            // the previous vessel and parent ids stay unchanged.
            _refreshParam = parameter as PMSNavigationParameter;
            if (_refreshParam != null)
            {
                _vesselId = _refreshParam.VesselId;
                _parentId = _refreshParam.ParentId;
            }

        }

        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                // Created once with this view model's ID and reused on later refreshes; only its
                // vessel id is updated each time.
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            // The busy indicator stays on while the header detail is fetched.
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        #endregion

        #region Clean Up

        /// <summary>
        /// Assigning null through the properties raises change notifications for the header and the
        /// tab collection after each has been cleaned up.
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

        #endregion
    }
}
