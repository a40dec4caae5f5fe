/*
 * Expander section titled "Work Orders" that counts the work orders linked to a finding, read from
 * LinkedWorkOrder on the shared findings-dialog parameters. OnRefreshComplete recounts, retitles,
 * calls the count callback and then hides the section at zero or shows it when the count is
 * positive.
 */
using System;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Inspection.ViewModel.Start.InspectionFindings.Links
{
    public class WorkOrderExpanderViewModel : InspectionLinkExpanderViewModel
    {
        private Action _onCountUpdated;
        private ViewModel.Start.Findings.FindingsDialogParameters _sharedObject;

        public WorkOrderExpanderViewModel(INavigationContext context, Action onCountUpdated, ViewModel.Start.Findings.FindingsDialogParameters sharedObject) : base(context, "Work Orders")
        {
            _onCountUpdated = onCountUpdated;
            _sharedObject = sharedObject;

            SetInfoIconText(null);
        }

        public void OnRefreshComplete()
        {
            // A missing shared object or list counts as zero. For example, four work orders give
            // "Work Orders (4)" and show the section.
            var linkedworkordercount = 0;
            if (_sharedObject != null)
            {
                if (_sharedObject.LinkedWorkOrder != null)
                {
                    linkedworkordercount += _sharedObject.LinkedWorkOrder.Count;
                }
            }
            SetTitle(linkedworkordercount);

            // Runs before the visibility change, so a listener sees the updated title first.
            if (_onCountUpdated != null)
            {
                _onCountUpdated();
            }

            if (IsExpanderVisible == true && linkedworkordercount == 0)
            {
                HideExpander();
            }
            else if (IsExpanderVisible == false && linkedworkordercount > 0)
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
