/*
 * Runs the invoice details step of a sales invoice wizard against the
 * SalesInvoiceHeaderWrapperViewModel held in the wizard's shared data. On selection it hooks the
 * header's currency and customer events, loads global settings into PaymentTerms, builds and
 * refreshes the invoice line collection on the first visit, and reads the accounting company to
 * set IsVisible and the header's service date validation. Header and line edits call back into
 * SetDateAndRaiseCommandChanges or RaiseLineCommandChanges, which keep the lines' invoice date in
 * step with the header and refresh the wizard's commands. Validate checks the header and then
 * every line, and GoNext copies the line details and their summed amount back into the header.
 */
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateSalesInvoiceWizardViewModels
{
    using System.Linq;
    using System.Threading.Tasks;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Module.Patterns.Wizard;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.View;
    using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
    using System.Threading;
    using System;
    using System.ComponentModel.DataAnnotations;
    using GalaSoft.MvvmLight;
    using EvraTo.Contracts.Custom.Accounts;

    /// <summary>
    /// GeneralDetailsStep view model
    /// </summary>
    public class GeneralDetailsStepViewModel : WizardStepViewModel
    {
        #region Fields

        /// <summary> The payment terms. </summary>
        private int _paymentTerms;
        /// <summary>
        /// Stays false until OnSelected loads the accounting company detail.
        /// </summary>
        private bool _isVisible = false; 
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the payment terms.
        /// </summary>
        /// <value>The payment terms.</value>
        public int PaymentTerms
        {
            get { return _paymentTerms; }
            // Set from the MvvmLight base raises PropertyChanged only when the value differs;
            // GetGlobalSettingsAsync fills it from the global settings.
            set { Set(() => PaymentTerms, ref _paymentTerms, value); }
        }

        /// <summary>
        /// Mirrors the company's CoySalesInvServicePeriodDates flag once OnSelected has loaded it;
        /// a null flag gives false.
        /// </summary>
        public bool IsVisible
        {
            get { return _isVisible; }
            set { Set(() => IsVisible, ref _isVisible, value); }
        }
        #endregion

        #region Construction and Initialize methods

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneralDetailsStepViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        /// <param name="raiseCommandChangesAction">The raise command changes action.</param>
        /// <param name="sharedData">The shared data.</param>
        public GeneralDetailsStepViewModel(INavigationContext context, Action raiseCommandChangesAction, object sharedData)
            : base(context, "Invoice Details", raiseCommandChangesAction, sharedData)
        {
        }

        /// <summary>
        /// Parameterless constructor that does work only in design mode, where it puts a header
        /// with sample values into SharedData; at run time it leaves SharedData as the base sets
        /// it.
        /// </summary>
        public GeneralDetailsStepViewModel()
        {

            if (IsInDesignMode)
            {
                SharedData = new SalesInvoiceHeaderWrapperViewModel();
                (SharedData as SalesInvoiceHeaderWrapperViewModel).CurrencyList = new System.Collections.Generic.List<DataServices.Shared.Contracts.Common.Lookup>()
                    { new DataServices.Shared.Contracts.Common.Lookup()
                        { Identifier = "USD"}, new DataServices.Shared.Contracts.Common.Lookup()
                        { Identifier = "EUR"},new DataServices.Shared.Contracts.Common.Lookup()
                        { Identifier = "GBP"}
                     };
                (SharedData as SalesInvoiceHeaderWrapperViewModel).SupplierCompanyName = "Contoso Crewing";
                (SharedData as SalesInvoiceHeaderWrapperViewModel).CurrencyId = "USD";
                (SharedData as SalesInvoiceHeaderWrapperViewModel).PoNumber = "3013GLASPO30";
                (SharedData as SalesInvoiceHeaderWrapperViewModel).CustomerReferenceNumber = "3013GLASREF30";
                (SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceAddressPreamblePreamble = "301/Park, GLAS - P 301";
                (SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceDate = DateTime.Parse("01-11-2017");
                (SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceNumber = "3/4";
                (SharedData as SalesInvoiceHeaderWrapperViewModel).TotalAmount = 2736.26M;
                (SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceNoteNote = "Invoice Note for testing purpose";
                (SharedData as SalesInvoiceHeaderWrapperViewModel).PaymentTerm = 15;
                (SharedData as SalesInvoiceHeaderWrapperViewModel).DepartmentId = "ACCT";
                (SharedData as SalesInvoiceHeaderWrapperViewModel).TemplateId = "Bold";
                (SharedData as SalesInvoiceHeaderWrapperViewModel).TaxPointDate = DateTime.Parse("01-11-2017");
                (SharedData as SalesInvoiceHeaderWrapperViewModel).DefaultTaxCode = "GLAS00000003";
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Called when selected.
        /// </summary>
        protected override async void OnSelected()
        {
            // With no shared data, every loading step is skipped and only the command refresh and
            // the base call at the end run.
            if (SharedData != null)
            {
                // The code below treats the shared data as the sales invoice header.
                var sharedObject = SharedData as SalesInvoiceHeaderWrapperViewModel;
                RaisePropertyChanged(() => SharedData);

                // Both handlers only re-raise CanUserAddNewRows, and OnUnSelected removes them, so
                // each selection and unselection pair adds and removes one subscription.
                sharedObject.OnCurrencySelection += Invoice_OnCurrencySelection;

                sharedObject.OnCustomerCompanySelection += Invoice_OnCustomerCompanySelection;

                // Any header attribute change now calls SetDateAndRaiseCommandChanges, which
                // copies the invoice date to the lines and refreshes the commands.
                sharedObject.AttachAttributeChangeAction(SetDateAndRaiseCommandChanges);
                RaisePropertyChanged(() => sharedObject.CanUserAddNewRows);
               
                // Releases the token of an earlier selection before taking a fresh one, which the
                // company lookup below also uses.
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                // Awaited before the lines are built, so PaymentTerms is already set when the step
                // continues.
                await GetGlobalSettingsAsync(token);

                sharedObject.SetStartMarkingDirty();
                // The collection is built only when none exists, so returning to this step keeps
                // the lines the user has entered.
                if (sharedObject.InvoiceLinesCollection == null)
                {
                    // Starts from an empty list and takes the header's company, chart, currency,
                    // base currency and invoice date, plus callbacks for edits, line commands and
                    // the header total; the boolean argument is true for credit, partial credit or
                    // reverse invoices.
                    sharedObject.InvoiceLinesCollection = new InvoiceLinesEditableCollectionViewModel(NavigationContext,
                        new System.Collections.Generic.List<InvoiceDetailTemporaryMainWrapperViewModel>(), (SharedData as SalesInvoiceHeaderWrapperViewModel).CoyId,
                        (SharedData as SalesInvoiceHeaderWrapperViewModel).ChartHeaderId, SetDateAndRaiseCommandChanges,(SharedData as SalesInvoiceHeaderWrapperViewModel).CurrencyId,
                        sharedObject.BaseCurrency, (SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceDate, RaiseLineCommandChanges, sharedObject.UpdateTotalHeaderAmount, 
                        (((SharedData as SalesInvoiceHeaderWrapperViewModel).IsCreditInvoice || (SharedData as SalesInvoiceHeaderWrapperViewModel).IsPartialCreditInvoice)) || (SharedData as SalesInvoiceHeaderWrapperViewModel).IsReverse,
                        null,null,null, null, null);
                    try
                    {
                        // Loads the lines; a cancellation is caught below, so the step continues
                        // to the company lookup without the unit of measure check.
                        await sharedObject.InvoiceLinesCollection.RefreshItems(GetCurrentCancellationToken());

                        // Clears any line unit of measure that is not among the loaded
                        // descriptions, for example a line with "Hour" when the list holds only
                        // "Each" and "Day"; when the list is missing or empty, every line keeps
                        // its value.
                        if (sharedObject.InvoiceLinesCollection != null && sharedObject.InvoiceLinesCollection.UnitOfMeasureList != null && sharedObject.InvoiceLinesCollection.UnitOfMeasureList.Any())
                        {
                            foreach (InvoiceDetailTemporaryMainWrapperViewModel invLine in sharedObject.InvoiceLinesCollection)
                            {
                                if (!sharedObject.InvoiceLinesCollection.UnitOfMeasureList.Select(x => x.UnitOfMeasureDesciption).Contains(invLine.UnitOfMeasure))
                                {
                                    invLine.UnitOfMeasure = null;
                                }
                            }
                        }
                    }
                    catch (OperationCanceledException) { }
                }
                // From here on, header currency changes are handled by the header's own
                // OnHeaderCurrencyChanged.
                sharedObject.SetHeaderCurrency = sharedObject.OnHeaderCurrencyChanged;
                AccCompanyDetail accCompanyDetail = null;

                try
                {
                    // A cancelled lookup leaves accCompanyDetail null, so IsVisible and
                    // ShowServiceDateValidations keep their previous values.
                    accCompanyDetail = await GetAccountingCompanyById(sharedObject.CoyId, token);
                }
                catch (OperationCanceledException) { }
                finally
                { RemoveIsBusy(); }
                if (accCompanyDetail != null)
                {
                    // IsVisible and the header's ShowServiceDateValidations follow the same
                    // company flag.
                    IsVisible = accCompanyDetail.CoySalesInvServicePeriodDates.GetValueOrDefault();
                    sharedObject.ShowServiceDateValidations = accCompanyDetail.CoySalesInvServicePeriodDates.GetValueOrDefault();
                }

            }

            // Runs with or without shared data, so the wizard's buttons are always refreshed for
            // this step.
            RaiseCommandChanges();
            base.OnSelected();
        }

        /// <summary>
        /// Sets the date raise command changes.
        /// </summary>
        private void SetDateAndRaiseCommandChanges()
        {
            // Called by header attribute changes and by the line collection; nothing happens until
            // the collection exists.
            if (SharedData != null)
            {
                var sharedObject = SharedData as SalesInvoiceHeaderWrapperViewModel;
                if (sharedObject.InvoiceLinesCollection != null)
                {
                    // Copies the header date to the lines only when it is set and different; a
                    // cleared header date leaves the lines' date as it was.
                    if (SharedData != null && (SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceDate != null && (SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceDate.Value != sharedObject.InvoiceLinesCollection.InvoiceDate)
                        sharedObject.InvoiceLinesCollection.InvoiceDate = (SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceDate.Value;

                    // The command refresh is reached only when the line collection exists.
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Called when last selected.
        /// </summary>
        protected override void OnUnSelected()
        {
            (SharedData as SalesInvoiceHeaderWrapperViewModel).OnCustomerCompanySelection -= Invoice_OnCustomerCompanySelection;
            (SharedData as SalesInvoiceHeaderWrapperViewModel).OnCurrencySelection -= Invoice_OnCurrencySelection;
            base.OnUnSelected();
        }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <returns>
        /// true if successful.
        /// </returns>
        public override bool Validate()
        {
            // Short-circuits in order: base, type check, header, then lines, so the line alerts
            // appear only after the header has passed.
            return base.Validate() && SharedData != null && SharedData is SalesInvoiceHeaderWrapperViewModel &&
                (SharedData as SalesInvoiceHeaderWrapperViewModel).ValidateHeader() && ValidateLines();
        }

        /// <summary>
        /// The go next.
        /// </summary>
        public override void GoNext()
        {
            if (SharedData != null)
            {
                // A direct cast, unlike the as casts elsewhere, so shared data of another type
                // throws here.
                var invHeader = (SalesInvoiceHeaderWrapperViewModel)SharedData;

                //Reset client company name when the invoice is not indirect
                if (!invHeader.Indirect)
                {
                    // For a non-indirect invoice, the client name, ids and lookup selection are
                    // cleared so that a client chosen earlier is not carried forward.
                    invHeader.ClientCompanyName = null;
                    invHeader.ClientCompanyId = null;
                    invHeader.ClientAccountingCompanyId = null;
                    invHeader.ClientLookup.SelectedItem = null;
                }

                // Copies the deleted line ids and the line details into the header, then sets the
                // total to the sum of HeaderCurrencyAmount; lines of 100.50 and 200 give 300.50.
                invHeader.DeletedInvoiceDetailLineRowGuid = invHeader.InvoiceLinesCollection.DeletedInvoiceDetailLineRowGuid;
                invHeader.SetInvoiceLineDetails(invHeader.InvoiceLinesCollection);
                invHeader.TotalAmount = invHeader.InvoiceLinesCollection.Sum(x => x.HeaderCurrencyAmount);
            }
        }

        /// <summary>
        /// Handles the OnCustomerCompanySelection event of the Invoice control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void Invoice_OnCustomerCompanySelection(object sender, EventArgs e)
        {
            
            if (SharedData != null)
            {
                var sharedData = (SalesInvoiceHeaderWrapperViewModel)SharedData;
                // Re-raises CanUserAddNewRows so the line grid reflects the newly chosen customer
                // company.
                RaisePropertyChanged(() => sharedData.CanUserAddNewRows);
            }
        }

        private void Invoice_OnCurrencySelection(object sender, EventArgs e)
        {
            if (SharedData != null)
            {
                var sharedData = (SalesInvoiceHeaderWrapperViewModel)SharedData;

                // Re-raises CanUserAddNewRows so the line grid reflects the newly chosen currency.
                RaisePropertyChanged(() => sharedData.CanUserAddNewRows);

            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Validates the lines.
        /// </summary>
        /// <returns></returns>
        private bool ValidateLines()
        {
            // Returns false without an alert when there is no shared data.
            if (SharedData != null)
            {
                var sharedData = (SalesInvoiceHeaderWrapperViewModel)SharedData;
                // A missing or empty line collection fails with the "add at least one line" alert.
                if (sharedData.InvoiceLinesCollection != null && sharedData.InvoiceLinesCollection.Any())
                {
                    (SharedData as SalesInvoiceHeaderWrapperViewModel).ValidateAccountDetails();
                    // Every line is validated first; the loop below then validates again and stops
                    // at the first failing line with a single alert.
                    sharedData.InvoiceLinesCollection.ToList().ForEach(x => x.Validate());
                    foreach (InvoiceDetailTemporaryMainWrapperViewModel item in sharedData.InvoiceLinesCollection)
                    {
                        // The first line that fails validation ends the check with the mandatory
                        // details alert.
                        if (!item.Validate())
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "Mandatory details are missing.");
                            return false;
                        }
                        else if (item.Amount > 999999999999)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "Maximum invoice line amount exceed");
                            return false;
                        }
                    }

                    // The limit is 999,999,999,999: an amount equal to it passes and
                    // 1,000,000,000,000 fails; the header total is checked against the same limit
                    // next.
                    if (sharedData.InvoiceLinesCollection.Any(x => x.Amount > 999999999999))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Maximum invoice line amount exceed");
                        return false;
                    }
                    else if (sharedData.TotalAmount > 999999999999)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Maximum total invoice header amount exceed");
                        return false;
                    }
                    else if ((SharedData as SalesInvoiceHeaderWrapperViewModel).ShowAccountValidation)
                    {
                        // When the header sets ShowAccountValidation, the lines are rejected
                        // because of the deferred income account mix.
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Deferred income account code cannot be used with other account codes. Please modify lines.");
                        return false;
                    }
                    return true;
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Please add at least one invoice line.");
                    return false;
                }
            }
            return false;
        }
        #endregion
        /// <summary>
        /// Passed to the line collection as its command change callback, so line edits refresh the
        /// wizard's commands.
        /// </summary>
        private void RaiseLineCommandChanges()
        {
            RaiseCommandChanges();
        }
        #region DataAccess
        /// <summary>
        /// Loads global settings while showing busy; a cancellation leaves result null, so
        /// PaymentTerms keeps its current value.
        /// </summary>
        private async Task GetGlobalSettingsAsync(CancellationToken token)
        {

            DataServices.Shared.Contracts.Common.GlobalSettings result = null;
            AddIsBusy();
            try
            {
                result = await VMService.UserSessionData.GetGlobalSettings();
            }
            catch (OperationCanceledException) { }
            finally
            { RemoveIsBusy(); }
            if(result != null)
            {
                PaymentTerms = result.PaymentTerms;
            }
            
        }
        /// <summary>
        /// Passes the token to the accounts service; exceptions other than cancellation reach the
        /// caller, which in OnSelected catches only OperationCanceledException.
        /// </summary>
        public async Task<AccCompanyDetail> GetAccountingCompanyById(string accountingCompanyId, CancellationToken token)
        {
            AccCompanyDetail result = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(accountingCompanyId, token);
            return result;
        } 
        #endregion
    }
}
