/*
 * Presents purchase ledger invoices for a vessel or a company as a scrolling list that loads pages
 * of up to 3000 rows from the finance API, and gives crew ledger rows their cash account
 * documents. Selection drives the command states, the currency and functional totals, and the side
 * details panel. Adding a document runs as a chain: OpenFileWithDrag downloads the invoice's
 * current document and opens the non-PO document dialog. That dialog's file list comes back
 * through the Messenger to MergeDocument, which merges the files into one PDF, checks it and sets
 * UploadCommitmentFileName. Setting that name opens a preview, and saving the preview calls
 * UploadDocument. Refresh loads the allowed upload extensions before the base class reloads pages,
 * so their size limits and dialog filters are ready for these steps.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Spire.Pdf;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.ViewModel.Start.AgentsLedger;

#endregion

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    /// <summary>
    /// Pages arrive through the GetItems override while AutoPage is on. Selection changes flow
    /// through SelectedItemsChanged and OnSelectedItemsChanged into command states, totals and the
    /// pending document name.
    /// </summary>
    public class PurchaseLedgerListViewModel : BaseScrollCollection<PurchaseLedgerDetailsViewModel>
    {
        #region DATA

        /// <summary>
        /// Created in the constructor. It is enabled only while exactly one row is selected, and
        /// disabled and hidden otherwise.
        /// </summary>
        private AgentsInvoiceSideViewModel _sideDetailsView;

        /// <summary>
        /// Despite its name, GetItems overwrites this with the view models of the page it last
        /// loaded, not with the user's selection.
        /// </summary>
        private List<PurchaseLedgerDetailsViewModel> _selectedInvoiceList;
        private List<MenuItem> _contextMenu;
        /// <summary>
        /// GetItems passes this search request unchanged to either search API, so it must be set
        /// before a page is requested. Cleanup sets it to null.
        /// </summary>
        public PurchaseLedgerInvoiceSearchRequest PurchaseLedgerSearchRequest;
        /// <summary>
        /// Chooses the search API, the detail dialog and the security key for ShowInvoiceDetail. It
        /// also decides whether download and additional-document menu items exist.
        /// </summary>
        private VesselEntityType _coyType;
        /// <summary>
        /// Create Memo can execute only when this is true, in addition to a single selection.
        /// </summary>
        private bool _isCoyActive;
        private decimal _selectedCurrencyTotalBalance;
        private string _selectedCurrencyTotalBalanceCurrId;
        private decimal _selectedFunctionalTotalBalance;
        /// <summary>
        /// Set to the selected row's DocumentId on every single selection. It is the getter
        /// fallback for UploadCommitmentFileName and the base name of the PDF downloaded into the
        /// application data folder.
        /// </summary>
        private string _commitmentOldFileName;
        /// <summary>
        /// Full local path of the merged PDF that is waiting for upload. It is blank when nothing
        /// is pending.
        /// </summary>
        private string _uploadCommitmentFileName;
        private ProgressIndicator _progress;
        /// <summary>
        /// Local path of the invoice's existing document after GetDocumentPathToMerge downloads it.
        /// OpenFileAsync resets it to null once the dialog navigation call returns.
        /// OpenFileWithDrag proceeds only while it is blank.
        /// </summary>
        private string _oldFilePath;
        /// <summary>
        /// Local files to merge, as Lookup entries whose Identifier is a path and whose Description
        /// is the name used for the merged file.
        /// </summary>
        private List<Lookup> _documentPath;
        private bool _isDocumentDecisiionMade;
        /// <summary>
        /// Read only when OpenFileAsync is called with isDrop true; the extra files are then
        /// appended after the existing document.
        /// </summary>
        private List<Lookup> _draggedFiles;
        private string _accountingCompanyId;
        private VesselLookupControlViewModel _vesselLookupControl;
        private string _existingCurrency;
        private CompanyLookupControlViewModel _supplierLookup;
        /// <summary>
        /// Loaded by GetAllowedExtension. It supplies the dialog filter text, the per-extension
        /// size limit in MergeDocument and the extension detail passed to the upload.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        /// <summary>
        /// Assigned only by the five-argument constructor, after the chained constructor has
        /// already built the menu.
        /// </summary>
        private bool _isCrewLedgerView;

        #endregion

        #region BOUND PROPERTIES

        public AgentsInvoiceSideViewModel SideDetailsView
        {
            get { return _sideDetailsView; }
            set { Set(() => SideDetailsView, ref _sideDetailsView, value); }
        }

        public List<PurchaseLedgerDetailsViewModel> SelectedInvoiceList
        {
            get { return _selectedInvoiceList; }
            set { Set(() => SelectedInvoiceList, ref _selectedInvoiceList, value); }
        }

        public List<MenuItem> ContextMenu
        {
            get { return _contextMenu; }
            set { Set(() => ContextMenu, ref _contextMenu, value); }
        }

        /// <summary>
        /// Sum of Amount over the selected rows, but only when all of them share one CurrencyID.
        /// Otherwise it is 0.
        /// </summary>
        public decimal SelectedCurrencyTotalBalance
        {
            get { return _selectedCurrencyTotalBalance; }
            set { Set(() => SelectedCurrencyTotalBalance, ref _selectedCurrencyTotalBalance, value); }
        }

        public string SelectedCurrencyTotalBalanceCurrId
        {
            get { return _selectedCurrencyTotalBalanceCurrId; }
            set { Set(() => SelectedCurrencyTotalBalanceCurrId, ref _selectedCurrencyTotalBalanceCurrId, value); }
        }

        /// <summary>
        /// Sum of AmountBase over all selected rows, whatever their currency. It is 0 when nothing
        /// is selected.
        /// </summary>
        public decimal SelectedFunctionalTotalBalance
        {
            get { return _selectedFunctionalTotalBalance; }
            set { Set(() => SelectedFunctionalTotalBalance, ref _selectedFunctionalTotalBalance, value); }
        }
        /// <summary>
        /// Reads the security key on every get, so a permission change is picked up without
        /// reloading the view model.
        /// </summary>
        public Boolean HasPromisedDateAccess
        {
            get
            {

                Boolean value =
                    VMService.ModuleService.GetSecurityKey("Ledger", "F885AE77-87A7-4E5E-8899-A1DC1FF1796D").Permission;

                return value;
            }
        }
        /// <summary>
        /// Filter text for the file dialog, built by GetAllowedExtension. When it is blank,
        /// MergeDocument falls back to a PDF-only filter.
        /// </summary>
        private string _fileFilters { get; set; }
        /// <summary>
        /// With no merged file pending, the getter returns the selected row's DocumentId.
        /// OpenFileWithDrag depends on that fallback to tell that no upload is pending.
        /// </summary>
        public string UploadCommitmentFileName
        {
            get { return !string.IsNullOrWhiteSpace(_uploadCommitmentFileName) ? _uploadCommitmentFileName : _commitmentOldFileName; }
            set
            {
                // Set returns true only when the value really changes. So the preview opens once
                // per new non-blank path, while clearing the value still marks the view dirty and
                // re-evaluates commands.
                if (Set(() => UploadCommitmentFileName, ref _uploadCommitmentFileName, value))
                {
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        OnUploadFileNameChanged();
                    }
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        public VesselLookupControlViewModel VesselLookupControl
        {
            get { return _vesselLookupControl; }
            set { Set(() => VesselLookupControl, ref _vesselLookupControl, value); }
        }

        public CompanyLookupControlViewModel SupplierLookup
        {
            get { return _supplierLookup; }
            set { Set(() => SupplierLookup, ref _supplierLookup, value); }
        }

        #endregion

        #region COMMANDS

        private RelayCommand _displayInvoiceDetailCommand;
        /// <summary>
        /// Each command is created lazily on first read. RaiseCommandChanges skips the ones whose
        /// backing field is still null.
        /// </summary>
        public RelayCommand DisplayInvoiceDetailCommand
        {
            get { return _displayInvoiceDetailCommand ?? (_displayInvoiceDetailCommand = new RelayCommand(ShowInvoiceDetail, CanPerformAction)); }
        }

        private RelayCommand _createMemoCommand;
        public RelayCommand CreateMemoCommand
        {
            get { return _createMemoCommand ?? (_createMemoCommand = new RelayCommand(CreateMemo, CanCraeteMemo)); }
        }

        private RelayCommand _downloadCommand;
        public RelayCommand DownloadCommand
        {
            get { return _downloadCommand ?? (_downloadCommand = new RelayCommand(DownloadDocuments, CanDownloadDocuments)); }
        }

        private RelayCommand _addPromisedDateCommand;
        public RelayCommand AddPromisedDateCommand
        {
            get { return _addPromisedDateCommand ?? (_addPromisedDateCommand = new RelayCommand(ExecuteAddPromisedDate, CanExecuteAddPromisedDate)); }
        }

        private RelayCommand _addAdditionalDocumentCommand;
        public RelayCommand AddAdditionalDocumentCommand
        {
            get { return _addAdditionalDocumentCommand ?? (_addAdditionalDocumentCommand = new RelayCommand(ExecuteAddAdditionalDocuments, CanExecuteAddAdditionalDocuments)); }
        }
        #endregion

        #region INIT

        /// <summary>
        /// Builds the context menu in order: View, then Create Memo, then Download Documents and a
        /// hidden Add Additional Document for non-company entities, then the side panel's menu when
        /// isAgentInvoiceLinkAdvance is true. Finally it subscribes MergeDocument to this
        /// instance's document token.
        /// </summary>
        public PurchaseLedgerListViewModel(
            INavigationContext context, VesselEntityType coyType, bool isCoyActive, bool isAgentInvoiceLinkAdvance = false)
            : base(context)
        {
            AutoPage = true;
            _coyType = coyType;
            _isCoyActive = isCoyActive;
            ContextMenu = new List<MenuItem>();
            ContextMenu.Add(new MenuItem { Label = "View", Command = DisplayInvoiceDetailCommand, Icon = "ViewGeometry" });
            // Create Memo is gated by a security key only when the hosting view is
            // AgentsLedgerStartView. Any other host gets the item unconditionally in the else
            // branch.
            if (context != null && context.CurrentView != null && !string.IsNullOrWhiteSpace(context.CurrentView.ViewName) && context.CurrentView.ViewName == "AgentsLedgerStartView")
            {
                Boolean value =
                            VMService.ModuleService.GetSecurityKey("Ledger", "428723DC-7B57-4ACE-87A0-D1B379CD693C").Permission;
                if (value)
                {
                    ContextMenu.Add(new MenuItem { Label = "Create Memo", Command = CreateMemoCommand, Icon = "PlusGeometry" });
                }
            }
            else
            {
                ContextMenu.Add(new MenuItem { Label = "Create Memo", Command = CreateMemoCommand, Icon = "PlusGeometry" });
            }
            if (coyType != VesselEntityType.Company)
            { ContextMenu.Add(new MenuItem { Label = "Download Documents", Command = DownloadCommand, Icon = "DownloadGeometry" }); }

            // Starts with IsVisible false. SetContextVisibilty is the only shown way to make it
            // appear.
            if ((_coyType != VesselEntityType.Company) && VMService.ModuleService.GetSecurityKey("Ledger", "A336B34E-41F4-4DF1-BB7E-33C74CEC2333").Permission)
                ContextMenu.Add(new MenuItem
                { Label = "Add Additional Document", Command = AddAdditionalDocumentCommand, Icon = "PlusGeometry", IsVisible = false });


            // The side view must exist before its ShowDetailsMenu entries can be appended to the
            // context menu below.
            SideDetailsView = new AgentsInvoiceSideViewModel(NavigationContext, false);
            if (isAgentInvoiceLinkAdvance)
            {
                if (SideDetailsView != null)
                {
                    ContextMenu.AddRange(SideDetailsView.ShowDetailsMenu);
                }
            }
            // The token is prefixed with this instance's ID, which OpenFileAsync passes to the
            // dialog as ParentId. Only file lists meant for this list reach MergeDocument.
            Messenger.Default.Register<List<Lookup>>(this, this.ID + "AddNonPODocumentToken", MergeDocument);

        }

        /// <summary>
        /// The chained constructor runs first, so the crew flag is set after the menu exists. The
        /// two items are then removed by label, and the labels must match the strings used above
        /// exactly.
        /// </summary>
        public PurchaseLedgerListViewModel(
            INavigationContext context, VesselEntityType coyType, bool isCoyActive, bool isAgentInvoiceLinkAdvance, bool isCrewLedger)
            : this(context, coyType, isCoyActive, isAgentInvoiceLinkAdvance)
        {
            _isCrewLedgerView = isCrewLedger;
            if (isCrewLedger && ContextMenu != null) ContextMenu.RemoveAll(x => x.Label == "Add Additional Document" || x.Label == "Download Documents");
        }

        /// <summary>
        /// Crew ledger: every selected row must have source AZP, and at least one must have a cash
        /// account document or a DocumentId. Other ledgers need one selected row with a DocumentId,
        /// for example two rows where only one has a DocumentId.
        /// </summary>
        private bool CanDownloadDocuments()
        {
            if (_isCrewLedgerView)
            {
                return SelectedItems != null
                       && SelectedItems.All(x => x.AstId == AccountsSourceType.AZP.GetKeyValue())
                       && (SelectedItems.Any(x => x.IsVcaDocumentAvailable) || SelectedItems.Any(x => !string.IsNullOrWhiteSpace(x.DocumentId)));
            }

            return SelectedItems != null && SelectedItems.Any(x => !string.IsNullOrWhiteSpace(x.DocumentId));
        }
        /// <summary>
        /// Checks the CanExecute rule again before counting, because the method can be invoked
        /// directly.
        /// </summary>
        private void DownloadDocuments()
        {
            if (CanDownloadDocuments())
            {
                if (_isCrewLedgerView)
                {
                    // Counts one per row with a DocumentId plus every cash account document. For
                    // example, three rows with two DocumentIds and lists of 4 and 0 documents give
                    // 2 + 4 = 6.
                    int totalCount = SelectedItems.Count(x => !string.IsNullOrWhiteSpace(x.DocumentId));

                    foreach (var item in SelectedItems)
                    {
                        if (item.VcaDocEtt != null && item.VcaDocEtt.Any())
                        {
                            totalCount += item.VcaDocEtt.Count;
                        }
                    }

                    // The same 2000 limit applies in both branches. Exceeding it shows an alert
                    // and queues nothing.
                    if (totalCount > 2000)
                    {
                        VMService.DialogService.Alert($"cannot download more than {2000} documents at a time.");
                        return;
                    }
                    DownloadCashAccountDocuments();
                    return;
                }

                // Outside the crew ledger only rows with a DocumentId count, and only those rows
                // are sent for download below.
                if (SelectedItems.Count(x => !string.IsNullOrWhiteSpace(x.DocumentId)) > 2000)
                {
                    VMService.DialogService.Alert($"cannot download more than {2000} documents at a time.");
                    return;
                }

                // If the user cancels the folder dialog, nothing is queued. The helper queues the
                // download in the background and reports start and finish messages.
                var folderDialog = new System.Windows.Forms.FolderBrowserDialog();
                var helper = new DownloadMultipleDocumentInBackgroundHelper();
                if (folderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Each row becomes one request named after company and voucher; company C01
                    // and voucher V123 produce the file name C01_V123.
                    helper.DownloadDocumentsFromCloud(new DocumentDownloadParameters
                    {
                        Parameters = SelectedItems.Where(x => !string.IsNullOrWhiteSpace(x.DocumentId)).Select(y => new VoucherDocumentCount
                        {
                            AccountingCompanyId = y.AccountingCompanyID,
                            VoucherNo = y.VoucherNumber,
                            InvoiceDocumentId = y.DocumentId,
                            UserDefinedFileName = y.AccountingCompanyID + "_" + y.VoucherNumber,
                            InvoiceDocumentEttId = y.DocumentEttId,
                            DocumentEtxId = "SYST00000001",
                        }).ToList(),
                        QueueRequest = new CustomQueueRequest { HideDownloadedDocumentOnUI = true, OpenDownloadedFile = false },
                        SelectedPath = folderDialog.SelectedPath,
                        DownloadStartMessage = "Documents download have been queued for processing.",
                        ServiceMethod = DocumentDownloadServiceMethod.DownloadVoucherDocumentAndMergeWithEttXForVesselAESimple,
                        DownloadFinishSuccessMessage = "Documents downloaded successfully at selected location.",
                        CountMessageHeader = "Purchase Ledger"
                    });
                }

            }
        }

        /// <summary>
        /// Queues one entry per cash account document and one for the invoice document, all merged
        /// per voucher. IsCoverPage is set only on entries whose EtxId equals the fixed value
        /// checked below.
        /// </summary>
        private void DownloadCashAccountDocuments()
        {
            using (var folderDialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (folderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    var helper = new DownloadMultipleDocumentInBackgroundHelper();
                    List<DownloadInvoiceDocument> documents = new List<DownloadInvoiceDocument>();
                    foreach (var item in SelectedItems)
                    {
                        if (item.VcaDocEtt != null && item.VcaDocEtt.Any())
                        {
                            foreach (var document in item.VcaDocEtt)
                            {
                                documents.Add(new DownloadInvoiceDocument
                                {
                                    CoyId = item.AccountingCompanyID,
                                    Voucher = item.VoucherNumber,
                                    EttId = document.EttId,
                                    EtxId = document.EtxId,
                                    IsMergeByVoucher = true,
                                    IsCoverPage = document.EtxId == "GLAS00000214"
                                });
                            }
                        }

                        if (!string.IsNullOrWhiteSpace(item.DocumentId))
                        {
                            documents.Add(new DownloadInvoiceDocument
                            {
                                CoyId = item.AccountingCompanyID,
                                Voucher = item.VoucherNumber,
                                EttId = item.DocumentEttId,
                                EtxId = "SYST00000001",
                                IsMergeByVoucher = true,
                            });
                        }
                    }

                    helper.DownloadDocumentsFromCloud(new DocumentDownloadParameters
                    {
                        Parameters = documents,
                        QueueRequest = new CustomQueueRequest { HideDownloadedDocumentOnUI = true, OpenDownloadedFile = false },
                        SelectedPath = folderDialog.SelectedPath,
                        DownloadStartMessage = "Documents download have been queued for processing.",
                        ServiceMethod = DocumentDownloadServiceMethod.DownloadInvoiceDocument,
                        DownloadFinishSuccessMessage = "Documents downloaded successfully at selected location.",
                        CountMessageHeader = "Crew Ledger"
                    });
                }
            }
        }

        /// <summary>
        /// Does nothing unless exactly one row is selected. The permission flag is chosen from two
        /// keys by entity type. ALA-source rows open the crew invoice dialog whatever the entity
        /// type, company rows open the entity dialog without the flag, and others open the invoice
        /// dialog.
        /// </summary>
        public void ShowInvoiceDetail()
        {
            if (SelectedItemCount == 1)
            {
                var vm = SelectedItems.FirstOrDefault();
                bool value = _coyType == VesselEntityType.Vessel ?
                    VMService.ModuleService.GetSecurityKey("Ledger", "CF000F7A-BAA9-4E4E-9B64-65E2FD69A04C").Permission :
                    VMService.ModuleService.GetSecurityKey("Ledger", "2915E8E3-B2B9-402D-B2EE-BA98FB1C778F").Permission;
                   

                if (vm.AstId == AccountsSourceType.ALA.GetKeyValue())
                {
                    VMService.ModuleNavigationService.AccountsPayable.NavigateCrewInvoiceDetailDialogView(NavigationContext, vm.Entity.AccountingCompanyID, vm.Entity.VoucherNumber, vm.InvoiceHeaderId, value);
                }
                else if (_coyType == VesselEntityType.Company)
                {
                    VMService.ModuleNavigationService.Common.EntityInvoiceMainDialogView(NavigationContext, vm.Entity.AccountingCompanyID, vm.Entity.VoucherNumber, vm.Entity.InvoiceHeaderId);
                }
                else
                {
                    VMService.ModuleNavigationService.Common.InvoiceMainDialogView(NavigationContext, vm.Entity.AccountingCompanyID, vm.Entity.VoucherNumber, vm.Entity.InvoiceHeaderId, value);
                }
            }
        }

        /// <summary>
        /// Shared by the View command: it can execute only with exactly one selected row.
        /// </summary>
        public Boolean CanPerformAction()
        {
            return SelectedItemCount == 1;
        }

        private bool CanCraeteMemo()
        {
            return SelectedItemCount == 1 && _isCoyActive;
        }

        /// <summary>
        /// Calls the base method first so that SelectedItems is current before commands, the side
        /// panel and the totals read it. A single selection also broadcasts a SelectionMessage
        /// tagged with the navigation context ID.
        /// </summary>
        public override void SelectedItemsChanged(ObservableCollection<PurchaseLedgerDetailsViewModel> selectedItems)
        {
            base.SelectedItemsChanged(selectedItems);
            RaiseCommandChanges();

            if (selectedItems != null && selectedItems.Count == 1)
            {
                if (SideDetailsView != null) SideDetailsView.IsEnabled = true;
                Messenger.Default.Send<SelectionMessage<PurchaseLedgerDetailsViewModel>>(new SelectionMessage<PurchaseLedgerDetailsViewModel>(SelectedItems.FirstOrDefault(), this.NavigationContext.ID));

            }
            else
            {
                if (SideDetailsView != null)
                {
                    SideDetailsView.IsEnabled = false;
                    SideDetailsView.IsVisible = false;
                }
            }
            if (SelectedItems != null)
            {
                if (SelectedItems.Any())
                {
                    // Example: rows of USD 100, USD 50.5 and USD with no amount give 150.5 USD.
                    // Adding one EUR row resets the total to 0 and the currency to null.
                    if (SelectedItems.Select(x => x.CurrencyID).Distinct().ToList().Count == 1)
                    {
                        SelectedCurrencyTotalBalance = SelectedItems.Where(y => y.Amount.HasValue).Sum(x => x.Amount.Value);
                        SelectedCurrencyTotalBalanceCurrId = SelectedItems.First().CurrencyID;
                    }
                    else
                    {
                        SelectedCurrencyTotalBalance = 0;
                        SelectedCurrencyTotalBalanceCurrId = null;
                    }
                }
                else
                {
                    SelectedCurrencyTotalBalance = 0;
                    SelectedCurrencyTotalBalanceCurrId = null;
                }
                // Runs even when currencies differ, because AmountBase is summed across currencies
                // and is not tied to CurrencyID.
                SelectedFunctionalTotalBalance = SelectedItemCount > 0 ? SelectedItems.Where(y => y.AmountBase.HasValue).Sum(x => x.AmountBase.Value) : 0;
            }

        }

        /// <summary>
        /// Called on every selection change and whenever UploadCommitmentFileName changes, so the
        /// menu's enabled states follow both.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_displayInvoiceDetailCommand != null)
            {
                DisplayInvoiceDetailCommand.RaiseCanExecuteChanged();
            }

            if (_createMemoCommand != null)
            {
                CreateMemoCommand.RaiseCanExecuteChanged();
            }

            if (_downloadCommand != null)
            {
                DownloadCommand.RaiseCanExecuteChanged();
            }

            if (_addPromisedDateCommand != null)
            {
                AddPromisedDateCommand.RaiseCanExecuteChanged();
            }

            if (_addAdditionalDocumentCommand != null)
            {
                AddAdditionalDocumentCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Passes only the three invoice keys to the memo dialog, not the full row entity.
        /// </summary>
        private void CreateMemo()
        {
            if (SelectedItemCount == 1)
            {
                var vm = SelectedItems.FirstOrDefault();
                InvoiceHeader inv = new InvoiceHeader
                {
                    AccountingCompanyID = vm.Entity.AccountingCompanyID,
                    VoucherNumber = vm.Entity.VoucherNumber,
                    InvoiceHeaderId = vm.Entity.InvoiceHeaderId
                };
                VMService.ModuleNavigationService.AccountsPayable.CreateInvoiceMemoDialog(NavigationContext, inv);
            }
        }

        /// <summary>
        /// Enabled only when at least one row is selected and all selected rows belong to one
        /// accounting company.
        /// </summary>
        private bool CanExecuteAddPromisedDate()
        {
            return SelectedItems != null && SelectedItems.Any() && SelectedItems.Select(x => x.AccountingCompanyID).Distinct().Count() == 1;
        }

        /// <summary>
        /// Over 1000 rows, the limit message wins even if a row is also paid. Otherwise any row
        /// with status code 30 blocks the dialog with the paid-invoice message.
        /// </summary>
        private void ExecuteAddPromisedDate()
        {
            if (CanExecuteAddPromisedDate())
            {
                int maximumItemCount = 1000;
                var isOutOfLimit = SelectedItems.Count > maximumItemCount;
                var message = isOutOfLimit ?
                    $"Cannot process the request as selected items count have exceeded. Please select items less than or equal to {maximumItemCount}" :
                    "Cannot add Promised Payment date for Paid invoice(s).";
                if (!SelectedItems.Any(x => x.StatusCode == "30") && !isOutOfLimit)
                {
                    // Each row is packed into a Lookup: company in Identifier, invoice header ID
                    // in LongDescription and voucher in Description.
                    var list = SelectedItems.Select(row => new Lookup { Identifier = row.AccountingCompanyID, LongDescription = row.InvoiceHeaderId, Description = row.VoucherNumber }).ToList();
                    var request = new PromiseDateRequest { InvoiceCoyVoucherIds = list };
                    var localParams = new Dictionary<string, object>
                    {
                        { "NavigationParameterObject", request }
                    };
                    VMService.ModuleNavigationService.Ledger.NavigateVesselAddPromiseDateDialog(NavigationContext, localParams);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, message);

                }
            }
        }

        /// <summary>
        /// Needs exactly one row whose numeric StatusCode is at least the ApprovalAuthorised key,
        /// and crew ledger rows must also be source AZP. A StatusCode that is not numeric makes
        /// Convert.ToInt32 throw.
        /// </summary>
        private bool CanExecuteAddAdditionalDocuments()
        {
            if (SelectedItems != null && SelectedItems.Any() && SelectedItems.Count == 1)
            {
                var vm = SelectedItems.FirstOrDefault();
                if (_isCrewLedgerView)
                    return !string.IsNullOrEmpty(vm.StatusCode)
                        && Convert.ToInt32(vm.StatusCode) >= Convert.ToInt32(InvoiceStatus.ApprovalAuthorised.GetKeyValue())
                        && vm.AstId == AccountsSourceType.AZP.GetKeyValue();
                return !string.IsNullOrEmpty(vm.StatusCode) &&
                         Convert.ToInt32(vm.StatusCode) >= Convert.ToInt32(InvoiceStatus.ApprovalAuthorised.GetKeyValue());
            }

            return false;
        }

        /// <summary>
        /// Menu clicks never pass dragged files, so only the existing document is offered to the
        /// dialog.
        /// </summary>
        private void ExecuteAddAdditionalDocuments()
        {
            OpenFileWithDrag(false);
        }


        /// <summary>
        /// Shows a preview of the single merged file. Cancelling routes to RejectDocumentAction and
        /// saving routes to SaveDocAction.
        /// </summary>
        private void OnUploadFileNameChanged()
        {
            DocumentPreviewRequest documentPreviewRequest = new DocumentPreviewRequest
            {
                Files = new List<string> { UploadCommitmentFileName },
                CanAddNewFiles = false,
                CloseOnCancelAction = RejectDocumentAction,
                CloseOnSaveAction = SaveDocAction,
            };
            VMService.ModuleNavigationService.Common.NavigateToDocumentPreviewView(NavigationContext, documentPreviewRequest);
        }

        /// <summary>
        /// Ignores the file list it receives and uploads using the first selected row's keys.
        /// UploadDocument is async void, so the dirty flag is cleared before the upload finishes.
        /// </summary>
        private void SaveDocAction(List<string> obj)
        {
            if (this.SelectedItems != null && this.SelectedItems.Any())
            {
                UploadDocument(this.SelectedItems.FirstOrDefault().DocumentId, this.SelectedItems.FirstOrDefault().AccountingCompanyID, this.SelectedItems.FirstOrDefault().VoucherNumber, this.SelectedItems.FirstOrDefault().DocumentEttId);
                if (this.NavigationContext != null)
                {
                    this.NavigationContext.ClearIsDirty();
                }
            }
        }

        /// <summary>
        /// Clearing the name goes through the setter, so the view is marked dirty again. The
        /// document list is reset to only the downloaded original, if that file still exists.
        /// </summary>
        private void RejectDocumentAction()
        {
            UploadCommitmentFileName = string.Empty;
            if (_documentPath != null && _documentPath.Any())
            {
                _documentPath.Clear();
                if (!string.IsNullOrWhiteSpace(_oldFilePath) && File.Exists(_oldFilePath))
                {
                    _documentPath.Add(new Lookup() { Description = Path.GetFileNameWithoutExtension(_oldFilePath), Identifier = _oldFilePath });
                }
            }
        }

        /// <summary>
        /// Proceeds only when no merged file is pending, so the getter returns the row's
        /// DocumentId, and no earlier download is still held. The returned task is not awaited.
        /// </summary>
        private void OpenFileWithDrag(bool isDrag)
        {
            if (string.Equals(this.UploadCommitmentFileName, (SelectedItems.FirstOrDefault().DocumentId)) && string.IsNullOrWhiteSpace(_oldFilePath))
            {
                var openFileTaks = OpenFileAsync(true, isDrag);
            }
        }

        /// <summary>
        /// Starts with an empty list. When fetching, the downloaded existing document becomes the
        /// first attachment, and dragged files follow when isDrop is true. Copies are passed so the
        /// dialog cannot change _documentPath itself.
        /// </summary>
        private async Task OpenFileAsync(bool isFetchDocument, bool isDrop)
        {
            _documentPath = new List<Lookup>();
            if (isFetchDocument)
            {
                await GetDocumentPathToMerge(UploadCommitmentFileName);
                if (!string.IsNullOrWhiteSpace(_oldFilePath) && File.Exists(_oldFilePath))
                {
                    if (_documentPath == null) { _documentPath = new List<Lookup>(); }
                    _documentPath.Add(new Lookup() { Description = Path.GetFileNameWithoutExtension(_oldFilePath), Identifier = _oldFilePath });
                }
            }
            List<Lookup> filesToUpload = new List<Lookup>();
            if (_documentPath != null && _documentPath.Any())
            {
                filesToUpload.AddRange(_documentPath.Select(x => new Lookup { Identifier = x.Identifier, Description = x.Description }));
            }

            if (isDrop && _draggedFiles != null && _draggedFiles.Any())
            {
                filesToUpload.AddRange(_draggedFiles.Select(x => new Lookup { Identifier = x.Identifier, Description = x.Description }));
            }
            // ParentId carries this instance's ID, which forms the Messenger token that routes the
            // dialog's file list back to MergeDocument.
            var localParams = new Dictionary<string, object>
                {
                    { "Attachments" , filesToUpload },
                    { "ParentId" , ID },
                    { "IsDrop" , isDrop },
                    { "IsOpenPreviousSelectedLocation" , false },
                    {"IsFromPurchaseLedger" , true},
                    {"CloudDocExtensions" , this._cloudEntityExtensionDetails }
                };
            VMService.ModuleNavigationService.Invoicing.NavigateEntityAddNonPoDocument(NavigationContext, localParams);
            // Cleared after navigation so the next OpenFileWithDrag call is allowed to fetch the
            // document again.
            _oldFilePath = null;
            _isDocumentDecisiionMade = false;
        }
        /// <summary>
        /// Requires a non-empty name plus the first selected row's company and voucher. The
        /// existing document is saved under the application data folder as the DocumentId plus
        /// .pdf, and _oldFilePath is set to the returned path or null.
        /// </summary>
        private async Task GetDocumentPathToMerge(string uploadInvoiceFileName)
        {
            if (this.SelectedItems != null && this.SelectedItems.Any())
            {
                string coyId = this.SelectedItems.FirstOrDefault().AccountingCompanyID;
                string voucherNumber = this.SelectedItems.FirstOrDefault().VoucherNumber;

                if (!string.IsNullOrEmpty(uploadInvoiceFileName) && !string.IsNullOrWhiteSpace(coyId) && !string.IsNullOrWhiteSpace(voucherNumber))
                {
                    AddIsBusy();
                    try
                    {
                        string path = string.Empty;
                        var queueRequest = new CustomQueueRequest
                        {
                            HideDownloadedDocumentOnUI = true,
                            FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), _commitmentOldFileName + ".pdf"),
                        };
                        path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest { EttId = this.SelectedItems.FirstOrDefault().DocumentEttId, CoyId = coyId, InhVoucher = voucherNumber }, queueRequest, GetCurrentCancellationToken());

                        if (!string.IsNullOrWhiteSpace(path))
                        {
                            _oldFilePath = path;
                        }
                        else
                        {
                            _oldFilePath = null;
                        }
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
            }
        }

        /// <summary>
        /// Messenger handler. It replaces _documentPath with copies of the received entries; an
        /// empty or null list clears it and nothing else runs. The merge runs on the thread pool,
        /// then the result is checked and published through UploadCommitmentFileName.
        /// </summary>
        private async void MergeDocument(List<Lookup> selectedItems)
        {
            if (_documentPath == null) { _documentPath = new List<Lookup>(); }
            if (_documentPath.Any()) { _documentPath.Clear(); }
            if (selectedItems != null && selectedItems.Any())
            {
                _documentPath.AddRange(selectedItems.Select(x => new Lookup { Identifier = x.Identifier, Description = x.Description }).ToList());
            }
            if (_documentPath != null && _documentPath.Any())
            {
                string encryptedFilePath = "";
                AddIsBusy();
                try
                {
                    await Task.Run(() =>
                    {
                        var AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

                        try
                        {
                            // Deletes any earlier merged file before creating a new one. A failure
                            // to delete is ignored and the merge still goes ahead.
                            if (!string.IsNullOrWhiteSpace(this.UploadCommitmentFileName) && File.Exists(this.UploadCommitmentFileName))
                            {
                                File.Delete(this.UploadCommitmentFileName);
                            }
                        }
                        catch (Exception ex)
                        {

                        }

                        string fileName = "";
                        if (_documentPath != null && _documentPath.Any())
                        {
                            // The name comes from the first entry's Description; for example
                            // INV001 gives INV001_MergedVessel.pdf.
                            fileName = _documentPath.FirstOrDefault().Description + "_MergedVessel.pdf";
                        }

                        string untitled = GetNextFileName(fileName);

                        encryptedFilePath = Path.Combine(AppData, untitled);

                        AddIsBusy();
                        try
                        {
                            try
                            {
                                // Files are merged in the order of _documentPath, which is the
                                // order the dialog sent them.
                                var fileToSave = PdfDocument.MergeFiles(_documentPath.Select(x => x.Identifier).ToArray());
                                fileToSave.Save(encryptedFilePath, Spire.Pdf.FileFormat.PDF);
                                fileToSave.Close();
                                fileToSave.Dispose();
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                        finally
                        {
                            RemoveIsBusy();
                        }
                    });
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // The file exists only if the merge and save succeeded. Otherwise the else branch
                // clears the pending name and the document list.
                if (!string.IsNullOrWhiteSpace(encryptedFilePath) && File.Exists(encryptedFilePath))
                {
                    // The filter matters only to the extension check below, where
                    // ValidateSelectedFileForExtension compares the merged file against it.
                    var fileDialogParameters = !string.IsNullOrWhiteSpace(_fileFilters) ? new FileDialogParameters(true)
                    {
                        Filter = _fileFilters,
                        Title = "Open",
                        Multiselect = true
                    } : new FileDialogParameters(true)
                    {
                        Filter = "Pdf Files (*.pdf)|*.pdf",
                        Title = "Open",
                        Multiselect = true
                    };

                    string invalidReason = string.Empty;
                    List<string> validFileNames = new List<string>();
                    bool isValid = true;
                    fileDialogParameters.FileName = encryptedFilePath;
                    // A non-empty message means the file is in use. The extension and size checks
                    // are then skipped and that message becomes the reason.
                    var fileValidateMessage = fileDialogParameters.IsFileinUse();
                    if (string.IsNullOrWhiteSpace(fileValidateMessage))
                    {
                        if (string.IsNullOrEmpty(Path.GetExtension(fileDialogParameters.FileName)) || !fileDialogParameters.ValidateSelectedFileForExtension())
                        {
                            invalidReason += string.Format("Sorry! File {0} is not an acceptable type.", encryptedFilePath) + Environment.NewLine;
                            isValid = false;
                        }
                        // The size is in MB with a default limit of 10, replaced by the matching
                        // extension's CteMaxUploadSize in bytes. For example, 5242880 bytes gives
                        // a 5 MB limit, so a 6 MB file fails.
                        var size = new FileInfo(encryptedFilePath).Length / (1024.0 * 1024.0);
                        var maxSize = Convert.ToDouble(10);
                        if (this._cloudEntityExtensionDetails != null && this._cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(encryptedFilePath).Extension.ToLower()))
                        {
                            var extension = this._cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(encryptedFilePath).Extension.ToLower());
                            if (extension != null)
                            {
                                maxSize = extension.CteMaxUploadSize / (1024.0 * 1024.0);
                            }
                        }
                        if (size > maxSize)
                        {
                            invalidReason += string.Format("File {0} is greater than {1} MB!", encryptedFilePath, Math.Round(maxSize, 2)) + Environment.NewLine;
                            isValid = false;
                        }
                        else if (size <= 0)
                        {
                            invalidReason += string.Format("Sorry! Size of file {0} is 0 bytes.", encryptedFilePath) + Environment.NewLine;
                            isValid = false;
                        }
                    }
                    else
                    {
                        invalidReason += fileValidateMessage;
                        isValid = false;
                    }
                    // Clearing the value first makes the later assignment a real change, even for
                    // the same path, so Set reopens the preview.
                    UploadCommitmentFileName = null;
                    if (!string.IsNullOrWhiteSpace(invalidReason))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, invalidReason);
                    }
                    // A rejected merge still leaves its file on disk; only the pending name stays
                    // null.
                    if (isValid)
                    {
                        UploadCommitmentFileName = encryptedFilePath;
                    }
                }
                else
                {
                    UploadCommitmentFileName = null;
                    if (_documentPath != null && _documentPath.Any())
                    {
                        _documentPath.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Appends a counter before the extension until no file with that name exists: a.pdf
        /// becomes a(1).pdf, then a(2).pdf.
        /// </summary>
        private string GetNextFileName(string fileName)
        {
            string extension = Path.GetExtension(fileName);

            int i = 0;
            while (File.Exists(fileName))
            {
                if (i == 0)
                    fileName = fileName.Replace(extension, "(" + ++i + ")" + extension);
                else
                    fileName = fileName.Replace("(" + i + ")" + extension, "(" + ++i + ")" + extension);
            }
            return fileName;
        }

        /// <summary>
        /// Generates a document ID first when the invoice has none. It then uploads the pending
        /// file, logs it, updates the matching rows and broadcasts a refresh. Temporary files are
        /// deleted afterwards, and any failure shows a single alert.
        /// </summary>
        private async void UploadDocument(string invoiceDocumentId, string coyId, string inhVoucher, string documentEttId)
        {
            bool requriedRefreshOnDocUpload = false;

            CloudEntityExtensionDetail extDetail = null;
            var result = false;
            InvoiceHdrRequest invoiceHdrRequest = new InvoiceHdrRequest()
            {
                CoyId = coyId,
                Voucher = inhVoucher,
            };
            if (string.IsNullOrEmpty(invoiceDocumentId))
            {
                requriedRefreshOnDocUpload = true;
                AddIsBusy();
                var cancellationToken = default(CancellationToken);
                try
                {
                    string newDocumentId = await VMService.DataService.SSFinanceAPI.GenerateDocIdForPurchInv(invoiceHdrRequest, cancellationToken);
                    invoiceDocumentId = newDocumentId;
                }
                catch (OperationCanceledException)
                {
                    // After a cancelled generation, invoiceDocumentId stays empty and the upload
                    // below is still attempted.
                    VMService.DialogService.Alert("Failed to upload the invoice document.");
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            // Only the last path segment is used; C:\data\INV001_MergedVessel.pdf gives
            // INV001_MergedVessel.pdf.
            string documentDescription = !string.IsNullOrEmpty(this._uploadCommitmentFileName) ?
                this._uploadCommitmentFileName.Split('\\').Last() : null;
            if (!string.IsNullOrEmpty(_uploadCommitmentFileName))
            {
                CreateProgess();
                AddIsBusy();
                var cancellationToken = default(CancellationToken);
                // Matches the extension case-insensitively, including the dot, so .PDF matches a
                // detail entry of .pdf.
                if (this._cloudEntityExtensionDetails != null && this._cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(this._uploadCommitmentFileName).Extension.ToLower()))
                {
                    extDetail = this._cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(this._uploadCommitmentFileName).Extension.ToLower());
                }
                try
                {
                    var cloudDocument = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(new CloudFileRequestNew
                    {
                        CoyId = coyId,
                        EttId = documentEttId
                    }, invoiceDocumentId, _uploadCommitmentFileName, documentDescription, false, extDetail, cancellationToken);
                    // Success requires both a response and its OperationSuccess flag. A null
                    // response counts as failure.
                    result = cloudDocument != null && cloudDocument.OperationSuccess;
                }
                catch (OperationCanceledException)
                {
                    VMService.DialogService.Alert("Failed to upload the invoice document.");
                    RemoveIsBusy();
                }

                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Message, "Successfully uploaded the invoice document.");
                    // Replaces the view model's current cancellation token before the log request,
                    // so that request does not use a token that was already released.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();

                    if (inhVoucher != null && coyId != null && documentDescription != null)
                    {
                        try
                        {
                            bool success = await VMService.DataService.AccountsServiceCoreAPI.GetDocumentDataForPurchaseLedgerLog(new GetDocumentDataForPurchaseLedgerLogRequest
                            {
                                CoyId = coyId,
                                InvoiceVoucherId = inhVoucher,
                                DocumentDescription = documentDescription,
                            }, token);
                        }
                        catch (OperationCanceledException)
                        {
                            RemoveIsBusy();
                        }

                    }

                    // Only when a new ID was generated: the matching rows get it in place, so the
                    // document shows without reloading the page.
                    if (requriedRefreshOnDocUpload)
                    {
                        if (this.Items.Any(x => x.AccountingCompanyID == coyId && x.VoucherNumber == inhVoucher))
                        {
                            this.Items.Where(x => x.AccountingCompanyID == coyId && x.VoucherNumber == inhVoucher).ToList().ForEach(y =>
                            {
                                y.Entity.DocumentId = invoiceDocumentId;
                                y.RaiseReadOnlyProperty();
                            });
                        }
                    }
                }
                RemoveIsBusy();
                if (result)
                {
                    // Sent only after a successful upload, using this instance's ID as the message
                    // body.
                    Messenger.Default.Send<string>(this.ID, "RefreshVesselPurchaseLedgerToken");
                }
                CleanupProgess();
                // Removes both the merged file and the downloaded original from disk, then clears
                // the pending name so the getter falls back to the DocumentId.
                try
                {
                    if (!string.IsNullOrWhiteSpace(UploadCommitmentFileName) && File.Exists(UploadCommitmentFileName))
                    {
                        File.Delete(UploadCommitmentFileName);
                    }
                    if (!string.IsNullOrWhiteSpace(_oldFilePath) && File.Exists(_oldFilePath))
                    {
                        File.Delete(_oldFilePath);
                    }
                    UploadCommitmentFileName = null;
                }
                catch (Exception ex) { }
            }
            // Also reached when no merged file was pending, which shows the same failure alert.
            if (!result)
            {
                UploadCommitmentFileName = null;
                VMService.DialogService.Alert("Failed to upload the invoice document.");
            }
        }

        /// <summary>
        /// Get the allowed extension for invoice document like pdf.
        /// </summary>
        /// <returns></returns>
        private async Task GetAllowedExtension()
        {
            // Replaces the current cancellation token, so this request runs on a fresh one.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
                // Requests the allowed extensions for a fixed entity type value. If the request is
                // cancelled, the previous list stays in place.
                _cloudEntityExtensionDetails =
                    await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("SYST00000001", null, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (this._cloudEntityExtensionDetails != null && this._cloudEntityExtensionDetails.Any())
            {
                _fileFilters = null;
                var allFileFilters = new List<string>();
                foreach (var item in this._cloudEntityExtensionDetails)
                {
                    allFileFilters.Add("*" + item.DetExtension);
                    // Each entry adds Name|*.ext|. For example, PDF .pdf and Word .docx build
                    // PDF|*.pdf|Word|*.docx| before trimming.
                    _fileFilters = _fileFilters + item.DetName + "|*" + item.DetExtension + "|";
                }
                // The trailing separator is trimmed before the combined entry is appended, giving
                // PDF|*.pdf|Word|*.docx|All Files|*.pdf;*.docx.
                _fileFilters = _fileFilters.Trim('|');
                if (allFileFilters != null && allFileFilters.Any())
                {
                    _fileFilters = _fileFilters + "|All Files|" + string.Join(";", allFileFilters);
                }
            }

        }

        /// <summary>
        /// Creates the indicator once and subscribes to its completion. CleanupProgess reverses
        /// both steps, and a second cleanup call does nothing.
        /// </summary>
        private void CreateProgess()
        {
            if (_progress == null)
            {
                _progress = new ProgressIndicator();
                _progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs e)
        {
            CleanupProgess();
        }

        private void CleanupProgess()
        {
            if (_progress != null)
            {
                _progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                _progress = null;
            }
        }

        #endregion

        #region REQUESTS

        /// <summary>
        /// Both branches force the page size to 3000 and pass the shared search request. Company
        /// entities use the entity search and everything else uses the agent search.
        /// </summary>
        protected override async Task<ScrollResult<List<PurchaseLedgerDetailsViewModel>>> GetItems(
            PagedRequest pageRequest, CancellationToken token)
        {
            PagedResponse<List<PurchaseLedgerInvoiceDetail>> data;
            if (_coyType == VesselEntityType.Company)
            {
                pageRequest.PageSize = 3000;
                var pagedRequest = new PurchLedgerInvSearchPagedRequest
                {
                    SearchRequest = PurchaseLedgerSearchRequest,
                    PageRequest = pageRequest
                };
                data = await VMService.DataService.SSFinanceAPI.GetEntPurchLedgerInvDetails(pagedRequest, token);
            }
            else
            {
                var pagedRequest = new PurchaseLedgerInvoiceSearchRequestPaged
                {
                    SearchRequest = PurchaseLedgerSearchRequest,
                    PageRequest = pageRequest
                };
                pageRequest.PageSize = 3000;
                data = await VMService.DataService.SSFinanceAPI.SearchAgentPurchLedgerInvoice(pagedRequest, token);
            }
            if (data != null && data.Result != null && data.Result.Any())
            {
                // The flag tells each row view model whether it belongs to a company entity.
                var vms = data.Result.Select(x => new PurchaseLedgerDetailsViewModel(NavigationContext, x, _coyType == VesselEntityType.Company)).ToList();

                // Cash account documents are looked up only in the crew ledger view and only for
                // non-company entities, before the page is published.
                if (this._isCrewLedgerView && _coyType != VesselEntityType.Company)
                {
                    await UpdateInvoiceWithVcaDocument(vms);
                }

                // Overwritten on every page load, so it holds only the latest page.
                SelectedInvoiceList = vms;
                return new ScrollResult<List<PurchaseLedgerDetailsViewModel>>(
                    vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }
            // A null or empty response becomes an empty scroll result rather than an error.
            return ScrollResult<List<PurchaseLedgerDetailsViewModel>>.EmptyResult();
        }

        private async Task UpdateInvoiceWithVcaDocument(IEnumerable<PurchaseLedgerDetailsViewModel> items)
        {
            // Only AZP-source rows are enriched; with none present, no request is made.
            if (items == null || !items.Any(x => x.AstId == AccountsSourceType.AZP.GetKeyValue()))
                return;

            var itemList = items.Where(x => x.AstId == AccountsSourceType.AZP.GetKeyValue()).ToList();

            int chunkSize = 2000;
            int i = 0;
            // Processes 2000 rows per request; 4500 rows give chunks starting at 0, 2000 and 4000,
            // so three calls.
            while (i < itemList.Count)
            {
                // 3. Use LINQ to Skip, Take, and Filter the current chunk
                var currentChunkInvoices = itemList
                    .Skip(i)
                    .Take(chunkSize)
                    .Where(x => !string.IsNullOrWhiteSpace(x.AccountingCompanyID) && !string.IsNullOrWhiteSpace(x.VoucherNumber));

                // Skip to the next chunk if this one is empty
                if (!currentChunkInvoices.Any())
                {
                    i += chunkSize;
                    continue;
                }

                // Rows with a blank company or voucher are already filtered out of the chunk, so
                // they keep whatever VcaDocEtt they had.
                var apiRequestPayload = currentChunkInvoices
                    .Select(invoice => new CashAccountHeaderReq
                    {
                        CoyId = invoice.AccountingCompanyID,
                        OahGltVoucher = invoice.VoucherNumber
                    })
                    .ToList();

                if (apiRequestPayload.Any())
                {
                    List<CashAccountHeaderDocumentRes> apiBatchResponse = null;
                    try
                    {
                        apiBatchResponse = await VMService.DataService.AccountsServiceCoreAPI.GetCashAccountDocByVoucherAndCoy(apiRequestPayload, GetCurrentCancellationToken());
                    }
                    catch (OperationCanceledException)
                    {
                    }

                    // A cancelled or null response becomes an empty list, so every row in the
                    // chunk ends with VcaDocEtt null.
                    if (apiBatchResponse == null) { apiBatchResponse = new List<CashAccountHeaderDocumentRes>(); }

                    foreach (var invoice in currentChunkInvoices)
                    {
                        // Reset first so a row with no match ends null. A match needs a non-blank
                        // EttId and the same company and voucher, ignoring case.
                        invoice.VcaDocEtt = null;
                        if (apiBatchResponse.Any(d =>
                                !string.IsNullOrWhiteSpace(d.EttId) &&
                                string.Equals(d.CoyId, invoice.AccountingCompanyID, StringComparison.OrdinalIgnoreCase) &&
                                string.Equals(d.OahGltVoucher, invoice.VoucherNumber, StringComparison.OrdinalIgnoreCase)))
                        {
                            invoice.VcaDocEtt = apiBatchResponse.Where(d =>
                                !string.IsNullOrWhiteSpace(d.EttId) &&
                                string.Equals(d.CoyId, invoice.AccountingCompanyID, StringComparison.OrdinalIgnoreCase) &&
                                string.Equals(d.OahGltVoucher, invoice.VoucherNumber, StringComparison.OrdinalIgnoreCase)).ToList();
                        }
                    }
                    apiBatchResponse = null; // Release for GC
                }

                i += chunkSize; // Move to the next chunk
            }
        }

        /// <summary>
        /// Toggles the Add Additional Document item, then raises ContextMenu so bound menus read
        /// the change. Calling it after Cleanup, when the menu is null, throws.
        /// </summary>
        public void SetContextVisibilty(bool visiblity)
        {
            if (ContextMenu.Any(x => x.Label == "Add Additional Document"))
            {
                ContextMenu.FirstOrDefault(x => x.Label == "Add Additional Document").IsVisible = visiblity;
            }

            this.RaisePropertyChanged(() => ContextMenu);
        }

        /// <summary>
        /// Records the newly selected row's DocumentId and raises UploadCommitmentFileName, so its
        /// fallback getter reflects the new row before the base handling runs.
        /// </summary>
        protected override void OnSelectedItemsChanged(IEnumerable<PurchaseLedgerDetailsViewModel> items)
        {
            if (SelectedItems != null && SelectedItems.Count == 1)
            {
                _commitmentOldFileName = SelectedItems.FirstOrDefault().DocumentId;
                this.RaisePropertyChanged(() => UploadCommitmentFileName);
            }

            base.OnSelectedItemsChanged(items);
        }
        #endregion

        #region REFRESH

        /// <summary>
        /// Waits for the allowed extensions before the base refresh, so the filters and size limits
        /// exist before any document is merged.
        /// </summary>
        public override async void Refresh()
        {
            await GetAllowedExtension();

            base.Refresh();
        }

        #endregion

        #region CLEANUP

        /// <summary>
        /// Stops auto paging first, then releases the lists, the side view and the commands.
        /// Nulling the commands makes RaiseCommandChanges skip them. The dirty flag is cleared
        /// before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            AutoPage = false;
            if (SelectedInvoiceList != null)
            {
                SelectedInvoiceList.Clear();
                SelectedInvoiceList = null;
            }
            if (ContextMenu != null)
            {
                ContextMenu.Clear();
                ContextMenu = null;
            }
            if (SideDetailsView != null)
            {
                SideDetailsView.Cleanup();
                SideDetailsView = null;
            }
            if (PurchaseLedgerSearchRequest != null)
            {
                PurchaseLedgerSearchRequest = null;
            }
            if (_documentPath != null)
            {
                if (_documentPath.Any()) { _documentPath.Clear(); }
                _documentPath = null;
            }

            _createMemoCommand = null;
            _displayInvoiceDetailCommand = null;
            _downloadCommand = null;
            _addPromisedDateCommand = null;

            if (this._cloudEntityExtensionDetails != null)
            {
                this._cloudEntityExtensionDetails.Clear();
                this._cloudEntityExtensionDetails = null;
            }

            ClearIsDirty();
            base.Cleanup();
        }
        #endregion
    }
}
