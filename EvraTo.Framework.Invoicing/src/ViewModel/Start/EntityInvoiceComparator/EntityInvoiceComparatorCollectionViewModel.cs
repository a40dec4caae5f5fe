/*
 * Backs a list screen of invoice comparator entries. Refresh builds a list request from the filter
 * properties, loads entries through the accounts service, wraps each in a details view model and
 * selects a pending EicId when one was set. The context menu exposes authorise, dispute, process,
 * memo, edit, delete and view-order actions; every entry except View Order is gated by a security
 * key. Each command's can-execute check reads the selected item's warning type and comparator
 * status. Most actions open another screen and pass RefreshWithSelection as the save callback, so
 * the list reloads with the changed entry selected.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.DataServices.Shared.Contracts;
using System.IO;
using EvraTo.Framework.Common.Model.Icons;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator
{
    public class EntityInvoiceComparatorCollectionViewModel : BaseEntityCollection<EntityInvoiceComparatorDetailsViewModel>
    {
        #region Declaration
        private bool _showDisputedInvoiceOnly;
        private bool _showAgedInvoiceOnly;
        private EntityInvoiceComparatorStatus? _invoiceStatus;
        private List<string> _selectedColumns;
        private string _accountingCompanyId;
        private string _eicId;        
        private bool _isPartInvoice;
        private ProgressIndicator _progress;
        /// <summary>
        /// Statuses that block disputing: CanDispute returns false when the selected item's
        /// comparator status is in this list.
        /// </summary>
        private List<EntityInvoiceComparatorStatus> status = new List<EntityInvoiceComparatorStatus>() { EntityInvoiceComparatorStatus.Authorised, EntityInvoiceComparatorStatus.Acknowledged, EntityInvoiceComparatorStatus.Disputed };
        /// <summary>
        /// Static, so the allowed-extension list fetched by UploadCloudDocument is shared by every
        /// instance and fetched at most once while it stays non-empty; Cleanup on any instance
        /// empties and drops it for all of them.
        /// </summary>
        private static List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        private RelayCommand _viewOrderDetailCommand;
        private RelayCommand _editComparatorCommad;
        private RelayCommand _authoriseCommand;
        private RelayCommand _disputeCommand;
        private RelayCommand _processInvoiceCommand;
        private RelayCommand _refreshCommand;
        #endregion

        #region Public Properties

        /// <summary>
        /// Filter read by Refresh; the setter only stores the value and raises change notification
        /// through Set, which notifies only when the value differs.
        /// </summary>
        public bool ShowDisputedInvoiceOnly
        {
            get
            {
                return _showDisputedInvoiceOnly;
            }
            set
            {
                Set(() => ShowDisputedInvoiceOnly, ref _showDisputedInvoiceOnly, value);
            }
        }
        /// <summary>
        /// When true, Refresh asks the service for aged invoices; when false the flag is left unset
        /// on the request.
        /// </summary>
        public bool ShowAgedInvoiceOnly
        {
            get
            {
                return _showAgedInvoiceOnly;
            }
            set
            {
                Set(() => ShowAgedInvoiceOnly, ref _showAgedInvoiceOnly, value);
            }
        }
        /// <summary>
        /// Optional single-status filter. When null, Refresh sends no status list, unless
        /// ShowDisputedInvoiceOnly supplies one.
        /// </summary>
        public EntityInvoiceComparatorStatus? InvoiceStatus
        {
            get
            {
                return _invoiceStatus;
            }
            set
            {
                Set(() => InvoiceStatus, ref _invoiceStatus, value);
            }
        }
        public List<string> SelectedColumns
        {
            get
            {
                return _selectedColumns;
            }
            set
            {
                Set(() => SelectedColumns, ref _selectedColumns, value);
            }
        }
        public string AccountingCompanyId
        {
            get
            {
                return _accountingCompanyId;
            }
            set
            {
                Set(() => AccountingCompanyId, ref _accountingCompanyId, value);
            }
        }
        /// <summary>
        /// Id of the entry to select after the next successful load; Refresh clears it once entries
        /// arrive.
        /// </summary>
        public string EicId
        {
            get
            {
                return _eicId;
            }
            set
            {
                Set(() => EicId, ref _eicId, value);
            }
        }
        /// <summary>
        /// Mirrors the selected item's part-invoice flag; OnSelectedItemChanged keeps it in step
        /// and sets it false when nothing is selected.
        /// </summary>
        public bool IsPartInvoice
        {
            get
            {
                return _isPartInvoice;
            }
            set
            {
                Set(() => IsPartInvoice, ref _isPartInvoice, value);
            }
        }
        public ProgressIndicator ProgressIndicator
        {
            get
            {
                return _progress;
            }
            set
            {
                Set(() => ProgressIndicator, ref _progress, value);
            }
        }
        /// <summary>
        /// The command properties build their RelayCommand lazily on first read, so the backing
        /// fields stay null until a binding or the context menu asks for them.
        /// </summary>
        public RelayCommand ViewOrderDetailCommand
        {
            get
            {
                return _viewOrderDetailCommand ?? (_viewOrderDetailCommand = new RelayCommand(ViewOrderDetail, CanViewOrderDetail));
            }
        }
        public RelayCommand EditComparatorCommad
        {
            get
            {
                return _editComparatorCommad ?? (_editComparatorCommad = new RelayCommand(EditComparator, CanEditComparator));
            }
        }
        public RelayCommand AuthoriseCommand
        {
            get
            {
                return _authoriseCommand ?? (_authoriseCommand = new RelayCommand(Authorise, CanAuthorise));
            }
        }
        public RelayCommand DisputeCommand
        {
            get
            {
                return _disputeCommand ?? (_disputeCommand = new RelayCommand(Dispute, CanDispute));
            }
        }
        public RelayCommand ProcessInvoiceCommand
        {
            get
            {
                return _processInvoiceCommand ?? (_processInvoiceCommand = new RelayCommand(ProcessInvoice, CanProcessInvoice));
            }
        }
        #endregion

        #region Constructor

        public EntityInvoiceComparatorCollectionViewModel(INavigationContext context) : base(context)
        {
        }
        /// <summary>
        /// Parameterless constructor passes the context from NavigationContext.DesignContext() to
        /// the base, for use without a real navigation context.
        /// </summary>
        public EntityInvoiceComparatorCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }
        /// <summary>
        /// Save callback handed to the edit, delete, authorise and dispute screens: stores the id
        /// to reselect, then reloads, so the returned entry is selected after the list comes back.
        /// </summary>
        public void RefreshWithSelection(string eicId)
        {
            EicId = eicId;
            Refresh();
        }
        #endregion Constructor

        #region Refresh
        /// <summary>
        /// Builds the list request from the filter fields, loads the entries and restores the
        /// selection. The token is passed to the service call so a newer refresh can cancel this
        /// one.
        /// </summary>
        protected async override Task Refresh(CancellationToken token)
        {
            EntityComparatorInvoiceListRequest invoiceListRequest = new EntityComparatorInvoiceListRequest()
            {
                AccountingCompanyId = _accountingCompanyId,
                SelectedColumns = _selectedColumns
            };
            if (_invoiceStatus.HasValue)
            {
                invoiceListRequest.SelectedComparatorStatus = new List<EntityInvoiceComparatorStatus>() { _invoiceStatus.Value };
            }
            // Checked after InvoiceStatus, so when both are set this three-status list replaces
            // the single status. Example: InvoiceStatus = AwaitingSupplier with
            // ShowDisputedInvoiceOnly true sends Acknowledged, Disputed and Authorised only.
            if (ShowDisputedInvoiceOnly)
            {
                invoiceListRequest.SelectedComparatorStatus = new List<EntityInvoiceComparatorStatus>() { EntityInvoiceComparatorStatus.Acknowledged,
                                                                                                       EntityInvoiceComparatorStatus.Disputed, EntityInvoiceComparatorStatus.Authorised
                                                                                                      };
            }
            if (ShowAgedInvoiceOnly)
            {
                invoiceListRequest.IsFetchAgedInvoices = true;
            }
            List<EntityInvoiceComparatorDetail> invoiceList = await VMService.DataService.AccountsServiceCoreAPI.GetEntityInvoiceComparatorList(invoiceListRequest, token);
            // An empty or null result adds nothing and leaves EicId set, so a pending selection is
            // kept for the next refresh.
            if (invoiceList != null && invoiceList.Any())
            {
                AddRange(invoiceList.Select(x => new EntityInvoiceComparatorDetailsViewModel(x, NavigationContext)).ToList());
                // With a pending id, the match is selected, and when no entry matches the
                // selection becomes null rather than the first entry. Example: EicId "E2" with
                // loaded ids "E1", "E2" selects the second; with ids "E1", "E3" nothing is
                // selected. Without a pending id the first entry is selected.
                SelectedItem = (!(string.IsNullOrWhiteSpace(EicId))) ? Items.FirstOrDefault(x => x.EicId == EicId) : Items.FirstOrDefault();
                this.EicId = null;
            }
            // Cleared after the first load whether or not any entries came back.
            if (IsInitialLoad)
            {
                IsInitialLoad = false;
            }
        }

        /// <summary>
        /// Tells bound controls to re-query can-execute. Null checks are needed because commands
        /// exist only after their properties are first read; an unread command has no listeners to
        /// notify.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (_editComparatorCommad != null)
            {
                _editComparatorCommad.RaiseCanExecuteChanged();
            }
            if (_authoriseCommand != null)
            {
                _authoriseCommand.RaiseCanExecuteChanged();
            }
            if (_disputeCommand != null)
            {
                _disputeCommand.RaiseCanExecuteChanged();
            }
            if (_processInvoiceCommand != null)
            {
                _processInvoiceCommand.RaiseCanExecuteChanged();
            }
            if (_viewOrderDetailCommand != null)
            {
                _viewOrderDetailCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #endregion Refresh

        #region Mehthods

        /// <summary>
        /// Builds the context menu in display order. Each entry except View Order is added only
        /// when the module security key grants permission, so a user lacking every key sees only
        /// View Order.
        /// </summary>
        protected override List<MenuItem> InitialiseContextMenu()
        {
            var menu = new List<MenuItem>();            

            if (VMService.ModuleService.GetSecurityKey("Invoicing", "88217044-83B2-4587-958D-25159829CB75").Permission)
            {
                menu.Add(new MenuItem()
                {
                    Label = "Authorise",
                    Command = AuthoriseCommand,
                    Icon = new ResourceIcon("AuthorisedGeometry")
                });
            }

            if (VMService.ModuleService.GetSecurityKey("Invoicing", "17756373-5729-4BD9-90C2-D458B654C286").Permission)
            {
                menu.Add(new MenuItem()
                {
                    Label = "Dispute",
                    Command = DisputeCommand,
                    Icon = new ResourceIcon("CloseGeometry")
                });
            }

            if (VMService.ModuleService.GetSecurityKey("Invoicing", "B47BBAB3-A890-490C-BF9B-B079134D937F").Permission)
            {
                menu.Add(new MenuItem()
                {
                    Label = "Process",
                    Command = ProcessInvoiceCommand,
                    Icon = new ResourceIcon("ComponentGeometry")
                });
            }

            if (VMService.ModuleService.GetSecurityKey("Invoicing", "EA651887-875A-4469-AFBF-A7760B8FDAB2").Permission)
            {
                // Create Memo uses the base AddCommand, so it runs ExecuteAdd and is enabled by
                // CanAdd.
                menu.Add(new MenuItem()
                {
                    Label = "Create Memo",
                    Command = AddCommand,
                    Icon = new ResourceIcon("PlusGeometry")
                });
            }    

            if (VMService.ModuleService.GetSecurityKey("Invoicing", "6274b854-53ae-4216-b360-6d52e957fc57").Permission)
            {
                menu.Add(new MenuItem()
                {
                    Label = "Edit",
                    Command = EditComparatorCommad,
                    Icon = new ResourceIcon("EditGeometry")
                });
            }
            // Delete uses the base DeleteCommand, routed through CanDelete and ExecuteDelete.
            if (VMService.ModuleService.GetSecurityKey("Invoicing", "C176A890-70FA-4868-8ED1-4D28ED5C6B94").Permission)
            {
                menu.Add(new MenuItem()
                {
                    Label = "Delete",
                    Command = DeleteCommand,
                    Icon = new ResourceIcon("DeleteGeometry"),
                    EllipseSize = 16
                });
            }

            menu.Add(new MenuItem()
            {
                Label = "View Order",
                Command = ViewOrderDetailCommand,
                Icon = new ResourceIcon("ViewGeometry")
            });

            return menu;
        }

        protected override bool CanDelete()
        {
            return (SelectedItem != null);
        }
        /// <summary>
        /// Asks for confirmation; on Yes it opens the delete comparator screen with the entity and
        /// the RefreshWithSelection callback. SelectedItem is read when the dialog closes, not when
        /// delete began, so the entity sent is whatever is selected at that moment.
        /// </summary>
        protected async override Task ExecuteDelete(EntityInvoiceComparatorDetailsViewModel item)
        {
            DialogParameters dialogParameters = new DialogParameters
            {
                Content = "Are you sure you want to delete selected invoice?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = returnValue =>
                {
                    // Any result other than boolean true, such as No or a dismissed dialog, does
                    // nothing.
                    if (Equals(returnValue, true))
                    {
                        Dictionary<string, object> navigationParameter = new Dictionary<string, object>();
                        navigationParameter.Add("SelectedInvoice", SelectedItem.Entity);
                        navigationParameter.Add("SaveAction", new Action<string>(RefreshWithSelection));
                        VMService.ModuleNavigationService.Invoicing.NavigateEntityDeleteComparator(NavigationContext, navigationParameter);
                    }
                }
            };
            VMService.DialogService.Confirm(dialogParameters);
        }

        /// <summary>
        /// Opens the create-memo screen prefilled from the selected entry's company, order,
        /// supplier order and comparator id. CanAdd guards the selection and the first three
        /// fields; EicId is passed even when null.
        /// </summary>
        protected override void ExecuteAdd()
        {
            var navigationParameter = new CreateEntityMemoNavigationParameter()
            {
                AccountingCompanyId = SelectedItem.AccountingCompanyId,
                OrderNo = SelectedItem.OrderNumber,
                SupplierOrderId = SelectedItem.PurchOrderSupplierId,
                EIC_ID = SelectedItem.EicId,
            };

            VMService.ModuleNavigationService.Common.NavigateCreateEntityMemo(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Enabled only when there are no unsaved edits and the selected entry has company, order
        /// number and supplier order id, the values ExecuteAdd copies into the memo parameters.
        /// </summary>
        protected override bool CanAdd()
        {
            return (!this.IsDirty && SelectedItem!=null && SelectedItem.AccountingCompanyId != null && SelectedItem.OrderNumber != null && SelectedItem.PurchOrderSupplierId != null);
        }

        #endregion

        /// <summary>
        /// Keeps IsPartInvoice in step with the selection before the base handling runs, so
        /// anything reacting to the base change sees the updated flag.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (SelectedItem != null && SelectedItem.IsPartInvoice)
            {
                IsPartInvoice = true;
            }
            else
            {
                IsPartInvoice = false;
            }
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Navigates using the entity's own EicId; relies on CanViewOrderDetail having ensured a
        /// selection.
        /// </summary>
        private void ViewOrderDetail()
        {
            VMService.ModuleNavigationService.Invoicing.EntityInvoicingViewInvoiceOrderDetail(NavigationContext, SelectedItem.Entity.EicId);
        }

        private bool CanViewOrderDetail()
        {
            return SelectedItem != null;
        }

        /// <summary>
        /// Editing is blocked only for entries still in AwaitingSupplier; every other status is
        /// editable when something is selected.
        /// </summary>
        private bool CanEditComparator()
        {
            return SelectedItem != null && SelectedItem.ComparatorStatusEnum != EntityInvoiceComparatorStatus.AwaitingSupplier;
        }

        /// <summary>
        /// Passes RefreshWithSelection so saving on the edit screen reloads this list with the
        /// edited entry reselected.
        /// </summary>
        private void EditComparator()
        {
            if (SelectedItem != null)
            {
                VMService.ModuleNavigationService.Invoicing.NavigateToEditEntityComparatorInvoice(NavigationContext, SelectedItem.EicId, SelectedItem.AccountingCompanyId,
                                                                                                  new Action<string>(RefreshWithSelection));
            }
        }

        /// <summary>
        /// Authorise needs a Warning or Declined warning type and the entry's IsAuthAllowed flag;
        /// Ready entries go through Process instead.
        /// </summary>
        private bool CanAuthorise()
        {
            return SelectedItem != null && ((SelectedItem.ComparatorWarningType == EntityComparatorWarningPriority.Warning) || (SelectedItem.ComparatorWarningType == EntityComparatorWarningPriority.Declined))
                                        && SelectedItem.IsAuthAllowed;
        }

        /// <summary>
        /// Dispute needs a Warning or Declined warning type and a status outside Authorised,
        /// Acknowledged and Disputed. Example: a Declined entry already Disputed cannot be disputed
        /// again.
        /// </summary>
        private bool CanDispute()
        {
            return SelectedItem != null && ((SelectedItem.ComparatorWarningType == EntityComparatorWarningPriority.Warning) || (SelectedItem.ComparatorWarningType == EntityComparatorWarningPriority.Declined))
                                        && !status.Contains(SelectedItem.ComparatorStatusEnum);
        }

        /// <summary>
        /// Authorise and Dispute open the same screen; only the IsAuthorised flag, false here,
        /// differs.
        /// </summary>
        private void Dispute()
        {
            Dictionary<string, object> navigationParameter = new Dictionary<string, object>();
            navigationParameter.Add("SelectedInvoice", SelectedItem.Entity);
            navigationParameter.Add("IsAuthorised", false);
            navigationParameter.Add("SaveAction", new Action<string>(RefreshWithSelection));
            VMService.ModuleNavigationService.Invoicing.NavigateEntityAuthoriseDisputeComparator(NavigationContext, navigationParameter);
        }

        private void Authorise()
        {
            Dictionary<string, object> navigationParameter = new Dictionary<string, object>();
            navigationParameter.Add("SelectedInvoice", SelectedItem.Entity);
            navigationParameter.Add("IsAuthorised", true);
            navigationParameter.Add("SaveAction", new Action<string>(RefreshWithSelection));
            VMService.ModuleNavigationService.Invoicing.NavigateEntityAuthoriseDisputeComparator(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Processing is allowed only when the warning type is Ready.
        /// </summary>
        private bool CanProcessInvoice()
        {
            return SelectedItem != null && ((SelectedItem.ComparatorWarningType == EntityComparatorWarningPriority.Ready));
        }

        /// <summary>
        /// Re-checks CanProcessInvoice because the method can run without going through the
        /// command's can-execute check; the save runs only after the user confirms with Yes.
        /// </summary>
        private void ProcessInvoice()
        {
            if (CanProcessInvoice())
            {
                DialogParameters dialogParameters = new DialogParameters
                {
                    Content = "Are you sure you want to process this invoice?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = async returnValue =>
                    {
                        if (Equals(returnValue, true))
                        {
                            await ProcessInvoiceSave();
                        }
                    }
                };
                VMService.DialogService.Confirm(dialogParameters);
            }
        }

        /// <summary>
        /// Runs the processing steps in order: duplicate check, process call, document upload,
        /// success alert, change message, refresh. A duplicate stops everything before the server
        /// call, and a cancelled or null response skips the upload, alert, message and refresh.
        /// </summary>
        private async Task ProcessInvoiceSave()
        {
            if (SelectedItem != null)
            {
                var invoiceExists = await CheckIfInvoiceExists(SelectedItem.OrderNumber, SelectedItem.InvoiceNumber, SelectedItem.AccountingCompanyId, SelectedItem.InvoiceSupplierId);
                if (invoiceExists)
                {
                    return;
                }
                // Releases the previous token and creates a fresh one, so an earlier cancelled
                // operation cannot cancel this call.
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();
                UpdateResponse<SaveEntityInvoiceResponse> response = null;
                AddIsBusy();
                try
                {

                    response = await VMService.DataService.AccountsServiceCoreAPI.ProcessEntityInvoiceFromComparator(new ProcessEntityInvoiceRequest() { ComparatorInvoiceId = SelectedItem.EicId, InvoiceDate = SelectedItem.InvoiceDate }, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
                if (response != null)
                {
                    // The upload runs before the success alert, so the alert waits for the
                    // document transfer to finish.
                    if (response.Result != null)
                    {
                        await UploadCloudDocument(response.Result);
                    }
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Invoice processed successfully.");
                    // Broadcasts that the order's invoicing properties changed, tagged with this
                    // screen's navigation id, or an empty string without a context. Values are
                    // read from SelectedItem before Refresh reloads the list.
                    Messenger.Default.Send(new EntityChangedMessage<EntityOrderPreview>(new EntityOrderPreview() { AccountingCompanyId = SelectedItem.AccountingCompanyId, OrderNumber = SelectedItem.OrderNumber}, ChangeTypes.OrderInvoicingProperties, NavigationContext != null ? NavigationContext.ID : string.Empty));
                    Refresh();
                }

            }

        }

        /// <summary>
        /// Creates the indicator only once and subscribes to completion, so CleanupProgess is run
        /// when progress finishes.
        /// </summary>
        private void CreateProgess()
        {
            if (ProgressIndicator == null)
            {
                ProgressIndicator = new ProgressIndicator();
                ProgressIndicator.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs e)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Unsubscribes before dropping the reference, so the handler is removed from the old
        /// indicator rather than from null.
        /// </summary>
        private void CleanupProgess()
        {
            if (ProgressIndicator != null)
            {
                ProgressIndicator.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                ProgressIndicator = null;
            }
        }

        /// <summary>
        /// Runs only when the processing response says the invoice header was created and an entry
        /// is still selected. Downloads the selected entry's invoice document to a local file
        /// without showing or opening it, then uploads that file under the response's document
        /// identifier and deletes the local copy.
        /// </summary>
        private async Task UploadCloudDocument(SaveEntityInvoiceResponse response)
        {
            if (response != null && response.IsCreatedInInvoiceHeader && SelectedItem != null)
            {
                CancellationToken cancelToken = CreateCurrentCancelationToken();
                ProgressIndicator progress = new ProgressIndicator();
                string path = "";
                AddIsBusy();
                try
                {
                    string res = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest()
                    {
                        EttId = SelectedItem.InvoiceDocumentId,
                        EtxId = "GLAS00000153"
                    }, new CustomQueueRequest()
                    {
                        HideDownloadedDocumentOnUI = true,
                        OpenDownloadedFile = false
                    }, cancelToken);
                    path = res;
                    // Both the path and the file must exist; an empty result or a missing file
                    // skips the upload.
                    if (!string.IsNullOrWhiteSpace(path) && File.Exists(path))
                    {
                        if (!string.IsNullOrWhiteSpace(response.InvoiceDocumentIdentifier))
                        {
                            // A new token is created before the extension lookup and upload,
                            // replacing the one used for the download.
                            ReleaseCurrentCancelationToken();
                            CancellationToken cancellationToken = CreateCurrentCancelationToken();
                            if (_cloudEntityExtensionDetails == null || !_cloudEntityExtensionDetails.Any())
                            {
                                _cloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("SYST00000001", null, cancellationToken);
                            }
                            CloudEntityExtensionDetail extDetail = null;
                            // Matches the allowed extension by lowercasing both sides;
                            // FileInfo.Extension includes the dot, so "Scan.PDF" gives ".pdf" and
                            // matches a DetExtension of ".pdf" or ".PDF" but not "pdf". With no
                            // match extDetail stays null and is passed to the upload as null.
                            if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(path).Extension.ToLower()))
                            {
                                extDetail = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(path).Extension.ToLower());
                            }
                            ApiCloudDocumentUploadResponse apiResponse = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(new CloudFileRequestNew()
                            {
                                CoyId = SelectedItem.AccountingCompanyId,
                            }, response.InvoiceDocumentIdentifier, path, "Invoice Document", true, extDetail, GetCurrentCancellationToken());
                            // The downloaded file is removed only after the upload call returns;
                            // if an earlier step throws, the catch ends the attempt and the file
                            // is left in place.
                            if (File.Exists(path))
                            {
                                File.Delete(path);
                            }
                        }
                    }
                }
                catch (Exception)
                {

                }
                finally { RemoveIsBusy(); }

            }
        }

        /// <summary>
        /// Returns true only when the service reports an existing invoice for this order and
        /// reference; then it also shows an alert naming the reference. If company, order or
        /// reference is null or empty it returns false without calling the service; supplierId is
        /// not checked. The request reads SelectedItem.EicId, so a selection is needed whenever the
        /// call is made.
        /// </summary>
        public async Task<bool> CheckIfInvoiceExists(string orderNumber, string supplierReferenceNumber, string accountingCompanyId, string supplierId)
        {
            bool isInvoiceAlreadyExists = false;
            if (!string.IsNullOrEmpty(accountingCompanyId) && !string.IsNullOrEmpty(orderNumber) && !string.IsNullOrEmpty(supplierReferenceNumber))
            {
                // Reuses the current token rather than creating one, so cancelling the current
                // operation also cancels this check; cancellation leaves the result false.
                CancellationToken token = GetCurrentCancellationToken();
                AddIsBusy();
                try
                {
                    isInvoiceAlreadyExists = await VMService.DataService.AccountsServiceCoreAPI.CheckEntityInvoiceExistsForPO(new DuplicateEntityInvoiceSearchRequest()
                    {
                        AccountingCompanyId = accountingCompanyId,
                        OrderNumber = orderNumber,
                        ReferenceNumber = supplierReferenceNumber,
                        SupplierId = supplierId,
                        InvoiceComparatorId = SelectedItem.EicId
                    }, token);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
                if (isInvoiceAlreadyExists)
                {
                    VMService.DialogService.Alert(string.Format("Invoice number: {0} already exists.", supplierReferenceNumber));
                }
            }
            return isInvoiceAlreadyExists;
        }

        #region Cleanup

        /// <summary>
        /// Clears the filter state, the shared extension cache and the command fields, then
        /// detaches the progress indicator before the base cleanup. Clearing SelectedColumns
        /// empties the list object that was assigned, so any other holder of that list sees it
        /// emptied.
        /// </summary>
        public override void Cleanup()
        {
            if (_invoiceStatus.HasValue)
            {
                _invoiceStatus = null;
            }
            if (_selectedColumns != null)
            {
                _selectedColumns.Clear();
                _selectedColumns = null;
            }
            if (_cloudEntityExtensionDetails != null)
            {
                _cloudEntityExtensionDetails.Clear();
                _cloudEntityExtensionDetails = null;
            }
            _editComparatorCommad = null;
            _authoriseCommand = null;
            _disputeCommand = null;
            _processInvoiceCommand = null;
            _viewOrderDetailCommand = null;
            _refreshCommand = null;
            CleanupProgess();
            base.Cleanup();
        }
        #endregion
    }
}
