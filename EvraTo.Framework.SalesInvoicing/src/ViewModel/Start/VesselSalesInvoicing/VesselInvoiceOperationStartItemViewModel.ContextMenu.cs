/*
 * Builds the context menu for the vessel sales invoice list and holds the guards and handlers
 * behind its edit, copy, reverse and delete actions. InitialiseContextMenu creates every menu
 * item, then shows a subset chosen by the status in SalesInvoiceSearchRequest and by security keys
 * that the module service reports as permitted. Edit, copy and reverse share one pattern: they
 * read company, chart, vessel and currency values from the
 * AccountingCompanyPreviewWrapperViewModel parameter, add the first selected invoice id, and pass
 * that dictionary to the sales invoicing navigation to open the invoice view. Delete first asks
 * for confirmation, then runs deletion and a document lookup side by side under a new cancellation
 * token, and reports through _deletedInvoices before refreshing the search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.ModuleNavigation.SalesInvoicing;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using System.Threading;
using System.Threading.Tasks;


namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing
{
    public partial class VesselInvoiceOperationStartItemViewModel : DetailViewModel
    {
        #region Methods
        #region InitialiseContextMenu
        /// <summary>
        /// Rebuilds the menu in two passes: it adds every possible item, then sets each item's
        /// IsVisible by whether its label is in a list built from the current status and
        /// permissions.
        /// </summary>
        private void InitialiseContextMenu()
        {
            var label_Edit = "Edit";
            var label_Delete = "Delete";
            var label_RequestApproval = "Request Approval";
            var label_Approve = "Approve";
            var label_Issue = "Issue";
            // Label "Reject" is bound to DisapproveInvoiceCommand; labels are matched as exact
            // text when visibility is decided, so the status branches must add this same variable.
            var label_Close = "Reject";
            var label_Copy = "Copy";
            var label_AttachToEmail = "Attach To Email";
            var label_Print = "Print";
            var label_EditDate = "Edit Date";
            var label_EnableAP = "Enable AP";
            var label_viewSalesInvoice = "View";
            var label_CreateMemo = "Create Memo";
            var label_reverseInvoice = "Reverse Invoice";
            // Called before the null check, so it runs even when the list or side view is missing
            // and no new menu is built.
            CleanupContextMenu();

            // Without both the invoice list and the side details view, ContextMenu is not replaced
            // and only the property change at the end is raised.
            if (this.SalesInvoiceList != null && this.SideDetailsView != null)
            {
                // A new collection is built on every call, so items from an earlier status are
                // never carried over.
                this.ContextMenu = new SpecialisedObservableCollection<MenuItem>();
                this.ContextMenu.Add(new MenuItem(label_Edit, null, "EditGeometry", EditInvoiceCommand));
                this.ContextMenu.Add(new MenuItem(label_Delete, null, "DeleteGeometry", DeleteInvoiceCommand));

                this.ContextMenu.Add(new MenuItem(label_RequestApproval, null, "AuthorisationPendingGeometry", RequestApprovalCommand));
                this.ContextMenu.Add(new MenuItem(label_Approve, null, "CheckGeometry", ApproveCommand));
                this.ContextMenu.Add(new MenuItem(label_Issue, null, "IssueInvoiceGeometry", IssueCommand));
                this.ContextMenu.Add(new MenuItem(label_Close, null, "CloseGeometry", DisapproveInvoiceCommand));
                this.ContextMenu.Add(new MenuItem(label_Copy, null, "CopyGeometry", CopyInvoiceCommand));

                this.ContextMenu.Add(new MenuItem(label_AttachToEmail, null, "EMailGeometry", AttachToEmailCommand));
                this.ContextMenu.Add(new MenuItem(label_Print, null, "PrintGeometry", PreviewInvoiceCommand));
                this.ContextMenu.Add(new MenuItem(label_EditDate, null, "EditGeometry", EditDateCommand));
                this.ContextMenu.Add(new MenuItem(label_EnableAP, null, "AccountsPayableGeometry", EnableCreateAPInvoiceCommand));
                this.ContextMenu.Add(new MenuItem(label_viewSalesInvoice, null, "ViewGeometry", InvoiceSummaryCommand));
                this.ContextMenu.Add(new MenuItem(label_CreateMemo, null, "PlusGeometry", CreateMemoCommand));
                // These two items use object initializers instead of the constructor; "Download
                // Documents" is typed here and again in the Issued branch, so both literals must
                // change together or the item stays hidden.
                this.ContextMenu.Add(new MenuItem()
                {
                    Label = "Download Documents",
                    Command = DownloadDocumentsCommand,
                    Icon = "DownloadGeometry"
                });
                this.ContextMenu.Add(new MenuItem()
                {
                    Label = label_reverseInvoice,
                    Command = ReverseInvoiceCommand,
                    Icon = "ReverseAndCreateCreditNoteGeometry"
                });

                // Chained assignment resets every visibility flag to false, so each status branch
                // only has to switch on the flags it needs.
                this.IsReverseInvoiceVisible = this.ShowAttachmentsVisible = this.EnableCreateAPInvoicesMenuVisible = this.AttachToEmailMenuVisible = this.ApproveMenuVisible = this.RequestApprovalMenuVisible = this.EditInvoiceMenuVisible = this.ViewMenuVisible = this.PrintInvoiceMenuVisible = this.EditDateMenuVisible = this.CreateMemoVisible = this.CopyInvoiceMenuVisible = this.DisapproveMenuVisible = this.IssueMenuVisible = this.DeleteInvoiceMenuVisible = false;
                // View is seeded into the label list before the switch, so every listed status
                // shows it even when no permission is granted.
                List<string> labels = new List<string>() { label_viewSalesInvoice };
                this.ViewMenuVisible = true;
                // The branch is chosen by the status on the search request, not by the status of
                // any selected invoice.
                switch (this.SalesInvoiceSearchRequest.Status)
                {
                    case SalesInvoiceStatus.DocumentsCompleted:
                        // Each check asks the module service for a security key under the
                        // SalesInvoicing module; only the Permission flag is read. The same key
                        // can guard different items in different branches.
                        if (this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "01EB3204-E268-41C6-9105-119B760F158B").Permission)
                        {
                            labels.Add(label_Copy);
                            labels.Add(label_CreateMemo);
                            labels.Add(label_EditDate);
                            this.EditDateMenuVisible = this.CreateMemoVisible = this.CopyInvoiceMenuVisible = true;

                        }
                        if (this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "CC6D4CAC-F277-4816-8F44-882B019A534C").Permission)
                        {
                            labels.Add(label_Delete);
                            this.DeleteInvoiceMenuVisible = true;
                        }
                        if (this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "3760A215-EC05-4669-AD10-A9A575CA8D7B").Permission)
                        {
                            labels.Add(label_Issue);
                            this.IssueMenuVisible = true;
                        }
                        // Print is added outside the permission checks, so a DocumentsCompleted
                        // search always shows View and Print.
                        labels.Add(label_Print);

                        this.PrintInvoiceMenuVisible = true;
                        this.ShowAttachmentsVisible = true;
                        break;
                    // With the first key granted, Created adds Delete, Copy, Create Memo, Edit
                    // Date and Enable AP; the later keys add Reject, Approve and Edit one by one.
                    case SalesInvoiceStatus.Created:
                        if (this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "01EB3204-E268-41C6-9105-119B760F158B").Permission)
                        {
                            labels.Add(label_Delete);
                            labels.Add(label_Copy);
                            labels.Add(label_CreateMemo);
                            labels.Add(label_EditDate);
                            labels.Add(label_EnableAP);

                            this.EnableCreateAPInvoicesMenuVisible = this.EditDateMenuVisible = this.CreateMemoVisible = this.CopyInvoiceMenuVisible = this.EditInvoiceMenuVisible = true;

                        }
                        if (this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "31E3C050-3BF6-41F7-A35F-472652823A48").Permission)
                        {
                            labels.Add(label_Close);
                            this.DisapproveMenuVisible = true;
                        }
                        if (this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "24792196-D26B-4A81-AE62-1E4A2CED66C8").Permission)
                        {
                            labels.Add(label_Approve);
                            this.ApproveMenuVisible = true;
                        }
                        if (this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "CC6D4CAC-F277-4816-8F44-882B019A534C").Permission)
                        {
                            labels.Add(label_Edit);

                            this.DeleteInvoiceMenuVisible = true;
                        }
                        labels.Add(label_Print);

                        this.PrintInvoiceMenuVisible = true;
                        this.ShowAttachmentsVisible = true;
                        break;



                    // PendingAuthorisation grants the same first group as Created plus Request
                    // Approval, all under the first key.
                    case SalesInvoiceStatus.PendingAuthorisation:
                        if (this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "01EB3204-E268-41C6-9105-119B760F158B").Permission)
                        {
                            labels.Add(label_Delete);
                            labels.Add(label_Copy);
                            labels.Add(label_CreateMemo);
                            labels.Add(label_EditDate);
                            labels.Add(label_EnableAP);

                            this.EnableCreateAPInvoicesMenuVisible = this.EditDateMenuVisible = this.CreateMemoVisible = this.CopyInvoiceMenuVisible = this.EditInvoiceMenuVisible = true;
                            labels.Add(label_RequestApproval);
                            this.RequestApprovalMenuVisible = true;
                        }
                        if (this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "CC6D4CAC-F277-4816-8F44-882B019A534C").Permission)
                        {
                            labels.Add(label_Edit);

                            this.DeleteInvoiceMenuVisible = true;
                        }
                        labels.Add(label_Print);

                        this.PrintInvoiceMenuVisible = true;
                        this.ShowAttachmentsVisible = true;
                        break;
                    // Example: for an Issued search with the first key granted, the visible items
                    // are View, Copy, Attach To Email, Create Memo, Download Documents, Reverse
                    // Invoice and Print; without it only View and Print remain.
                    case SalesInvoiceStatus.Issued:
                        if (this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "01EB3204-E268-41C6-9105-119B760F158B").Permission)
                        {
                            labels.Add(label_Copy);
                            labels.Add(label_AttachToEmail);
                            labels.Add(label_CreateMemo);
                            labels.Add("Download Documents");
                            labels.Add(label_reverseInvoice);
                            this.IsReverseInvoiceVisible = this.CreateMemoVisible = this.AttachToEmailMenuVisible = this.CopyInvoiceMenuVisible = true;
                        }
                        labels.Add(label_Print);
                        this.PrintInvoiceMenuVisible = true;
                        break;
                    // MasterInvoice checks its own key only and adds no Print, so without that key
                    // only View is shown.
                    case SalesInvoiceStatus.MasterInvoice:
                        if (this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "8C68D53E-F3BE-4763-BBC6-5D3D1B35C1C5").Permission)
                        {
                            labels.Add(label_Edit);
                            labels.Add(label_Copy);
                            labels.Add(label_Delete);
                            this.CopyInvoiceMenuVisible = this.DeleteInvoiceMenuVisible = this.EditInvoiceMenuVisible = true;
                        }
                        break;
                    // CreditIssued adds Create Memo at the end of the first group; Approve comes
                    // from a separate key, and Print is added regardless.
                    case SalesInvoiceStatus.CreditIssued:
                        if (this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "01EB3204-E268-41C6-9105-119B760F158B").Permission)
                        {
                            labels.Add(label_Edit);
                            labels.Add(label_Delete);
                            labels.Add(label_EditDate);
                            labels.Add(label_EnableAP);

                            this.CreateMemoVisible = this.EnableCreateAPInvoicesMenuVisible = this.EditDateMenuVisible = this.DeleteInvoiceMenuVisible = this.EditInvoiceMenuVisible = true;
                            labels.Add(label_RequestApproval);

                            this.RequestApprovalMenuVisible = true;
                            labels.Add(label_CreateMemo);
                        }
                        if (this.VMService.ModuleService.GetSecurityKey("SalesInvoicing", "24792196-D26B-4A81-AE62-1E4A2CED66C8").Permission)
                        {
                            labels.Add(label_Approve);

                            this.ApproveMenuVisible = true;
                        }
                        labels.Add(label_Print);

                        this.PrintInvoiceMenuVisible = true;
                        this.ShowAttachmentsVisible = true;
                        break;
                    // Any other status replaces the list with an empty one, which hides every item
                    // including View, although ViewMenuVisible stays true.
                    default:
                        labels = new List<string>();
                        break;
                }
                // Visibility of the menu follows the labels list alone, compared with ordinal
                // string equality; duplicate labels have no extra effect, and the MenuVisible
                // flags set above are separate state.
                this.ContextMenu.ToList().ForEach(x => x.IsVisible = labels.Any(a => x.Label.Equals(a)));
            }

            // Raised on every call, whether or not the menu was rebuilt.
            this.RaisePropertyChanged(() => this.SideDetailShowHideMenu);
        }
        #endregion


        #region EDIT
        /// <summary>
        /// Edit needs exactly one selected invoice and an active entity on the parameter, and is
        /// refused when the search status is DocumentsCompleted or Issued.
        /// </summary>
        bool CanEditselectedSalesInvoice()
        {
            return this.SalesInvoiceList != null && this.SalesInvoiceList.SelectedItemCount == 1 &&
                this._parameterValue != null && this._parameterValue.Entity != null && !this._parameterValue.Entity.IsInactive &&
                this.SalesInvoiceSearchRequest.Status != SalesInvoiceStatus.DocumentsCompleted &&
                this.SalesInvoiceSearchRequest.Status != SalesInvoiceStatus.Issued;
        }
        /// <summary>
        /// Does nothing unless the parameter is an AccountingCompanyPreviewWrapperViewModel and
        /// exactly one invoice is selected.
        /// </summary>
        void EditSelectedSalesInvoice()
        {
            if (this.Parameter is AccountingCompanyPreviewWrapperViewModel)
            {
                if (this.SalesInvoiceList != null && this.SalesInvoiceList.Any() && this.SalesInvoiceList.SelectedItemCount == 1)
                {
                    ISalesInvoicingNavigation salesInvoicingNavigator = this.VMService.ModuleNavigationService.SalesInvoicing;
                    Dictionary<string, object> InvoiceProperties = new Dictionary<string, object>();
                    InvoiceProperties.Add("SupplierCoyID", (this.Parameter as AccountingCompanyPreviewWrapperViewModel).AccountingCompanyId);
                    InvoiceProperties.Add("SupplierChartID", (this.Parameter as AccountingCompanyPreviewWrapperViewModel).ChartHeaderId);
                    InvoiceProperties.Add("IsCreditNote", false);
                    InvoiceProperties.Add("SupplierVesselName", (this.Parameter as AccountingCompanyPreviewWrapperViewModel).VesselName);
                    InvoiceProperties.Add("BaseCurrency", (this.Parameter as AccountingCompanyPreviewWrapperViewModel).BaseCurrency);
                    InvoiceProperties.Add("IsEdit", true);
                    // Only the first selected item is used; the count check above guarantees there
                    // is one.
                    InvoiceProperties.Add("InvoiceHeaderId", this.SalesInvoiceList.SelectedItems.First().InvoiceId);
                    // Master status is read from the search request entity here, while copy and
                    // reverse use _isMasterSearch.
                    InvoiceProperties.Add("IsMasterInvoice", this.SalesInvoiceSearchRequest.Entity.Status == SalesInvoiceStatus.MasterInvoice);
                    // LocalCurrency is passed as null when no accounting company detail is loaded.
                    InvoiceProperties.Add("LocalCurrency", this.AccountingCompanyDetail != null ? this.AccountingCompanyDetail.LocalCurrency : null);
                    // Edit passes the invoice id both in the dictionary and as the second
                    // argument; copy and reverse pass null there and rely on the flags in the
                    // dictionary.
                    salesInvoicingNavigator.CreateVesselSalesInvoiceView(InvoiceProperties, this.SalesInvoiceList.SelectedItems.First().InvoiceId);
                }
            }
        }
        #endregion

        #region COPY

        /// <summary>
        /// Same guard as edit but with no status restriction.
        /// </summary>
        bool CanCopyselectedSalesInvoice()
        {
            return this.SalesInvoiceList != null && this.SalesInvoiceList.SelectedItemCount == 1 &&
                 this._parameterValue != null && this._parameterValue.Entity != null && !this._parameterValue.Entity.IsInactive;
        }
        /// <summary>
        /// Opens the invoice view in create mode with IsEdit false and IsCopyInvoice true, seeded
        /// from the selected invoice's id.
        /// </summary>
        void CopySelectedSalesInvoice()
        {
            if (this.Parameter is AccountingCompanyPreviewWrapperViewModel)
            {

                if (this.SalesInvoiceList != null && this.SalesInvoiceList.Any() && this.SalesInvoiceList.SelectedItemCount == 1)
                {
                    ISalesInvoicingNavigation salesInvoicingNavigator = this.VMService.ModuleNavigationService.SalesInvoicing;
                    Dictionary<string, object> InvoiceProperties = new Dictionary<string, object>();
                    InvoiceProperties.Add("SupplierCoyID", (this.Parameter as AccountingCompanyPreviewWrapperViewModel).AccountingCompanyId);
                    InvoiceProperties.Add("SupplierChartID", (this.Parameter as AccountingCompanyPreviewWrapperViewModel).ChartHeaderId);
                    InvoiceProperties.Add("IsCreditNote", false);
                    InvoiceProperties.Add("IsMasterInvoice", _isMasterSearch);
                    InvoiceProperties.Add("SupplierVesselName", (this.Parameter as AccountingCompanyPreviewWrapperViewModel).VesselName);
                    InvoiceProperties.Add("BaseCurrency", (this.Parameter as AccountingCompanyPreviewWrapperViewModel).BaseCurrency);
                    InvoiceProperties.Add("IsEdit", false);
                    InvoiceProperties.Add("InvoiceHeaderId", this.SalesInvoiceList.SelectedItems.First().InvoiceId);
                    InvoiceProperties.Add("IsCopyInvoice", true);
                    salesInvoicingNavigator.CreateVesselSalesInvoiceView(InvoiceProperties, null);
                }

            }
        }

        #endregion



        #region CreditReversal
        /// <summary>
        /// Builds the same dictionary as copy, but with IsCopyInvoice false and IsReverseInvoice
        /// true; IsCreditNote is still false.
        /// </summary>
        void CreditReversal()
        {
            if (this.Parameter is AccountingCompanyPreviewWrapperViewModel)
            {
                if (this.SalesInvoiceList != null && this.SalesInvoiceList.Any() && this.SalesInvoiceList.SelectedItemCount == 1)
                {
                    ISalesInvoicingNavigation salesInvoicingNavigator = this.VMService.ModuleNavigationService.SalesInvoicing;
                    Dictionary<string, object> InvoiceProperties = new Dictionary<string, object>();
                    InvoiceProperties.Add("SupplierCoyID", (this.Parameter as AccountingCompanyPreviewWrapperViewModel).AccountingCompanyId);
                    InvoiceProperties.Add("SupplierChartID", (this.Parameter as AccountingCompanyPreviewWrapperViewModel).ChartHeaderId);
                    InvoiceProperties.Add("IsCreditNote", false);
                    InvoiceProperties.Add("IsMasterInvoice", _isMasterSearch);
                    InvoiceProperties.Add("SupplierVesselName", (this.Parameter as AccountingCompanyPreviewWrapperViewModel).VesselName);
                    InvoiceProperties.Add("BaseCurrency", (this.Parameter as AccountingCompanyPreviewWrapperViewModel).BaseCurrency);
                    InvoiceProperties.Add("IsEdit", false);
                    InvoiceProperties.Add("InvoiceHeaderId", this.SalesInvoiceList.SelectedItems.First().InvoiceId);
                    InvoiceProperties.Add("IsCopyInvoice", false);
                    InvoiceProperties.Add("IsReverseInvoice", true);
                    salesInvoicingNavigator.CreateVesselSalesInvoiceView(InvoiceProperties, null);
                }
            }
        }
        /// <summary>
        /// Adds a null check on the search request but no status check; which statuses offer
        /// reversal is decided only by menu visibility.
        /// </summary>
        bool CanCreditReversal()
        {
            return this.SalesInvoiceSearchRequest != null &&
                this.SalesInvoiceList != null && this.SalesInvoiceList.SelectedItemCount == 1 &&
                    this._parameterValue != null && this._parameterValue.Entity != null && !this._parameterValue.Entity.IsInactive;
        }

        #endregion

        #region DELETE

        /// <summary>
        /// Unlike edit, copy and reverse, delete accepts any number of selected invoices above
        /// zero.
        /// </summary>
        bool CanDeleteInvoice()
        {
            return this.SalesInvoiceSearchRequest != null && this.SalesInvoiceList != null && this.SalesInvoiceList.SelectedItemCount > 0 &&
                this._parameterValue != null && this._parameterValue.Entity != null && !this._parameterValue.Entity.IsInactive;
        }

        /// <summary>
        /// Only sets up and shows a confirmation; the deletion itself runs from the dialog's Closed
        /// callback.
        /// </summary>
        void DeleteInvoice()
        {
            DialogParameters dialogParameters = new DialogParameters();
            dialogParameters.Content = "Are you sure you want to delete selected invoice(s)?";
            dialogParameters.CancelButtonContent = "No";
            dialogParameters.OkButtonContent = "Yes";
            dialogParameters.Closed = new Action<bool?>(returnValue =>
            {
                // Only an explicit true deletes; No, and a close that returns null, both leave the
                // invoices untouched.
                if (Object.Equals(returnValue, true))
                    DeleteSelectedInvoices();
            });

            // The confirmation is shown only when something is selected, so an empty selection
            // opens no dialog.
            if (this.SalesInvoiceList != null && this.SalesInvoiceList.SelectedItemCount > 0)
                VMService.DialogService.Confirm(dialogParameters);
        }
        /// <summary>
        /// Async void, so exceptions other than cancellation are not returned to any caller.
        /// </summary>
        public async void DeleteSelectedInvoices()
        {
            // Releases the previous token before creating a new one, so each delete run works
            // under its own token.
            this.ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = this.CreateCurrentCancelationToken();

            // The busy state is paired with RemoveIsBusy in finally, so it is cleared even on
            // cancellation or failure.
            base.AddIsBusy();
            try
            {
                // The selected ids are copied to a list before awaiting, so both tasks receive the
                // same ids even if the selection changes meanwhile.
                List<string> selectedIds = this.SalesInvoiceList.SelectedItems.Select(y => y.InvoiceId).ToList();
                // Deletion and the document lookup run concurrently on the same ids and token;
                // WhenAll completes only when both have finished.
                await Task.WhenAll(
                       DeletedInvoiceAndLogs(selectedIds, cancelToken),
                       GetInvoiceDocuments(selectedIds, cancelToken)
                    );

            }
            catch (System.OperationCanceledException)
            {

            }
            finally
            {
                base.RemoveIsBusy();
            }

            // Checked after the try block, so this also runs after a swallowed cancellation; a
            // null result or zero RecordsAffected is reported as not deleted.
            if (this._deletedInvoices != null && this._deletedInvoices.RecordsAffected > 0)
            {
                // Document removal is awaited before the success message, and the search is re-run
                // only on this path.
                await RemoveDocumentsOfDeletedInvoice(this._deletedInvoices.Result);
                this.VMService.DialogService.AlertOnUI(MessageType.None, "Invoice(s) deleted successfully.");
                this.Search();
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Invoice(s) not deleted.");
            }
        }
        #endregion



        #endregion
    }
}
