/*
 * Builds the groups of ledger menu items for the start view and holds a few of the commands those
 * items run. Each Get method creates a collection of MenuItem objects bound to RelayCommands, and
 * adds an item only when VMService.ModuleService.GetSecurityKey under "Ledger" reports Permission
 * for a key. The _isVessel flag picks between two keys for the same action, so vessel and entity
 * ledgers are granted separately, and some items exist for only one of the two. The Add, Previous
 * Year and Reports groups wrap their passing items in one dropdown button, which is added only if
 * at least one item passed. The other groups return their items directly. The command methods here
 * navigate to dialogs through VMService.ModuleNavigationService, passing NavigationContext.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Collections;
using System.IO;
using System.Web;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.Model;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using Telerik.Windows.Controls;
using DataTable = System.Data.DataTable;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.Export;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Theming;
using System.Windows.Media;
using Telerik.Windows.Controls.GridView;
using System.Windows.Markup;
using Newtonsoft.Json;
using Telerik.Windows.Data;
using Newtonsoft.Json.Linq;
using EvraTo.Framework.Ledger.ViewModel.Start;
using Application = System.Windows.Application;
using Binding = System.Windows.Data.Binding;
using Clipboard = System.Windows.Clipboard;
using DataGrid = System.Windows.Controls.DataGrid;
using FlowDocument = System.Windows.Documents.FlowDocument;
using FontFamily = System.Windows.Media.FontFamily;
using PrintDialog = System.Windows.Controls.PrintDialog;
using Cursors = System.Windows.Input.Cursors;
using EvraTo.Framework.Common;
using EvraTo.Framework.Ledger.ViewModel.Data;

namespace EvraTo.Framework.Ledger.ViewModel.Start
{
    public partial class LedgerViewModel : BaseScrollItem<LedgerCustomEntity>
    {
        #region "Method"

        #region Menu
        /// <summary>
        /// Returns a collection that is either empty or holds a single "Add" dropdown containing
        /// the create actions the user may run.
        /// </summary>
        private IEnumerable<MenuItem> GetAddActions()
        {
            // The outer collection is built with NavigationContext and is what the caller gets
            // back. The plain list only gathers candidate items until it is known whether the
            // dropdown is needed.
            var addMenu = new SpecialisedObservableCollection<MenuItem>(NavigationContext);
            var dropdown = new List<MenuItem>();

            // The ternary picks which key to look up, and only that key's Permission is read. For
            // a vessel ledger the first GUID decides, and for an entity ledger the second one
            // does. The same pattern recurs in the methods below.
            if (  _isVessel ? VMService.ModuleService.GetSecurityKey("Ledger", "44A4C70B-6D3A-48D6-9E8E-87EA5079C098").Permission : VMService.ModuleService.GetSecurityKey("Ledger", "4819B8B8-9991-4C52-920E-826E3071D4E2").Permission)
                dropdown.Add(new MenuItem
                {
                    Command = new RelayCommand(CreateNewLedger,CanCreateNewLedger),
                    Label = MainGridMenu.CreateJournalEntry.GetDescription(),
                    DisplaySize = DisplaySize.Small,
                    Icon = "CreateJournalGeometry"
                });
            // Both ledger types get the same reversing command, but the label is swapped. Entity
            // ledgers show the reversing voucher entry text, and vessel ledgers show the reversing
            // entry text.
            if (_isVessel ? VMService.ModuleService.GetSecurityKey("Ledger", "A5CFBBDE-E15B-48D0-8120-41ECC0FA97E3").Permission : VMService.ModuleService.GetSecurityKey("Ledger", "7C7AFABC-E352-4173-A18B-C95D882F4628").Permission)
                dropdown.Add(new MenuItem
                {
                    Command = new RelayCommand(CreateReversingLedger, CanCreateReversingLedger),
                    Label = !_isVessel ? MainGridMenu.CreateReversingVoucherEntry.GetDescription() : MainGridMenu.CreateReversingEntry.GetDescription(),
                    DisplaySize = DisplaySize.Small,
                    Icon = "ReversalJournalGeometry"
                });

            // The bank entry item is offered only for entity ledgers, and, unlike the two items
            // above, it has no icon.
            if (!_isVessel && VMService.ModuleService.GetSecurityKey("Ledger", "1E4927F0-7CE4-4175-BCE1-A9778AED4C3A").Permission)
                dropdown.Add(new MenuItem
                {
                    Command = new RelayCommand(CreateBankVoucher, CanCreateBankVoucher),
                    Label = MainGridMenu.CreateBankEntry.GetDescription(),
                    DisplaySize = DisplaySize.Small
                });

            // The fund request item is offered only for vessel ledgers. Its RelayCommand has no
            // can-execute delegate, so it stays enabled whenever it is shown. Its label is a
            // literal rather than an enum description.
            if (_isVessel && VMService.ModuleService.GetSecurityKey("Ledger", "D4F56AA2-C034-4DE5-A011-39C081DB97B2").Permission)
                dropdown.Add(new MenuItem
                {
                    Command = new RelayCommand(FundRequestVoucher),
                    Label = "Fund Request",
                    DisplaySize = DisplaySize.Small
                });

            // The inter-vessel journal item is offered only for vessel ledgers and also has no
            // can-execute delegate.
            if (_isVessel && VMService.ModuleService.GetSecurityKey("Ledger", "CDDBBC81-4625-4BA8-8A6B-C725AFEF2328").Permission)
                dropdown.Add(new MenuItem
                {
                    Command = new RelayCommand(InterVesselVoucher),
                    Label = MainGridMenu.CreateInterVesselJournal.GetDescription(),
                    DisplaySize = DisplaySize.Small
                });

            // If every permission check failed, no button is added and the caller receives an
            // empty collection rather than an empty dropdown.
            if (dropdown.Any())
                addMenu.Add(new MenuItemDropDownButton("Add","PlusGeometry",dropdown.ToArray()){DisplaySize = DisplaySize.Medium});

            return addMenu;
        }
        /// <summary>
        /// Follows the same dropdown pattern as GetAddActions, grouping the previous-year create
        /// actions under a "Previous Year" button.
        /// </summary>
        private IEnumerable<MenuItem> GetPreviousYearActions()
        {
            var addMenu = new SpecialisedObservableCollection<MenuItem>(NavigationContext);
            var dropdown = new List<MenuItem>();

            // The previous-year journal item is available to both ledger types, each through its
            // own key.
            if (_isVessel ? VMService.ModuleService.GetSecurityKey("Ledger", "CBF3BBA8-D81D-42BB-8DCC-E91B598A223D").Permission : VMService.ModuleService.GetSecurityKey("Ledger", "2259A4E7-627B-45F3-B17E-E2C1C9E35A71").Permission )
                dropdown.Add(new MenuItem
                {
                    Command = new RelayCommand(CreateNewPreviousYearJournalLedger, CanCreateNewPreviousYearJournalLedger),
                    Label = MainGridMenu.CreatePreviousYearJournalEntry.GetDescription(),
                    DisplaySize = DisplaySize.Small,
                    Icon = "CreateJournalGeometry"
                });
            // The previous-year reversal item exists only for vessel ledgers. An entity user
            // therefore gets either a one-item dropdown or none at all.
            if (_isVessel && VMService.ModuleService.GetSecurityKey("Ledger", "E58EA554-7878-4396-8C64-6D261660A484").Permission)
                dropdown.Add(new MenuItem
                {
                    Command = new RelayCommand(CreateNewPreviousYearReversalLedger, CanCreateNewPreviousYearReversalLedger),
                    Label = MainGridMenu.CreatePreviousYearReversalEntry.GetDescription(),
                    DisplaySize = DisplaySize.Small,
                    Icon = "ReversalJournalGeometry"
                });               


            if (dropdown.Any())
                addMenu.Add(new MenuItemDropDownButton("Previous Year", "PlusGeometry", dropdown.ToArray()) { DisplaySize = DisplaySize.Medium });

            return addMenu;
        }
        /// <summary>
        /// Items in this group are returned as a flat list of medium-size buttons, with no dropdown
        /// wrapper.
        /// </summary>
        private IEnumerable<MenuItem> GetVoucherActions()
        {
            var voucherMenu = new  List<MenuItem>();
            // The undo permission key is chosen by ledger type. The branch inside only decides
            // which label the same UndoVoucher command shows.
            if (_isVessel ? VMService.ModuleService.GetSecurityKey("Ledger", "DC845AC0-EA74-4BED-B774-C18CFC36C118").Permission : VMService.ModuleService.GetSecurityKey("Ledger", "611737A8-3915-4832-BC76-E029A19E0AB6").Permission)
            {
                if(!_isVessel)
                voucherMenu.Add(new MenuItem
                {
                    Command = new RelayCommand(UndoVoucher, CanUndoVoucher),
                    Label = MainGridMenu.ReverseJournalEntry.GetDescription(),
                    DisplaySize = DisplaySize.Medium,
                    Icon = "UndoJournalEntryGeometry"
                });
                else
                    voucherMenu.Add(new MenuItem
                    {
                        Command = new RelayCommand(UndoVoucher, CanUndoVoucher),
                        Label = MainGridMenu.UndoJournalEntry.GetDescription(),
                        DisplaySize = DisplaySize.Medium,
                        Icon = "UndoJournalEntryGeometry"
                    });
            }
            // Edit, copy and search each have their own pair of keys. They are checked
            // independently, so any subset of the three may appear.
            if (_isVessel ? VMService.ModuleService.GetSecurityKey("Ledger", "9057FC7E-73C7-432A-AB57-593DCA6AEE85").Permission : VMService.ModuleService.GetSecurityKey("Ledger", "AD2CAFD8-E8D4-4871-936E-81D80D5FB5B5").Permission)
                voucherMenu.Add(new MenuItem
                {
                    Command = new RelayCommand(EditVoucher, CanEditVoucher),
                    Label = MainGridMenu.EditVoucher.GetDescription(),
                    DisplaySize = DisplaySize.Medium,
                    Icon = "EditGeometry"
                });

            if (_isVessel ? VMService.ModuleService.GetSecurityKey("Ledger", "52F94869-DBF1-4F24-A950-49EB1C788878").Permission : VMService.ModuleService.GetSecurityKey("Ledger", "247F6B91-E9A6-47E0-96A2-83F3031893BF").Permission)
                voucherMenu.Add(new MenuItem
                {
                    Command = new RelayCommand(CopyVoucher, CanCopyVoucher),
                    Label = MainGridMenu.CopyVoucher.GetDescription(),
                    DisplaySize = DisplaySize.Medium,
                    Icon = "CopyGeometry"
                });

            if (_isVessel ? VMService.ModuleService.GetSecurityKey("Ledger", "4AF771AB-2894-4693-83A0-649ADD11F181").Permission : VMService.ModuleService.GetSecurityKey("Ledger", "E051DB01-3797-4633-A414-A234952CF01B").Permission)
                voucherMenu.Add(new MenuItem
                {
                    Command = new RelayCommand(OpenSearchVoucherTransactionDetail, CanOpenSearchVoucherTransactionDetail),
                    Label = MainGridMenu.SearchForVoucher.GetDescription(),
                    DisplaySize = DisplaySize.Medium,
                    Icon = "SearchGeometry"
                });

            return voucherMenu;
        }

        /// <summary>
        /// Only vessel ledgers get an item here, and only with the matching permission. For entity
        /// ledgers the method returns an empty collection. This collection is created without
        /// NavigationContext.
        /// </summary>
        private IEnumerable<MenuItem> GetInvoiceActions()
        {
            var invoiceMenu = new SpecialisedObservableCollection<MenuItem>();
            if (_isVessel)
            {
                if (VMService.ModuleService.GetSecurityKey("Ledger", "C60AD8BA-82CA-456E-AAEF-FCF1213B971A").Permission)
                    invoiceMenu.Add(new MenuItem
                    {
                        Command = new RelayCommand(CreateNonPOInvoiceOrCreditNote, CanCreateNonPOInvoiceOrCreditNote),
                        Label = "Create Invoice / Credit",
                        Icon = "CreateInvoiceGeometry",
                        DisplaySize = DisplaySize.Medium
                    });
            }

            return invoiceMenu;
        }

        /// <summary>
        /// Because this returns true, the create invoice item stays enabled whenever it is shown.
        /// </summary>
        private bool CanCreateNonPOInvoiceOrCreditNote() { return true; }

        private void CreateNonPOInvoiceOrCreditNote()
        {
            // Vessel ledgers open the vessel invoice registration, and other ledgers open the
            // entity invoice registration. Each passes its own dialog title and null for the
            // remaining arguments.
            if (_isVessel)
                VMService.ModuleNavigationService.Invoicing.InvoicingNavigateRegisterInvoice(NavigationContext, "Register Vessel Invoice / Credit Note", false, null, false);
            else
                VMService.ModuleNavigationService.Invoicing.EntityInvoicingNavigateRegisterInvoice(NavigationContext, "Register Entity Invoice / Credit Note", null);
        }

        /// <summary>
        /// Combines the approval-related items with the prepayments item. The approval items depend
        /// on IsLoadApprovalFunctionalityAvailable(); the prepayments item does not.
        /// </summary>
        private IEnumerable<MenuItem> GetManageVoucher()
        {
            var voucherMenu = new List<MenuItem>();
            if (IsLoadApprovalFunctionalityAvailable())
            {
                voucherMenu = new List<MenuItem>();
                // && binds tighter than ?:, so each branch means "permission and the matching
                // global setting". For example, a vessel user holding the key still sees nothing
                // when IsVesselLedgerApprovalAvailable is false.
                if (_isVessel ? VMService.ModuleService.GetSecurityKey("Ledger", "EDA539C9-BBF0-4BD3-AAF6-DBA01C3A7504").Permission && VMService.ModuleService.GlobalSettings.IsVesselLedgerApprovalAvailable : VMService.ModuleService.GetSecurityKey("Ledger", "8005E2F1-BE52-45F4-8DE9-C250E1A0F93A").Permission && VMService.ModuleService.GlobalSettings.IsEntityLedgerApprovalAvailable)
                {
                    // The badge shows AwaitingApprovalCount as it stands when this menu is built,
                    // with ShowCount turned on.
                    voucherMenu.Add(new MenuItem
                    {
                        Command = new RelayCommand(LoadPendingApprovalVouchers, CanLoadPendingApprovalVouchers),
                        Label = MainGridMenu.RetrievePendingApprovalVouchers.GetDescription(),
                        DisplaySize = DisplaySize.Medium,
                        Icon = "AuthorisationPendingGeometry",
                        Count = AwaitingApprovalCount,
                        ShowCount = true
                    });
                }
                // The rejected vouchers item uses the same permission-plus-global-setting rule as
                // the pending item, with its own keys, and shows RejectedVoucherCount as its
                // badge.
                if (_isVessel ? VMService.ModuleService.GetSecurityKey("Ledger", "4D0C2F53-7874-4DC3-90C0-486BD77B23F9").Permission && VMService.ModuleService.GlobalSettings.IsVesselLedgerApprovalAvailable : VMService.ModuleService.GetSecurityKey("Ledger", "152F4C15-0651-4551-859A-4365F65FB3D3").Permission && VMService.ModuleService.GlobalSettings.IsEntityLedgerApprovalAvailable)
                {
                    voucherMenu.Add(new MenuItem
                    {
                        Command = new RelayCommand(RejectedVoucher, CanRejectVoucher),
                        Label = MainGridMenu.RejectedVoucher.GetDescription(),
                        DisplaySize = DisplaySize.Medium,
                        Icon = "CloseGeometry",
                        Count = RejectedVoucherCount,
                        ShowCount = true
                    });
               }
            }
            // Prepayments is checked outside the approval block, so it can appear even when
            // approval functionality is unavailable.
            if (_isVessel ? VMService.ModuleService.GetSecurityKey("Ledger", "C75E0CAD-63BA-4D2B-BAF3-98A66A9E2196").Permission : VMService.ModuleService.GetSecurityKey("Ledger", "FE292FD3-EC3B-44E5-991B-A29E261AF3BC").Permission)
            {
                voucherMenu.Add(new MenuItem
                {
                    Command = new RelayCommand(NavigatePrepaymentView, CanNavigatePrepaymentView),
                    Label = MainGridMenu.Prepayments.GetDescription(),
                    DisplaySize = DisplaySize.Medium,
                    Icon = "CreateAdvanceGeometry",
                    Count = PrepaymentsCount,
                    ShowCount = true
                });
            }
            return voucherMenu;
        }
        /// <summary>
        /// The post bank file item uses one key for both ledger types and needs a current Entity
        /// whose IsAPSBankFileUserValid is true.
        /// </summary>
        private IEnumerable<MenuItem> GetPostBankFile()
        {
            var voucherMenu = new List<MenuItem>();
          
            // The null check comes before IsAPSBankFileUserValid so that && short-circuits when no
            // entity is selected. If either check fails, the list is empty.
            if (VMService.ModuleService.GetSecurityKey("Ledger", "4053045D-7843-4A15-9B6F-F2F5248E6623").Permission && Entity != null && Entity.IsAPSBankFileUserValid)
            {
                voucherMenu.Add(new MenuItem
                {
                    Command = new RelayCommand(NavigateBankFileDetailDialogView, CanNavigateBankFileDetailDialogView),
                    Label = "Post Bank File",
                    DisplaySize = DisplaySize.Medium,
                    Icon = "CreateAdvanceGeometry"
                });
            }
            return voucherMenu;
        }

        /// <summary>
        /// Opens the prepayments dialog by view name. It passes the company id under the "CoyId"
        /// key as the dialog's only parameter.
        /// </summary>
        private void NavigatePrepaymentView()
        {
            // The dictionary is rebuilt on each call, so it always carries the current
            // AccountingCompanyID.
            Dictionary<string, string> TreeeNode = new Dictionary<string, string>();
            TreeeNode.Add("CoyId", AccountingCompanyID);
            VMService.ModuleNavigationService.Ledger.NavigateDialogByViewName(NavigationContext, TreeeNode, "PrepaymentsDialogView");
        }

        /// <summary>
        /// Because this returns true, the prepayments item stays enabled whenever it is shown.
        /// </summary>
        private bool CanNavigatePrepaymentView() { return true; }

        /// <summary>
        /// Sends a modified copy of the current entity to the bank file dialog. The copy's entry
        /// type is set to JPS, its voucher number is cleared, and its calling view is marked as
        /// create journal entry. Entity itself is not assigned these values.
        /// </summary>
        private void NavigateBankFileDetailDialogView()
        {
            // Entity is dereferenced here without a check. The menu item is only built when Entity
            // was non-null at that time.
            var selectedEntity = (LedgerCustomEntity)Entity.Clone();
            selectedEntity.EntryType = EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType.JPS;
            selectedEntity.VoucherNo = null;
            selectedEntity.CallingView = MainGridMenu.CreateJournalEntry;
            VMService.ModuleNavigationService.Ledger.NavigateBankFileDetailDialogView(NavigationContext, selectedEntity);
           
        }

        private bool CanNavigateBankFileDetailDialogView() { return true; }

        /// <summary>
        /// Holds the draft vouchers item and, for vessel ledgers, the recent vouchers item.
        /// </summary>
        private IEnumerable<MenuItem> GetViewActions()
        {
            var viewMenu = new List<MenuItem>();
            // Within each branch the two keys are joined with ||, so holding either key of the
            // pair is enough to show the draft vouchers item.
            if (_isVessel ? VMService.ModuleService.GetSecurityKey("Ledger", "0497834A-1855-45F2-B84E-91D6260F29D5").Permission || VMService.ModuleService.GetSecurityKey("Ledger", "706D5451-F79F-41F4-8CD5-C111A60BC505").Permission : VMService.ModuleService.GetSecurityKey("Ledger", "3D1289CA-C724-44FA-86A0-86A33BCF6E7E").Permission || VMService.ModuleService.GetSecurityKey("Ledger", "E0F34654-80BF-433C-80BF-20F50BD2A06E").Permission)
            {
                // The draft vouchers badge shows DraftVoucherCount as read when the menu is built.
                viewMenu.Add(new MenuItem
                {
                    Command = new RelayCommand(LoadDraftVouchers, CanLoadDraftVouchers),
                    Label = MainGridMenu.RetrieveDraftVouchers.GetDescription(),
                    DisplaySize = DisplaySize.Medium,
                    Icon = "DraftVouchersGeometry",
                    Count = DraftVoucherCount,
                    ShowCount = true
                });
            }
            // Recent vouchers depends only on the ledger type, with no permission check and no
            // can-execute delegate.
            if (_isVessel)
            {
                viewMenu.Add(new MenuItem
                {
                    Command = new RelayCommand(RecentVouchers),
                    Label = MainGridMenu.RecentVouchers.GetDescription(),
                    DisplaySize = DisplaySize.Medium,
                    Icon = "RecentVouchersGeometry"
                });
            }           
            return viewMenu;

        }

        /// <summary>
        /// Builds a "Reports" dropdown that is added only when at least one report item passed its
        /// check.
        /// </summary>
        private IEnumerable<MenuItem> GetReportActions()
        {
            var reportMenu = new SpecialisedObservableCollection<MenuItem>(NavigationContext);
            var dropdown = new List<MenuItem>();
            // The general ledger report key is chosen by ledger type.
            if (_isVessel ? VMService.ModuleService.GetSecurityKey("Ledger", "DA518BC3-8B8D-4DC4-886E-55778506F448").Permission : VMService.ModuleService.GetSecurityKey("Ledger", "1ADFB959-B748-4014-ABAA-760A5A4B14E1").Permission)
                dropdown.Add(new MenuItem
                {
                    Command = new RelayCommand(GeneralLedgerReport, CanGeneralLedgerReport),
                    Label = LedgerReport.GeneralLedgerReport.GetDescription(),
                    Icon = "ArrowRightGeometry"
                });
            // This check uses one fixed key for both ledger types, and that key is the same one
            // the vessel branch above uses. So a vessel user with that key gets both report items.
            // An entity user's NRS item depends on that key, not on the entity key above.
            if (VMService.ModuleService.GetSecurityKey("Ledger", "DA518BC3-8B8D-4DC4-886E-55778506F448").Permission)
                dropdown.Add(new MenuItem
                {
                    Command = new RelayCommand(NRSGeneralLedgerReport, CanGeneralLedgerReport),
                    Label = LedgerReport.NRSGeneralLedgerReport.GetDescription(),
                    Icon = "ArrowRightGeometry"
                });

            if (dropdown.Any())
                reportMenu.Add(new MenuItemDropDownButton(MainGridMenu.Reports.GetDescription(), "ManifestGeometry", dropdown.ToArray()) { DisplaySize = DisplaySize.Medium });

            return reportMenu;
        }
        /// <summary>
        /// Offers the bot template upload status item only for entity ledgers with the matching
        /// permission; otherwise the list is empty.
        /// </summary>
        private IEnumerable<MenuItem> GetBatchActions()
        {
            var batchMenu = new List<MenuItem>();

            if (!_isVessel && VMService.ModuleService.GetSecurityKey("Ledger", "FC89D179-E254-47DB-81F0-BF7C8BFCBFC3").Permission)
            {
                batchMenu.Add(new MenuItem
                {
                    Command = new RelayCommand(BatchDetails),
                    Label = "Bot Template Upload Status",
                    ToolTip = "Bot Template Upload Status",
                    DisplaySize = DisplaySize.Medium,
                    Icon = "IssueBatchProcessingGeometry"
                });
            }
            return batchMenu;
        }
        /// <summary>
        /// Opens the common upload status dialog and passes the key value of the
        /// BotTemplateUploadStatus batch request type as its filter argument.
        /// </summary>
        private void BatchDetails()
        {
            VMService.ModuleNavigationService.Common.NavigateBotTemplateUploadStatusDialogView(NavigationContext, EvraTo.DataServices.Shared.Enumerations.Accounts.WebWorkerRunningBatchRequestTypeEnum.BotTemplateUploadStatus.GetKeyValue());
        }
        #endregion

        #endregion
    }
}
