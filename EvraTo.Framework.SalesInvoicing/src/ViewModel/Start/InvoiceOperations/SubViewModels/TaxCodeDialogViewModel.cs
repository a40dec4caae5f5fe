/*
 * Drives a dialog for assigning tax codes to billing lines. RefreshAsync takes a paged request and
 * looks up the accounting company, then the supplier company's CntId. It loads that id's tax codes
 * into TaxCodeList and builds BillingLinesList from the request and those codes; each lookup feeds
 * the next, so the order is fixed. The list calls back into RaiseCommandChanges so Copy All and
 * Save re-evaluate as lines change. Save sends only dirty lines, reports the outcome, broadcasts
 * the list on success and then closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.Model;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.BillingInput;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    public class TaxCodeDialogViewModel : BaseNavigationViewModel
    {
        #region fields

        /// <summary>
        /// Null until RefreshAsync receives a non-null request. Both command guards treat null as
        /// unable to run.
        /// </summary>
        private BillingInputsInvBillsCollectionViewModel _billingLinesList;
        /// <summary>
        /// Stays null if no supplier CntId was found, or if the tax-code call returned null or was
        /// cancelled. In that case it is passed as null to the billing list.
        /// </summary>
        private List<TaxCodeAndRateViewModel> _taxCodeList;
        private RelayCommand _copyAllCommand;
        private RelayCommand _saveCommand;
        #endregion fields


        #region poperties

        public BillingInputsInvBillsCollectionViewModel BillingLinesList
        {
            get { return _billingLinesList; }
            set { Set(() => BillingLinesList, ref _billingLinesList, value); }
        }

        public List<TaxCodeAndRateViewModel> TaxCodeList
        {
            get { return _taxCodeList; }
            set { Set(() => TaxCodeList, ref _taxCodeList, value); }

        }
        #endregion properties

        #region Command
        public RelayCommand CopyAllCommand
        {
            get
            {
                // Created on first read. RaiseCommandChanges skips a null field, and Cleanup nulls
                // it, so a later read builds a fresh command.
                return _copyAllCommand ??
                    (_copyAllCommand = new RelayCommand(CopyTaxCode, CanCopyTaxCode));

            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ??
                    (_saveCommand = new RelayCommand(Save, CanSave));

            }
        }

        #endregion commnad

        public TaxCodeDialogViewModel() : base("Complete Tax Code") { }


        public override async Task RefreshAsync(object parameter)
        {
            CancellationToken token = CreateCurrentCancelationToken();

            // Get details for current coyid of ship, for acc coy id
            string accCoyId = null;
            string supplierCoId = null;
            // A null parameter does nothing: no lookups run and BillingLinesList keeps its
            // previous value.
            if (parameter != null)
            {
                var p = parameter as RNRAndHOBDetailsPagedRequest;

                AccCompanyDetail coyDetails = null;

                accCoyId = p.CoyId;
                // The busy state is released in finally on every path, and
                // GetAccountingCompanyById takes its own nested pair inside this one. If the
                // lookup is cancelled, coyDetails stays null and the later steps are skipped.
                try
                {
                    AddIsBusy();
                    if (!string.IsNullOrWhiteSpace(accCoyId))
                        coyDetails = await GetAccountingCompanyById(accCoyId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }


                // Get details supplier coyid -- to get the supplier country id,
                // also for populating the drop down.
                if ((coyDetails != null) && (coyDetails.Company != null))
                {
                    supplierCoId = await GetSupplierCompany(coyDetails.Company.CmpId, token);
                }

                if (!string.IsNullOrEmpty(supplierCoId))
                {
                    await BindTaxCode(supplierCoId, token);
                }

                //Assign the datasource
                if (p != null)
                {
                    // A new list is built on every refresh from this request and the current
                    // TaxCodeList.
                    BillingLinesList = new BillingInputsInvBillsCollectionViewModel(NavigationContext, p, TaxCodeList);
                    BillingLinesList.Refresh();
                }

                // This callback lets edits inside the billing list re-evaluate CopyAllCommand and
                // SaveCommand on this dialog.
                if (BillingLinesList != null)
                    BillingLinesList.RaiseParentCommandChanges = RaiseCommandChanges;

            }
        }




        public override void RaiseCommandChanges()
        {

            if (_copyAllCommand != null)
            {
                _copyAllCommand.RaiseCanExecuteChanged();
            }

            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #region Methods
        /// <summary>
        /// Copying needs a selected line that has a tax code, plus at least one other line to copy
        /// to. With a single line, Count is 1 and the command stays disabled.
        /// </summary>
        private bool CanCopyTaxCode()
        {
            return BillingLinesList != null
                   && BillingLinesList.SelectedItem != null
                        && BillingLinesList.Count > 1
                         && BillingLinesList.SelectedItem.TaxCodeDesc != null;

        }

        private void CopyTaxCode()
        {
            // The copy runs only when the dialog returns true. A null or false answer does
            // nothing.
            VMService.DialogService.Confirm("Are you sure you want to copy selected Tax Code to all other lines?",
               (confirm) =>
               {
                   if (confirm.HasValue && confirm.Value)
                   {
                       // Unlike CanCopyTaxCode, this tests SelectedTaxCodeLine, which is the value
                       // actually passed to each line's ChangeTaxCode.
                       if (BillingLinesList != null &&
                       BillingLinesList.SelectedItem != null &&
                       BillingLinesList.SelectedItem.SelectedTaxCodeLine != null)
                       {
                           // Captured before the loop so the same line can be reassigned as
                           // SelectedItem once every other line has been changed.
                           BillingInputsInvBillLinesResponseViewModel selectedItemDetails = BillingLinesList.SelectedItem;
                           foreach (BillingInputsInvBillLinesResponseViewModel item in BillingLinesList)
                           {
                               if (item == BillingLinesList.SelectedItem)
                               {
                                   continue;
                               }

                               item.ChangeTaxCode(selectedItemDetails.SelectedTaxCodeLine);
                               // Raised once per changed line. With five lines, the selected one
                               // is skipped and the commands are re-evaluated four times.
                               RaiseCommandChanges();
                           }

                           BillingLinesList.SelectedItem = selectedItemDetails;
                       }
                   }
               });
        }

        /// <summary>
        /// Returns the CntId of the company entity found for the given id. It returns an empty
        /// string when the id is blank, when the lookup returns null, or when any exception occurs,
        /// since the bare catch swallows every error, including cancellation.
        /// </summary>
        public async Task<string> GetSupplierCompany(string companyCountryId, CancellationToken token)
        {
            string supplierCoyId = "";

            if (!string.IsNullOrWhiteSpace(companyCountryId))
            {
                AddIsBusy();
                try
                {
                    CompanyEntityDetails suppCoyDetail = await VMService.DataService
                                .ShipsureMaintainerService.GetCompanyEntityDetails(companyCountryId, token);
                    supplierCoyId = suppCoyDetail != null ? suppCoyDetail.CntId : "";
                }
                catch { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            return supplierCoyId;
        }

        /// <summary>
        /// Maps each returned tax code and rate into a view model and stores the result in
        /// TaxCodeList, then returns TaxCodeList in every case. For a blank id, a null response or
        /// a cancelled call, that is the previous list, which may be null. Other exceptions
        /// propagate after the busy state is released.
        /// </summary>
        public async Task<List<TaxCodeAndRateViewModel>> BindTaxCode(string countryId, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(countryId))
            {
                AddIsBusy();
                try
                {
                    var LastTypeSelected = await VMService.DataService.AccountsServiceCoreAPI.GetTaxCodesAndRates(countryId, token);
                    if (LastTypeSelected != null)
                    {
                        TaxCodeList = LastTypeSelected.Select(x => new TaxCodeAndRateViewModel(x, NavigationContext)).ToList();
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }

            return TaxCodeList;
        }

        /// <summary>
        /// Returns null for a blank id or a cancelled call. The busy state is taken even for a
        /// blank id, and other exceptions propagate once it is released.
        /// </summary>
        public async Task<AccCompanyDetail> GetAccountingCompanyById(string accountingCompanyId, CancellationToken token)
        {
            AccCompanyDetail baseParamater = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(accountingCompanyId))
                {
                    baseParamater = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(accountingCompanyId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            return baseParamater;
        }

        /// <summary>
        /// CloseAfterSave follows the awaited save whatever the result, because SaveTaxCode reports
        /// success or failure by alert rather than by a return value.
        /// </summary>
        private async void Save()
        {
            await SaveTaxCode(GetCurrentCancellationToken());
            CloseAfterSave();
        }

        private async Task SaveTaxCode(CancellationToken token)
        {
            List<HOBInputTaxDetails> itemsToSave = new List<HOBInputTaxDetails>();

            if (BillingLinesList != null)
            {
                // Only lines marked dirty are sent. If none are dirty, a request with an empty
                // list is still posted.
                foreach (var selectedItem in BillingLinesList.Where(x => x.IsDirty))
                {
                    HOBInputTaxDetails taxDetails = new HOBInputTaxDetails
                    {
                        HBIId = selectedItem.HBIId,
                        GLRId = selectedItem.GlrId,
                        GLTId = selectedItem.GltId,
                        IDRId = selectedItem.IdrId,
                        RATId = selectedItem.RatId,
                        TaxCode = (selectedItem.SelectedTaxCodeLine != null && !string.IsNullOrEmpty(selectedItem.SelectedTaxCodeLine.TaxCodeId))
                        ? selectedItem.SelectedTaxCodeLine.TaxCodeId : null
                    };

                    // Blank or whitespace ids become null, so the service receives absent values
                    // rather than empty strings. For example, a GltId of " " is sent as null.
                    if (string.IsNullOrWhiteSpace(taxDetails.HBIId))
                        taxDetails.HBIId = null;
                    if (string.IsNullOrWhiteSpace(taxDetails.GLRId))
                        taxDetails.GLRId = null;
                    if (string.IsNullOrWhiteSpace(taxDetails.GLTId))
                        taxDetails.GLTId = null;
                    if (string.IsNullOrWhiteSpace(taxDetails.IDRId))
                        taxDetails.IDRId = null;
                    if (string.IsNullOrWhiteSpace(taxDetails.RATId))
                        taxDetails.RATId = null;
                    if (string.IsNullOrWhiteSpace(taxDetails.TaxCode))
                        taxDetails.TaxCode = null;

                    itemsToSave.Add(taxDetails);
                }
            }

            HOBInputTaxCodeRequest request = new HOBInputTaxCodeRequest { TaxCodeDetails = itemsToSave };

            int? result = null;
            AddIsBusy();

            try
            {
                result = await VMService.DataService.SSFinanceAPI.SaveHOBInputTaxCode(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Only a positive result counts as success. Null, which includes a cancelled call,
            // zero or a negative value shows the failure alert instead.
            if (result != null && result > 0)
            {
                VMService.DialogService
                  .AlertOnUI(Common.Model.MessageType.Info, "Tax Code saved successfully.");

                // On success the whole list is broadcast under the "Add tax code token" token, so
                // any registered listener can pick up the changed lines.
                Messenger.Default
               .Send<BillingInputsInvBillsCollectionViewModel>(BillingLinesList, "Add tax code token");
            }
            else
            {
                VMService.DialogService
                  .AlertOnUI(Common.Model.MessageType.Error, Messages.TaxCodeFailed);
            }

        }


        /// <summary>
        /// Enabling Save depends on the selected line having a tax code, but SaveTaxCode sends
        /// every dirty line, not just the selected one.
        /// </summary>
        private bool CanSave()
        {
            return BillingLinesList != null
                   && BillingLinesList.SelectedItem != null
                        && BillingLinesList.SelectedItem.TaxCodeDesc != null;

        }
        /// <summary>
        /// Cleans up the billing list and empties the tax code list before dropping both
        /// references. The commands are nulled so their properties create new ones if read again.
        /// </summary>
        public override void Cleanup()
        {
            if (BillingLinesList != null)
            {
                BillingLinesList.Cleanup();
                BillingLinesList = null;
            }
            if (TaxCodeList != null)
            {
                TaxCodeList.Clear();
                TaxCodeList = null;
            }
            _saveCommand = null;

            _copyAllCommand = null;



            base.Cleanup();
        }
        #endregion

    }
}
