/*
 * Loads the lines of one purchase order and shows them as editable items. For Service orders,
 * lines whose unit is "serv" go into a separate ServiceList instead. The owner sets
 * AccountingCompanyId, OrderNumber, VesselId, OrderType and Status before calling RefreshItems.
 * RefreshItems sends these to the purchasing data service and wraps each returned detail in an
 * OrderLineDetailViewModel. Each wrapped line gets the collection's status and reports selection
 * back through OnSelectedItemChanged, which then raises the SelectedItemChanged callback. The add
 * command works only for draft orders, passes the same order context to requisition navigation,
 * and is released by Cleanup together with the item handlers and the service list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
  
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewOrder
{
    /// <summary>
    /// Editable collection of order line view models with an extra ServiceList for service lines.
    /// </summary>
    public class OrderLineCollectionViewModel : BaseEditableCollection<OrderLineDetailViewModel>
    {
        #region Constructors

        public OrderLineCollectionViewModel(INavigationContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Design-time constructor: it uses a design navigation context and fills sample lines only
        /// when IsInDesignMode is true, otherwise the collection starts empty.
        /// </summary>
        public OrderLineCollectionViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // One unit price shared by all sample lines.
            var price = 10M;

            if (IsInDesignMode)
            {
                // Only design mode creates ServiceList here; at run time it stays null until
                // RefreshItems runs for a Service order.
                ServiceList = new SpecialisedObservableCollection<OrderLineDetailViewModel>();

                ServiceList.Add(new OrderLineDetailViewModel(new OrderLineDetail
                    {
                        ComponentName    = "Main engine",
                        ComponentClassCode = "4352", 
                        ComponentMaker = "Maker 1",
                        ComponentModel = "Model 1",
                        ComponentPosition = "ER",
                        SequenceNumber = 1
                    },
                    NavigationContext));

                Items.Add(new OrderLineDetailViewModel(
                    new OrderLineDetail
                        {
                            ComponentId            = "A_NOR1047881",
                            ComponentName          = "Shower heads",
                            DrawingPosition        = "DWG:SH129ACX",
                            IsDeleted              = false,
                            MakerReference         = "Size 55",
                            OperationalMinimumStock= 5,
                            OrderLineId            = "AAGA00000003",
                            PartName               = "BALL BEARING 6205ZZ9",
                            PlateSheetNumber       = "65679",
                            QuantityEnquired       = 10,
                            QuantityOrdered        = 15,
                            QuantityReceived       = 15,
                            QuantityRequested      = 15,
                            ROB                    = 10,
                            SequenceNumber         = 3,
                            TechnicalMinimumStock  = 20,
                            Unit                   = "pcs",
                            UnitPrice              = price,
                            VesselCurrency         = "USD",
                            VesselInventoryId      = "AAGA00000011",
                            IsCritical             = true
                        },
                    NavigationContext));

                Items.Add(new OrderLineDetailViewModel(
                    new OrderLineDetail
                        {
                            ComponentId            = "A_NOR1047879",
                            ComponentName          = "Topping Up Air Compressor, El.Motor.",
                            DrawingPosition        = "Chapter 3, item 14 / 6",
                            IsDeleted              = false,
                            MakerReference         = "Size 54",
                            OperationalMinimumStock= 5,
                            OrderLineId            = "AAGA00000001",
                            PartName               = "Champion Prince Piston",
                            PlateSheetNumber       = "13256536",
                            QuantityEnquired       = 10,
                            QuantityOrdered        = 15,
                            QuantityReceived       = 15,
                            QuantityRequested      = 15,
                            ROB                    = 10,
                            SequenceNumber         = 1,
                            TechnicalMinimumStock  = 20,
                            Unit                   = "pcs",
                            UnitPrice              = price,
                            VesselCurrency         = "USD",
                            VesselInventoryId      = "AAGA00000010"
                        },
                    NavigationContext));

                Items.Add(new OrderLineDetailViewModel(
                    new OrderLineDetail
                    {
                        ComponentId             = "A_NOR1047880",
                        ComponentName           = "UHF transeiver handheld (Walkie-Talkie)",
                        DrawingPosition         = "IMPA",
                        IsDeleted               = false,
                        MakerReference          = "Size 56",
                        OperationalMinimumStock = 5,
                        OrderLineId             = "AAGA00000002",
                        PartName                = "DOOR SWITCH",
                        PlateSheetNumber        = "GL-5478-56",
                        QuantityEnquired        = 10,
                        QuantityOrdered         = 15,
                        QuantityReceived        = 15,
                        QuantityRequested       = 15,
                        ROB                     = 10,
                        SequenceNumber          = 2,
                        TechnicalMinimumStock   = 20,
                        Unit                    = "pcs",
                        UnitPrice               = price,
                        VesselCurrency          = "USD",
                        VesselInventoryId       = "AAGA00000016",
                    },
                    NavigationContext.DesignContext()));
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Raised with no arguments before the base class handles a single-item selection change.
        /// </summary>
        public Action SelectedItemChanged;

        public Action SelectedItemsChanged;

        /// <summary>
        /// Raised at the end of every RefreshItems that does not throw, including a cancelled
        /// request or an empty result.
        /// </summary>
        public Action RefreshCompleted;

        private SpecialisedObservableCollection<OrderLineDetailViewModel> _serviceList;

        /// <summary>
        /// Holds the "serv" lines of a Service order; null before the first service refresh and
        /// after Cleanup.
        /// </summary>
        public SpecialisedObservableCollection<OrderLineDetailViewModel> ServiceList
        {
            get { return _serviceList; }
            set { Set(() => ServiceList, ref _serviceList, value); }
        }

        private string _accountingCompanyId;

        /// <summary>
        /// Sent to the data service as CoyId.
        /// </summary>
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set { Set(() => AccountingCompanyId, ref _accountingCompanyId, value); }
        }

        private string _orderNumber;

        public string OrderNumber
        {
            get { return _orderNumber; }
            set { Set(() => OrderNumber, ref _orderNumber, value); }
        }

        private string _vesselId;

        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        private string _componentId;

        /// <summary>
        /// Passed to add navigation, and compared with each service line's component to set
        /// IsComponentSelectable.
        /// </summary>
        public string ComponentId
        {
            get { return _componentId; }
            set { Set(() => ComponentId, ref _componentId, value); }
        }

        /// <summary>
        /// Used only when building the add navigation parameters.
        /// </summary>
        private string _systemAreaId;

        public string SystemAreaId
        {
            get { return _systemAreaId; }
            set { Set(() => SystemAreaId, ref _systemAreaId, value); }
        }

        /// <summary>
        /// Nullable status. A null value disables adding because the comparison in CanAdd is false.
        /// The value is copied into each line during refresh; later changes are not pushed to lines
        /// already loaded.
        /// </summary>
        private PurchaseOrderStatus? _status;

        public PurchaseOrderStatus? Status
        {
            get { return _status; }
            set { Set(() => Status, ref _status, value); }
        }

        /// <summary>
        /// Decides whether "serv" lines are split out during refresh and whether add navigation
        /// goes on to the order line.
        /// </summary>
        private PurchaseOrderType _orderType;

        public PurchaseOrderType OrderType
        {
            get { return _orderType; }
            set { Set(() => OrderType, ref _orderType, value); }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Created lazily on first access; Cleanup clears it, so the next access builds a fresh
        /// command.
        /// </summary>
        private RelayCommand _addCommand;

        public RelayCommand AddCommand
        {
            get { return _addCommand ?? (_addCommand = new RelayCommand(ExecuteAdd, CanAdd)); }
        }

        /// <summary>
        /// True only for a Draft status. The command re-reads this when RaiseCommandChanges runs;
        /// setting Status does not re-evaluate it by itself.
        /// </summary>
        protected bool CanAdd()
        {
            return _status == PurchaseOrderStatus.Draft;
        }

        protected void ExecuteAdd()
        {
            // Copies the order context into the requisition parameters with edit mode on.
            // NavigateToOrderLine is false only for Service orders, e.g. a Spares order gives
            // true.
            var parameter = new OrderLineParameters(NavigationContext)
            {
                VesselId          = _vesselId,
                ComponentId       = _componentId,
                SystemAreaId      = _systemAreaId,
                OrderType         = _orderType,
                OrderNumber       = _orderNumber,
                IsEditMode        = true,
                NavigateToOrderLine = _orderType != PurchaseOrderType.Service
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateCreateRequisition(parameter);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Validation is left to each line's own Validate; oldValues is not used.
        /// </summary>
        protected override bool ValidateItem(OrderLineDetailViewModel item, IDictionary<string, object> oldValues)
        {
            return item.Validate();
        }

        protected override void RaiseCommandChanges()
        {
            // Reading AddCommand creates the command if needed, so this also builds it before
            // raising the notification.
            if (AddCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #endregion

        #region Public Methods

        public override async Task RefreshItems(CancellationToken token)
        {
            // Paired with RemoveIsBusy in the finally block, so the busy state is cleared on
            // success, cancellation or any other exception.
            AddIsBusy();

            List<OrderLineDetail> details = null;

            // Only cancellation is swallowed: details stays null, no lines are added, and the
            // method continues. Any other exception still clears busy, then propagates and skips
            // RefreshCompleted.
            try
            {
                details = await VMService.DataService.PurchasingDataserviceAPI.GetVesselOrderLineDetail(new GetVesselOrderLineDetailRequest
                {
                    CoyId       = _accountingCompanyId,
                    OrderNumber = _orderNumber,
                    OrderType   = OrderType,
                    VesselId    = _vesselId
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
           
            if (details != null && details.Any())
            {
                // exclude service from item list
                if (OrderType == PurchaseOrderType.Service)
                {
                    // Exact, case-sensitive match on "serv". For units "pcs", "serv", "serv", one
                    // line goes to Items here and two go to ServiceList below.
                    if (details.Any(x => x.Unit != "serv"))
                        AddRange(details.Where(x => x.Unit != "serv").Select(x => new OrderLineDetailViewModel(x, NavigationContext) { VesselId = _vesselId }));
                }
                else
                {
                    AddRange(details.Select(x => new OrderLineDetailViewModel(x, NavigationContext) { VesselId = _vesselId }));
                }

                // Snapshot with ToList, then attach the selection handler and copy the status to
                // every line currently in Items.
                Items.ToList()
                 .ForEach(x => {
                     x.OnSelected += OnSelectedItemChanged;
                     x.Status = _status;
                    }
                 );
            }

            // Rebuilt on every Service refresh, and cleared even when the request was cancelled,
            // so service lines from an earlier load do not remain.
            if (OrderType == PurchaseOrderType.Service)
            {
                if (ServiceList == null)
                {
                    ServiceList = new SpecialisedObservableCollection<OrderLineDetailViewModel>();
                }

                ServiceList.Clear();

                if (details != null && details.Any(x => x.Unit == "serv"))
                {
                    ServiceList
                        .AddRange(details
                                    .Where(x => x.Unit == "serv")
                                    .Select(x => new OrderLineDetailViewModel(x, NavigationContext) { VesselId = _vesselId }));

                    ServiceList.ToList()
                        .ForEach(x =>
                            {
                                x.OnSelected += OnSelectedItemChanged;
                                x.Status = _status;
                                // A line is selectable only when its component differs from this
                                // collection's ComponentId. With ComponentId "A1", a line on "A1"
                                // gives false and a line on "B2" gives true.
                                x.IsComponentSelectable = x.ComponentId != ComponentId;
                            }
                        );
                }
            }

            // Raised after both Items and ServiceList have been filled for this refresh.
            if (RefreshCompleted != null)
            {
                RefreshCompleted();
            }
        }

        /// <summary>
        /// Notify the owner first, then let the base class do its own selection handling.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged();
            }

            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Same order as single selection: owner callback first, then base handling with the
        /// selected items.
        /// </summary>
        protected override void OnSelectedItemsChanged(IEnumerable items)
        {
            if (SelectedItemsChanged != null)
            {
                SelectedItemsChanged();
            }

            base.OnSelectedItemsChanged(items);
        }

        /// <summary>
        /// Releases the command, the item handlers, the owner callbacks and the service list before
        /// base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_addCommand != null)
            {
                _addCommand = null;
            }

            if (Items != null && Items.Any())
            {
                // Detach from every line in Items so the lines no longer call back into this
                // collection.
                Items.ToList().ForEach(x => x.OnSelected -= OnSelectedItemChanged);
            }

            if (SelectedItemChanged != null)
            {
                SelectedItemChanged = null;
            }

            if(SelectedItemsChanged != null)
            {
                SelectedItemsChanged = null;
            }

            if (ServiceList != null)
            {
                // Let the service list clean up its own content before the property is cleared,
                // which also raises a change notification.
                ServiceList.Cleanup();
                ServiceList = null;
            }

            // Base cleanup runs last, after this class has released what it attached.
            base.Cleanup();
        }

        #endregion
    }
}
