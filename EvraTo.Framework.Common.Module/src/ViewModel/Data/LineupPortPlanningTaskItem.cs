/*
 * Wraps a port crew change lineup detail as a port planning task item. OpenLink forwards to the
 * detail's NavigateToCrewChange, and Cleanup cleans up the detail and nulls the field before the
 * base cleanup runs.
 */
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class LineupPortPlanningTaskItem : CommonPortPlanningTaskItem
    {
        /// <summary>
        /// The task of the given crew change lineup.
        /// </summary>
        public LineupPortPlanningTaskItem(EvraTo.Framework.Common.Services.INavigationContext context, PortCrewChangeLineupDetailViewModel item) : base(context)
        {
            _lineup = item;
        }

        #region Local Member
        private PortCrewChangeLineupDetailViewModel _lineup;
        #endregion

        #region Overrides

        public override void Cleanup()
        {
            // Once the field is nulled, a repeated Cleanup skips the detail and OpenLink does
            // nothing.
            if (_lineup != null)
            {
                _lineup.Cleanup();
                _lineup = null;
            }

            base.Cleanup();
        }
        #endregion

        protected override void OpenLink()
        {
            if (_lineup != null)
            {
                _lineup.NavigateToCrewChange();
            }
        }
    }
}
