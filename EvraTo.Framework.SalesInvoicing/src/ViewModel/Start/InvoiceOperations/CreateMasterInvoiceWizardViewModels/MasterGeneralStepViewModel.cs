/*
 * First wizard step (index 0, "Invoice Details") of the master invoice wizard, working on the
 * SalesInvoiceHeaderWrapperViewModel passed in as SharedData and shared with the other steps. On
 * selection it subscribes to the header's currency and customer events and loads global payment
 * terms. If the header has no line collection yet, it creates and loads one and clears units of
 * measure that are not in the known list. Validate checks the header and then the lines, alerting
 * on the first problem. GoNext writes the lines, deleted row ids and the summed total back into
 * the header. The parameterless constructor fills sample header values for the designer.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateSalesInvoiceWizardViewModels;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateMasterInvoiceWizardViewModels
{
    public class MasterGeneralStepViewModel : WizardStepViewModel
    {
        public MasterGeneralStepViewModel(INavigationContext context, Action raiseCommandChangesAction, object sharedData)
            : base(context, "Invoice Details", raiseCommandChangesAction, sharedData, 0)
        {

        }

        /// <summary>
        /// Design-time constructor: it uses NavigationContext.DesignContext() and no command
        /// callback, and fills the sample header only when IsInDesignMode is true.
        /// </summary>
        public MasterGeneralStepViewModel()
            : base(NavigationContext.DesignContext(), "Invoice Details", null, new SalesInvoiceHeaderWrapperViewModel(), 0)
        {
            if (base.IsInDesignMode)
            {
                // Header Data

                SharedData = new SalesInvoiceHeaderWrapperViewModel();

                (SharedData as SalesInvoiceHeaderWrapperViewModel).SupplierCompanyName = "Example Crew Services";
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

        #region Properties

        /// <summary>
        /// Backing field for PaymentTerms, which is set from the global settings in
        /// GetGlobalSettingsAsync; Set raises the change notification.
        /// </summary>
        private int _paymentTerms;

        /// <summary>
        /// Gets/Sets the value of PaymentTerms
        /// </summary>
        public int PaymentTerms
        {
            get
            {
                return _paymentTerms;
            }
            set
            {
                Set(() => PaymentTerms, ref _paymentTerms, value);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// async void, so callers do not wait for the loads below. The order matters: events are
        /// hooked first, then settings are awaited, then SetStartMarkingDirty runs before any lines
        /// are created or loaded.
        /// </summary>
        protected override async void OnSelected()
        {
            if (SharedData != null)
            {
                var sharedObject = (base.SharedData as SalesInvoiceHeaderWrapperViewModel);
                RaisePropertyChanged(() => SharedData);
                // These two subscriptions are removed in OnUnSelected, which keeps handlers from
                // piling up across repeated selections.
                sharedObject.OnCurrencySelection += Invoice_OnCurrencySelection;
                sharedObject.OnCustomerCompanySelection += Invoice_OnCustomerCompanySelection;
                sharedObject.AttachAttributeChangeAction(SetDateAndRaiseCommandChanges);

                RaisePropertyChanged(() => sharedObject.CanUserAddNewRows);
                base.ReleaseCurrentCancelationToken();

                // The token is taken after the release call and guards the global settings load;
                // the line refresh below asks for the current token again.
                var token = base.GetCurrentCancellationToken();
                await GetGlobalSettingsAsync(token);

                sharedObject.SetStartMarkingDirty();


                if (sharedObject.InvoiceLinesCollection == null)
                {
                    // The collection is built only once per header, so edits survive leaving and
                    // returning to the step. It receives the company, chart, currency, base
                    // currency and invoice date, plus three callbacks: date sync, command refresh
                    // and header total update.
                    sharedObject.InvoiceLinesCollection = new InvoiceLinesEditableCollectionViewModel(base.NavigationContext, new System.Collections.Generic.List<Data.InvoiceDetailTemporaryMainWrapperViewModel>(), (SharedData as SalesInvoiceHeaderWrapperViewModel).CoyId, (SharedData as SalesInvoiceHeaderWrapperViewModel).ChartHeaderId, SetDateAndRaiseCommandChanges, (SharedData as SalesInvoiceHeaderWrapperViewModel).CurrencyId, sharedObject.BaseCurrency, (SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceDate, RaiseLineCommandChanges, sharedObject.UpdateTotalHeaderAmount);

                    // A cancelled line refresh is swallowed, and the step still assigns
                    // SetHeaderCurrency and clears busy state afterwards.
                    try
                    {
                        await sharedObject.InvoiceLinesCollection.RefreshItems(base.GetCurrentCancellationToken());

                        #region CHECK UOM EXISTS


                        if (sharedObject.InvoiceLinesCollection != null)
                        {
                            if (sharedObject.InvoiceLinesCollection.UnitOfMeasureList != null && sharedObject.InvoiceLinesCollection.UnitOfMeasureList.Any())
                            {
                                foreach (var invLine in sharedObject.InvoiceLinesCollection)
                                {
                                    // Units are matched by exact description text. For example,
                                    // with known descriptions "Each" and "Hours", a line showing
                                    // "Box" is set to null, while "Each" stays. When the list is
                                    // null or empty, no line is touched.
                                    if (sharedObject.InvoiceLinesCollection.UnitOfMeasureList.Select(x => x.UnitOfMeasureDesciption).Contains(invLine.UnitOfMeasure) == false)
                                    {
                                        invLine.UnitOfMeasure = null;
                                    }
                                }
                            }
                        }

                        #endregion
                    }
                    catch (OperationCanceledException)
                    {
                        //No need to do anything
                    }
                }
                // Reassigned on every selection, so the header's currency setter always points at
                // the header's own OnHeaderCurrencyChanged.
                sharedObject.SetHeaderCurrency = new Action<string>(sharedObject.OnHeaderCurrencyChanged);
                base.RemoveIsBusy();
            }



            base.RaiseCommandChanges();
            base.OnSelected();
        }

        /// <summary>
        /// Callback handed both to the header's attribute change action and to the line collection.
        /// When the header has a date that differs from the collection's, the collection's date is
        /// updated to match, and commands are re-evaluated. Nothing happens until a line collection
        /// exists.
        /// </summary>
        private void SetDateAndRaiseCommandChanges()
        {
            if (base.SharedData != null)
            {
                var headerData = base.SharedData as SalesInvoiceHeaderWrapperViewModel;

                if (headerData.InvoiceLinesCollection != null)
                {
                    if (base.SharedData != null && (base.SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceDate.HasValue && (base.SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceDate.Value != headerData.InvoiceLinesCollection.InvoiceDate)
                    {
                        headerData.InvoiceLinesCollection.InvoiceDate = (base.SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceDate.Value;
                    }
                    base.RaiseCommandChanges();
                }


            }


        }

        /// <summary>
        /// Mirrors the subscriptions made in OnSelected.
        /// </summary>
        protected override void OnUnSelected()
        {
            (SharedData as SalesInvoiceHeaderWrapperViewModel).OnCustomerCompanySelection -= Invoice_OnCustomerCompanySelection;
            (SharedData as SalesInvoiceHeaderWrapperViewModel).OnCurrencySelection -= Invoice_OnCurrencySelection;
            base.OnUnSelected();
        }

        /// <summary>
        /// Because &amp;&amp; short-circuits, the header is validated first, and line checks and
        /// their alerts run only once the header passes.
        /// </summary>
        public override bool Validate()
        {
            if (SharedData != null && base.SharedData is SalesInvoiceHeaderWrapperViewModel && (base.SharedData as SalesInvoiceHeaderWrapperViewModel).ValidateHeader() && ValidateLines())
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Assumes InvoiceLinesCollection is present. The header total is the sum of the lines'
        /// HeaderCurrencyAmount; for example, lines of 100.00 and 250.50 give 350.50.
        /// </summary>
        public override void GoNext()
        {
            if (SharedData != null)
            {
                var header = ((SalesInvoiceHeaderWrapperViewModel)SharedData);
                header.DeletedInvoiceDetailLineRowGuid = header.InvoiceLinesCollection.DeletedInvoiceDetailLineRowGuid;
                header.SetInvoiceLineDetails(header.InvoiceLinesCollection);
                header.TotalAmount = header.InvoiceLinesCollection.Sum(x => x.HeaderCurrencyAmount);

            }
        }

        private void Invoice_OnCustomerCompanySelection(object sender, EventArgs e)
        {
            if (SharedData != null)
            {
                var sharedData = (SalesInvoiceHeaderWrapperViewModel)SharedData;
                RaisePropertyChanged(() => sharedData.CanUserAddNewRows);
            }

        }

        private void Invoice_OnCurrencySelection(object sender, EventArgs e)
        {
            if (SharedData != null)
            {
                var sharedData = (SalesInvoiceHeaderWrapperViewModel)SharedData;
                RaisePropertyChanged(() => sharedData.CanUserAddNewRows);
            }

        }
        /// <summary>
        /// Returns false after an alert when there are no lines. Otherwise it runs
        /// ValidateAccountDetails and validates every line, so each one reflects its state. It then
        /// stops at the first invalid line or at any amount above 999,999,999,999, then checks the
        /// header total and the account validation flag.
        /// </summary>
        private bool ValidateLines()
        {

            bool retVal = false;
            if (SharedData != null)
            {
                var shareWrapper = (SalesInvoiceHeaderWrapperViewModel)SharedData;

                if (shareWrapper.InvoiceLinesCollection != null && shareWrapper.InvoiceLinesCollection.Any())
                {

                    (base.SharedData as SalesInvoiceHeaderWrapperViewModel).ValidateAccountDetails();
                    shareWrapper.InvoiceLinesCollection.ToList().ForEach(x => x.Validate());

                    foreach (var item in shareWrapper.InvoiceLinesCollection)
                    {
                        if (item.Validate() == false)
                        {
                            base.VMService.DialogService.AlertOnUI(MessageType.Critical, "Mandatory details are missing.");
                            return false;
                        }

                        // The limit is strict: 999,999,999,999 passes, 1,000,000,000,000 fails.
                        if (item.Amount > 999999999999)
                        {
                            base.VMService.DialogService.AlertOnUI(MessageType.Critical, "Maximum invoice line amount exceed");
                            return false;
                        }
                    }
                    if (shareWrapper.InvoiceLinesCollection.Any(x => x.Amount > 999999999999))
                    {
                        base.VMService.DialogService.AlertOnUI(MessageType.Critical, "Maximum invoice line amount exceed");
                        return false;
                    }
                    else if ((base.SharedData as SalesInvoiceHeaderWrapperViewModel).TotalAmount > 999999999999)
                    {
                        base.VMService.DialogService.AlertOnUI(MessageType.Critical, "Maximum total invoice header amount exceed");
                        return false;
                    }
                    else if ((base.SharedData as SalesInvoiceHeaderWrapperViewModel).ShowAccountValidation)
                    {
                        base.VMService.DialogService.AlertOnUI(MessageType.Critical, "Deferred income account code cannot be used with other account codes. Please modify lines.");
                        return false;
                    }
                    else
                        return true;
                }
                else
                {
                    base.VMService.DialogService.AlertOnUI(MessageType.Critical, "Please add at least one invoice line.");
                    return false;
                }
            }


            // Reached only when SharedData is null, so the result is false without an alert.
            return retVal;
        }
        /// <summary>
        /// Passed to the line collection so that line edits re-evaluate wizard commands.
        /// </summary>
        private void RaiseLineCommandChanges()
        {
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// The busy indicator is added before the fetch and removed in finally, even when the fetch
        /// is cancelled. A cancelled or null result leaves PaymentTerms unchanged.
        /// </summary>
        private async Task GetGlobalSettingsAsync(System.Threading.CancellationToken token)
        {
            GlobalSettings result = null;
            base.AddIsBusy();
            try
            {


                result = await base.VMService.UserSessionData.GetGlobalSettings();
            }
            catch (OperationCanceledException)
            {
            }


            finally
            {
                base.RemoveIsBusy();
            }

            if (result != null)
            {
                PaymentTerms = result.PaymentTerms;
            }



        }


        #endregion
    }
}
