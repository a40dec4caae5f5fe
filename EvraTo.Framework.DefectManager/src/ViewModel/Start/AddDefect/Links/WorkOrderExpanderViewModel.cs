/*
 * Keeps the Work Orders panel title in step with the work orders linked through the shared work
 * order object's corrective actions, and shows the panel only while that count is above zero.
 */
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

using System;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect.Links
{
    public class WorkOrderExpanderViewModel : DefectLinkExpanderViewModel
    {
        private Action _onCountUpdated;
        private DefectWorkOrderViewModel _sharedObject;

        public WorkOrderExpanderViewModel(INavigationContext context, Action onCountUpdated, DefectWorkOrderViewModel sharedObject) : base(context, "Work Orders")
        {
            _onCountUpdated = onCountUpdated;
            _sharedObject = sharedObject;
            SetInfoIconText(null);
        }

        /// <summary>
        /// The count is read fresh on each call. No shared object or no list counts as 0, which
        /// hides the panel; 3 linked work orders give "Work Orders (3)" and show it.
        /// </summary>
        public void OnRefreshComplete()
        {
            int tCount = 0;

            if (_sharedObject != null && _sharedObject.CorrectiveActionLinkedWorkOrder != null)
            {
                tCount += _sharedObject.CorrectiveActionLinkedWorkOrder.Count;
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
