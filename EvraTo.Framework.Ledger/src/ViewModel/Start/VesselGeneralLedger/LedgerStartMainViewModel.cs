/*
 * Builds the Vessel General Ledger start screen as a list-detail view, passing its title, subtitle
 * and LedgerGeometry icon to the base. CreateSideList and CreateDetail supply the side list of
 * vessel accounting companies and the start-item detail, each built with this view model's
 * NavigationContext. A command opens the ledger calculator dialog through the module navigation
 * service.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.VesselAccountingCompanyList;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.Ledger.ViewModel.Start.VesselGeneralLedger
{
    public class LedgerStartMainViewModel : ListDetailViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        private RelayCommand _navigateCalculatorCommand;
        /// <summary>
        /// Each read builds a new command bound to NavigateToCalculator and keeps the latest one in
        /// the field.
        /// </summary>
        public RelayCommand NavigateCalculatorCommand => _navigateCalculatorCommand = new RelayCommand(NavigateToCalculator);
        public LedgerStartMainViewModel() : base("Vessel General Ledger", "Vessel General Ledger",new ResourceIcon("LedgerGeometry")) { }
        protected override INavigationChildCollection CreateSideList()
        {
            return new VesselAccountingCompanyStartItemsViewModel(this.NavigationContext,"Ledger","LedgerGeometry", true);
        }
        protected override INavigationChild CreateDetail()
        {
            return new StartItemViewModel(this.NavigationContext);
        }
        private void NavigateToCalculator()
        {
            VMService.ModuleNavigationService.Ledger.NavigateToCalculatorDialog(NavigationContext);
        }
        public override void Cleanup()
        {
            // Drops the held command before base cleanup runs.
            _navigateCalculatorCommand = null;
            base.Cleanup();
        }


    }
}
