/*
 * Wraps the drill and campaign list in an expander whose header shows how many linked items are
 * not marked deleted. The constructor builds the list with the same request and passes it
 * OnRefreshComplete, so every load, merge or local removal in the list updates the header. Refresh
 * reloads through the list, and Cleanup tears the list down before dropping the request.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel.HazOcc;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DrillCampaignMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ModuleNavigation.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.DrillAndCampaign
{
    public partial class LinkedDrillAndCampaignExpanderViewModel : ModuleAssociationExpanderViewModel
    {
        private LinkDrillAndCampaignModuleParameter _request;

        private LinkedDrillAndCampaignCollectionViewModel _drillAndCampaigns;
        public LinkedDrillAndCampaignCollectionViewModel DrillAndCampaigns
        {
            get
            {
                return _drillAndCampaigns;
            }
            set
            {
                Set(() => DrillAndCampaigns, ref _drillAndCampaigns, value);
            }
        }

        /// <summary>
        /// The base gets the fixed header title. Unlink visibility comes from a non-null request;
        /// otherwise the base default stays.
        /// </summary>
        public LinkedDrillAndCampaignExpanderViewModel(INavigationContext context, LinkDrillAndCampaignModuleParameter request) : base(context, "Drill & Campaigns")
        {
            _request = request;

            if (_request != null)
            {
                ShowUnlinkButton = _request.ShowUnlinkButton;
            }

            SetInfoIconText();
            InitialiseDrillAndCampaignList();
        }

        private void InitialiseDrillAndCampaignList()
        {
            // Assigns the field, not the property, so no change notification is raised while the
            // constructor runs.
            if (_drillAndCampaigns == null)
            {
                _drillAndCampaigns = new LinkedDrillAndCampaignCollectionViewModel(NavigationContext, _request)
                {
                    OnRefreshComplete = OnRefreshComplete,
                };
            }
        }

        public async Task Refresh()
        {
            if (_drillAndCampaigns != null)
            {
                await DrillAndCampaigns.GetLinkedDrillAndCampaigns();
            }
        }

        public void SetExpanderHeaderDetails()
        {
            // Example: three rows with one marked deleted give a title count of 2; with no list,
            // the count is 0.
            int count = DrillAndCampaigns != null ? DrillAndCampaigns.Count(x => !x.IsDeleted) : 0;

            SetTitle(count);
            HideExpander();
            ShowExpander();
        }

        public override void Cleanup()
        {
            if (_drillAndCampaigns != null)
            {
                // Cleaning the list first clears its OnRefreshComplete, so no header update
                // reaches this object afterwards.
                _drillAndCampaigns.Cleanup();
                _drillAndCampaigns = null;
            }

            if (_request != null)
            {
                _request = null;
            }
        }

        /// <summary>
        /// Called by the list after each load or unlink, so the header count follows the list.
        /// </summary>
        private void OnRefreshComplete()
        {
            SetExpanderHeaderDetails();
        }
    }
}
