/*
 * Handles the actions on the sales invoice list and the teardown of this view model. Reversal and
 * credit-note requests are checked against invoice header attribute definitions that
 * GetAttributeValue loads. The period filter switches searches between invoice date and due date.
 * Selected invoices can be downloaded in bulk to a folder or have their documents regenerated, and
 * a pending invoice id is selected again after each list refresh. Cleanup removes messenger and
 * notification subscriptions, then releases child view models, menus and commands, and calls the
 * base cleanup last.
 */
using CommonServiceLocator;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Modules.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.FactoryClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Documents;
using EvraTo.Framework.Common.Model.Email;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.GlobalSettings;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.UserControls.Attachment;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using System.Threading;
using System.Windows;
using EvraTo.Framework.Common.ViewModel.Data;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations
{
    public partial class InvoiceOperationsStartItemViewModel : DetailViewModel
    {
        #region Local Variables
        /// <summary>
        /// Attached property registered under the name "DataGrid" with value type VGridView; every
        /// change calls OnDataGridChanged.
        /// </summary>
        public static readonly DependencyProperty VGridViewProperty = DependencyProperty.RegisterAttached(
           "DataGrid",
           typeof(VGridView),
         typeof(InvoiceOperationsStartItemViewModel),
         new FrameworkPropertyMetadata(OnDataGridChanged));

        /// <summary>
        /// Static, so one grid reference is shared by every instance of this view model, not kept
        /// per instance.
        /// </summary>
        private static VGridView _dataGrid = null;
        #endregion

        #region Private Methods
        /// <summary>
        /// Does nothing until the header attribute definitions have been loaded, so calling it
        /// before GetAttributeValue completes shows no message and opens no dialog.
        /// </summary>
        private void CreateReverseAndCreditNote()
        {
            if (_attributeDefinitionsForInvoiceHeader != null)
            {
                // Attributes come from the first selected invoice only, even when several invoices
                // are selected.
                AttributeManager<TemporaryInvoiceHeaderAttribute> attributes = new AttributeManager<TemporaryInvoiceHeaderAttribute>(_attributeDefinitionsForInvoiceHeader, SalesInvoiceList.SelectedItems.FirstOrDefault().Attribute);
                
                // Both flags are passed unchanged to the reversal dialog.
                bool publishToAPI = attributes.AttributeExists(TemporaryInvoiceHeaderAttribute.PublishToAPI);
                bool isPosted = attributes.AttributeExists(TemporaryInvoiceHeaderAttribute.Posted);

                // Credit vouchers are rejected first. Invoices that already have a reverse credit
                // note are rejected next. The dialog opens only when neither attribute is present.
                if(attributes.AttributeExists(TemporaryInvoiceHeaderAttribute.IsCreditVoucher))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Credit note can not be reversed.");
                }
                else if (attributes.AttributeExists(TemporaryInvoiceHeaderAttribute.ReverseCreditNoteIncludedInExisting))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Reverse credit note already created for this invoice.");
                }
                else { 
                    // Invoice id, number, voucher and customer come from the first selected item.
                    // Parameter is cast with "as", so a Parameter of another type reaches the
                    // dialog as null.
                    VMService.ModuleNavigationService.SalesInvoicing.CreateReverseAndCreditNoteDialog(base.NavigationContext, SalesInvoiceList.SelectedItems.First().InvoiceId,
                SalesInvoiceList.SelectedItems.First().InvoiceNumber, SalesInvoiceList.SelectedItems.First().VoucherNumber, SalesInvoiceList.SelectedItems.First().CustomerName, publishToAPI, isPosted, Parameter as SalesInvoicingAccountingCompanyPreviewViewModel);
                }
            }
        }

        /// <summary>
        /// Runs as async void, so callers cannot await it. If the call is cancelled, the
        /// definitions keep their previous value, which stays null if they were never loaded and
        /// leaves CreateReverseAndCreditNote inert.
        /// </summary>
        private async void GetAttributeValue()
        {
            base.ReleaseCurrentCancelationToken();
            var token = base.GetCurrentCancellationToken();

            try
            {
                // Definitions for the "InvHeader" table are what CreateReverseAndCreditNote checks
                // the selected invoice's attributes against.
                _attributeDefinitionsForInvoiceHeader = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("InvHeader", token);
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Ignored until a search request exists. Otherwise it relabels the filter dropdown,
        /// switches the request to search by invoice date and reruns the search.
        /// </summary>
        private void OnInvoiceTypeSelection()
        {
            if (SalesInvoiceSearchRequest != null)
            {
                // The label is written to the first item of PeriodFilter, which SetupPeriodFilter
                // makes the dropdown.
                PeriodFilter.Items.FirstOrDefault().Label = "Invoice Date";
                this.SalesInvoiceSearchRequest.IsSearchByInvoiceDate = true;
                Search();
            }
        }
        /// <summary>
        /// Counterpart of OnInvoiceTypeSelection: it sets IsSearchByInvoiceDate to false, so the
        /// search runs against due dates.
        /// </summary>
        private void OnDueDateTypeSelection()
        {
            if (SalesInvoiceSearchRequest != null)
            {
                PeriodFilter.Items.FirstOrDefault().Label = "Due Date";
                this.SalesInvoiceSearchRequest.IsSearchByInvoiceDate = false;
                Search();
            }
        }

        /// <summary>
        /// Builds a filter group holding one large dropdown with two toggle buttons. Invoice Date
        /// starts checked and is used as the dropdown label, so the toolbar shows the active mode
        /// from the start.
        /// </summary>
        private void SetupPeriodFilter()
        {
            List<MenuItemToggleButton> buttons = new List<MenuItemToggleButton>();
            buttons.Add(new MenuItemToggleButton("Invoice Date", "Invoice Date", OnInvoiceDateSearchCommand) { IsChecked = true });
            buttons.Add(new MenuItemToggleButton("Due Date", "Due Date", OnDueDateSearchCommand));

            PeriodFilter = new MenuItemGroup("Filter");
            PeriodFilter.Items.Add(new MenuItemDropDownButton("", "FilterGeometry", buttons.ToArray()) { DisplaySize = DisplaySize.Large });
            PeriodFilter.Items.FirstOrDefault().Label = "Invoice Date";
        }

        /// <summary>
        /// Returns an empty list when the user lacks permission for the security key, so no admin
        /// entry appears.
        /// </summary>
        private List<MenuItem> GetAdminToolsAction()
        {
            List<MenuItem> items = new List<MenuItem>();

            if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "41B022BF-1BD0-4434-860B-14FBFA857967").Permission)
            {

                items.Add(new MenuItem()
                {
                    Label = "Administrative Tools",
                    ToolTip = "Administrative Tools",
                    Command = AdminToolsCommand,
                    Icon = new ResourceIcon("WorkAndRestAdminGeometry"),
                    DisplaySize = DisplaySize.Large
                });
            }
            return items;
        }

        private void GoToAdminTools()
        {
            VMService.ModuleNavigationService.SalesInvoicing.NavigateToAdministrativeToolView(null);
        }

        /// <summary>
        /// Enabled when at least one selected invoice has a document id; invoices without one are
        /// skipped at download time.
        /// </summary>
        private bool CanDownloadDocuments()
        {
            return SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Any(x => !String.IsNullOrWhiteSpace(x.InvoiceDocumentId));
        }

        /// <summary>
        /// The limit counts only selected invoices that have a document id. For example, 1500
        /// selected with 1200 documents queues 1200 downloads, while 2500 with documents only shows
        /// the alert.
        /// </summary>
        private void DownloadDocuments()
        {
            if (CanDownloadDocuments())
            {
                if (SalesInvoiceList.SelectedItems.Count(x => !String.IsNullOrWhiteSpace(x.InvoiceDocumentId)) <= 2000)
                {
                    // The folder picker is shown before anything is queued; any result other than
                    // OK queues nothing.
                    FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();

                    DownloadMultipleDocumentInBackgroundHelper downloadMultipleDocumentInBackground = new DownloadMultipleDocumentInBackgroundHelper();
                    var result = folderBrowserDialog.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        // Each selected invoice with a document becomes one queued entry, saved
                        // under the company id and invoice number joined by "_", for example "C01"
                        // and "INV7" give "C01_INV7". Files are not opened and are hidden from the
                        // UI after download.
                        downloadMultipleDocumentInBackground.DownloadDocumentsFromCloud(new DocumentDownloadParameters()
                        {
                            Parameters = SalesInvoiceList.SelectedItems.Where(x => !String.IsNullOrWhiteSpace(x.InvoiceDocumentId)).Select(y => new VoucherDocumentCount
                            {
                                AccountingCompanyId = (Parameter as SalesInvoicingAccountingCompanyPreviewViewModel).AccountingCompanyId,
                                InvoiceDocumentId = y.InvoiceDocumentId,
                                VoucherNo = y.VoucherNumber,
                                UserDefinedFileName = (Parameter as SalesInvoicingAccountingCompanyPreviewViewModel).AccountingCompanyId + "_" + y.InvoiceNumber,
                                InvoiceDocumentEttId = y.DocumentEttId,
                                DocumentEtxId = "SYST00000001"
                            }).ToList(),
                            QueueRequest = new CustomQueueRequest() { HideDownloadedDocumentOnUI = true, OpenDownloadedFile = false},
                            SelectedPath = folderBrowserDialog.SelectedPath,
                            DownloadStartMessage = "Documents download have been queued for processing.",
                            ServiceMethod = DocumentDownloadServiceMethod.DownloadEntSalesDocumentsFromCloud,
                            DownloadFinishSuccessMessage = "Documents downloaded successfully at selected location.",
                            CountMessageHeader = "Entity Sales Invoice"
                        });
                    }
                }
                else
                {
                    VMService.DialogService.Alert(String.Format("cannot download more than {0} documents at a time.", 2000.ToString()));
                }
            }
        }

        /// <summary>
        /// Consumes a pending selection set elsewhere. The pending id is cleared only once it is
        /// found in the refreshed list, so an id missing from this refresh waits for the next one.
        /// Attachments open at most once per pending selection.
        /// </summary>
        private void OnSalesInvoiceRefreshComplete()
        {
            if (SalesInvoiceList != null && !String.IsNullOrWhiteSpace(_invoiceIdToBeSelected) && SalesInvoiceList.Any(x => x.InvoiceId.Equals(_invoiceIdToBeSelected)))
            {
                // Selects the first list entry whose id matches the pending one.
                SalesInvoiceSearchDetailViewModel invoice = SalesInvoiceList.Where(x => x.InvoiceId.Equals(_invoiceIdToBeSelected)).FirstOrDefault();
                SalesInvoiceList.SelectedItem = invoice;
                if (_showAttachments == true)
                {
                    ShowAttachments();
                    _showAttachments = false;
                }
                _invoiceIdToBeSelected = null;
            }
        }

        /// <summary>
        /// The inverse of CanDownloadDocuments: every selected invoice must lack a document id, so
        /// a mixed selection disables regeneration.
        /// </summary>
        private bool CanRegenerateDocuments()
        {
            return SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Count > 0 &&
                SalesInvoiceList.SelectedItems.All(x => String.IsNullOrWhiteSpace(x.InvoiceDocumentId));
        }

        /// <summary>
        /// Runs as async void. Releasing the current token first ends any earlier pending request
        /// before a new token is created for this one.
        /// </summary>
        private async void RegenerateDocuments()
        {
            if( SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Any())
            {
                base.ReleaseCurrentCancelationToken();
                var token = base.CreateCurrentCancelationToken();


                // Sends every selected invoice id, not only the first, under the company of the
                // current search request.
                RegenerateSalesInvoiceDocumentRequest regenerateRequest = new RegenerateSalesInvoiceDocumentRequest()
                { 
                    AccountingCompanyId = SalesInvoiceSearchRequest.AccountingCompanyId,
                    InvoiceIds = SalesInvoiceList.SelectedItems.Select(x => x.InvoiceId).ToList()
                };

                // Paired with RemoveIsBusy in the finally block, so the busy indicator is cleared
                // even when the call is cancelled.
                AddIsBusy();

                string result = null;
                try
                {
                    result = await VMService.DataService.AccountsServiceCoreAPI.RegenerateEntSalesDocument(regenerateRequest, token);
                }
                catch (System.OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled call leaves result null, so cancellation is reported with the same
                // failure warning. Any non-empty result counts as success and is forwarded to
                // SendRequestMessenger.
                if (!string.IsNullOrWhiteSpace(result))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Confirmation, "Sales invoice regenerate document request successfully sent for processing.");
                    this.SendRequestMessenger(result);

                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Sales invoice regenerate document request failed.");
                }
            }
        }

        /// <summary>
        /// Navigation happens only when Parameter is set; the company id is taken from Parameter as
        /// the preview view model.
        /// </summary>
        private void OnGenerateBilling()
        {
            if(Parameter != null)
            {
                VMService.ModuleNavigationService.SalesInvoicing.NavigateToGenerateBillingInputsView((Parameter as SalesInvoicingAccountingCompanyPreviewViewModel).AccountingCompanyId, true);
            }
        }

        /// <summary>
        /// Starts from an empty settings object so that a cancelled call falls through without
        /// setting anything. The current token is reused, not renewed, so releasing it elsewhere
        /// also cancels this lookup.
        /// </summary>
        private async System.Threading.Tasks.Task GetGlobalSettingsAsync()
        {
            GlobalSettings result = new GlobalSettings();
            var token = base.GetCurrentCancellationToken();

            AddIsBusy();
            try
            {
                result = await VMService.DataService.GlobalSettingAPI.GetGlobalSetting(token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Only updated when the key is present; otherwise _attachToEmailCompanyIds keeps
            // whatever value it already had.
            if (result != null && result.GblSettings != null && result.GblSettings.ContainsKey("GBL_Fn_AttachToEmailCompanyIds"))
            {
                _attachToEmailCompanyIds = result.GblSettings["GBL_Fn_AttachToEmailCompanyIds"].ToString();
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Subscriptions are removed before child objects are released, so a late notification or
        /// message does not reach a half-torn-down view model.
        /// </summary>
        public override void Cleanup()
        {
            //unregistering on demand quue response
            CommonServiceLocator.ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= OnQueueResponseReceived;

            // Each Unregister must use the same message type and token string as the matching
            // registration, or that handler stays registered.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<SalesInvoiceRequestViewModel>(this, "RefreshAsPerNavigation", RefreshAsPerNavigation);

            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<SalesInvoiceHeaderWrapperViewModel>(this, RefreshAfterSaveInvoice);

            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<SalesInvoiceHeaderWrapperViewModel>(this, "Refresh invoice list without changing search parameter", RefreshInvoiceList);

            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<EvraTo.Contracts.Custom.Accounts.SalesInvoiceDetail>(this, "Refresh Document Count On UI Token", RefreshDocumentCountOnUI);

            // This registration is keyed by the navigation context id, so NavigationContext must
            // still be set when Cleanup runs.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<SalesInvoiceHeaderWrapperViewModel>(this, base.NavigationContext.ID, RefreshAfterSaveInvoice);

            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<string>(this, "RefreshEntityMemo", RefreshAfterMemoCreated);

            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<string>(this, "Refresh Sales Invoice Memo Tab Token", RefreshAfterMemoCreated);

            CleanupContextMenu();

            // The refresh-complete handler is detached before the list is cleaned up, so
            // OnSalesInvoiceRefreshComplete cannot run during teardown.
            if (_salesInvoiceList != null)
            {
                _salesInvoiceList.OnRefreshComplete -= OnSalesInvoiceRefreshComplete;
                _salesInvoiceList.Cleanup();
                _salesInvoiceList = null;
            }
            if (_sideDetailsView != null)
            {
                _sideDetailsView.Cleanup();
                _sideDetailsView = null;
            }
            if (_salesInvoiceSearchRequest != null)
            {
                _salesInvoiceSearchRequest.Cleanup();
                _salesInvoiceSearchRequest = null;
            }

            if (_additionalColumnsWrapper != null)
            {
                _additionalColumnsWrapper.Cleanup();
                _additionalColumnsWrapper = null;
            }

            if (_invoicingActions != null)
            {
                _invoicingActions.Cleanup();
                _invoicingActions = null;
            }
            if (_contextMenu != null)
            {
                _contextMenu.Cleanup();
                _contextMenu = null;
            }
            // Attribute definitions are cleared and dropped, so a later CreateReverseAndCreditNote
            // call does nothing.
            if (_attributeDefinitionsForInvoiceHeader != null)
            {
                _attributeDefinitionsForInvoiceHeader.Clear();
                _attributeDefinitionsForInvoiceHeader = null;
            }
            if (_periodFilter != null)
            {
                _periodFilter.Cleanup();
                _periodFilter = null;
            }
            if (_rateSchdeuler != null)
            {
                _rateSchdeuler.Cleanup();
                _rateSchdeuler = null;
            }

            // AdminTools is cleaned and emptied but the collection itself is kept, unlike the
            // other children, which are set to null.
            if (AdminTools != null)
            {
                AdminTools.Cleanup();
                AdminTools.Clear();
            }

            // Dropping the command objects releases the references they hold back to this view
            // model.
            _adminToolsCommand = null;
            _batchProcessingCommand = null;
            _rateSchdeulerCommand = null;
            _searchCommand = null;
            _showAttachmentsCommand = null;
            _editInvoiceCommand = null;
            _scheduleInvoiceCommand = null;
            _deleteInvoiceCommand = null;
            _requestApprovalCommand = null;
            _approveCommand = null;
            _issueCommand = null;
            _copyInvoiceCommand = null;
            _disapproveInvoiceCommand = null;
            _attachedToEmailCommand = null;
            _downloadInvoiceDocumentCommand = null;
            _downloadInvoiceDocumentIconCommand = null;
            _previewInvoiceCommand = null;
            _invoiceSummaryCommand = null;
            _createMemoCommand = null;
            _enableCreateAPInvoiceCommand = null;
            _showDocumentListCommand = null;
            _showIssuedDocumentCommand = null;
            _exportInvoicesCommand = null;
            _reverseAndCreditNoteCommand = null;
            _additionalColumnCheckUnchecked = null;
            _onDueDateSearchCommand = null;
            _onInvoiceDateSearchCommand = null;
            _downloadDocumentsCommand = null;
            _invoiceSummaryByVoucherCommand = null;
            _previewDocumentCommand = null;
            _generateBillingItemsCommand = null;
            _downloadImportTemplateCommand = null;

            // Base cleanup runs last, after all derived state has been released.
            base.Cleanup();
        }

        /// <summary>
        /// Fetches how many invoices await approval for the company and date range of the current
        /// search request. The request must still exist, which ties the call to before Cleanup.
        /// </summary>
        private async System.Threading.Tasks.Task GetSalesInvoicingStatusCount(CancellationToken token)
        {
            int? result = null;
            var request = new SalesInvAwaitingApprovalCountRequest()
            {
                CoyId = _salesInvoiceSearchRequest.AccountingCompanyId,
                FromInvoiceDate = _salesInvoiceSearchRequest.FromDate,
                ToInvoiceDate = _salesInvoiceSearchRequest.ToDate
            };
            AddIsBusy();
            try
            {
                result = await VMService.DataService.InvoiceAPI.GetSalesInvAwaitingApprovalCount(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A null result, whether cancelled or returned by the service, resets the count to 0
            // and does not keep the old value.
            if (result != null && result.HasValue)
            {
                AwaitingApprovalCount = result.Value;
            }
            else
            {
                AwaitingApprovalCount = 0;
            }
        }

        /// <summary>
        /// Cleans up each menu item and then drops the menu reference. Cleanup calls this before
        /// its own checks on _contextMenu.
        /// </summary>
        private void CleanupContextMenu()
        {
            if (_contextMenu != null)
            {
                foreach (MenuItem item in _contextMenu)
                {
                    item.Cleanup();
                }
                _contextMenu = null;
            }

        }
        #endregion
    }
}
