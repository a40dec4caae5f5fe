/*
 * Wraps one SearchEntitySparePartResponse row from a spare part search and exposes its stock, cost
 * and mapping fields as bindable properties that write through to the entity. It also holds two
 * inputs, RequestedOrderQty and Remark, that live on the wrapper itself. Construction registers
 * validation rules that tie those two inputs together while _isAddToPurchaseBasket is true. Two
 * lazily created commands navigate to pending purchase or sales order views for this row's CoyId
 * and EpiId. Cleanup drops the cached commands and the RequestedQuantityChanged callback before
 * handing over to the base cleanup.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls.ImageEditor.CommandButtons;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Contracts.Custom.EntityPurchasing;
using GalaSoft.MvvmLight.Command;



namespace EvraTo.Framework.Common.Module.ViewModelBase
{
     public partial class SearchEntitySparePartResponseViewModel : BaseEntityWrapper<SearchEntitySparePartResponse>
    {
         /// <summary>
         /// Hands the entity, the navigation context and isStartMarkingDirty to the base together
         /// with fixed false and true arguments, then registers the validation rules through
         /// OnInitialised once the base constructor has finished.
         /// </summary>
         public SearchEntitySparePartResponseViewModel(SearchEntitySparePartResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
             : base(entity, context, false, isStartMarkingDirty, true)
         {
             OnInitialised();
         }

         /// <summary>
         /// Shorter form that passes true for isStartMarkingDirty and chains to the constructor
         /// above, so it also ends in OnInitialised.
         /// </summary>
         public SearchEntitySparePartResponseViewModel(SearchEntitySparePartResponse entity, Services.INavigationContext context)
             : this(entity, context, true)
         {
         }

        /// <summary>
        /// This is a public delegate field, not an event, so assigning it replaces any earlier
        /// handler instead of adding one. Here it is invoked only through
        /// RaiseRequestedQuantityChanged and cleared in Cleanup.
        /// </summary>
        public Action RequestedQuantityChanged;

        /// <summary>
        /// Read by both validation rules; while it is false, neither rule reports an error.
        /// </summary>
        private bool _isAddToPurchaseBasket;
        /// <summary>
        /// Backing fields for RequestedOrderQty and Remark are kept on the wrapper, not on the
        /// entity, so changing them never goes through AddConditionalIsDirty.
        /// </summary>
        private int? _requestedOrderQty;
        private string _remark;

     

        /// <summary>
        /// Filled on first access by the command properties below and reset to null in Cleanup.
        /// </summary>
        private RelayCommand<SearchEntitySparePartResponseViewModel> _getPendingOrderDetailCommand;
        private RelayCommand<SearchEntitySparePartResponseViewModel> _getPendingSalesOrderDetailCommand;

        /// <summary>
        /// EpiId and CoyId are the values the pending order commands pass to navigation, so both
        /// should hold the row's ids before those commands run.
        /// </summary>
        public string EpiId
        {
            get => Entity?.EpiId;
            set
            {
                // Same write-through steps as every entity-backed property here: ignored without
                // an entity, dirty only on a real change, notified on every accepted set.
                if (Entity != null)
                {
                    if (!Equals(Entity.EpiId, value))
                    {
                        Entity.EpiId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EpiId);
                }
            }
        }
        public string CoyId
        {
            get => Entity?.CoyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public string EntityInventoryName
        {
            get => Entity?.EntityInventoryName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EntityInventoryName, value))
                    {
                        Entity.EntityInventoryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EntityInventoryName);
                }
            }
        }
        public string ComponentName
        {
            get => Entity?.ComponentName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        public string MakerReferenceNumber
        {
            get => Entity?.MakerReferenceNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerReferenceNumber);
                }
            }
        }
        public string DrawingPosition
        {
            get => Entity?.DrawingPosition;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }
        /// <summary>
        /// MeasurementUnit and MeasurementUnitDescription are stored independently; setting one
        /// does not update the other.
        /// </summary>
        public string MeasurementUnit
        {
            get => Entity?.MeasurementUnit;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MeasurementUnit, value))
                    {
                        Entity.MeasurementUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeasurementUnit);
                }
            }
        }
        public string MeasurementUnitDescription
        {
            get => Entity?.MeasurementUnitDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MeasurementUnitDescription, value))
                    {
                        Entity.MeasurementUnitDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeasurementUnitDescription);
                }
            }
        }
        /// <summary>
        /// For nullable values object.Equals treats null against null as equal, so clearing an
        /// already empty count does not mark the wrapper dirty, while going from null to 0 does.
        /// </summary>
        public int? RemainingOnBoard
        {
            get => Entity?.RemainingOnBoard;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RemainingOnBoard, value))
                    {
                        Entity.RemainingOnBoard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RemainingOnBoard);
                }
            }
        }
        public int? PendingSparesCount
        {
            get => Entity?.PendingSparesCount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PendingSparesCount, value))
                    {
                        Entity.PendingSparesCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PendingSparesCount);
                }
            }
        }
        /// <summary>
        /// Decimals compare by numeric value, so setting 12.50 over 12.5 counts as equal and does
        /// not mark the wrapper dirty.
        /// </summary>
        public decimal? LastPurchaseCost
        {
            get => Entity?.LastPurchaseCost;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastPurchaseCost, value))
                    {
                        Entity.LastPurchaseCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastPurchaseCost);
                }
            }
        }
        /// <summary>
        /// Three-state flag in which null, also returned when no entity is wrapped, stays distinct
        /// from false.
        /// </summary>
        public bool? IsDangerousGoods
        {
            get => Entity?.IsDangerousGoods;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDangerousGoods, value))
                    {
                        Entity.IsDangerousGoods = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDangerousGoods);
                }
            }
        }
        /// <summary>
        /// HasMultipleMappedComponents is computed from this value on each read.
        /// </summary>
        public int? MappedComponentsCount
        {
            get => Entity?.MappedComponentsCount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MappedComponentsCount, value))
                    {
                        Entity.MappedComponentsCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MappedComponentsCount);
                }
            }
        }
        public bool? IsCertificateRequired
        {
            get => Entity?.IsCertificateRequired;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCertificateRequired, value))
                    {
                        Entity.IsCertificateRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCertificateRequired);
                }
            }
        }
        public bool? IsCritical
        {
            get => Entity?.IsCritical;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }
        public int? AllocatedQuantity
        {
            get => Entity?.AllocatedQuantity;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AllocatedQuantity, value))
                    {
                        Entity.AllocatedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllocatedQuantity);
                }
            }
        }
        public int? MinimumStock
        {
            get => Entity?.MinimumStock;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MinimumStock, value))
                    {
                        Entity.MinimumStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MinimumStock);
                }
            }
        }
        public int? MaximumStock
        {
            get => Entity?.MaximumStock;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MaximumStock, value))
                    {
                        Entity.MaximumStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaximumStock);
                }
            }
        }
        public int? ReorderLevel
        {
            get => Entity?.ReorderLevel;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReorderLevel, value))
                    {
                        Entity.ReorderLevel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReorderLevel);
                }
            }
        }
        /// <summary>
        /// FifoStockValue, LastStockValue and AvgStockValue are separate stored values; none is
        /// computed from another here.
        /// </summary>
        public decimal? FifoStockValue
        {
            get => Entity?.FifoStockValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FifoStockValue, value))
                    {
                        Entity.FifoStockValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FifoStockValue);
                }
            }
        }
        public decimal? LastStockValue
        {
            get => Entity?.LastStockValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastStockValue, value))
                    {
                        Entity.LastStockValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastStockValue);
                }
            }
        }
        public decimal? AvgStockValue
        {
            get => Entity?.AvgStockValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AvgStockValue, value))
                    {
                        Entity.AvgStockValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AvgStockValue);
                }
            }
        }
        public string LastSupplier
        {
            get => Entity?.LastSupplier;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastSupplier, value))
                    {
                        Entity.LastSupplier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastSupplier);
                }
            }
        }
        public string EppId
        {
            get => Entity?.EppId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EppId, value))
                    {
                        Entity.EppId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EppId);
                }
            }
        }
        public decimal? LastSalesCost
        {
            get => Entity?.LastSalesCost;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastSalesCost, value))
                    {
                        Entity.LastSalesCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastSalesCost);
                }
            }
        }

        /// <summary>
        /// Uses a lifted comparison on the nullable count: 2 gives true, 1 gives false, and null
        /// (no count or no entity) gives false.
        /// </summary>
        public bool HasMultipleMappedComponents
        {
            get { return this.MappedComponentsCount > 1; }
        }



        /// <summary>
        /// Each command is built once and cached in its field; after Cleanup sets the field to
        /// null, the next access creates a fresh one.
        /// </summary>
        public RelayCommand<SearchEntitySparePartResponseViewModel> GetPendingOrderDetailCommand => _getPendingOrderDetailCommand ?? (_getPendingOrderDetailCommand = new RelayCommand<SearchEntitySparePartResponseViewModel>(GetPendingOrderDetail));
        public RelayCommand<SearchEntitySparePartResponseViewModel> GetPendingSalesOrderDetailCommand => _getPendingSalesOrderDetailCommand ?? (_getPendingSalesOrderDetailCommand = new RelayCommand<SearchEntitySparePartResponseViewModel>(GetPendingSalesOrderDetail));

        /// <summary>
        /// The parameter only gates the call. A null argument does nothing, while any non-null one
        /// navigates with this instance's CoyId and EpiId, not the argument's.
        /// </summary>
        private void GetPendingOrderDetail(SearchEntitySparePartResponseViewModel selectedSpare)
        {
            if (selectedSpare != null)
            {
                // Navigates with the NavigationContext held by the base wrapper, plus the row's
                // CoyId and EpiId.
                VMService.ModuleNavigationService.Purchasing.NavigateToPendingOrdersView(NavigationContext, CoyId, EpiId);
            }
        }

        private void GetPendingSalesOrderDetail(SearchEntitySparePartResponseViewModel selectedSpare)
        {
            if (selectedSpare != null)
            {
                // Same gate and arguments as the purchase order path, but it goes to the pending
                // sales orders view.
                VMService.ModuleNavigationService.Purchasing.NavigateToPendingSalesOrdersView(NavigationContext, CoyId, EpiId);
            }
        }

      
     

        /// <summary>
        /// Invokes the callback only when one is assigned; with none, the call is a no-op instead
        /// of a NullReferenceException.
        /// </summary>
        private void RaiseRequestedQuantityChanged()
        {
         
            if (RequestedQuantityChanged != null)
            {
                RequestedQuantityChanged();
            }
        }

        private void OnInitialised()
        {
            CreateValidations();
        }

        /// <summary>
        /// Registers one rule per input. The two rules pair up, so while _isAddToPurchaseBasket is
        /// true, a quantity and a remark must be given together.
        /// </summary>
        private void CreateValidations()
        {
            
            AddPropertyValidation(() => RequestedOrderQty, () =>
            {
                // Checked in order while the flag is true. A remark with no quantity reports the
                // blank message, and a quantity below 1 reports the greater-than-zero message. For
                // example, remark "urgent" with no quantity gives the first message, quantity 0
                // gives the second, and quantity 3 gives none. No quantity and no remark gives no
                // error.
                return _isAddToPurchaseBasket && !string.IsNullOrWhiteSpace(Remark) && !RequestedOrderQty.HasValue ? "Order quantity cannot be blank." :
                   (_isAddToPurchaseBasket && RequestedOrderQty.HasValue && RequestedOrderQty  < 1) ? "Order quantity should be greater than zero." : string.Empty;
            });

            AddPropertyValidation(() => Remark, () =>
            {
                // Reports an error only when the flag is true, a quantity is entered and the
                // remark is null, empty or whitespace. For example, quantity 2 with remark "  "
                // fails, while quantity 2 with remark "urgent" passes.
                return !_isAddToPurchaseBasket || !RequestedOrderQty.HasValue || !string.IsNullOrWhiteSpace(Remark) ? string.Empty : "Remarks cannot be blank";
            });
        }

        /// <summary>
        /// Drops the references this wrapper holds before the base cleanup runs, so the commands
        /// and the callback are no longer reachable through it.
        /// </summary>
        public override void Cleanup()
        {
            _getPendingOrderDetailCommand = null;
            _getPendingSalesOrderDetailCommand = null;

            if (RequestedQuantityChanged != null)
            {
                // Nulling the field detaches whichever single handler was assigned.
                RequestedQuantityChanged = null;
            }
            

            base.Cleanup();
        }


        /// <summary>
        /// The setter stores the value without comparing it first, so the notification fires on
        /// every assignment; the value is never written to the entity.
        /// </summary>
        public int? RequestedOrderQty
        {
            get { return _requestedOrderQty; }
            set
            {
                _requestedOrderQty = value;
                RaisePropertyChanged(() => RequestedOrderQty);
            }
        }

        /// <summary>
        /// Also read by the RequestedOrderQty rule, so changing the remark can change that
        /// property's validation result as well.
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set
            {
                _remark = value;
                RaisePropertyChanged(() => Remark);
            }
        }
    }
}
