/*
 * Acts as the top-level view model for the Master Planner dashboard and owns a single
 * MasterPlannerViewModel child. On each refresh, the child is replaced with a fresh instance that
 * loads its data from the refresh parameter. Cleanup tears that child down before the base view
 * model.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner;

namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start
{
    /// <summary>
    ///   The super view-model for the Master Planner Dashboard module.
    /// </summary>
    public class StartViewModel
        : BaseNavigationViewModel
    {
        #region - ViewModels -

        private MasterPlannerViewModel _masterPlannerDetails;
        public MasterPlannerViewModel MasterPlannerDetails
        {
            get => _masterPlannerDetails;
            set => Set(() => MasterPlannerDetails, ref _masterPlannerDetails, value);
        }

        #endregion -.

        #region - Initialization -

        /// <summary>
        ///   Constructor
        /// </summary>
        public StartViewModel()
            : base("Master Planner Dashboard", "Master Planner Dashboard", new ResourceIcon("HodOverviewGeometry"))
        {

        }

        protected override void Refresh(object parameter)
        {
            // A new child is built on every refresh, and its RefreshAsync call is started without
            // being awaited, so this method returns before loading ends.
            MasterPlannerDetails = new MasterPlannerViewModel(NavigationContext);
            MasterPlannerDetails.RefreshAsync(parameter);
        }
        #endregion

        #region - Overrides -
        public override void Cleanup()
        {
            // The child is cleaned and detached first, so the base cleanup runs with no child
            // still attached.
            if (MasterPlannerDetails != null)
            {
                MasterPlannerDetails.Cleanup();
                MasterPlannerDetails = null;
            }
            base.Cleanup();
        }
        #endregion -.
    }
}
