/*
 * Wraps a port planning activity detail as a task item. The constructor stores the detail,
 * OpenLink forwards to its EditTask, and Cleanup cleans the detail up and nulls it before the base
 * cleanup runs.
 */
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class InspectionPortPlanningTaskItem : CommonPortPlanningTaskItem
    {
        /// <summary>
        /// The task of the given inspection.
        /// </summary>
        public InspectionPortPlanningTaskItem(EvraTo.Framework.Common.Services.INavigationContext context, PortPlanningActivityDetailViewModel item) : base(context)
        {
            _inspection = item;
        }

        #region Local Member
        private PortPlanningActivityDetailViewModel _inspection;
        #endregion

        #region Overrides

        public override void Cleanup()
        {
            // Because the field is nulled after cleanup, a repeated Cleanup skips the detail and a
            // later OpenLink does nothing.
            if (_inspection != null)
            {
                _inspection.Cleanup();
                _inspection = null;
            }

            base.Cleanup();
        }
        #endregion

        protected override void OpenLink()
        {
            if (_inspection != null)
            {
                _inspection.EditTask();
            }
        }
    }
}
