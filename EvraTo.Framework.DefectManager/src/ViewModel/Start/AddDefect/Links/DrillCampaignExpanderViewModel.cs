/*
 * Keeps the Drill & Campaigns panel title in step with the drill and campaign links held on a
 * shared work order object, and shows the panel only while that count is above zero.
 */
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

using System;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect.Links
{
    public class DrillCampaignExpanderViewModel : DefectLinkExpanderViewModel
    {
        private Action _onCountUpdated;
        private DefectWorkOrderViewModel _sharedObject;
        
        public DrillCampaignExpanderViewModel(INavigationContext context, Action onCountUpdated, DefectWorkOrderViewModel sharedObject) : base(context, "Drill & Campaigns")
        {
            _onCountUpdated = onCountUpdated;
            _sharedObject = sharedObject;
            SetInfoIconText(null);
        }

        /// <summary>
        /// Called from outside after a refresh. The caller's count callback runs after the title is
        /// updated but before visibility changes. A count of 0 hides the panel; a count of 2 shows
        /// it as "Drill &amp; Campaigns (2)".
        /// </summary>
        public void OnRefreshComplete()
        {
            int tCount = 0;

            if (_sharedObject != null && _sharedObject.CorrectiveActionLinkedDrillsAndCampaigns != null)
            {
                tCount += _sharedObject.CorrectiveActionLinkedDrillsAndCampaigns.Count;
            }

            SetTitle(tCount);

            if (_onCountUpdated != null)
            {
                _onCountUpdated();
            }

            if (IsExpanderVisible && tCount == 0)
            {
                HideExpander();
            }
            else if (!IsExpanderVisible && tCount > 0)
            {
                ShowExpander();
            }

        }

        public override void Cleanup()
        {
            // Only the callback is dropped here; the shared object is left to its owner.
            _onCountUpdated = null;

            base.Cleanup();
        }
    }
}
