/*
 * Loads an existing sales invoice so the user can either edit it or save it as a new copy, then
 * validates it, recalculates its amounts and saves it. RefreshAsync reads a parameter dictionary,
 * fetches the header through the accounts service and wraps it in a header view model. In copy
 * mode the wrapped header is a fresh entity holding only selected fields; in edit mode it is the
 * fetched entity itself. Save validates the header and every line, reprices the lines at today's
 * exchange rates, checks the account-code rule and sends one save request. The view closes only
 * when that request returns no validation errors. Closing asks for confirmation while the
 * navigation context is dirty.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    public class CopyEditMasterInvoiceViewModel : BaseNavigationViewModel
    {
        #region Member Variables
        /// <summary>
        /// Id of the invoice being loaded, taken from the refresh parameter; in copy mode it is
        /// also recorded as the copy's CopyInvoiceId.
        /// </summary>
        private string _invoiceId = null;
        /// <summary>
        /// Base currency taken from the refresh parameter; it is handed to the invoice and added to
        /// the exchange-rate lookup in ReCalculateCurrency.
        /// </summary>
        private string _baseCurrency = null;
        private bool _isCopy;
        private SalesInvoiceHeaderWrapperViewModel
            _invoice;
        /// <summary>
        /// Filled from the global settings after each refresh, and only when settings were
        /// returned.
        /// </summary>
        private int _paymentTerms;
        private RelayCommand _saveCommand;
        #endregion

        #region PublicProperties
        public bool IsCopy
        {
            get
            {
                return this._isCopy;
            }
            set
            {
                Set(() => IsCopy, ref this._isCopy, value);
            }
        }
        public SalesInvoiceHeaderWrapperViewModel
            Invoice
        {
            get
            {
                return this._invoice;
            }
            set
            {
                Set(() => Invoice, ref this._invoice, value);
            }
        }
        public int PaymentTerms
        {
            get
            {
                return this._paymentTerms;
            }
            set
            {
                Set(() => PaymentTerms, ref this._paymentTerms, value);
            }
        }
        #endregion

        #region Command members

        /// <summary>
        /// Gets Save command.
        /// </summary>
        public RelayCommand
            SaveCommand =>
            _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        #endregion
        /// <summary>
        /// Title and description start empty and are set by SetTitle during refresh; the edit icon
        /// is replaced with the copy icon in copy mode.
        /// </summary>
        public CopyEditMasterInvoiceViewModel()
            :
             base("", "",
                 new ResourceIcon("EditGeometry"))
        {
        }
        /// <summary>
        /// Re-queries CanSave so the Save button follows dirty-state changes; the copy-mode wrapper
        /// is given this as its change callback.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Does nothing unless the parameter is a Dictionary&lt;string, object&gt;. Every key read
        /// below must be present, because the dictionary indexer throws on a missing key.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                var param = parameter as Dictionary<string, object>;
                string chartHeaderId = null;
                string supplierCompanyId = null;
                string supplierCompanyName = null;
                string supplierAccountingCompanyId = null;

                if (param != null)
                {
                    _invoiceId = Convert.ToString(param["InvoiceId"]);
                    supplierAccountingCompanyId = Convert.ToString(param["AccountingCompanyId"]);
                    chartHeaderId = Convert.ToString(param["ChartHeaderId"]);
                    supplierCompanyId = Convert.ToString(param["SupplierCompanyId"]);
                    supplierCompanyName = Convert.ToString(param["AccountingCompanyName"]);
                    _baseCurrency = Convert.ToString(param["BaseCurrency"]);
                    IsCopy = Convert.ToBoolean(param["IsCopyInvoice"]);
                    // Must run after IsCopy is assigned, since the title and icon depend on it.
                    SetTitle();

                    InvoiceHeaderTemporaryMain invoiceHeader = null;

                    AddIsBusy();
                    // The same token is passed on to the global-settings load further down.
                    System.Threading.CancellationToken cancelToken = CreateCurrentCancelationToken();
                    try
                    {
                        // If the fetch is cancelled, the exception is swallowed and invoiceHeader
                        // stays null. No wrapper is then built, and the detail-loading block below
                        // is skipped.
                        invoiceHeader = await GetSalesInvoiceHeader(_invoiceId, cancelToken);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    if (invoiceHeader != null)
                    {
                        PrepareInvoiceHeader(chartHeaderId, invoiceHeader, supplierCompanyName, param);
                    }

                    await GetGlobalSettingsAsync(cancelToken);
                    if (Invoice != null)
                    {
                        Invoice.BaseCurrency = _baseCurrency;
                        // BaseCurrency is assigned before the required details are loaded, and the
                        // start dirty mark is set only after loading finishes.
                        await Invoice.LoadRequiredDetails(false);
                        Invoice.SetStartMarkDirty();
                    }
                }
            }
            
        }

        /// <summary>
        /// Both branches copy the chart header id, the supplier name and the project id and name.
        /// After that, both invoice selection events are subscribed, and the selected currency and
        /// edited PO number are seeded from the invoice's own values. The inputParameter argument
        /// is not read.
        /// </summary>
        private void PrepareInvoiceHeader(string chartHeaderId, InvoiceHeaderTemporaryMain invoiceResult, string supplierCompanyName,
          Dictionary<string, object> inputParameter)
        {
            if (invoiceResult != null)
            {
                if (IsCopy)
                {
                    // The copy gets a new header entity from GetCopyHeader and is given
                    // RaiseCommandChanges as a callback, so its changes can refresh the Save
                    // button.
                    Invoice = new SalesInvoiceHeaderWrapperViewModel(NavigationContext, GetCopyHeader(invoiceResult),
                        true, () => RaiseCommandChanges());

                    Invoice.ChartHeaderId = chartHeaderId;
                    Invoice.CopyInvoiceId = _invoiceId;
                    Invoice.SupplierCompanyName = supplierCompanyName;
                }
                else
                {
                    Invoice = new SalesInvoiceHeaderWrapperViewModel(NavigationContext, invoiceResult);

                    Invoice.ChartHeaderId = chartHeaderId;
                    Invoice.SupplierCompanyName = supplierCompanyName;
                }

                Invoice.ProjectId = invoiceResult.ProjectId;
                Invoice.SOProjectName = invoiceResult.SOProjectName;
            }
            
            if (Invoice != null)
            {
                Invoice.OnCurrencySelection += Invoice_OnCurrencySelection;
                Invoice.OnCustomerCompanySelection += Invoice_OnCustomerCompanySelection;
                Invoice.SelectedInvoiceCurrency = Invoice.CurrencyId;
                Invoice.PoNumberEdited = Invoice.PoNumber;
            }
          
        }

        /// <summary>
        /// Copies eleven header fields into a new entity, from Attribute through CustomerCompanyId.
        /// Every other field, including the ids and the project fields, keeps the new entity's
        /// defaults. A null header gives back an empty entity.
        /// </summary>
        public InvoiceHeaderTemporaryMain GetCopyHeader(InvoiceHeaderTemporaryMain header)
        {
            InvoiceHeaderTemporaryMain entity = new InvoiceHeaderTemporaryMain();

            if (header != null)
            {
                entity.Attribute = header.Attribute;
                entity.CurrencyId = header.CurrencyId;
                entity.DepartmentId = header.DepartmentId;
                entity.PaymentTerm = header.PaymentTerm;
                entity.SupplierAccountingCompanyId = header.SupplierAccountingCompanyId;
                entity.SupplierBankId = header.SupplierBankId;
                entity.SupplierCompanyId = header.SupplierCompanyId;
                entity.TemplateId = header.TemplateId;
                entity.TotalAmount = header.TotalAmount;
                entity.CustomerAccountingCompanyId = header.CustomerAccountingCompanyId;
                entity.CustomerCompanyId = header.CustomerCompanyId;
            }
            return entity;
        }

        /// <summary>
        /// Save is enabled when this view model is dirty, the invoice header is dirty, any line is
        /// dirty, or any line row guid is queued for deletion. With no invoice loaded, only this
        /// view model's own flag counts.
        /// </summary>
        private bool CanSave()
        {
            return (IsDirty || (Invoice != null && Invoice.IsDirty)
                                            || (Invoice != null && Invoice.InvoiceLinesCollection != null
                                            && Invoice.InvoiceLinesCollection.Any(x => x.IsDirty))
                                            || (Invoice != null
                                            && Invoice.InvoiceLinesCollection != null
                                            && Invoice.InvoiceLinesCollection.DeletedInvoiceDetailLineRowGuid != null
                                            && Invoice.InvoiceLinesCollection.DeletedInvoiceDetailLineRowGuid.Any()));
        }

        private bool CanCancel()
        {
            return true;
        }


        /// <summary>
        /// When the navigation context is dirty, the view closes only if the dialog answers true; a
        /// null or false answer keeps it open.
        /// </summary>
        public override void Close()
        {
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                VMService.DialogService.Confirm("All changes will be lost. Do you want to continue?", new Action<bool?>(obj =>
                {
                    if (obj.HasValue && obj.Value)
                    {
                        CloseView();
                    }
                }));
            }
            else
            {
                CloseView();
            }
        }
        /// <summary>
        /// Clears the dirty flags on this view model, the invoice and the navigation context before
        /// calling base.Close, so nothing is left marked as changed.
        /// </summary>
        private void CloseView()
        {
            ClearIsDirty();

            if (Invoice != null && Invoice.IsDirty)
            {
                Invoice.ClearIsDirty();
            }

            if (NavigationContext != null)
            {
                if (NavigationContext.IsDirty)
                {
                    NavigationContext.ClearIsDirty();
                }
            }
            base.Close();
        }

        /// <summary>
        /// A null id returns null without calling the service.
        /// </summary>
        public async Task<InvoiceHeaderTemporaryMain> GetSalesInvoiceHeader(string invoiceId, System.Threading.CancellationToken token)
        {
            InvoiceHeaderTemporaryMain invoiceResult = null;
            if (invoiceId != null)
            {
                invoiceResult = await VMService.DataService.AccountsServiceCoreAPI.GetEntitySalesInvoiceHeader(invoiceId, token);
            }
            return invoiceResult;
        }
        /// <summary>
        /// Builds a distinct list of currency ids from USD and EUR, each line currency, the header
        /// currency and the base currency, then fetches the rates effective now. Example: lines in
        /// GBP, GBP and USD, header GBP and base EUR give the list USD, EUR, GBP. If the fetch is
        /// cancelled or returns no rates, the lines keep their previous amounts. The header total
        /// is still re-summed from HeaderCurrencyAmount.
        /// </summary>
        private async Task ReCalculateCurrency()
        {
            var currencyId = new List<string>();
            currencyId.Add("USD");
            currencyId.Add("EUR");
            currencyId.AddRange(Invoice.InvoiceLinesCollection.Select(x => x.CurrencyId).Distinct());
            if (!string.IsNullOrEmpty(Invoice.CurrencyId))
            {
                currencyId.Add(Invoice.CurrencyId);
            }
            if (!string.IsNullOrEmpty(_baseCurrency))
            {
                currencyId.Add(_baseCurrency);
            }
            currencyId = currencyId.Distinct().ToList();
            // Reuses the current token rather than creating a new one.
            System.Threading.CancellationToken token = GetCurrentCancellationToken();
            List<CurrencyHistoryDetail> _rateEntityList = new List<CurrencyHistoryDetail>();

            AddIsBusy();
            try
            {
                var result = await VMService.DataService.AccountsServiceCoreAPI.GetEffectiveCurrHistoryByDate(currencyId, DateTime.Now, token);
                if (result != null)
                {
                    _rateEntityList = result.ToList();
                }
            }
            catch (OperationCanceledException) { }
            if (_rateEntityList != null && _rateEntityList.Any())
            {
                foreach (var line in Invoice.InvoiceLinesCollection)
                {
                    line.CalculateAmounts(_rateEntityList);
                }
            }
            RemoveIsBusy();
            Invoice.TotalAmount = Invoice.InvoiceLinesCollection.Sum(x => x.HeaderCurrencyAmount);
        }
        /// <summary>
        /// Runs from SaveCommand. When the header is invalid and lines exist, it returns with no
        /// message of its own; the empty-lines alert appears only in the else branch.
        /// </summary>
        private async void Save()
        {
            bool isInvoiceHeaderValid = Invoice != null ? Invoice.ValidateHeader() : false;

            if (isInvoiceHeaderValid
                && Invoice != null
                && Invoice.InvoiceLinesCollection != null
                && Invoice.InvoiceLinesCollection.Any())
            {
                bool isValid = true;

                foreach (var item in Invoice.InvoiceLinesCollection)
                {
                    // Uses the non-short-circuit & so that Validate runs on every line, even after
                    // an earlier line has failed.
                    isValid = item.Validate() & isValid;

                    //Check for invoice amount
                    if (item.Amount > 999999999999.0000M)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Maximum invoice line amount exceed.");
                        isValid = false;
                    }
                }

                // Repricing happens even when validation has already failed, so the totals reflect
                // current rates either way.
                await ReCalculateCurrency();

                Invoice.TotalAmount = Invoice.InvoiceLinesCollection.Sum(x => x.HeaderCurrencyAmount);

                // Snapshots the lines into InvoiceDetails; both ValidateInvoice and SaveInvoice
                // read this snapshot.
                Invoice.InvoiceDetails = new SpecialisedObservableCollection<InvoiceDetailTemporaryMainWrapperViewModel>(Invoice.InvoiceLinesCollection.ToList());

                Invoice.ValidateAccountDetails();

                // ShowAccountValidation is set by the ValidateAccountDetails call just above.
                if (Invoice.ShowAccountValidation)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Deferred income account code cannot be used with other account codes. Please modify lines.");
                    isValid = false;
                }
                if (isValid && ValidateInvoice())
                {
                    // The view closes only when the save returned a result without validation
                    // errors.
                    PostingResult result = await SaveInvoice();
                    ShowAlerts(result);
                    if (result != null && (result.ValidationErrors == null || !result.ValidationErrors.Any()))
                    {
                        CloseView();
                    }
                }
            }
            else if (Invoice != null
                && Invoice.InvoiceLinesCollection != null
                && !Invoice.InvoiceLinesCollection.Any())
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Please add at least one invoice line.");
            }
        }

        /// <summary>
        /// Validation errors are shown one per line. Otherwise, a copy reports the new header id
        /// and an edit reports an update. The list refresh message is sent in every case, including
        /// a null result.
        /// </summary>
        private void ShowAlerts(PostingResult result)
        {
            if (result != null && result.ValidationErrors != null && result.ValidationErrors.Any())
            {
                VMService.DialogService.Alert(string.Join("\n", result.ValidationErrors));
            }
            else if (result != null)
            {
                if (IsCopy)
                {
                    VMService.DialogService.Alert(string.Format("Invoice saved successfully with Invoice Id '{0}'.", result.InvoiceHeaderId));
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Invoice updated successfully.");
                }
            }
            Messenger.Default.Send<SalesInvoiceHeaderWrapperViewModel>(null, "Refresh invoice list without changing search parameter");
        }

        /// <summary>
        /// Both selection handlers raise a change for CanUserAddNewRows, so the grid re-reads
        /// whether rows may be added.
        /// </summary>
        private void Invoice_OnCustomerCompanySelection(object sender, EventArgs e)
        {
            RaisePropertyChanged(() => Invoice.CanUserAddNewRows);
        }

        private void Invoice_OnCurrencySelection(object sender, EventArgs e)
        {
            RaisePropertyChanged(() => Invoice.CanUserAddNewRows);
        }

        /// <summary>
        /// The request carries the header entity, the entities from the InvoiceDetails snapshot and
        /// the row guids queued for deletion. On cancellation it returns null, which Save treats as
        /// not saved, so the view stays open.
        /// </summary>
        private async Task<PostingResult> SaveInvoice()
        {
            System.Threading.CancellationToken token = GetCurrentCancellationToken();
            PostingResult result = null;
            SalesInvoiceSaveRequest saveRequest = new SalesInvoiceSaveRequest();
            saveRequest.InvoiceTemporaryHeader = Invoice.Entity;
            saveRequest.InvoiceTemporaryDetail = Invoice.InvoiceDetails.Select(x => x.Entity).ToList();
            saveRequest.InvoiceDetailLinesRowGuidToDelete = Invoice.InvoiceLinesCollection.DeletedInvoiceDetailLineRowGuid;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.AccountsServiceCoreAPI.SaveSalesInvoice(saveRequest, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            return result;

        }
        /// <summary>
        /// Copy mode sets the copy icon; edit mode keeps the edit icon set in the constructor.
        /// </summary>
        private void SetTitle()
        {

            if (IsCopy)
            {
                Title = "Copy Master Invoice";
                Description = "Copy Master Invoice";
                Icon = new ResourceIcon("CopyGeometry");
            }
            else
            {
                Title = "Edit Master Invoice";
                Description = "Edit Master Invoice";
            }
        }
        private void SetInvoiceUnsetFields()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Totals the header from each line's HeaderCurrencyAmount, the same sum that Save and
        /// ReCalculateCurrency use.
        /// </summary>
        private void UpdateTotalHeaderAmount()
        {
            if (Invoice != null)
            {
                Invoice.TotalAmount = Invoice.InvoiceLinesCollection.Sum(x => x.HeaderCurrencyAmount);
            }
        }

        /// <summary>
        /// Calls Validate on each detail in the InvoiceDetails snapshot, then on the header; the
        /// &amp; makes sure the header is always validated as well.
        /// </summary>
        private bool ValidateInvoice()
        {
            bool isValid = false;
            Invoice.InvoiceDetails.ToList().ForEach(x => { isValid = x.Validate(); });
            return Invoice.Validate() & isValid;
        }
        /// <summary>
        /// PaymentTerms is updated only when settings come back; a cancelled load leaves the
        /// previous value in place.
        /// </summary>
        private async Task GetGlobalSettingsAsync(System.Threading.CancellationToken token)
        {
            GlobalSettings result = null;
            AddIsBusy();
            try
            {
                result = await VMService.UserSessionData.GetGlobalSettings();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                PaymentTerms = result.PaymentTerms;
            }
        }

        /// <summary>
        /// Cleans up the invoice wrapper and drops the cached command, so the command is rebuilt on
        /// next access, before base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if(Invoice!=null)
            {
                Invoice.Cleanup();
                Invoice = null;
            }
           
            _saveCommand = null;
            if (_invoice != null)
            {
                _invoice.OnCustomerCompanySelection -= Invoice_OnCustomerCompanySelection;
                _invoice.OnCurrencySelection -= Invoice_OnCustomerCompanySelection;
                _invoice.Cleanup();
                _invoice = null;
            }
            base.Cleanup();
        }

    }
}
