/*
 * Drives the detail pane for the sales quote or order picked in the side list: its tabs, its
 * action menus and a purchase basket count for the order's accounting company. Refresh first loads
 * module rights once per instance, then stores the company id and name from the preview and
 * fetches the basket count before handing the preview to the base refresh. The basket menu item is
 * built lazily and mirrors PurchaseBasketCount through its badge, so every path that changes the
 * count also pushes it into that item. A messenger token and the basket view's completion callback
 * both trigger a recount, and Cleanup unregisters the message and drops tabs, menus and commands.
 */
using CefSharp;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.API.Common;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders
{
    public class EntitySalesOrdersStartItemViewModel : DetailViewModel<EntitySalesOrdersPreviewViewModel>
    {
        #region Variables
        /// <summary>
        /// Raised from the Actions setter when a different collection is assigned; the list-detail
        /// parent subscribes so it can copy Actions onto the selected side-list item.
        /// </summary>
        public Action _orderActions;
        #region private
        /// <summary>
        /// Set once in GetModuleRights from the module list; combined with a security key
        /// permission it decides whether the Create Requisition entry is added.
        /// </summary>
        private bool _hasPurchasingModuleRights;
        /// <summary>
        /// The three tab references below are kept so the tab-selection callbacks can select them
        /// and Cleanup can release them; each is null before InitialiseItems and after Cleanup.
        /// </summary>
        private OrderLines.EntitySalesOrdersOrderLinesTabViewModel _orderLines;
        private Memos.EntitySalesOrdersMemoTabViewModel _memos;
        private Invoice.EntitySalesOrderInvoiceTabViewModel _invoice;
        private NotesAttachment.EntitySalesOrdersNotesAttachmentTabViewModel _notesAttachments;
        /// <summary>
        /// The Purchase Basket item created by GetRequisitionActions, kept so later count changes
        /// reach its badge; it stays null until RequisitionActions is first read.
        /// </summary>
        private MenuItem _purchaseBasket;
        /// <summary>
        /// Company id and name come from the last preview given to Refresh and are cleared when no
        /// entity is selected; a blank id blocks the count fetch, basket navigation and project
        /// code dialog.
        /// </summary>
        private string _accountingCompanyId;
        private string _accountingCompanyName;
        #endregion

        #region Public
        private SpecialisedObservableCollection<MenuItem> _actions;
        public SpecialisedObservableCollection<MenuItem> Actions
        {
            // Lazy creation goes straight to the field, so bindings never see null and
            // _orderActions is not raised here.
            get { return _actions ?? (_actions = new SpecialisedObservableCollection<MenuItem>()); }
            set
            {
                // Set returns true only when the new collection differs from the current one, so
                // re-assigning the same instance does not notify the parent.
                if (Set(() => Actions, ref _actions, value))
                {
                    _orderActions?.Invoke();
                }
            }
        }

        private MenuItem _requisitionActions;
        public MenuItem RequisitionActions
        {
            // Built on first read; GetModuleRights can append Create Requisition only if this menu
            // already exists when the rights arrive.
            get { return _requisitionActions ?? (_requisitionActions = GetRequisitionActions()); }
        }

        private MenuItem _navigationActions;
        public MenuItem NavigationActions
        {
            get { return _navigationActions ?? (_navigationActions = GetNavigationActions()); }
        }

        private int _purchaseBasketCount;
        public int PurchaseBasketCount
        {
            get { return _purchaseBasketCount; }
            set
            {
                // Updates only the property; callers copy the value into _purchaseBasket.Count
                // themselves.
                Set(() => PurchaseBasketCount, ref _purchaseBasketCount, value);
            }
        }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(SalesOrderSearch));

        private RelayCommand _navigatePurchaseBasketCommand;
        public RelayCommand NavigatePurchaseBasketCommand => _navigatePurchaseBasketCommand ?? (_navigatePurchaseBasketCommand = new RelayCommand(NavigatePurchaseBasket));

        private RelayCommand _navigateInvoiceOperationsCommand;
        public RelayCommand InvoiceOperationsCommand => _navigateInvoiceOperationsCommand ?? (_navigateInvoiceOperationsCommand = new RelayCommand(NavigateEntityInvoiceOperation));

        private RelayCommand _createEntityRequsitionCommand;
        public RelayCommand CreateEntityRequsitionCommand => _createEntityRequsitionCommand ?? (_createEntityRequsitionCommand = new RelayCommand(CreateEntityRequisition));

        private RelayCommand _viewProjectCodeCommand;
        public RelayCommand ViewProjectCodeCommand => _viewProjectCodeCommand ?? (_viewProjectCodeCommand = new RelayCommand(ViewEntityProjectCode));

        #endregion

        #endregion

        /// <summary>
        /// Makes GetModuleRights fetch modules only once per instance; it is set even when that
        /// fetch is cancelled, which leaves the rights false.
        /// </summary>
        private bool _moduleRightsLoaded = false;
        public EntitySalesOrdersStartItemViewModel(INavigationContext context)
          : base(context)
        {
            // A true payload on this token means an item was added to the purchase basket
            // elsewhere, so the count is fetched again; Cleanup removes this registration.
            Messenger.Default.Register<bool>(this, "RefreshWMPurchaseBasketCountToken", RefreshAddToPurchase);
        }

        #region Overrides
        protected override INavigationChildCollection InitialiseItems()
        {
            //init overides
            Actions = new SpecialisedObservableCollection<MenuItem>();
            // CreateActions appends to the collection just assigned, so each call adds another
            // Search entry.
            CreateActions();

            //init tab
            _orderLines = new OrderLines.EntitySalesOrdersOrderLinesTabViewModel(NavigationContext);
            _memos = new Memos.EntitySalesOrdersMemoTabViewModel(NavigationContext);
            _notesAttachments = new NotesAttachment.EntitySalesOrdersNotesAttachmentTabViewModel(NavigationContext);
            // Tab order is Summary, Order Lines, Invoice, Delivery, Memos, Notes/Attachments,
            // Audit Logs; only Summary receives the selection callbacks.
            return new Common.Module.Patterns.Tabs.TabCollectionViewModel(NavigationContext,
                 new Common.Module.Patterns.Tabs.TabItemViewModel[]
                 {
                    new Summary.EntitySalesOrdersSummaryTabViewModel(NavigationContext, CreateTabSelection()),
                    _orderLines,
                    new Invoice.EntitySalesOrderInvoiceTabViewModel(NavigationContext), new Delivery.EntitySalesOrderDeliveryTabViewModel(NavigationContext),_memos, _notesAttachments,
                    new AuditLogs.EntitySalesOrdersAuditLogsTabViewModel(NavigationContext)
                 });
        }

        /// <summary>
        /// async void: base.Refresh runs only after the rights and the basket count have been
        /// awaited, so the count is set before the base refresh sees the new parameter.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            await GetModuleRights();
            // A preview without an Entity is handled like no selection at all.
            if (parameter is EntitySalesOrdersPreviewViewModel selectedQuoteOrder && selectedQuoteOrder.Entity != null)
            {
                _accountingCompanyId = selectedQuoteOrder.AccountingCompanyId;
                _accountingCompanyName = selectedQuoteOrder.AccountingCompanyName;

                // The count request gets a freshly created token instead of the one from an
                // earlier refresh.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                await Task.WhenAll(GetPurchaseBasketCount(token));
            }
            else
            {
                // Without an entity the company is cleared and count and badge go to zero, so a
                // previous order's basket count is not left showing.
                _accountingCompanyId = null;
                _accountingCompanyName = null;
                PurchaseBasketCount = 0;
                if (_purchaseBasket != null)
                {
                    _purchaseBasket.Count = PurchaseBasketCount;
                }
            }
            base.Refresh(parameter);
        }
        private async Task GetModuleRights()
        {
            if (!_moduleRightsLoaded)
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                AddIsBusy();
                try
                {
                    var moduleList = await VMService.ModuleService.GetModules();
                    // A null module list yields false; the name must equal "Purchasing" exactly.
                    _hasPurchasingModuleRights = moduleList?.Any(x => x.ModuleName == "Purchasing") ?? false;
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // Set after the finally block, so a cancelled fetch still counts as loaded and is
                // not retried.
                _moduleRightsLoaded = true;
                // If RequisitionActions has not been read yet, nothing is added here, and
                // GetRequisitionActions adds only the Purchase Basket item.
                if (_requisitionActions?.Items != null)
                {
                    // Both the Purchasing module and the permission of this security key are
                    // needed for the entry.
                    if (_hasPurchasingModuleRights && VMService.ModuleService.GetSecurityKey(null, "83047248-F3E0-46A0-B0D2-AEB1070B904B").Permission)
                    {
                        _requisitionActions.Items.Add(
                            new MenuItem("Create Requisitiion", "Create Requisitiion", "RequisitionGeometry", CreateEntityRequsitionCommand)
                            {
                                DisplaySize = DisplaySize.Medium
                            });
                    }
                }
            }
        }

        /// <summary>
        /// The callbacks let the Summary tab switch to Order Lines, Notes/Attachments or Memos;
        /// null checks cover calls before InitialiseItems or after Cleanup.
        /// </summary>
        private Summary.SalesOrderStartItemTabSelection CreateTabSelection()
        {
            return new Summary.SalesOrderStartItemTabSelection
                (
                    () =>
                   {
                       if (_orderLines != null)
                       {
                           _orderLines.IsSelected = true;
                       }
                   },
                    () =>
                   {
                       if (_notesAttachments != null)
                       {
                           _notesAttachments.IsSelected = true;
                       }
                   },
                   () =>
                   {
                       if (_memos != null)
                       {
                           _memos.IsSelected = true;
                       }
                   }
                );
        }
        #endregion

        #region Commands and Methods
        public void CreateActions()
        {
            var actionsList = new List<MenuItem>();
            actionsList.Add(new MenuItem("Search Sales Order", "Search Sales Order", "SearchGeometry", SearchCommand)
            {
                DisplaySize = DisplaySize.Medium
            });
            Actions.AddRange(actionsList);
        }

        private void SalesOrderSearch()
        {
            VMService.ModuleNavigationService.SalesInvoicing.SalesOrderNavigateInvoiceSearch();
        }

        private void NavigateEntityInvoiceOperation()
        {
            VMService.ModuleNavigationService.SalesInvoicing.NavigateToInvoiceOperationsView(null);
        }
        /// <summary>
        /// Builds an untitled container whose children are the Invoice Operations and Entity
        /// Project Code entries.
        /// </summary>
        private MenuItem GetNavigationActions()
        {
            MenuItem menuItems = new MenuItem();
            MenuItem invoiceOperations = new MenuItem("Invoice Operations", "Invoice Operations", "InvoiceManagementGeometry", InvoiceOperationsCommand)
            {
                DisplaySize = DisplaySize.Medium
            };

            menuItems.Items.Add(invoiceOperations);
            menuItems.Items.Add(new MenuItem("Entity Project Code", "Entity Project Code", "ActivateReportGeometry", ViewProjectCodeCommand) { DisplaySize = DisplaySize.Medium });

            return menuItems;
        }
        private MenuItem GetRequisitionActions()
        {
            MenuItem menuItems = new MenuItem();
            // Starts with the current PurchaseBasketCount; later updates go through the stored
            // _purchaseBasket reference.
            _purchaseBasket = new MenuItem("Purchase Basket", "Purchase Basket", "PurchaseBasketGeometry", NavigatePurchaseBasketCommand)
            {
                DisplaySize = DisplaySize.Medium,
                ShowCount = true,
                Count = PurchaseBasketCount
            };
            menuItems.Items.Add(_purchaseBasket);
            return menuItems;
        }

        /// <summary>
        /// Navigates only with a company id and a count above zero; OnRefreshComplete hands the
        /// basket view RefreshCount so it can trigger a recount.
        /// </summary>
        private void NavigatePurchaseBasket()
        {
            if (!string.IsNullOrWhiteSpace(_accountingCompanyId))
            {
                var pageParam = new Dictionary<string, object>();
                pageParam.Add("CoyId", _accountingCompanyId);
                pageParam.Add("EntityCompanyName", _accountingCompanyName);
                pageParam.Add("OnRefreshComplete", new Action(RefreshCount));
                if (PurchaseBasketCount > 0)
                {
                    VMService.ModuleNavigationService.Common.NavigateEntPurchaseBasket(NavigationContext, pageParam);
                }
            }

        }
        private async Task GetPurchaseBasketCount(System.Threading.CancellationToken token)
        {
            // Starting with a new response means a blank company id or a cancelled call leaves the
            // count of a freshly constructed response, while a null API result sets 0.
            EntPurchaseBasketCountResponse entPurchaseBasketCountResponse = new EntPurchaseBasketCountResponse();
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_accountingCompanyId))
                {
                    entPurchaseBasketCountResponse = await VMService.DataService.ItemsAPI.getEntPurchaseBasketCount(_accountingCompanyId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (entPurchaseBasketCountResponse != null)
            {
                PurchaseBasketCount = entPurchaseBasketCountResponse.PurchaseBasketCount;
            }
            else
            {
                PurchaseBasketCount = 0;
            }
            if (_purchaseBasket != null)
            {
                _purchaseBasket.Count = PurchaseBasketCount;
            }

        }
        /// <summary>
        /// Starts the fetch without awaiting it and reuses the current cancellation token instead
        /// of creating one.
        /// </summary>
        public void RefreshCount()
        {
            var items = GetPurchaseBasketCount(GetCurrentCancellationToken());
        }

        /// <summary>
        /// Messenger handler; a false payload is ignored.
        /// </summary>
        private void RefreshAddToPurchase(bool isSuccess)
        {
            if (isSuccess)
            {
                RefreshCount();
            }
        }
        /// <summary>
        /// Reads the company id from Parameter, not _accountingCompanyId, and navigates even
        /// without one, passing an empty dictionary.
        /// </summary>
        private void CreateEntityRequisition()
        {
            var pageParam = new Dictionary<string, object>();
            // Parameter must be an EntitySalesOrdersPreviewViewModel; the company id is added only
            // when it is not blank.
            if (Parameter != null && Parameter is EntitySalesOrdersPreviewViewModel && (EntitySalesOrdersPreviewViewModel)Parameter != null)
            {
                if (!string.IsNullOrWhiteSpace(((EntitySalesOrdersPreviewViewModel)Parameter).AccountingCompanyId))
                {
                    pageParam.Add("AccountingCompanyId", ((EntitySalesOrdersPreviewViewModel)Parameter).AccountingCompanyId);
                }
            }
            VMService.ModuleNavigationService.Purchasing.NavigateCreateEntityRequisition(NavigationContext, pageParam);
        }

        private void ViewEntityProjectCode()
        {
            // The project code dialog opens only when a company is known.
            if (!string.IsNullOrWhiteSpace(_accountingCompanyId))
            {
                var viewParam = new Dictionary<string, object>
                {
                    { "CoyId", _accountingCompanyId },
                    { "EntityCompanyName", _accountingCompanyName }
                };

                VMService.ModuleNavigationService.SalesInvoicing.NavigateEntityProjectCodeDialogView(NavigationContext, viewParam);
            }
                
        }

        public override void Cleanup()
        {
            // Unregistering first stops basket messages from starting recounts while the rest is
            // torn down.
            Messenger.Default.Unregister<bool>(this, "RefreshWMPurchaseBasketCountToken", RefreshAddToPurchase);
            if (_orderLines != null)
            {
                _orderLines.Cleanup();
                _orderLines = null;
            }
            if (_memos != null)
            {
                _memos.Cleanup();
                _memos = null;
            }
            if (_notesAttachments != null)
            {
                _notesAttachments.Cleanup();
                _notesAttachments = null;
            }
            if (_actions != null)
            {
                _actions.Cleanup();
                _actions = null;
            }
            if (_orderActions != null)
            {
                _orderActions = null;
            }
            if (_searchCommand != null)
            {
                _searchCommand = null;
            }
            if (_purchaseBasket != null)
            {
                _purchaseBasket = null;
            }

            if (_requisitionActions != null)
            {
                _requisitionActions.Cleanup();
                _requisitionActions = null;
            }
            if (_navigationActions != null)
            {
                _navigationActions.Cleanup();
                _navigationActions = null;
            }

            // Command fields are nulled so any later read of the properties would build new
            // commands.
            _searchCommand = null;
            _navigatePurchaseBasketCommand = null;
            _navigateInvoiceOperationsCommand = null;
            _createEntityRequsitionCommand = null;
            _viewProjectCodeCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
