/*
 * Loads the bank accounts of one supplier company for a dialog and offers a command that opens an
 * IBAN history view. Refresh reads the supplier id and name from a parameter dictionary and
 * requests masked bank details from the accounts service. It wraps each returned record in a
 * SupplierCompanyBankAccountViewModel and preselects the first one. Cleanup clears the collection
 * and the selection, drops the command and then calls the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System.Threading;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using System.Linq;
using SupplierCompanyBankAccountViewModel = EvraTo.Framework.Common.Module.ViewModel.Purchasing.SupplierCompanyBankAccountViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.BankDetail
{
    public partial class BankDetailDialogViewModel : BaseNavigationViewModel
    {
        private string _supplierid;
        private string _supplierName;
        private SpecialisedObservableCollection<SupplierCompanyBankAccountViewModel> _bankAccounts;
        private SupplierCompanyBankAccountViewModel _selectedBank;
        private RelayCommand<string> _openIbanHistoryCommand;
        public RelayCommand<string> OpenIbanHistoryCommand
        {
            // The command is created on first access and cached; Cleanup nulls the field, so a
            // later access builds a new one.
            get { return _openIbanHistoryCommand ?? (_openIbanHistoryCommand = new RelayCommand<string>(OpenIbanView)); }
        }
        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> inputParameter = parameter as Dictionary<string, object>;
                // Expects a dictionary whose SupplierId and SupplierName entries hold strings.
                _supplierid = (string)inputParameter["SupplierId"];
                _supplierName = (string)inputParameter["SupplierName"];
                // update title
                Title += _supplierName;
                List<AccountingCompanyBankDetail> bankAccountsDetails = null;
                var req = new GetCompanyBankDetailsRequest();
                req.CompanyId = _supplierid;
                req.IsMaskDetails = true;
                // The previous token is released before a new one is taken for this load.
                ReleaseCurrentCancelationToken();

                CancellationToken token = GetCurrentCancellationToken();
                // Paired with RemoveIsBusy in the finally block, so the busy state is undone even
                // when the call throws.
                AddIsBusy();
                try
                {
                    bankAccountsDetails = await VMService.DataService.AccountsServiceCoreAPI.GetCompanyBankDetails(req, token);
                }
                catch (System.OperationCanceledException) { }
                catch (System.Exception) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (bankAccountsDetails != null && bankAccountsDetails.Any())
                {
                    BankAccounts = new SpecialisedObservableCollection<SupplierCompanyBankAccountViewModel>(bankAccountsDetails.Select(ba => new SupplierCompanyBankAccountViewModel(ba)).ToList());
                    SelectedBank = BankAccounts.FirstOrDefault();
                }
                else
                {
                    // On an empty or failed load only the selection is cleared; BankAccounts keeps
                    // whatever collection it held before.
                    SelectedBank = null;
                }
            }
            base.Refresh(parameter);
        }

        private void OpenIbanView(string ibanRequestHistoryId)
        {
            // Null, empty or whitespace ids are ignored and no navigation happens.
            if (!string.IsNullOrWhiteSpace(ibanRequestHistoryId))
            {
                VMService.ModuleNavigationService.Common.CompanyMaintainerNavigateBankDetailsIbanView(NavigationContext, ibanRequestHistoryId, null);
            }
        }

        public override void Cleanup()
        {
            if (_bankAccounts != null)
            {
                _bankAccounts.Clear();
                _bankAccounts = null;
            }
          
            if (_selectedBank != null)
            {
                // Only the selected item gets Cleanup; the other items are just cleared from the
                // collection.
                _selectedBank.Cleanup();
                _selectedBank = null;
            }

            _openIbanHistoryCommand = null;
            
            base.Cleanup();
        }

        public SpecialisedObservableCollection<SupplierCompanyBankAccountViewModel> BankAccounts
        {
            get { return _bankAccounts; }
            set
            {
                _bankAccounts = value;
                RaisePropertyChanged(() => BankAccounts);
            }
        }

        public SupplierCompanyBankAccountViewModel SelectedBank
        {
            get { return _selectedBank; }
            set
            {
                _selectedBank = value;
                RaisePropertyChanged(() => SelectedBank);
            }
        }
    }
}
