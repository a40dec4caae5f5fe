/*
 * Edits the vessel cash account mappings of the accounting company chosen in the side list.
 * Refresh rebuilds a mapping collection for the chosen company and then loads the company's name.
 * Save validates, sends only changed rows, clears the dirty flag and hands the returned ids back
 * to the collection. The navigation context's dirty flag gates the commands: Save needs unsaved
 * edits, and both copy commands need none. Cancel asks for confirmation before discarding edits by
 * running Refresh again.
 */
using DevExpress.Mvvm.Native;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselOnboardCrew;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.VesselCashAccountMapping
{
    public class VesselCashAccountMappingItemViewModel : DetailViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        private string _accountingCompanyName;
        public string AccountingCompanyName
        {
            get { return _accountingCompanyName; }
            set { Set(() => AccountingCompanyName, ref _accountingCompanyName, value); }
        }

        private VesselCashAccountMappingCollection _accountMappingCollection;
        public VesselCashAccountMappingCollection AccountMappingCollection
        {
            get { return _accountMappingCollection; }
            set { Set(() => AccountMappingCollection, ref _accountMappingCollection, value); }
        }

        /// <summary>
        /// The company wrapper from the last Refresh, or null when the parameter was of another
        /// type. GetSaveRequest, NavigateVessel and both copy commands read their ids from it.
        /// </summary>
        private AccountingCompanyPreviewWrapperViewModel _refreshParameter;
        public AccountingCompanyPreviewWrapperViewModel RefreshParameter
        {
            get { return _refreshParameter; }
            set { Set(() => RefreshParameter, ref _refreshParameter, value); }
        }

        public VesselCashAccountMappingItemViewModel(INavigationContext context) : base(context)
        {
            // Every dirty-flag change re-evaluates all five commands, so Save turns on and the
            // copy commands turn off as soon as an edit is made.
            NavigationContext.IsDirtyChanged += (sender, args) => RaiseCommandChanges();
        }

        /// <summary>
        /// As async void, callers cannot await this, and base.Refresh runs only after the company
        /// name lookup has finished.
        /// </summary>
        public async override void Refresh(object parameter)
        {
            RefreshParameter = parameter != null && parameter is AccountingCompanyPreviewWrapperViewModel ? parameter as AccountingCompanyPreviewWrapperViewModel : null;

            // The previous collection is cleaned up and released before a collection for the new
            // parameter is built.
            if (AccountMappingCollection != null)
            {
                AccountMappingCollection.Cleanup();
                AccountMappingCollection = null;
            }

            // Both callbacks lead to RaiseCommandChanges, so Save follows row changes and Copy
            // Selected follows the selection.
            AccountMappingCollection = new VesselCashAccountMappingCollection(NavigationContext, RefreshParameter, OnCollectionChanged, OnSelectedItemsChanged);
            AccountMappingCollection.Refresh();
            await GetAccCompanyAdditionalInfo();

            base.Refresh(parameter);
        }

        private async Task GetAccCompanyAdditionalInfo()
        {
            // Cleared first, so a blank id, a cancelled lookup or a null result leaves no name
            // from the previously selected company.
            AccountingCompanyName = null;
            if (RefreshParameter != null && !string.IsNullOrWhiteSpace(RefreshParameter.AccountingCompanyId))
            {
                AccountingCompanyDetail accountingCompany = null;
                // The busy count is raised before the call and lowered in finally, so it drops
                // even when the call is cancelled or throws.
                AddIsBusy();
                try
                {
                    accountingCompany = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanyAdditionalInfo(RefreshParameter.AccountingCompanyId, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                AccountingCompanyName = accountingCompany?.AccountingCompanyName;
            }
        }

        #region Commands
        private RelayCommand _navigateVesselCommand;
        public RelayCommand NavigateVesselCommand
        {
            get { return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel)); }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        private RelayCommand _copyAllCommand;
        public RelayCommand CopyAllCommand
        {
            get { return _copyAllCommand ?? (_copyAllCommand = new RelayCommand(CopyAllMappedAccounts, CanCopyAllMappedAccounts)); }
        }

        private RelayCommand _copySelectedCommand;
        public RelayCommand CopySelectedCommand
        {
            get { return _copySelectedCommand ?? (_copySelectedCommand = new RelayCommand(CopySelectedMappedAccounts, CanCopySelectedMappedAccounts)); }
        }

        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel)); }
        }

        private void OnCollectionChanged()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Called on dirty-flag changes, collection changes and selection changes. The getters
        /// create any command not yet built, so all five are always refreshed.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (NavigateVesselCommand != null)
            {
                NavigateVesselCommand.RaiseCanExecuteChanged();
            }

            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            if (CancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }

            if (CopyAllCommand != null)
            {
                CopyAllCommand.RaiseCanExecuteChanged();
            }

            if (CopySelectedCommand != null)
            {
                CopySelectedCommand.RaiseCanExecuteChanged();
            }
        }

        private void NavigateVessel()
        {
            // Without a vessel id the command does nothing.
            if(RefreshParameter != null && !string.IsNullOrWhiteSpace(RefreshParameter.VesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(RefreshParameter.VesselId, false, false);
            }
        }

        private bool CanSave()
        {
            // Save needs unsaved edits and at least one mapping row.
            return NavigationContext != null
                && NavigationContext.IsDirty && AccountMappingCollection != null
                && AccountMappingCollection.Any();
        }

        private async void Save()
        {
            // CanSave is checked again because the command can run after its state has changed.
            // All stops at the first invalid mapping, so rows after it are not validated in this
            // pass.
            if (CanSave() && Validate() && AccountMappingCollection.All(mapping => mapping.Validate()))
            {
                // Building the request also removes some rows from the collection (see
                // GetSaveRequest).
                var request = GetSaveRequest();
                DataServices.Shared.Contracts.UpdateResponse<List<string>> response = null;
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.VesselOnboardCrewService.SaveVesselCashAccountCodeMappingDetails(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                // Counts as success when RecordsAffected is an int above zero or OperationSuccess
                // is true. For example, RecordsAffected 0 with OperationSuccess false shows the
                // error alert, and so does a cancelled call, which leaves response null.
                if (response != null && ((response.RecordsAffected is int i && i > 0) || response.OperationSuccess))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Account transaction mappings saved successfully.");
                    // The dirty flag is cleared before the collection refreshes, which disables
                    // Save and enables the copy commands through the IsDirtyChanged handler.
                    NavigationContext.ClearIsDirty();
                    await AccountMappingCollection.RefreshAfterSave(response.Result);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save account transaction mappings.");
                }
            }
        }

        private SaveVesselCashAccountCodeMappingRequest GetSaveRequest()
        {
            var data = new SaveVesselCashAccountCodeMappingRequest
            {
                ChartHeaderId = RefreshParameter.ChartHeaderId,
                CoyId = RefreshParameter.AccountingCompanyId,
                TransactionAccountMapping = new List<VesselCashAccountCodeMappingDetails>()
            };

            // A row marked deleted that has no OtaId is dropped locally instead of being sent. A
            // deleted row that has an OtaId stays and is sent with IsDeleted set.
            AccountMappingCollection.RemoveAll(item => item.IsDeleted && string.IsNullOrWhiteSpace(item.OtaId));

            // Only dirty rows go into the request, so an edit touching two of ten rows sends two
            // entries.
            foreach (var detail in AccountMappingCollection.Where(x => x.IsDirty))
            {
                data.TransactionAccountMapping.Add(new VesselCashAccountCodeMappingDetails()
                { 
                    OtaId = detail.OtaId,
                    TransactionTypeId = detail.TransactionType,
                    ChartDetailId = detail.ChdId,
                    IsSplitTransaction = detail.IsSplitTransaction,
                    IsDeleted = detail.IsDeleted,
                    AccountType = detail.TransactionAccountTypeId
                });
            }

            return data;
        }

        private void Cancel()
        {
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                // A null or false confirmation result keeps the edits.
                VMService.DialogService.Confirm("Are you sure you want to cancel the current operation? Unsaved data will be lost.", confirmationResult =>
                {
                    if (confirmationResult != null && (bool)confirmationResult)
                    {
                        RefreshPage();
                    }
                });
            }
            else
            {
                RefreshPage();
            }
        }

        private void RefreshPage()
        {
            // The dirty flag is cleared before Refresh(Parameter) rebuilds the collection from the
            // last navigation parameter, which discards all edits.
            if(NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            Refresh(Parameter);
        }

        private bool CanCopyAllMappedAccounts()
        {
            // This is the reverse of CanSave's dirty check: copying is offered only when there are
            // no unsaved edits and at least one row.
            return NavigationContext != null && !NavigationContext.IsDirty
                && AccountMappingCollection != null && AccountMappingCollection.Any();
        }

        private void CopyAllMappedAccounts()
        {
            var parameters = new Dictionary<string, object>();
            // Copy All passes only the source company. Copy Selected also adds the selected rows'
            // OtaIds.
            parameters.Add("Source Company", RefreshParameter);
            VMService.ModuleNavigationService.Invoicing.NavigateCopyVesselCashAccountsDialogView(
                NavigationContext, parameters);
        }

        private void OnSelectedItemsChanged()
        {
            RaiseCommandChanges();
        }

        private bool CanCopySelectedMappedAccounts()
        {
            return NavigationContext != null && !NavigationContext.IsDirty
                && AccountMappingCollection != null
                && AccountMappingCollection.SelectedItems != null && AccountMappingCollection.SelectedItems.Any();
        }

        private void CopySelectedMappedAccounts()
        {
            var parameters = new Dictionary<string, object>();
            parameters.Add("Source Company", RefreshParameter);
            // ToList fixes the ids at the moment the command runs, so later selection changes do
            // not alter what is passed.
            parameters.Add("Selected Vessel Cash Accounts", AccountMappingCollection.SelectedItems.Select(x => x.OtaId).ToList());
            VMService.ModuleNavigationService.Invoicing.NavigateCopyVesselCashAccountsDialogView(
                NavigationContext, parameters);
        }
        #endregion

        public override void Cleanup()
        {
            if (AccountMappingCollection != null)
            {
                // Each mapping is cleaned up first, then the collection itself, which is then
                // emptied and released.
                AccountMappingCollection.ForEach(mapping => mapping.Cleanup());
                AccountMappingCollection.Cleanup();
                AccountMappingCollection.Clear();
                AccountMappingCollection = null;
            }

            if (RefreshParameter != null)
            {
                RefreshParameter.Cleanup();
                RefreshParameter = null;
            }

            // Nulling the backing fields means a later getter access would build new commands.
            _navigateVesselCommand = null;
            _saveCommand = null;
            _cancelCommand = null;
            _copyAllCommand = null;
            _copySelectedCommand = null;

            base.Cleanup();
        }
    }
}
