/*
 * Expander section that counts the drills and campaigns linked to a finding. It reads the count
 * from the LinkedDrills list on the shared findings-dialog parameters instead of loading anything
 * itself. After the owner refreshes, OnRefreshComplete recounts, retitles, calls the count
 * callback and then hides the section at zero or shows it above zero.
 */
using System;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Inspection.ViewModel.Start.InspectionFindings.Links
{
    public class DrillCampaignExpanderViewModel : InspectionLinkExpanderViewModel
    {
        private Action _onCountUpdated;
        private ViewModel.Start.Findings.FindingsDialogParameters _sharedObject;

        public DrillCampaignExpanderViewModel(INavigationContext context, Action onCountUpdated, ViewModel.Start.Findings.FindingsDialogParameters sharedObject) : base(context, "Drill & Campaigns")
        {
            _onCountUpdated = onCountUpdated;
            _sharedObject = sharedObject;

            SetInfoIconText(null);
        }

        public void OnRefreshComplete()
        {
            // A missing shared object or list counts as zero. For example, three linked drills
            // give the title "Drill & Campaigns (3)" and a visible section.
            var linkedDrillCampaignCount = 0;
            if (_sharedObject != null)
            {
                if (_sharedObject.LinkedDrills != null)
                {
                    linkedDrillCampaignCount += _sharedObject.LinkedDrills.Count;
                }
            }
            SetTitle(linkedDrillCampaignCount);

            // The callback runs before visibility is updated, so a listener sees the new title but
            // the previous IsExpanderVisible.
            if (_onCountUpdated != null)
            {
                _onCountUpdated();
            }

            if (IsExpanderVisible == true && linkedDrillCampaignCount == 0)
            {
                HideExpander();
            }
            else if (IsExpanderVisible == false && linkedDrillCampaignCount > 0)
            {
                ShowExpander();
            }

        }

        public override void Cleanup()
        {
            _onCountUpdated = null;
            base.Cleanup();
        }
    }
}
