/*
 * Hosts the consolidated vessel general ledger screen as a list-detail pair. A consolidated
 * accounting company side list sits alongside a VesLedgerConsolidatedStartItemViewModel detail,
 * and both are built with this screen's NavigationContext. A calculator command opens a dialog
 * through the ledger navigation service.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.VesAccComConsolidatedList;

namespace EvraTo.Framework.Ledger.ViewModel.Start.VesselGeneralLedgerConsolidated
{
    public class VesLedgerConsolidatedStartMainViewModel : ListDetailViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        #region Private Fields

        private RelayCommand _navigateCalculatorCommand;

        #endregion

        #region Public Properties
        public RelayCommand NavigateCalculatorCommand => _navigateCalculatorCommand = new RelayCommand(NavigateToCalculator);

        #endregion

        #region Constructor

        public VesLedgerConsolidatedStartMainViewModel() : base("Vessel General Ledger", "Vessel General Ledger", new ResourceIcon("LedgerGeometry"))
        {

        }

        #endregion

        #region Methods

        /// <summary>
        /// Each call builds a new detail that shares this screen's NavigationContext.
        /// </summary>
        protected override INavigationChild CreateDetail()
		{
			return new VesLedgerConsolidatedStartItemViewModel(NavigationContext);
		}

		protected override INavigationChildCollection CreateSideList()
		{
            // The label and icon key passed here match the ones used for this screen's own title
            // and icon.
            return new VesAccComConsolidatedStartItemsViewModel(NavigationContext, "Ledger Consolidated", "LedgerGeometry", true);
        }

        private void NavigateToCalculator()
        {
            VMService.ModuleNavigationService.Ledger.NavigateToCalculatorDialog(NavigationContext);
        }

        public override void Cleanup()
        {
            _navigateCalculatorCommand = null;
            base.Cleanup();
        }

        #endregion

    }
}
