/*
 * Dialog view model titled "Print" whose single command closes the dialog and then shows a
 * completion alert.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    public class LedgerEntryPrintViewModel : BaseDialogViewModel
    {
        #region Commands
        private RelayCommand _PrintCommand;
        public RelayCommand PrintCommand => _PrintCommand ?? (_PrintCommand = new RelayCommand(Print));
        #endregion

        public LedgerEntryPrintViewModel(INavigationContext NavigationContext,LedgerViewModel Parameter) : base(NavigationContext,"Print")
        {
        }

        #region Method
        void Print()
        {
            // The dialog is closed first, so the alert appears after it has been dismissed.
            Close();
            VMService.DialogService.AlertOnUI(MessageType.Alert,"Printing Completed Successfully.");
        }
        #endregion
    }
}
