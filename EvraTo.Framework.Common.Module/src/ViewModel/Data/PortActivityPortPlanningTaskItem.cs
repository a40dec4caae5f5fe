/*
 * A planning task item for a port activity. Opening its link starts editing the wrapped activity,
 * and cleaning it up also cleans up and releases that activity, so the item owns the activity's
 * lifetime.
 */
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class PortActivityPortPlanningTaskItem : CommonPortPlanningTaskItem
    {
        /// <summary>
        /// The task of the given port activity.
        /// </summary>
        public PortActivityPortPlanningTaskItem(EvraTo.Framework.Common.Services.INavigationContext context, PortPlanningActivityDetailViewModel item) : base(context)
        {
            _activity = item;
        }

        #region variable
        private PortPlanningActivityDetailViewModel _activity;
        #endregion
        #region methods
        protected override void OpenLink()
        {
            // Does nothing when no activity was given or once Cleanup has cleared it.
            _activity?.EditTask();
        }

        public override void Cleanup()
        {
            if (_activity != null)
            {
                _activity.Cleanup();
                _activity = null;
            }
            base.Cleanup();

        }
        #endregion
    }
}
