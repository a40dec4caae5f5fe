/*
 * Keeps the Documents panel title in step with the technical circulars linked through the shared
 * work order object's corrective actions, and shows the panel only while that count is above zero.
 */
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

using System;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect.Links
{
    public class TechnicalCircularExpanderViewModel : DefectLinkExpanderViewModel
    {
        private Action _onCountUpdated;
        private DefectWorkOrderViewModel _sharedObject;
        
        public TechnicalCircularExpanderViewModel(INavigationContext context, Action onCountUpdated, DefectWorkOrderViewModel sharedObject) : base(context, "Documents")
        {
            _onCountUpdated = onCountUpdated;
            _sharedObject = sharedObject;
            SetInfoIconText(null);
        }

        /// <summary>
        /// The count callback runs after the title update and before visibility changes. A count of
        /// 0 hides the panel; a count of 1 shows it as "Documents (1)".
        /// </summary>
        public void OnRefreshComplete()
        {
            int tCount = 0;

            if (_sharedObject != null && _sharedObject.CorrectiveActionLinkedTechnicalCircular != null)
            {
                tCount += _sharedObject.CorrectiveActionLinkedTechnicalCircular.Count;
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
            // Only the callback is dropped; the shared object is left to its owner.
            _onCountUpdated = null;

            base.Cleanup();
        }
    }
}
