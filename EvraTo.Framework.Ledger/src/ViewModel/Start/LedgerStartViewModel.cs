/*
 * Backs the ledger start screen. Three commands are created lazily, and each one calls a
 * ledger-opening method on VMService.ModuleNavigationService.Ledger. The constructor gives the
 * base navigation view model the "Ledger" names and an icon resource key. Cleanup drops the cached
 * commands before calling the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Start
{
    public class LedgerStartViewModel : BaseNavigationViewModel
    {
        public RelayCommand OpenVesselCompanyLedgerCommand
        {
            // The command is built on first read and then cached in the field. CanOpenLedger
            // always returns true, so this command is always executable.
            get { return _openVesselCompanyLedgerCommand ?? (_openVesselCompanyLedgerCommand = new RelayCommand(OpenLedger, CanOpenLedger)); }
        }
        private RelayCommand _openVesselCompanyLedgerCommand;

        public RelayCommand OpenVesselPurchaseLedgerCommand
        {
            get { return _openVesselPurchaseLedgerCommand ?? (_openVesselPurchaseLedgerCommand = new RelayCommand(OpenPurchaseLedger)); }
        }
        private RelayCommand _openVesselPurchaseLedgerCommand;

        public RelayCommand OpenSalesLedgerCommand
        {
            get { return _openSalesLedgerCommand ?? (_openSalesLedgerCommand = new RelayCommand(OpenSalesLedger)); }
        }
        private RelayCommand _openSalesLedgerCommand;

        public LedgerStartViewModel()
            : base("Ledger", "Ledger", new ResourceIcon("LedgerGeometry"))
        {
            
        }

        private void OpenLedger()
        {
            VMService.ModuleNavigationService.Ledger.OpenVesselAccountLedger();
        }

        private bool CanOpenLedger()
        {
            return true;
        }

        private void OpenPurchaseLedger()
        {
            VMService.ModuleNavigationService.Ledger.OpenVesselPurchaseLedger();
        }

        private void OpenSalesLedger()
        {
            VMService.ModuleNavigationService.Ledger.OpenEntitySalesLedger();
        }

        private void OpenEntityPurchaseLedger()
        {
            VMService.ModuleNavigationService.Ledger.OpenEntityPurchaseLedger();
        }

        public override void Cleanup()
        {
            // With these fields nulled, any getter read after Cleanup builds a new RelayCommand
            // rather than returning the old one.
            _openVesselCompanyLedgerCommand = null;
            _openVesselPurchaseLedgerCommand = null;
            _openSalesLedgerCommand = null;
            base.Cleanup();
        }
    }
}
