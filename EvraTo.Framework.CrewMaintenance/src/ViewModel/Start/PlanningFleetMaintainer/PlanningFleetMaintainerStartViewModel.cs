/*
 * Hosts the shared planning fleet screen as a list-detail pair. The base class obtains the side
 * list and the detail from CreateSideList and CreateDetail, and both receive this screen's
 * NavigationContext. AddFleetCommand opens the add-fleet dialog through the module navigation
 * service.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.PlanningFleetMaintainer;


namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.PlanningFleetMaintainer
{
    /// <summary>
    /// View Model for navigation Details view
    /// </summary>
    public class PlanningFleetMaintainerStartViewModel : ListDetailViewModel<PlanningFleetMaintainerWrapper>
    {
        #region Fields
        private RelayCommand _addFleetCommand;
        #endregion

        #region Constructor
        public PlanningFleetMaintainerStartViewModel()
            : base("Shared Planning Fleet", "Shared Planning Fleet", null)
        {
        }
        #endregion

        #region Commands
        /// <summary>
        /// The command is created on first access and has no CanExecute check, so it is always
        /// enabled.
        /// </summary>
        public RelayCommand AddFleetCommand => _addFleetCommand ?? (_addFleetCommand = new RelayCommand(AddFleet));
        private void AddFleet()
        {
            // The dialog is opened with this screen's NavigationContext.
            VMService.ModuleNavigationService.CrewMaintenance.CrewingNavigateAddFleetDialogView(NavigationContext);
        }
        #endregion

        #region Abstract Overrides
        protected override INavigationChildCollection CreateSideList()
        {
            return new PlanningFleetMaintainerStartItemsViewModel(NavigationContext);
        }

        protected override INavigationChild CreateDetail()
        {
            return new PlanningFleetMaintainerStartItemViewModel(NavigationContext);
        }
        #endregion

        public override void Cleanup()
        {
            // Dropping the command means the next access to AddFleetCommand would build a new one.
            _addFleetCommand = null;
          
            base.Cleanup();
        }
    }
}
