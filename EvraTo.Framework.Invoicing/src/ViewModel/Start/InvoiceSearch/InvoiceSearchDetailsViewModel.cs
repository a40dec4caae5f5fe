/*
 * Shows the details of an invoice picked in invoice search. Assigning SelectedInvoice loads the
 * invoice detail through the accounts API and derives an OCR status text and a pass-or-failed flag
 * from its OcrStatus. Two commands act on the loaded detail: one opens the purchasing order it
 * references, and the other, gated by a security permission, fetches OCR validation data for its
 * document and then opens a dialog or shows the returned message. Loads bracket their work with
 * AddIsBusy and RemoveIsBusy, and Cleanup clears the selections, which runs the selection handler
 * once more with null.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceSearch
{
    public class InvoiceSearchDetailsViewModel : BaseDetailsViewModel<InvoiceSearchResponse>
    {
        InvoiceDetail _selectedInvoiceDetail;

        InvoiceSearchResponse _selectedInvoice;
        public InvoiceDetail SelectedInvoiceDetails
        {
            get { return _selectedInvoiceDetail; }
            // Set raises the change notification only when the new value differs from the stored
            // one.
            set { this.Set(() => SelectedInvoiceDetails, ref _selectedInvoiceDetail, value); }
        }

        public InvoiceSearchResponse SelectedInvoice
        {
            get { return _selectedInvoice; }
            set
            {
                // Set returns true only on a real change, so assigning the same invoice again does
                // not start another load.
                if (this.Set(() => SelectedInvoice, ref _selectedInvoice, value))
                {
                    // Fire-and-forget: the setter cannot await. OnSelectedInvoiceChanged handles
                    // its own failures, so nothing is left in the discarded task.
                    _ = OnSelectedInvoiceChanged();
                }
            }
        }

        OCRDocumentResponse _dataList;
        public OCRDocumentResponse DataList
        {
            get { return _dataList; }
            set { this.Set(() => DataList, ref _dataList, value); }
        }

        string _ocrStatusDesciption;
        public string OcrStatusDesciption
        {
            get { return _ocrStatusDesciption; }
            set { this.Set(() => OcrStatusDesciption, ref _ocrStatusDesciption, value); }
        }

        bool _ocrPassOrFailedStatus;
        public bool OcrPassOrFailedStatus
        {
            get { return _ocrPassOrFailedStatus; }
            set { this.Set(() => OcrPassOrFailedStatus, ref _ocrPassOrFailedStatus, value); }
        }

        /// <summary>
        /// isDetailVisible gives the pane its starting visibility.
        /// </summary>
        public InvoiceSearchDetailsViewModel(INavigationContext context, bool isDetailVisible) : base(context)
        {
            this.IsVisible = isDetailVisible;
        }

        /// <summary>
        /// Parameterless constructor for the designer; the pane is made visible only in design
        /// mode.
        /// </summary>
        public InvoiceSearchDetailsViewModel()
        {
            if (IsInDesignMode)
            {
                this.IsVisible = true;
            }
        }

        /// <summary>
        /// A non-null invoice is loaded through Refresh, and a null invoice clears the details. The
        /// busy count added here is always removed in finally, even when the load fails.
        /// </summary>
        async Task OnSelectedInvoiceChanged()
        {
            AddIsBusy();
            try
            {
                if (SelectedInvoice != null)
                {
                    // The previous token is released before a new one is created for this load.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    await Refresh(SelectedInvoice, token);
                }
                else
                {
                    SelectedInvoiceDetails = null;
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                // Any failure other than cancellation clears the details so stale data is not
                // shown, then alerts the exception message.
                SelectedInvoiceDetails = null;
                VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private RelayCommand<InvoiceDetail> _navigateOrderCommand;
        void NavigateOrder(InvoiceDetail invoiceDetails)
        {
            AddIsBusy();
            // Navigation needs both the company id and the order number, and nothing happens when
            // either is empty or the detail is null.
            if (invoiceDetails != null
                && !String.IsNullOrEmpty(invoiceDetails.AccountingCompanyId)
                && !String.IsNullOrEmpty(invoiceDetails.OrderNumber))
            {
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(invoiceDetails.OrderNumber, invoiceDetails.AccountingCompanyId);
            }
            RemoveIsBusy();
        }

        public RelayCommand<InvoiceDetail> NavigateOrderCommand
        {
            get
            {
                // Created on first access and cached, so bindings always get the same command
                // instance.
                return _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand
                    <InvoiceDetail>(NavigateOrder));
            }
        }

        private RelayCommand _ocrValidationStatusCommand;
        public RelayCommand OcrValidationStatusCommand
        {
            get
            {
                // CanCheckOcrValidationStatus serves as the command's CanExecute, so the
                // permission is checked whenever the command is queried.
                return _ocrValidationStatusCommand ?? (_ocrValidationStatusCommand = new RelayCommand
                    (CheckOcrValidationStatus, CanCheckOcrValidationStatus));
            }
        }

        protected async override Task Refresh(InvoiceSearchResponse entity, CancellationToken token)
        {
            if (entity != null)
            {
                try
                {
                    // A cancelled call skips this assignment, and the OCR properties are then
                    // derived from whatever detail is already held.
                    SelectedInvoiceDetails = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceDetail(entity.InvoiceHeaderId, token);
                }
                catch (OperationCanceledException)
                {
                }

                // A cancelled load leaves SelectedInvoiceDetails as it was. When it is null or has
                // no OcrStatus, both OCR properties are cleared.
                if (SelectedInvoiceDetails != null && SelectedInvoiceDetails.OcrStatus != null)
                {
                    // Status 99 is handled before any enum parse and is shown as "Error".
                    if (SelectedInvoiceDetails.OcrStatus == 99)
                    {
                        OcrStatusDesciption = "Error";
                    }
                    else
                    {
                        // Convert.ToString turns an OcrStatus of 3 into "3", and Enum.TryParse
                        // accepts numeric text. If parsing fails, the previous description stays.
                        if (Enum.TryParse(Convert.ToString(SelectedInvoiceDetails.OcrStatus), out DocumentTrackerStatus ocrStatus))
                        {
                            OcrStatusDesciption = ocrStatus.GetDescription();
                        }
                    }

                    // The flag is true only for OcrPass or OcrFailed and false for any other
                    // parsed value. If parsing fails, the previous flag stays.
                    if (Enum.TryParse(Convert.ToString(SelectedInvoiceDetails.OcrStatus), out DocumentTrackerStatus ocrPassOrFailedStatus))
                    {
                        OcrPassOrFailedStatus = (ocrPassOrFailedStatus == DocumentTrackerStatus.OcrPass
                            || ocrPassOrFailedStatus == DocumentTrackerStatus.OcrFailed) ? true : false;
                    }
                }
                else
                {
                    OcrStatusDesciption = null;
                    OcrPassOrFailedStatus = false;
                }
            }
        }

        /// <summary>
        /// Nothing to reset: the state is cleared through the SelectedInvoice setter and Cleanup.
        /// </summary>
        protected override void Reset()
        {
        }

        bool CanCheckOcrValidationStatus()
        {
            // The permission is read from the security key looked up under the "Invoicing" module.
            var key = VMService.ModuleService.GetSecurityKey("Invoicing", "B2F2C69E-3777-43D6-9908-C8B1FFB8BF97");
            return key.Permission;
        }

        void CheckOcrValidationStatus()
        {
            // Validation runs only when the loaded detail has an OcrDocumentId. The load starts
            // without being awaited.
            if (SelectedInvoiceDetails != null && !String.IsNullOrEmpty(SelectedInvoiceDetails.OcrDocumentId))
            {
#pragma warning disable CS4014
                GetOcrDocumentValidationDetails(SelectedInvoiceDetails.OcrDocumentId);
#pragma warning restore CS4014
            }
        }

        async Task GetOcrDocumentValidationDetails(string docId)
        {
            AddIsBusy();
            try
            {
                // A cancelled request leaves DataList unassigned, and the busy count is removed
                // either way.
                DataList = await VMService.DataService.SSVesselPurchasingAPI.GetOCRDocumentValidation(docId, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // On success the document details are passed to the dialog under the key "Ocr
            // Validation Detail". Otherwise a non-empty service message is shown as an error.
            if (DataList != null && DataList.IsSuccess)
            {
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("Ocr Validation Detail", DataList.DocumentDetails != null ? DataList.DocumentDetails : null);
                VMService.ModuleNavigationService.Invoicing.NavigateOcrDocValidationInfoDialogView(NavigationContext, param);
            }
            else if (DataList != null && !string.IsNullOrEmpty(DataList.Message))
                VMService.DialogService.AlertOnUI(MessageType.Error, DataList.Message);
        }

        public override void Cleanup()
        {
            if (SelectedInvoiceDetails != null)
            {
                SelectedInvoiceDetails = null;
            }
            if (SelectedInvoice != null)
            {
                // Setting SelectedInvoice to null runs OnSelectedInvoiceChanged, which clears
                // SelectedInvoiceDetails again and briefly adds and removes a busy count.
                SelectedInvoice = null;
            }
            if (DataList != null)
            {
                DataList = null;
            }
            // Dropping the cached command means the next access builds a new one.
            _ocrValidationStatusCommand = null;
            base.Cleanup();
        }
    }
}
