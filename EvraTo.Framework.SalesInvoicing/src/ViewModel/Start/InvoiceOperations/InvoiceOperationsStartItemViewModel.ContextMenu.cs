/*
 * Builds the right-click menu for the sales invoice list and supplies the edit, copy and schedule
 * actions with their can-execute checks. InitialiseContextMenu rebuilds the whole menu on each
 * call. It shows items by comparing their labels with a list of strings collected from the search
 * status and from security keys in the SalesInvoicing module. The same status and keys, together
 * with the credit flag of the selected invoice, decide whether editing or copying is allowed. The
 * action methods read the single selected invoice from SalesInvoiceList and the accounting company
 * view model held in Parameter, then open tabs or dialogs through
 * VMService.ModuleNavigationService. The actions assume that their Can* check has already
 * confirmed exactly one selected invoice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using Telerik.Windows.Controls;

using EvraTo.DataServices.Shared.Constants;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Properties;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations
{
    public partial class InvoiceOperationsStartItemViewModel : DetailViewModel
    {
        /// <summary>
        /// Initialise ContextMenu elements
        /// </summary>
        private void InitialiseContextMenu()
        {
            // These strings become the labels of the items built below and are also the values
            // collected in visibleMenus. At the end an item is shown only if its Label equals one
            // of the collected strings, so a label and its string must stay identical.
            string editMenuItem = "Edit";
            string deleteMenuItem = "Delete";
            string requestApprovalMenuItem = "Request Approval";
            string approveMenuItem = "Approve";
            string issueInvoiceMenuItem = "Issue";
            string rejectMenuItem = "Reject";
            string copyMenuItem = "Copy";
            string scheduleMenuItem = "Schedule";
            string attachToEmail = "Attach To Email";
            string printMenuItem = "Print";
            string enableAp = "Enable AP";
            string view = "View";
            string createMemo= "Create Memo";
            string reverseMenuItemText = "Reverse And Create Credit Note";
            string reverseMenu = "Reverse Invoice";
            string downloadDocumentItems = "Download Documents";
            string preview = "Preview";
            string regenerateDoc = "Regenerate";

            // The old menu is cleaned up before a new collection is assigned, so every call
            // rebuilds the items from scratch rather than adjusting the existing ones.
            CleanupContextMenu();

            // Without both a list and a side details view no menu is built, but the
            // property-change notification at the end still fires.
            if (SalesInvoiceList != null && SideDetailsView != null)
            {
                // The items are created in this order, and each one gets a null command parameter.
                // The edit, copy and schedule handlers below read SalesInvoiceList.SelectedItems
                // instead of a parameter.
                ContextMenu = new SpecialisedObservableCollection<MenuItem>
                {
                    new MenuItem(editMenuItem, command: EditInvoiceCommand, parameter: null, icon:"EditGeometry"),
                    new MenuItem(deleteMenuItem, command: DeleteInvoiceCommand, parameter: null, icon:"DeleteGeometry"),
                    new MenuItem(requestApprovalMenuItem, command: RequestApprovalCommand, parameter: null, icon:"AuthorisationPendingGeometry"),
                    new MenuItem(approveMenuItem, command: ApproveCommand, parameter: null, icon:"CheckGeometry"),
                    new MenuItem(issueInvoiceMenuItem, command: IssueCommand, parameter: null, icon:"IssueInvoiceGeometry"),
                    new MenuItem(rejectMenuItem, command: DisapproveInvoiceCommand, parameter: null, icon:"CloseGeometry"),
                    new MenuItem(copyMenuItem, command: CopyInvoiceCommand, parameter: null, icon:"CopyGeometry"),
                    new MenuItem(scheduleMenuItem, command: ScheduleInvoiceCommand, parameter: null, icon:"ScheduleGeometry"),
                    new MenuItem(attachToEmail, command: AttachToEmailCommand, parameter: null, icon:"EMailGeometry"),
                    new MenuItem(printMenuItem, command: PreviewInvoiceCommand, parameter: null, icon:"PrintGeometry"),
                    new MenuItem(enableAp, command: EnableCreateAPInvoiceCommand, parameter: null, icon:"AccountsPayableGeometry"),
                    new MenuItem(view, command: InvoiceSummaryCommand, parameter: null, icon:"ViewGeometry"),
                    new MenuItem(createMemo, command: CreateMemoCommand, parameter: null, icon:"PlusGeometry"),
                    new MenuItem(downloadDocumentItems, command: DownloadDocumentsCommand, parameter: null, icon:"DownloadGeometry"),
                    new MenuItem(reverseMenu, reverseMenuItemText, command: ReverseAndCreditNoteCommand, parameter: null, icon:"ReverseAndCreateCreditNoteGeometry"),
                    new MenuItem(preview, command: PreviewDocumentCommand, parameter: null, icon:"PrintGeometry"),
                    new MenuItem(regenerateDoc, command: RegenerateDocCommand, parameter: null, icon:"AttachmentGeometry")
                };

                // Every visibility flag is reset first, so flags granted for an earlier status do
                // not carry over; each case below turns on only what it grants. Preview and
                // Download Documents have no flag of their own and depend only on IsVisible.
                ShowAttachmentsVisible = false;
                RegenerateDocVisible = false;
                ReverseAndCreditNoteMenuVisible = false;
                EnableCreateAPInvoicesMenuVisible = false;
                AttachToEmailMenuVisible = false;
                ApproveMenuVisible = false;
                RequestApprovalMenuVisible = false;
                EditInvoiceMenuVisible = false;
                ViewMenuVisible = false;
                PrintInvoiceMenuVisible = false;
                CreateMemoVisible = false;
                ScheduleInvoiceMenuVisible = false;
                CopyInvoiceMenuVisible = false;
                DisapproveMenuVisible = false;
                IssueMenuVisible = false;
                DeleteInvoiceMenuVisible = false;

                // View is collected first, so it appears for every listed status unless the
                // default case replaces the list.
                var visibleMenus = new List<string> { view };

                ViewMenuVisible = true;
                // The status of the search request, not of a selected invoice, picks the case.
                // Each case adds labels to visibleMenus and sets the matching flags. Most
                // permission checks accept either of two security keys.
                switch (SalesInvoiceSearchRequest.Status)
                {
                    case SalesInvoiceStatus.Issued:

                        // Example: the user holds the 06FE775D key but neither of the Reject keys
                        // nor either of the Issue keys. The list ends as View, Copy, Print,
                        // Preview and Create Memo, so five items are shown.
                        if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "06FE775D-942A-4EED-8A21-95872F88E9F6").Permission ||
                            VMService.ModuleService.GetSecurityKey("SalesInvoicing", "5F7F9B14-0372-4B18-9750-4710D0C93FBA").Permission)
                        {
                            visibleMenus.Add(copyMenuItem);
                            CopyInvoiceMenuVisible = true;
                        }

                        if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "39D4D053-2791-42A2-A2ED-40E4AF9B2F45").Permission ||
                         VMService.ModuleService.GetSecurityKey("SalesInvoicing", "805EA694-2D13-4D4B-A601-3FC02CC6DC86").Permission)
                        {
                            visibleMenus.Add(rejectMenuItem);
                            DisapproveMenuVisible = true;

                        }

                        if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "00AA152F-44C8-4661-BC1D-636AF9822122").Permission ||
                         VMService.ModuleService.GetSecurityKey("SalesInvoicing", "63ABF7BD-20F4-4187-A317-0A27DAA064B2").Permission)
                        {
                            visibleMenus.Add(issueInvoiceMenuItem);
                            IssueMenuVisible = true;

                        }
                        // For Issued, Print, Preview and Create Memo are added whatever keys the
                        // user holds, and attachments are shown.
                        visibleMenus.Add(printMenuItem);
                        visibleMenus.Add(preview);
                        visibleMenus.Add(createMemo);
                        CreateMemoVisible = true;
                        PrintInvoiceMenuVisible = true;
                        ShowAttachmentsVisible = true;

                        break;

                    case SalesInvoiceStatus.Temporary:

                        // For Temporary, the same key pair that gates Copy for Issued gates Edit,
                        // Delete, Copy and Enable AP together.
                        if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "06FE775D-942A-4EED-8A21-95872F88E9F6").Permission ||
                            VMService.ModuleService.GetSecurityKey("SalesInvoicing", "5F7F9B14-0372-4B18-9750-4710D0C93FBA").Permission)
                        {
                            visibleMenus.Add(editMenuItem);
                            visibleMenus.Add(deleteMenuItem);
                            visibleMenus.Add(copyMenuItem);
                            visibleMenus.Add(enableAp);
                            EnableCreateAPInvoicesMenuVisible = true;
                            CopyInvoiceMenuVisible = true;
                            DeleteInvoiceMenuVisible = true;
                            EditInvoiceMenuVisible= true;
                        }

                        if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "39D4D053-2791-42A2-A2ED-40E4AF9B2F45").Permission ||
                            VMService.ModuleService.GetSecurityKey("SalesInvoicing", "805EA694-2D13-4D4B-A601-3FC02CC6DC86").Permission)
                        {
                            visibleMenus.Add(rejectMenuItem);
                            DisapproveMenuVisible = true;

                        }

                        // Approve uses the 4AE916AF or 886C0D6A key, the same pair that
                        // CreditAwaitingApproval uses.
                        if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "4AE916AF-FDC8-4607-A9B1-3270585F9CE1").Permission ||
                          VMService.ModuleService.GetSecurityKey("SalesInvoicing", "886C0D6A-3937-4637-AF81-5C5E616C17CD").Permission)
                        {
                            visibleMenus.Add(approveMenuItem);
                            ApproveMenuVisible = true;

                        }
                        visibleMenus.Add(printMenuItem);
                        visibleMenus.Add(preview);
                        visibleMenus.Add(createMemo);
                        CreateMemoVisible = true;
                        PrintInvoiceMenuVisible = true;
                        ShowAttachmentsVisible = true;

                        break;

                    case SalesInvoiceStatus.AwaitingAuthorisation:

                        // For AwaitingAuthorisation only the 06FE775D key unlocks the edit group;
                        // Temporary accepts either key of the pair.
                        if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "06FE775D-942A-4EED-8A21-95872F88E9F6").Permission)
                        {
                            visibleMenus.Add(editMenuItem);
                            visibleMenus.Add(deleteMenuItem);
                            visibleMenus.Add(copyMenuItem);
                            visibleMenus.Add(enableAp);
                            EnableCreateAPInvoicesMenuVisible = true;
                            CopyInvoiceMenuVisible = true;
                            DeleteInvoiceMenuVisible = true;
                            EditInvoiceMenuVisible = true;
                        }
                        // Request Approval uses the A7AFFE0F key here, while AwaitingApproval uses
                        // the EB634213 key.
                        if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "A7AFFE0F-634C-4704-866E-D1FE0EBF83C6").Permission)
                        {
                            visibleMenus.Add(requestApprovalMenuItem);
                            RequestApprovalMenuVisible = true;

                        }                        
                        visibleMenus.Add(printMenuItem);
                        visibleMenus.Add(preview);
                        visibleMenus.Add(createMemo);
                        CreateMemoVisible = true;
                        PrintInvoiceMenuVisible = true;
                        ShowAttachmentsVisible = true;
                        break;

                  case SalesInvoiceStatus.AwaitingApproval:

                        // For AwaitingApproval only the 5F7F9B14 key unlocks the edit group.
                        if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "5F7F9B14-0372-4B18-9750-4710D0C93FBA").Permission)
                        {
                            visibleMenus.Add(editMenuItem);
                            visibleMenus.Add(deleteMenuItem);
                            visibleMenus.Add(copyMenuItem);
                            visibleMenus.Add(enableAp);
                            EnableCreateAPInvoicesMenuVisible = true;
                            CopyInvoiceMenuVisible = true;
                            DeleteInvoiceMenuVisible = true;
                            EditInvoiceMenuVisible = true;
                        }
                        if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "EB634213-8056-41FD-AF99-7A3C51553306").Permission)
                        {
                            visibleMenus.Add(requestApprovalMenuItem);
                            RequestApprovalMenuVisible = true;

                        }
                        visibleMenus.Add(printMenuItem);
                        visibleMenus.Add(preview);
                        visibleMenus.Add(createMemo);

                        CreateMemoVisible = true;
                        PrintInvoiceMenuVisible = true;
                        ShowAttachmentsVisible = true;

                        break;

                    case SalesInvoiceStatus.CreditIssued:

                        // For CreditIssued, Download Documents appears only with the copy keys,
                        // and no edit or delete is offered. ShowAttachmentsVisible keeps the false
                        // value set by the reset.
                        if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "06FE775D-942A-4EED-8A21-95872F88E9F6").Permission ||
                           VMService.ModuleService.GetSecurityKey("SalesInvoicing", "5F7F9B14-0372-4B18-9750-4710D0C93FBA").Permission)
                        {
                            visibleMenus.Add(copyMenuItem);
                            visibleMenus.Add(downloadDocumentItems);
                            CopyInvoiceMenuVisible = true;
                        }

                        // Reverse Invoice and Attach To Email share the key pair that gates Issue
                        // for the Issued status.
                        if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "00AA152F-44C8-4661-BC1D-636AF9822122").Permission ||
                           VMService.ModuleService.GetSecurityKey("SalesInvoicing", "63ABF7BD-20F4-4187-A317-0A27DAA064B2").Permission)
                        {
                            visibleMenus.Add(reverseMenu);
                            visibleMenus.Add(attachToEmail);
                            AttachToEmailMenuVisible = true;
                            ReverseAndCreditNoteMenuVisible = true;

                        }

                        // Regenerate is offered only for this status, and only with the 8F8651A2
                        // key.
                        if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "8F8651A2-A5A1-4EB4-8DD3-96C57E9676E2").Permission)
                        {
                            visibleMenus.Add(regenerateDoc);
                            RegenerateDocVisible = true;
                        }

                        visibleMenus.Add(printMenuItem);
                        visibleMenus.Add(preview);
                        visibleMenus.Add(createMemo);
                        CreateMemoVisible = true;
                        PrintInvoiceMenuVisible = true;

                        break;

                    case SalesInvoiceStatus.CreditTemporary:
                        // CreditTemporary adds no Print, Preview or Create Memo, so a user with
                        // neither key sees only View. The edit group is gated by the B763FB27 key,
                        // the same key CanEditselectedSalesInvoice checks for this status.
                        if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "B763FB27-F2BD-43F1-BF10-052DDDE1602F").Permission)
                        {
                            visibleMenus.Add(editMenuItem);
                            visibleMenus.Add(deleteMenuItem);
                            visibleMenus.Add(copyMenuItem);

                            CopyInvoiceMenuVisible = true;
                            DeleteInvoiceMenuVisible = true;
                            EditInvoiceMenuVisible = true;
                        }
                        if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "719D4362-6C6E-4508-89F5-D3EA9EB703F6").Permission)
                        {
                            visibleMenus.Add(scheduleMenuItem);
                            ScheduleInvoiceMenuVisible = true;

                        }
                        break;

                    case SalesInvoiceStatus.CreditAwaitingApproval:

                        // CreditAwaitingApproval offers Edit, Delete and Enable AP but not Copy.
                        if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "06FE775D-942A-4EED-8A21-95872F88E9F6").Permission ||
                            VMService.ModuleService.GetSecurityKey("SalesInvoicing", "5F7F9B14-0372-4B18-9750-4710D0C93FBA").Permission)
                        {
                            visibleMenus.Add(editMenuItem);
                            visibleMenus.Add(deleteMenuItem);
                            visibleMenus.Add(enableAp);
                            EnableCreateAPInvoicesMenuVisible = true;
                            DeleteInvoiceMenuVisible = true;
                            EditInvoiceMenuVisible = true;
                        }
                        if (VMService.ModuleService.GetSecurityKey("SalesInvoicing", "4AE916AF-FDC8-4607-A9B1-3270585F9CE1").Permission ||
                            VMService.ModuleService.GetSecurityKey("SalesInvoicing", "886C0D6A-3937-4637-AF81-5C5E616C17CD").Permission)
                        {
                            visibleMenus.Add(approveMenuItem);
                            ApproveMenuVisible = true;

                        }
                        visibleMenus.Add(printMenuItem);
                        visibleMenus.Add(preview);
                        visibleMenus.Add(createMemo);
                        CreateMemoVisible = true;
                        PrintInvoiceMenuVisible = true;
                        ShowAttachmentsVisible = true;

                        break;
                    default:

                        // Any other status replaces the list with an empty one, so the final step
                        // hides every item, View included.
                        visibleMenus = new List<string>();

                        break;
                }

                // ToList takes a snapshot before iterating. Each item's IsVisible is set by an
                // exact, case-sensitive string comparison of its Label with the collected strings.
                // A string added twice does no harm because Any only needs one match.
                ContextMenu.ToList().ForEach(x => x.IsVisible = visibleMenus.Any(a => x.Label.Equals(a)));
            }

            // This is raised outside the null check, so bindings on SideDetailShowHideMenu re-read
            // it even when no menu was built.
            RaisePropertyChanged(() => SideDetailShowHideMenu);
        }

        /// <summary>
        /// Check if can Edit Invoice
        /// </summary>
        /// <returns>bool indicator if can edit invoice</returns>
        private bool CanEditselectedSalesInvoice()
        {
            // Exactly one selected invoice and a non-null search request are required. With none
            // or several selected the method returns false.
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Count == 1 && SalesInvoiceSearchRequest != null)
            {
                // CreditTemporary uses its own key, whatever the credit flag of the selected
                // invoice.
                if (SalesInvoiceSearchRequest.Status == SalesInvoiceStatus.CreditTemporary)
                {
                    return VMService.ModuleService.GetSecurityKey("SalesInvoicing", "B763FB27-F2BD-43F1-BF10-052DDDE1602F").Permission;
                }
                else if (SalesInvoiceSearchRequest.Status == SalesInvoiceStatus.CreditIssued || SalesInvoiceSearchRequest.Status == SalesInvoiceStatus.Issued)
                {
                    // Issued and CreditIssued invoices are never editable, whatever the
                    // permissions.
                    return false;
                }
                else
                {
                    // For the remaining statuses the credit flag of the single selected invoice
                    // picks the key. Example: status AwaitingApproval with IsCreditInvoice true
                    // returns the 5F7F9B14 key's permission; with false it returns the 06FE775D
                    // key's permission.
                    if (SalesInvoiceList.SelectedItems.FirstOrDefault().IsCreditInvoice)
                    {
                        return VMService.ModuleService.GetSecurityKey("SalesInvoicing", "5F7F9B14-0372-4B18-9750-4710D0C93FBA").Permission;
                    }
                    else
                    {
                        return VMService.ModuleService.GetSecurityKey("SalesInvoicing", "06FE775D-942A-4EED-8A21-95872F88E9F6").Permission;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// To perform operation after edit Invoice is clicked
        /// </summary>
        private void EditselectedSalesInvoice()
        {
            // This is set to false on the list before any navigation is started.
            SalesInvoiceList.ClearPreviousItem = false;
            // Wraps the header attribute definitions and the attribute value of the selected
            // invoice, so the code can test whether specific header attributes are present.
            AttributeManager<TemporaryInvoiceHeaderAttribute> attributMgr = new AttributeManager<TemporaryInvoiceHeaderAttribute>(_attributeDefinitionsForInvoiceHeader,
                  SalesInvoiceList.SelectedItems.FirstOrDefault().Attribute);
            // The non-master path passes its data as a dictionary and computes the
            // reversed-credit-note flag. The master path passes the values as separate arguments.
            if (!_isMasterSelected)
            {


                // Parameter must hold a SalesInvoicingAccountingCompanyPreviewViewModel, because
                // the as-cast gives null for any other type and its members are read below.
                SalesInvoicingAccountingCompanyPreviewViewModel invoicingAccountingCompanyPreviewViewModel = Parameter as SalesInvoicingAccountingCompanyPreviewViewModel;

                bool isReversedCreditNoteEdit = false;

                if (attributMgr != null)
                {
                    // The edit counts as a reversed credit note edit when the invoice carries
                    // either the ReversedCreditNote or the IsManualReversedCreditNote attribute.
                    isReversedCreditNoteEdit = attributMgr.AttributeExists(TemporaryInvoiceHeaderAttribute.ReversedCreditNote) || attributMgr.AttributeExists(TemporaryInvoiceHeaderAttribute.IsManualReversedCreditNote);
                }


                // This dictionary goes to the edit-tab navigation together with the invoice id and
                // accounting company id. IsCopyInvoice is false because this is an edit, and the
                // reversed flag comes from the attribute check above.
                Dictionary<string, object> motherShipBulkInvoiceData = new Dictionary<string, object>()
                                                            {
                                                                { "AccountingCompanyId" , invoicingAccountingCompanyPreviewViewModel.AccountingCompanyId},
                                                                { "ChartHeaderId", invoicingAccountingCompanyPreviewViewModel.ChartHeaderId},
                                                                { "InvoiceId", SalesInvoiceList.SelectedItems.First().InvoiceId}, // load the data for the invoice with this id
                                                                { "AccountingCompanyName", invoicingAccountingCompanyPreviewViewModel.AccountingCompanyName},
                                                                { "SupplierCompanyId", invoicingAccountingCompanyPreviewViewModel.SupplierCompanyId},
                                                                { "BaseCurrency", invoicingAccountingCompanyPreviewViewModel.BaseCurrency},
                                                                { "IsCopyInvoice", false},
                                                                {"IsReversedCreditNoteEdit",isReversedCreditNoteEdit }
                                                            };

                VMService.ModuleNavigationService.SalesInvoicing.NavigateToEditInvoiceTab(SalesInvoiceList.SelectedItems.First().InvoiceId, invoicingAccountingCompanyPreviewViewModel.AccountingCompanyId, motherShipBulkInvoiceData);
            }
            else if (_isMasterSelected)
            {
                SalesInvoicingAccountingCompanyPreviewViewModel invoicingAccountingCompanyPreviewViewModel = Parameter as SalesInvoicingAccountingCompanyPreviewViewModel;

                // The master edit tab receives the company fields directly, with no copy flag and
                // no reversed-credit-note flag.
                VMService.ModuleNavigationService.SalesInvoicing.NavigateToEditMasterInvoiceTab(SalesInvoiceList.SelectedItems.First().InvoiceId, invoicingAccountingCompanyPreviewViewModel.AccountingCompanyId,
                             invoicingAccountingCompanyPreviewViewModel.ChartHeaderId, invoicingAccountingCompanyPreviewViewModel.AccountingCompanyName, invoicingAccountingCompanyPreviewViewModel.SupplierCompanyId, invoicingAccountingCompanyPreviewViewModel.BaseCurrency);
            }
        }

        /// <summary>
        /// Check item can Copy
        /// </summary>
        /// <returns>bool indicator if can copy invoice</returns>
        private bool CanCopyselectedSalesInvoice()
        {
            // Copy ignores the status and needs only one selection. The key depends on the credit
            // flag: 5F7F9B14 for credit invoices and 06FE775D otherwise, the same pairing editing
            // uses for non-issued statuses.
            if (SalesInvoiceList != null && SalesInvoiceList.SelectedItems != null && SalesInvoiceList.SelectedItems.Count == 1)
            {
                if (SalesInvoiceList.SelectedItems.FirstOrDefault().IsCreditInvoice)
                {
                    return VMService.ModuleService.GetSecurityKey("SalesInvoicing", "5F7F9B14-0372-4B18-9750-4710D0C93FBA").Permission;
                }
                else
                {
                    return VMService.ModuleService.GetSecurityKey("SalesInvoicing", "06FE775D-942A-4EED-8A21-95872F88E9F6").Permission;
                }
            }

            return false;
        }

        /// <summary>
        /// To perform copy opertaion for selected Sales Invoice
        /// </summary>
        private void CopySelectedSalesInvoice()
        {
            // As with editing, Parameter must hold the accounting company preview view model,
            // because its members are read on both paths.
            var currentViewData = Parameter as SalesInvoicingAccountingCompanyPreviewViewModel;
            // Both paths pass the same arguments, including the DocumentCount of the selected
            // invoice. Only the navigation target differs, chosen by _isMasterSelected.
            if (_isMasterSelected)
            {
                this.VMService.ModuleNavigationService.SalesInvoicing.NavigateToCopyMasterInvoiceTab(SalesInvoiceList.SelectedItems.First().InvoiceId, currentViewData.AccountingCompanyId,
                currentViewData.ChartHeaderId, currentViewData.AccountingCompanyName, currentViewData.SupplierCompanyId, currentViewData.BaseCurrency, SalesInvoiceList.SelectedItems.First().DocumentCount);
            }
            else //Open a new tab with Accounting Create Invoicing with the data from the invoice selected
                this.VMService.ModuleNavigationService.SalesInvoicing.NavigateToCopyInvoiceTab(SalesInvoiceList.SelectedItems.First().InvoiceId, currentViewData.AccountingCompanyId,
                currentViewData.ChartHeaderId, currentViewData.AccountingCompanyName, currentViewData.SupplierCompanyId, currentViewData.BaseCurrency,SalesInvoiceList.SelectedItems.First().DocumentCount);
        }

        /// <summary>
        /// To check if can schedule invoice
        /// </summary>
        /// <returns>returns Boolean indicator</returns>
        private bool CanScheduleInvoice()
        {
            // Checks SelectedItem as well as the count of SelectedItems, so both must agree that
            // exactly one invoice is chosen.
            return SalesInvoiceList != null && SalesInvoiceList.SelectedItem != null && SalesInvoiceList.SelectedItems.Count() == 1;
        }

        /// <summary>
        /// To perform schedule invoice operation
        /// </summary>
        private void ScheduleInvoice()
        {
            // Relies on CanScheduleInvoice having confirmed a single selection, because First
            // would throw on an empty selection.
            var invoiceToSchedule = SalesInvoiceList.SelectedItems.First();
            // Passes the navigation context, the invoice id, a literal true, the invoice's
            // IsCreateAPEnabled flag, the accounting company id and a callback that reruns Search.
            VMService.ModuleNavigationService.SalesInvoicing.ScheduleInvoiceDialog(this.NavigationContext, invoiceToSchedule.InvoiceId, true, invoiceToSchedule.IsCreateAPEnabled,
                                (Parameter as SalesInvoicingAccountingCompanyPreviewViewModel).AccountingCompanyId, () => Search());
        }
    }
}
