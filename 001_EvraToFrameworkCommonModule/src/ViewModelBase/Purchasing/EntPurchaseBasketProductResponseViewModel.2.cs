using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.QueryParams;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Model;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    /// <summary>
    /// Wraps one purchase basket product row. Each property reads from and writes to the wrapped
    /// entity, and a real change is recorded with AddConditionalIsDirty. The class adds a selection
    /// flag and stock warnings on top.
    /// </summary>
    public class EntPurchaseBasketProductResponseViewModel : BaseEntityWrapper<EntPurchaseBasketProductResponse>
    {
        /// <summary>
        /// This is true only when the constructor creates a new entity. New rows therefore start
        /// selected, and wrapped existing rows start unselected.
        /// </summary>
        private bool _showDefaultSelection;

        /// <summary>
        /// This is a public field, not an event. It runs only when the IsSelected setter actually
        /// changes the value. It is not run by OnInitialised.
        /// </summary>
        public Action SelectionChanged;

        /// <summary>
        /// The short overload passes true for isStartMarkingDirty.
        /// </summary>
        public EntPurchaseBasketProductResponseViewModel(EntPurchaseBasketProductResponse entity, INavigationContext context) : this(entity, context, true) { }
        public EntPurchaseBasketProductResponseViewModel(EntPurchaseBasketProductResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // _showDefaultSelection is never set on this path, so the row starts with IsSelected
            // false.
            OnInitialised();
        }

        public EntPurchaseBasketProductResponseViewModel(INavigationContext context) : this(context, true) { }
        public EntPurchaseBasketProductResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EntPurchaseBasketProductResponse(), context, true, isStartMarkingDirty, true)
        {
            // This must be assigned before OnInitialised, because OnInitialised copies it into
            // _isSelected.
            _showDefaultSelection = true;
            OnInitialised();
        }

        /// <summary>
        /// This constructor does not call OnInitialised, so IsSelected stays false. Every getter
        /// checks Entity for null, so a null Entity reads as null or default rather than throwing.
        /// </summary>
        public EntPurchaseBasketProductResponseViewModel() { }

        /// <summary>
        /// This writes the backing field directly, so SelectionChanged does not run. It then raises
        /// IsSelected so bindings pick up the value. Because it is public, a later call resets the
        /// selection to the constructor default, and listeners of SelectionChanged are not told.
        /// </summary>
        public void OnInitialised()
        {
            _isSelected = _showDefaultSelection;
            RaisePropertyChanged(() => IsSelected);
        }

        /// <summary>
        /// The combined message is checked first, so a row below both minimums gets one message,
        /// not two. If neither flag is set, this is the empty string. For example, ROB 3,
        /// MinimumStock 5 and OperationalMinStock 2 give "ROB is less than Tech Min.".
        /// </summary>
        public string ToolTipRobAsPerTechOprMin
            => IsROBLessThanTechMin && IsROBLessThanOprMin ? "ROB is less than Tech Min and Opr Min." :
                IsROBLessThanOprMin ? "ROB is less than Opr Min." : IsROBLessThanTechMin ? "ROB is less than Tech Min." : string.Empty;

        private bool _isSelected;
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Set returns true only when the value differs. SelectionChanged therefore runs
                // once per real change, after PropertyChanged for IsSelected.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    SelectionChanged?.Invoke();
                }
            }
        }

        /// <summary>
        /// This is a lifted int? comparison, so a null ROB or a null minimum gives false and never
        /// flags. The value is worked out on every read. Setting ROB or a minimum raises no change
        /// notification for this flag or for the tooltip.
        /// </summary>
        public bool IsROBLessThanTechMin => ROB < MinimumStock;

        /// <summary>
        /// This has the same null rule: ROB 0 with a null OperationalMinStock gives false.
        /// </summary>
        public bool IsROBLessThanOprMin => ROB < OperationalMinStock;

        #region Propertly

        /// <summary>
        /// All properties below follow one pattern. With no Entity, the setter does nothing and
        /// raises nothing. An equal value leaves the dirty state alone but still raises
        /// PropertyChanged. object.Equals compares by value, so a string with the same text does
        /// not mark the row dirty.
        /// </summary>
        public String ProductId
        {
            get
            {
                return Entity != null ? Entity.ProductId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProductId, value))
                    {
                        Entity.ProductId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ProductId);
                }
            }
        }

        public String CoyId
        {
            get
            {
                return Entity != null ? Entity.CoyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public String EpiId
        {
            get
            {
                return Entity != null ? Entity.EpiId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EpiId, value))
                    {
                        Entity.EpiId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EpiId);
                }
            }
        }

        public String ProductName
        {
            get
            {
                return Entity != null ? Entity.ProductName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProductName, value))
                    {
                        Entity.ProductName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ProductName);
                }
            }
        }

        public String Model
        {
            get
            {
                return Entity != null ? Entity.Model : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Model, value))
                    {
                        Entity.Model = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Model);
                }
            }
        }

        public String EntityInventoryId
        {
            get
            {
                return Entity != null ? Entity.EntityInventoryId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EntityInventoryId, value))
                    {
                        Entity.EntityInventoryId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EntityInventoryId);
                }
            }
        }

        public String PartName
        {
            get
            {
                return Entity != null ? Entity.PartName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PartName);
                }
            }
        }

        public String MakerReferenceNumber
        {
            get
            {
                return Entity != null ? Entity.MakerReferenceNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MakerReferenceNumber);
                }
            }
        }

        public String DrawingPosition
        {
            get
            {
                return Entity != null ? Entity.DrawingPosition : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }

        public String PlateSheetNumber
        {
            get
            {
                return Entity != null ? Entity.PlateSheetNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlateSheetNumber, value))
                    {
                        Entity.PlateSheetNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PlateSheetNumber);
                }
            }
        }

        public String MeasurementUnit
        {
            get
            {
                return Entity != null ? Entity.MeasurementUnit : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MeasurementUnit, value))
                    {
                        Entity.MeasurementUnit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MeasurementUnit);
                }
            }
        }

        /// <summary>
        /// Changing this value can change IsROBLessThanTechMin, IsROBLessThanOprMin and
        /// ToolTipRobAsPerTechOprMin, but only ROB is re-notified here.
        /// </summary>
        public int? ROB
        {
            get
            {
                return Entity != null ? Entity.ROB : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ROB, value))
                    {
                        Entity.ROB = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ROB);
                }
            }
        }

        public int? RequestedQuantity
        {
            get
            {
                return Entity != null ? Entity.RequestedQuantity : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestedQuantity, value))
                    {
                        Entity.RequestedQuantity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequestedQuantity);
                }
            }
        }

        public bool? IsCritical
        {
            get
            {
                return Entity != null ? Entity.IsCritical : default(bool?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCritical, value))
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
            get
            {
                return Entity != null ? Entity.IsTechnicalCritical : default(bool?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsTechnicalCritical, value))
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
            get
            {
                return Entity != null ? Entity.IsOperationalCritical : default(bool?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOperationalCritical, value))
                    {
                        Entity.IsOperationalCritical = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsOperationalCritical);
                }
            }
        }

        /// <summary>
        /// IsROBLessThanTechMin and the tooltip's "Tech Min" text compare ROB against this value.
        /// </summary>
        public int? MinimumStock
        {
            get
            {
                return Entity != null ? Entity.MinimumStock : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MinimumStock, value))
                    {
                        Entity.MinimumStock = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MinimumStock);
                }
            }
        }

        public int? TechnicalMinStock
        {
            get
            {
                return Entity != null ? Entity.TechnicalMinStock : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TechnicalMinStock, value))
                    {
                        Entity.TechnicalMinStock = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TechnicalMinStock);
                }
            }
        }

        /// <summary>
        /// IsROBLessThanOprMin and the tooltip's "Opr Min" text compare ROB against this value.
        /// </summary>
        public int? OperationalMinStock
        {
            get
            {
                return Entity != null ? Entity.OperationalMinStock : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OperationalMinStock, value))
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
            get
            {
                return Entity != null ? Entity.RecommendedROB : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RecommendedROB, value))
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
            get
            {
                return Entity != null ? Entity.ReorderLevelQuantity : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReorderLevelQuantity, value))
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
            get
            {
                return Entity != null ? Entity.PendingOrders : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PendingOrders, value))
                    {
                        Entity.PendingOrders = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PendingOrders);
                }
            }
        }

        /// <summary>
        /// Decimal equality ignores scale, so replacing 1.0 with 1.00 does not mark the row dirty.
        /// </summary>
        public decimal? LastPurchaseCost
        {
            get
            {
                return Entity != null ? Entity.LastPurchaseCost : default(decimal?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastPurchaseCost, value))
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
            get
            {
                return Entity != null ? Entity.IsDangerousGoods : default(bool?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDangerousGoods, value))
                    {
                        Entity.IsDangerousGoods = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDangerousGoods);
                }
            }
        }

        public String SourceId
        {
            get
            {
                return Entity != null ? Entity.SourceId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SourceId);
                }
            }
        }

        public String Source
        {
            get
            {
                return Entity != null ? Entity.Source : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Source, value))
                    {
                        Entity.Source = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Source);
                }
            }
        }

        public String PurchaseBasketId
        {
            get
            {
                return Entity != null ? Entity.PurchaseBasketId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PurchaseBasketId, value))
                    {
                        Entity.PurchaseBasketId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PurchaseBasketId);
                }
            }
        }

        public String RequestedBy
        {
            get
            {
                return Entity != null ? Entity.RequestedBy : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestedBy, value))
                    {
                        Entity.RequestedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequestedBy);
                }
            }
        }

        public String Remark
        {
            get
            {
                return Entity != null ? Entity.Remark : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Remark, value))
                    {
                        Entity.Remark = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Remark);
                }
            }
        }

        /// <summary>
        /// DateTime equality compares ticks only and ignores Kind. Replacing a Local value with a
        /// Utc value that has the same ticks does not mark the row dirty.
        /// </summary>
        public DateTime? RequestedDate
        {
            get
            {
                return Entity != null ? Entity.RequestedDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestedDate, value))
                    {
                        Entity.RequestedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequestedDate);
                }
            }
        }

        #endregion

        #region Command

        /// <summary>
        /// Both commands are created on first access and reused until Cleanup clears them.
        /// </summary>
        private RelayCommand<EntPurchaseBasketProductResponseViewModel> _viewSpareDetailCommand;
        public RelayCommand<EntPurchaseBasketProductResponseViewModel> ViewSpareDetailCommand
        {
            get
            {
                return _viewSpareDetailCommand ?? (_viewSpareDetailCommand = new RelayCommand<EntPurchaseBasketProductResponseViewModel>(ViewSpares));
            }
        }

        private RelayCommand<EntPurchaseBasketProductResponseViewModel> _getPendingOrderDetailCommand;
        public RelayCommand<EntPurchaseBasketProductResponseViewModel> GetPendingOrderDetailCommand
        {
            get
            {
                return _getPendingOrderDetailCommand ?? (_getPendingOrderDetailCommand = new RelayCommand<EntPurchaseBasketProductResponseViewModel>(GetPendingOrderDetail));
            }
        }

        /// <summary>
        /// This needs a non-null command parameter, because its ids are read without a check. The
        /// ids come from the parameter, not from this instance.
        /// </summary>
        private void ViewSpares(EntPurchaseBasketProductResponseViewModel parameter)
        {
            VMService.ModuleNavigationService.Purchasing.NavigateEntityAddEditSpare(NavigationContext, parameter.CoyId, parameter.ProductId, parameter.EpiId, true);
        }

        /// <summary>
        /// A null selection does nothing.
        /// </summary>
        private void GetPendingOrderDetail(EntPurchaseBasketProductResponseViewModel selectedSpare)
        {
            if (selectedSpare != null)
            {
                VMService.ModuleNavigationService.Purchasing.NavigateToPendingOrdersView(NavigationContext, selectedSpare.CoyId, selectedSpare.EpiId);
            }
        }

        /// <summary>
        /// Clearing the cached commands means any later access builds new ones. The base cleanup
        /// runs last.
        /// </summary>
        public override void Cleanup()
        {
            _getPendingOrderDetailCommand = null;
            _viewSpareDetailCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
