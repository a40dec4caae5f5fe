/*
 * Expander section titled "Documents" that counts the technical circulars linked to a finding. It
 * reads the count from the LinkedTechnicalCircular list on the shared findings-dialog parameters
 * instead of loading anything. OnRefreshComplete recounts, retitles, calls the count callback and
 * then hides the section at zero or shows it above zero.
 */
using System;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Inspection.ViewModel.Start.InspectionFindings.Links
{
    public class TechnicalCircularExpanderViewModel : InspectionLinkExpanderViewModel
    {
        private Action _onCountUpdated;
        private ViewModel.Start.Findings.FindingsDialogParameters _sharedObject;

        public TechnicalCircularExpanderViewModel(INavigationContext context, Action onCountUpdated, ViewModel.Start.Findings.FindingsDialogParameters sharedObject) : base(context, "Documents")
        {
            _onCountUpdated = onCountUpdated;
            _sharedObject = sharedObject;

            SetInfoIconText(null);
        }

        public void OnRefreshComplete()
        {
            // A missing shared object or list counts as zero. For example, two circulars give
            // "Documents (2)" and a visible section, and dropping back to zero hides it.
            var linkedTechCircularCount = 0;
            if (_sharedObject != null)
            {
                if (_sharedObject.LinkedTechnicalCircular != null)
                {
                    linkedTechCircularCount += _sharedObject.LinkedTechnicalCircular.Count;
                }
            }
            SetTitle(linkedTechCircularCount);

            // The callback runs before visibility is updated, so a listener sees the new title but
            // the previous IsExpanderVisible.
            if (_onCountUpdated != null)
            {
                _onCountUpdated();
            }

            if (IsExpanderVisible == true && linkedTechCircularCount == 0)
            {
                HideExpander();
            }
            else if (IsExpanderVisible == false && linkedTechCircularCount > 0)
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
