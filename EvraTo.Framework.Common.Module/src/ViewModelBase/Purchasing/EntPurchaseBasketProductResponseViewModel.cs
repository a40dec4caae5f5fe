/*
 * Presents one purchase-basket product line for binding. Its stock figures and flags are read
 * from, and written through to, the wrapped EntPurchaseBasketProductResponse. ROB is compared with
 * the technical and operational minimums to give two warning flags and a tooltip text. Every
 * setter does nothing without an entity; otherwise it calls AddConditionalIsDirty only when the
 * value differs and raises PropertyChanged for its own name. Two lazily created relay commands
 * pass the line item given as their parameter to the purchasing navigation service. OnInitialised
 * reads _showDefaultSelection when it is called, so that field must be set before the call for it
 * to take effect.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing;
namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    public partial class EntPurchaseBasketProductResponseViewModel : BaseEntityWrapper<EntPurchaseBasketProductResponse>
    {
        /// <summary>
        /// Read by OnInitialised, which copies it into _isSelected, so its value at that moment
        /// decides whether the item starts selected.
        /// </summary>
        private bool _showDefaultSelection;

        /// <summary>
        /// A plain public delegate field rather than an event, so assigning it replaces any earlier
        /// handler instead of adding one, and it stays null until something assigns it.
        /// </summary>
        public System.Action SelectionChanged;
        /// <summary>
        /// Backing value of the selection state; OnInitialised writes it directly.
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// Null until ViewSpareDetailCommand is first read, then reused for the life of this
        /// instance.
        /// </summary>
        private RelayCommand<EntPurchaseBasketProductResponseViewModel> _viewSpareDetailCommand;
        /// <summary>
        /// Cached the same way as _viewSpareDetailCommand.
        /// </summary>
        private RelayCommand<EntPurchaseBasketProductResponseViewModel> _getPendingOrderDetailCommand;

        /// <summary>
        /// Both-below is checked first, so an item below only one minimum gets the single-minimum
        /// text; an empty string means no warning.
        /// </summary>
        public string ToolTipRobAsPerTechOprMin
        {
            get
            {
                // Example: with ROB 2, TechnicalMinStock 5 and OperationalMinStock 1, only the
                // technical test is true, so the third branch returns the Tech Min text.
                if (IsROBLessThanTechMin && IsROBLessThanOprMin)
                {
                    return "ROB is less than Tech Min and Opr Min.";
                }
                else if (IsROBLessThanOprMin)
                {
                    return "ROB is less than Opr Min.";
                }
                else if (IsROBLessThanTechMin)
                {
                    return "ROB is less than Tech Min.";
                }
                else
                {
                    return string.Empty;
                }
            }
        }


        /// <summary>
        /// Compares against TechnicalMinStock. Lifted nullable comparison: if
        /// either ROB or TechnicalMinStock is null the result is false, so missing data never raises a
        /// warning.
        /// </summary>
        public bool IsROBLessThanTechMin
        {
            get
            {
                // The test is strict: ROB 4 against TechnicalMinStock 4 gives false, while ROB 3
                // gives true.
                return ROB < TechnicalMinStock;
            }
        }

        /// <summary>
        /// Also false when ROB or OperationalMinStock is null; for example ROB 3 and
        /// OperationalMinStock 5 gives true, ROB 5 and 5 gives false.
        /// </summary>
        public bool IsROBLessThanOprMin
        {
            get
            {
                return ROB < OperationalMinStock;
            }
        }



        /// <summary>
        /// Computed warnings and tooltip read this value but are not re-raised here, so bindings on
        /// them update only when the whole item is refreshed.
        /// </summary>
        public int? ROB
        {
            // Returns null when no entity is wrapped, which makes both derived warning flags false
            // and the tooltip empty.
            get => Entity?.ROB;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ROB, value))
                    {
                        Entity.ROB = value;
                        // Reached only when the stored value actually changes, so assigning the
                        // same number again never marks the item dirty.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, but only while an entity is
                    // present; a set with no entity raises nothing.
                    RaisePropertyChanged(() => ROB);
                }
            }
        }

        /// <summary>
        /// Follows the same write-through pattern as ROB: ignored with no entity, dirty only on a
        /// real change, and notified on every set that has an entity.
        /// </summary>
        public int? RequestedQuantity
        {
            get => Entity?.RequestedQuantity;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedQuantity, value))
                    {
                        Entity.RequestedQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedQuantity);
                }
            }
        }

        /// <summary>
        /// Null and false are different values under Equals, so moving from null to false marks the
        /// item dirty.
        /// </summary>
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

        public bool? IsTechnicalCritical
        {
            get => Entity?.IsTechnicalCritical;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsTechnicalCritical, value))
                    {
                        Entity.IsTechnicalCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsTechnicalCritical);
                }
            }
        }

        public bool? IsOperationalCritical
        {
            get => Entity?.IsOperationalCritical;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOperationalCritical, value))
                    {
                        Entity.IsOperationalCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOperationalCritical);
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

        /// <summary>
        /// Feeds IsROBLessThanTechMin and the tooltip, yet setting it raises PropertyChanged only
        /// for TechnicalMinStock itself.
        /// </summary>
        public int? TechnicalMinStock
        {
            get => Entity?.TechnicalMinStock;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TechnicalMinStock, value))
                    {
                        Entity.TechnicalMinStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TechnicalMinStock);
                }
            }
        }

        /// <summary>
        /// Feeds IsROBLessThanOprMin and the tooltip; as with TechnicalMinStock, neither derived
        /// member is re-raised when this changes.
        /// </summary>
        public int? OperationalMinStock
        {
            get => Entity?.OperationalMinStock;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OperationalMinStock, value))
                    {
                        Entity.OperationalMinStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OperationalMinStock);
                }
            }
        }

        public int? RecommendedROB
        {
            get => Entity?.RecommendedROB;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecommendedROB, value))
                    {
                        Entity.RecommendedROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecommendedROB);
                }
            }
        }

        public int? ReorderLevelQuantity
        {
            get => Entity?.ReorderLevelQuantity;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReorderLevelQuantity, value))
                    {
                        Entity.ReorderLevelQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReorderLevelQuantity);
                }
            }
        }

        public int? PendingOrders
        {
            get => Entity?.PendingOrders;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PendingOrders, value))
                    {
                        Entity.PendingOrders = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PendingOrders);
                }
            }
        }

        /// <summary>
        /// Decimal equality compares numeric value and ignores scale. Setting 1.00 over a stored
        /// 1.0 therefore counts as no change: the entity keeps 1.0 and nothing is marked dirty.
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
        /// DateTime equality compares ticks only. A value with the same ticks but a different Kind
        /// is treated as unchanged and is not written.
        /// </summary>
        public DateTime? RequestedDate
        {
            get => Entity?.RequestedDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedDate, value))
                    {
                        Entity.RequestedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedDate);
                }
            }
        }

        /// <summary>
        /// Created lazily and cached so the view always binds to the same command instance.
        /// </summary>
        public RelayCommand<EntPurchaseBasketProductResponseViewModel> ViewSpareDetailCommand
        {
            get
            {
                // The item to open is passed as the command parameter rather than taken from this
                // instance.
                return _viewSpareDetailCommand ?? (_viewSpareDetailCommand = new RelayCommand<EntPurchaseBasketProductResponseViewModel>(ViewSpares));
            }
        }


        /// <summary>
        /// Built without a can-execute predicate, so the command is always enabled.
        /// </summary>
        public RelayCommand<EntPurchaseBasketProductResponseViewModel> GetPendingOrderDetailCommand
        {
            get
            {
                return _getPendingOrderDetailCommand ?? (_getPendingOrderDetailCommand = new RelayCommand<EntPurchaseBasketProductResponseViewModel>(GetPendingOrderDetail));
            }
        }

        /// <summary>
        /// Applies the default selection without going through the IsSelected setter, so no
        /// selection-changed handling runs during initialisation.
        /// </summary>
        public void OnInitialised()
        {
            _isSelected = _showDefaultSelection;
            // Needed because assigning the field directly raises no notification of its own.
            RaisePropertyChanged(() => IsSelected);
        }

        /// <summary>
        /// parameter is dereferenced without a check, so the command must always be bound with a
        /// non-null parameter.
        /// </summary>
        private void ViewSpares(EntPurchaseBasketProductResponseViewModel parameter)
        {
            // The trailing true is passed through unchanged to the navigation service.
            VMService.ModuleNavigationService.Purchasing.NavigateEntityAddEditSpare(NavigationContext, parameter.CoyId, parameter.ProductId, parameter.EpiId, true);
        }

        /// <summary>
        /// Passes on only CoyId and EpiId of the chosen line, whereas ViewSpares also passes
        /// ProductId.
        /// </summary>
        private void GetPendingOrderDetail(EntPurchaseBasketProductResponseViewModel selectedSpare)
        {
            // A null command parameter is ignored rather than navigating with no item.
            if (selectedSpare != null)
            {
                VMService.ModuleNavigationService.Purchasing.NavigateToPendingOrdersView(NavigationContext, selectedSpare.CoyId, selectedSpare.EpiId);
            }
        }
    }
}
