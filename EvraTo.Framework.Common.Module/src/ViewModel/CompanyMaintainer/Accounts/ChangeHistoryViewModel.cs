/*
 * Shows the change history of one company bank account. On refresh it first loads the currency
 * lookup, then fetches the history rows for the account ID passed in the navigation dictionary and
 * wraps each row in its own view model. Selecting a row rebuilds two panes as fresh
 * VixBankDetailViewModel instances: the existing details and the requested changes.
 * OpenIbanHistoryCommand reads the IBAN request history ID from one of those panes and navigates
 * to the IBAN details screen. Each service call gets its own busy scope, and Cleanup releases the
 * lists, the panes and the cached command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts
{
    public partial class ChangeHistoryViewModel : BaseNavigationViewModel
    {
        private string _bankAccountId;
        /// <summary>
        /// Holds one row view model per history entry and is replaced as a whole on refresh, never
        /// updated in place.
        /// </summary>
        private List<ViewModelBase.ShipsureMaintainer.VixAccountDetailsViewModel> _companyBankDetail;
        private ViewModelBase.ShipsureMaintainer.VixAccountDetailsViewModel _requestDetailsSelectedItem;
        private VixBankDetailViewModel _bankDetails;
        private VixBankDetailViewModel _requestedChanges;
        private List<Lookup> _currencyList;
        /// <summary>
        /// Defaults to false and nothing in this file sets it, so unless it is set from outside,
        /// OpenIbanView passes true as the last navigation argument.
        /// </summary>
        private bool _isView;


        /// <summary>
        /// Its string parameter is what OpenIbanView uses to choose which pane's IBAN history to
        /// open.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand<string> _openIbanHistoryCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand<string> OpenIbanHistoryCommand { get { return _openIbanHistoryCommand ?? (_openIbanHistoryCommand = new GalaSoft.MvvmLight.Command.RelayCommand<string>(OpenIbanView)); } }

        public ChangeHistoryViewModel() : base("Change History", "Change History", new ResourceIcon("InvoiceGeometry"))
        {

        }

        public async override Task RefreshAsync(object parameter)
        {
            // The currency list loads first, under its own cancellation token, so lookups are in
            // place before the history rows are built.
            AddIsBusy();
            ReleaseCurrentCancelationToken();

            // Only the currency load receives this token; the history request below is made
            // without one.
            var token = CreateCurrentCancelationToken();
            try
            {
                await GetCurrencyList(token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // With a null parameter only the currency list is refreshed, and the history list and
            // panes keep what they held before.
            if (parameter != null)
            {

                Dictionary<string, object> parameters = parameter as Dictionary<string, object>;
                // Indexing throws when "CompanyBankDetailId" is absent; a null value leaves the ID
                // null and nothing is loaded.
                _bankAccountId = parameters["CompanyBankDetailId"] != null ? parameters["CompanyBankDetailId"].ToString() : null;
                // This stays null when the ID is null or whitespace, and nothing below reads it in
                // that case.
                List<VixAccountDetails> companyDetails = null;
                if (!string.IsNullOrWhiteSpace(_bankAccountId))
                {
                    BankAccountRequest request = new BankAccountRequest
                    {
                        BankAccountId = _bankAccountId
                    };
                    // This second busy scope covers only the history request and row building. The
                    // finally keeps AddIsBusy and RemoveIsBusy paired even when the request throws
                    // something other than cancellation and the exception propagates.
                    AddIsBusy();
                    try
                    {
                        companyDetails = await VMService.DataService.ShipsureMaintainerService.GetChangeHistory(request);
                        // When the service returns null or no rows, the list, panes and selection
                        // keep their previous values and are not cleared.
                        if (companyDetails != null && companyDetails.Any())
                        {
                            // Each history row wraps one change request; the first row supplies
                            // the initial existing and requested details.
                            CompanyBankDetail = companyDetails.Select(x => new ViewModelBase.ShipsureMaintainer.VixAccountDetailsViewModel(x, NavigationContext)).ToList();
                            BankDetails = new VixBankDetailViewModel(companyDetails.FirstOrDefault().BankDetail, NavigationContext);
                            RequestedChanges = new VixBankDetailViewModel(companyDetails.FirstOrDefault().RequestedChanges, NavigationContext);
                            // Every row is compared before the selection is set, so the first
                            // selected row already has its field comparison done.
                            CompanyBankDetail.ForEach(x => x.CompareAllFields());
                            // Assigning the selection goes through the setter, which runs
                            // OnRequestDetailsSelectedItemChanged. That handler builds both panes
                            // again from this row's own BankDetail and RequestedChanges, replacing
                            // the instances created just above.
                            RequestedDetailsSelectedItem = CompanyBankDetail.FirstOrDefault();
                        }
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
            }
        }



        /// <summary>
        /// Cancellation is swallowed here, leaving CurrencyList as it was rather than failing the
        /// refresh.
        /// </summary>
        private async Task GetCurrencyList(CancellationToken token)
        {
            try
            {
                List<Lookup> currencyList = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
                // A null result leaves CurrencyList as it was, the same as a cancelled call.
                if (currencyList != null)
                {
                    // The identifier is kept as is while the description is prefixed with it, for
                    // example identifier "EUR" and description "Euro" give "EUR - Euro".
                    CurrencyList = currencyList.Select(l => new Lookup() { Identifier = l.Identifier, Description = l.Identifier + " - " + l.Description }).ToList();
                }
            }
            catch (OperationCanceledException)
            { }
        }




        /// <summary>
        /// Rebuilds both detail panes from the selected row; a missing side, or no selection,
        /// clears that pane.
        /// </summary>
        private void OnRequestDetailsSelectedItemChanged(ViewModelBase.ShipsureMaintainer.VixAccountDetailsViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                if (selectedItem.BankDetail != null)
                {
                    BankDetails = new VixBankDetailViewModel(selectedItem.BankDetail, NavigationContext);
                }
                else
                {
                    BankDetails = null;
                }
                if (selectedItem.RequestedChanges != null)
                {
                    RequestedChanges = new VixBankDetailViewModel(selectedItem.RequestedChanges, NavigationContext);
                }
                else
                {
                    RequestedChanges = null;
                }
            }

            else
            {
                BankDetails = null;
                RequestedChanges = null;
            }
        }

        /// <summary>
        /// "ExistingDetails" picks the current bank details; any other value picks the requested
        /// changes. With no history ID nothing opens.
        /// </summary>
        private void OpenIbanView(string validate)
        {
            string iBanCode = null;
            // The match is exact and case-sensitive, so a null or differently cased parameter
            // falls through to the requested changes.
            if (validate == "ExistingDetails")
            {
                // A null pane or a null Entity gives a null ID, and the whitespace check below
                // then skips navigation.
                iBanCode = BankDetails != null && BankDetails.Entity != null ? BankDetails.Entity.IBANRequestHistoryId : null;
            }
            else
            {
                iBanCode = RequestedChanges != null && RequestedChanges.Entity != null ? RequestedChanges.Entity.IBANRequestHistoryId : null;
            }
            // For example, a history ID of "" or " " fails this check just as null does, so no
            // screen opens.
            if (!string.IsNullOrWhiteSpace(iBanCode))
            {
                // The copy action is null here, and the copy button shows only when the screen is
                // not in view mode.
                VMService.ModuleNavigationService.Common.CompanyMaintainerNavigateBankDetailsIbanView(NavigationContext, iBanCode, null, !IsView);
            }

        }

        /// <summary>
        /// Child detail view models get their own Cleanup before being released.
        /// </summary>
        public override void Cleanup()
        {
            if (CompanyBankDetail != null)
            {
                CompanyBankDetail.Clear();
                CompanyBankDetail = null;
            }
            if (BankDetails != null)
            {
                BankDetails.Cleanup();
                BankDetails = null;
            }
            if (RequestedChanges != null)
            {
                RequestedChanges.Cleanup();
                RequestedChanges = null;
            }
            if (CurrencyList != null)
            {
                CurrencyList.Clear();
                CurrencyList = null;
            }
            // Clearing the selection runs the change handler, which sets both panes to null again.
            // They were already released above, so this only raises their property-change
            // notifications.
            RequestedDetailsSelectedItem = null;
            // Dropping the cached command means that reading OpenIbanHistoryCommand after Cleanup
            // creates a new one through the lazy getter.
            _openIbanHistoryCommand = null;
            base.Cleanup();
        }

        public string BankAccountId
        {
            get { return _bankAccountId; }
            set
            {
                _bankAccountId = value;
                // RefreshAsync writes the backing field directly, so loading an account raises no
                // notification for this property.
                RaisePropertyChanged(() => BankAccountId);
            }
        }

        public List<ViewModelBase.ShipsureMaintainer.VixAccountDetailsViewModel> CompanyBankDetail
        {
            get { return _companyBankDetail; }
            set
            {
                _companyBankDetail = value;
                RaisePropertyChanged(() => CompanyBankDetail);
            }
        }

        public VixBankDetailViewModel BankDetails
        {
            get { return _bankDetails; }
            set
            {
                _bankDetails = value;
                RaisePropertyChanged(() => BankDetails);
            }
        }

        public VixBankDetailViewModel RequestedChanges
        {
            get { return _requestedChanges; }
            set
            {
                _requestedChanges = value;
                RaisePropertyChanged(() => RequestedChanges);
            }
        }

        public List<Lookup> CurrencyList
        {
            get { return _currencyList; }
            set
            {
                _currencyList = value;
                RaisePropertyChanged(() => CurrencyList);
            }
        }

        public bool IsView
        {
            get { return _isView; }
            set
            {
                _isView = value;
                RaisePropertyChanged(() => IsView);
            }
        }

        public ViewModelBase.ShipsureMaintainer.VixAccountDetailsViewModel RequestedDetailsSelectedItem
        {
            get { return _requestDetailsSelectedItem; }
            set
            {
                _requestDetailsSelectedItem = value;
                RaisePropertyChanged(() => RequestedDetailsSelectedItem);
                // The handler runs on every assignment, even when the same row is set again, so
                // the panes are rebuilt as new view models each time.
                OnRequestDetailsSelectedItemChanged(value);
            }
        }
    }
}
