/*
 * Wraps one supplier quote line entity for data binding, passing most properties straight through
 * to the entity and marking the wrapper dirty only when a value really changes. Edits to the unit
 * price or discount recompute SubTotalBeforeDiscount and SubTotal from the entity's unit price and
 * enquired quantity, then call an optional callback so the owner can refresh its totals; edits to
 * ex-works days call the same callback. The second constructor wires that callback and seeds the
 * figures. Both constructors flag a quantity mismatch and register a rule that requires a
 * dangerous-goods class when the hazardous flag is set. A command loads vessel part details
 * asynchronously into PartDetail, and Cleanup releases that child and the callback.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Resource;
using System.Threading.Tasks;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region SupplierOrderLineQuoteDetailViewModel
    public partial class SupplierOrderLineQuoteDetailViewModel : BaseEntityWrapper<SupplierOrderLineQuoteDetail>
    {
        #region Fields
        /// <summary>
        /// Owner callback that recomputes totals. It is given only by the second constructor and
        /// stays null for the first, so every call site uses ?.Invoke. Cleanup sets it back to
        /// null, so a cleaned-up line no longer notifies its owner.
        /// </summary>
        private Action _updateTotalAction;
        private KPI _subTotalKPI;
        private string _selectedDGDesc;
        private string _harmonizedNo;
        private DangerousGoodsLookupDetailResponse _selectedDangerousGoodList;
        private bool _isHazardousCheck;
        private bool _isLowestPrice;
        private bool _isLowestDeliveryDays;
        private Int32? _orderLineQuantity;
        private bool _hasQuoted;

        /// <summary>
        /// Position of the line in the owner's list. Only the second constructor sets it; otherwise
        /// it stays 0.
        /// </summary>
        private int _itemSequenceNumber;
        /// <summary>
        /// Both subtotals are stored values, not computed on read. They change only through
        /// OnUnitPriceChanged or OnDiscountPercentChanged, or when assigned directly.
        /// </summary>
        private decimal _subTotalBeforeDiscount;
        private decimal _subTotal;

        private PartDetailViewModel _partDetail;
       

        private string _componentId;
        private bool? _isCritical;
        private int? _quantityRequested;
        private int? _rOB;
        private string _vesselInventoryId;
        private bool _isSupplierQtyMismatch;
        #endregion Fields

        #region EntityProperties
        /// <summary>
        /// All entity-backed properties follow this pattern. The getter returns the type's default
        /// (null or 0) while there is no entity. The setter ignores the value and raises nothing if
        /// the entity is null. Otherwise it writes the value and calls AddConditionalIsDirty only
        /// when Equals reports a difference, but raises PropertyChanged on every call, even for an
        /// unchanged value.
        /// </summary>
        public string SupplierOrderLineId
        {
            get => Entity != null ? Entity.SupplierOrderLineId : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierOrderLineId, value))
                    {
                        Entity.SupplierOrderLineId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierOrderLineId);
                }
            }
        }

        public Int32 ItemNo
        {
            get => Entity != null ? Entity.ItemNo : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ItemNo, value))
                    {
                        Entity.ItemNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ItemNo);
                }
            }
        }

        public string PartName
        {
            get => Entity != null ? Entity.PartName : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartName);
                }
            }
        }

        public string VesselPartId
        {
            get => Entity != null ? Entity.VesselPartId : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselPartId, value))
                    {
                        Entity.VesselPartId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselPartId);
                }
            }
        }

        public string MakersReference
        {
            get => Entity != null ? Entity.MakersReference : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakersReference, value))
                    {
                        Entity.MakersReference = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakersReference);
                }
            }
        }

        /// <summary>
        /// The setter writes the entity and raises change notification, but it does not recompute
        /// SubTotal or SubTotalBeforeDiscount, even though both multiply by this quantity. They
        /// catch up on the next unit price or discount change.
        /// </summary>
        public Int32? QuantityEnquired
        {
            get => Entity != null ? Entity.QuantityEnquired : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QuantityEnquired, value))
                    {
                        Entity.QuantityEnquired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QuantityEnquired);
                }
            }
        }

        /// <summary>
        /// Recomputation runs only on a real change. Setting 10 when the price is already 10 raises
        /// PropertyChanged but leaves the subtotals and the owner callback untouched.
        /// </summary>
        public Decimal? UnitPrice
        {
            get => Entity != null ? Entity.UnitPrice : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnitPrice, value))
                    {
                        Entity.UnitPrice = value;
                        AddConditionalIsDirty();
                        OnUnitPriceChanged();
                    }
                    RaisePropertyChanged(() => UnitPrice);
                }
            }
        }

        /// <summary>
        /// Read as a percentage on a 0–100 scale, so 10 means ten percent off. No range is
        /// enforced. With 150, the SubTotal formula uses (100 - 150) and yields a negative
        /// subtotal.
        /// </summary>
        public Decimal? DiscountPercent
        {
            get => Entity != null ? Entity.DiscountPercent : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DiscountPercent, value))
                    {
                        Entity.DiscountPercent = value;
                        AddConditionalIsDirty();
                        OnDiscountPercentChanged();
                    }
                    RaisePropertyChanged(() => DiscountPercent);
                }
            }
        }

        /// <summary>
        /// An ex-works change alters no local figure. It only calls the owner callback, so the
        /// owner can re-evaluate whatever depends on delivery days.
        /// </summary>
        public Int32? ExWorkDays
        {
            get => Entity != null ? Entity.ExWorkDays : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExWorkDays, value))
                    {
                        Entity.ExWorkDays = value;
                        AddConditionalIsDirty();
                        OnExWorkDaysChanged();
                    }
                    RaisePropertyChanged(() => ExWorkDays);
                }
            }
        }

        public string Notes
        {
            get => Entity != null ? Entity.Notes : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }

        /// <summary>
        /// IsSupplierQtyMismatch compares this with QuantityEnquired only once, in OnInitialised.
        /// This setter does not refresh that flag.
        /// </summary>
        public Int32? Units
        {
            get => Entity != null ? Entity.Units : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Units, value))
                    {
                        Entity.Units = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Units);
                }
            }
        }

        public String SupplierOrderId
        {
            get => Entity != null ? Entity.SupplierOrderId : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierOrderId, value))
                    {
                        Entity.SupplierOrderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierOrderId);
                }
            }
        }

        public String OrderLineId
        {
            get => Entity != null ? Entity.OrderLineId : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderLineId, value))
                    {
                        Entity.OrderLineId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderLineId);
                }
            }
        }

        /// <summary>
        /// Used with OrderLineQuantity by BaseSubTotal. SubTotal instead uses UnitPrice and
        /// QuantityEnquired.
        /// </summary>
        public Decimal? BaseUnitPrice
        {
            get => Entity != null ? Entity.BaseUnitPrice : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BaseUnitPrice, value))
                    {
                        Entity.BaseUnitPrice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BaseUnitPrice);
                }
            }
        }

        public String UnitOfMeasurement
        {
            get => Entity != null ? Entity.UnitOfMeasurement : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnitOfMeasurement, value))
                    {
                        Entity.UnitOfMeasurement = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnitOfMeasurement);
                }
            }
        }

        public string DglId
        {
            get => Entity != null ? Entity.DglId : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DglId, value))
                    {
                        Entity.DglId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DglId);
                }
            }
        }

        public bool? SolDangerousGoods
        {
            get => Entity != null ? Entity.SolDangerousGoods : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SolDangerousGoods, value))
                    {
                        Entity.SolDangerousGoods = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SolDangerousGoods);
                }
            }
        }

        public string PartDglId
        {
            get => Entity != null ? Entity.PartDglId : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartDglId, value))
                    {
                        Entity.PartDglId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartDglId);
                }
            }
        }

        public bool? PartSolDangerousGoods
        {
            get => Entity != null ? Entity.PartSolDangerousGoods : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartSolDangerousGoods, value))
                    {
                        Entity.PartSolDangerousGoods = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartSolDangerousGoods);
                }
            }
        }


        public string DglDiscription
        {
            get => Entity != null ? Entity.DglDiscription : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DglDiscription, value))
                    {
                        Entity.DglDiscription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DglDiscription);
                }
            }
        }

        public string HarmonizedNumber
        {
            get => Entity != null ? Entity.HarmonizedNumber : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HarmonizedNumber, value))
                    {
                        Entity.HarmonizedNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HarmonizedNumber);
                }
            }
        }

        public string PartHarmonizedNumber
        {
            get => Entity != null ? Entity.PartHarmonizedNumber : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartHarmonizedNumber, value))
                    {
                        Entity.PartHarmonizedNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartHarmonizedNumber);
                }
            }
        }


        #endregion EntityProperties

        #region CalculatedProperties
        #endregion CalculatedProperties

        #region OnChangeEvents
        #endregion OnChangeEvents


        #region PrivateMethods
        private void OnInitialised()
        {
            // Nulls count as 0. QuantityEnquired 5 with Units null gives 5 != 0, so the flag is
            // true. Both null gives 0 == 0, so the flag is false.
            IsSupplierQtyMismatch = QuantityEnquired.GetValueOrDefault() != Units.GetValueOrDefault();
            // Runs on every construction. It adds the rule to this instance's ValidationRules
            // under the SelectedDGDesc property name.
            AddValidationRules();
        }

        private void OnUnitPriceChanged()
        {
            // Reads the entity's values directly, treating nulls as 0. With price 12.50 and
            // quantity 4, the value before discount is 50.
            SubTotalBeforeDiscount = Entity.UnitPrice.GetValueOrDefault() * Entity.QuantityEnquired.GetValueOrDefault();
            // Continuing the example with a discount of 10: 50 × (100 - 10) / 100 = 45.
            // Multiplication comes before the division by 100, so decimal precision is kept up to
            // the last step.
            SubTotal = Entity.UnitPrice.GetValueOrDefault() * Entity.QuantityEnquired.GetValueOrDefault() * (100 - DiscountPercent.GetValueOrDefault()) / 100;
            // Invoked after both subtotals are updated, so the owner sees the new values when it
            // sums the lines.
            _updateTotalAction?.Invoke();
        }

        private void OnDiscountPercentChanged()
        {
            // Same arithmetic as OnUnitPriceChanged, so the result does not depend on whether the
            // price or the discount was edited last.
            SubTotalBeforeDiscount = Entity.UnitPrice.GetValueOrDefault() * Entity.QuantityEnquired.GetValueOrDefault();
            SubTotal = Entity.UnitPrice.GetValueOrDefault() * Entity.QuantityEnquired.GetValueOrDefault() *
                       (100 - DiscountPercent.GetValueOrDefault()) / 100;
            _updateTotalAction?.Invoke();
        }

        private void OnExWorkDaysChanged()
        {
            _updateTotalAction?.Invoke();
        }

        #endregion PrivateMethods

        #region PublicMethods
        #endregion PublicMethods
        private bool _isClassListEnable =  true;

        /// <summary>
        /// Wraps a quoted line that is only shown: no sequence number and no total to update.
        /// </summary>
        public SupplierOrderLineQuoteDetailViewModel(SupplierOrderLineQuoteDetail supplierOrderLineQuoteDetail, INavigationContext context, bool isStartMarkingDirty) : base(supplierOrderLineQuoteDetail, context, false, isStartMarkingDirty)
        {
            // Calls no price recomputation, so SubTotal and SubTotalBeforeDiscount remain 0 for
            // this kind of instance until a price or discount changes.
            OnInitialised();
        }

        /// <summary>
        /// Used for editable lines. The base receives true, false, false here, while the other
        /// constructor passes false and the caller's dirty-marking flag.
        /// </summary>
        public SupplierOrderLineQuoteDetailViewModel(INavigationContext context, int itemSequenceNumber, SupplierOrderLineQuoteDetail supplierOrderLineQuoteDetail, Action updateTotalAction) : base(supplierOrderLineQuoteDetail, context, true, false, false)
        {
            // Replaces null discount and price with 0 in the entity. These setters run before the
            // callback field is assigned, so any recomputation they trigger does not reach the
            // owner yet.
            DiscountPercent = DiscountPercent.GetValueOrDefault();
            UnitPrice = UnitPrice.GetValueOrDefault();
            _updateTotalAction = updateTotalAction;
            ItemSequenceNumber = itemSequenceNumber;
            OnInitialised();
            // Computes both subtotals once the callback is in place. This informs the owner of the
            // line's starting figures exactly once.
            OnUnitPriceChanged();
        }

        #region CalculatedProperties
        public decimal BaseSubTotal
        {
            get
            {
                // A null OrderLineQuantity gives a base subtotal of 0, whatever BaseUnitPrice
                // holds. A null BaseUnitPrice counts as 0.
                int hundred = 100;
                var itemPrice = OrderLineQuantity.HasValue ? OrderLineQuantity.GetValueOrDefault() * BaseUnitPrice.GetValueOrDefault() : 0;
                // The lifted comparison is false for a null, zero or negative discount, so those
                // cases return the undiscounted price. Example: quantity 3 at base price 20 gives
                // 60; a discount of 25 gives a rate of 0.25 and an amount of 15, so the result is
                // 45.
                if (DiscountPercent > 0)
                {
                    var priceBeforeDiscount = itemPrice;
                    var discountRate = (DiscountPercent / hundred);
                    var discountAmount = itemPrice * discountRate;
                    // The discount is known to be non-null inside this branch, so .Value cannot
                    // fail here.
                    return (priceBeforeDiscount - discountAmount).Value;
                }
                else
                {
                    return itemPrice;
                }
            }
        }

        /// <summary>
        /// Plain setter with no equality check. Assigning the same instance still raises
        /// PropertyChanged.
        /// </summary>
        public PartDetailViewModel PartDetail
        {
            get { return _partDetail; }
            set
            {
                _partDetail = value;
                RaisePropertyChanged(() => PartDetail);
            }
        }

        #endregion CalculatedProperties

        #region RelayCommand

        private RelayCommand<string> _getVesselPartDetailCommand;
        /// <summary>
        /// Created lazily on first access. The async lambda runs as a fire-and-forget handler, so
        /// the command returns before the part details arrive. Cleanup drops the instance, so a
        /// later access builds a new one.
        /// </summary>
        public RelayCommand<string> GetVesselPartDetailCommand => _getVesselPartDetailCommand ?? (_getVesselPartDetailCommand = new RelayCommand<string>(async vesselPartId => await GetVesselPartDetailAsync(vesselPartId)));
        #endregion RelayCommand
        private void AddValidationRules()
        {
            // Returning null marks the property valid. The message applies only while
            // IsHazardousCheck is true and SelectedDGDesc is null, empty or whitespace.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => SelectedDGDesc), () =>
            {
                if (IsHazardousCheck && string.IsNullOrWhiteSpace(SelectedDGDesc))
                {
                    return "Class is mandatory.";
                }
                return null;
            });
        }

        private async Task GetVesselPartDetailAsync(string vesselPartId)
        {
            // Paired with RemoveIsBusy at the end. Both catch blocks let control fall through, so
            // that release is reached on cancellation and on failure alike.
            AddIsBusy();
            // Cancels the token of any earlier lookup from this instance before a new token is
            // made. A quick second request therefore supersedes the first.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            PartDetail partdetails = null;
            try
            {

                var req = new GetVesselPartDetailRequest
                {
                    VesselPartId = vesselPartId
                };
                partdetails = await VMService.DataService.PurchasingDataserviceAPI.GetVesselPartDetail(req, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
                // A failed lookup is treated like an empty result so that the busy state is always released.
                partdetails = null;
            }
            // After the call, PartDetail always holds a wrapper, never null. The wrapper is empty
            // when the lookup gave nothing or failed. The previous wrapper is replaced without
            // calling its Cleanup.
            if (partdetails != null)
            {
                PartDetail = new PartDetailViewModel(partdetails, NavigationContext);
            }
            else
            {
                PartDetail = new PartDetailViewModel(new PartDetail(), NavigationContext);
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// Forwards to the owner callback, in the same way as an ex-works change.
        /// </summary>
        private void OnSubTotalChanged()
        {
            _updateTotalAction?.Invoke();
        }

        /// <summary>
        /// Releases the child part wrapper first, then drops the command, the callback and the
        /// dangerous-goods selection, and finally lets the base finish. Setting PartDetail to null
        /// also raises a change notification.
        /// </summary>
        public override void Cleanup()
        {
            if (PartDetail != null)
            {
                PartDetail.Cleanup();
                PartDetail = null;
            }
            if (_getVesselPartDetailCommand != null)
            {
                _getVesselPartDetailCommand = null;
            }

            if (_updateTotalAction != null)
            {
                _updateTotalAction = null;
            }

            if (_selectedDangerousGoodList != null)
            {
                _selectedDangerousGoodList = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// Plain setter with no equality check. It is the property the hazardous-class validation
        /// rule is registered under.
        /// </summary>
        public string SelectedDGDesc
        {
            get { return _selectedDGDesc; }
            set
            {
                _selectedDGDesc = value;
                RaisePropertyChanged(() => SelectedDGDesc);
            }
        }

        /// <summary>
        /// Read by the SelectedDGDesc rule. Toggling it decides whether an empty class description
        /// counts as an error.
        /// </summary>
        public bool IsHazardousCheck
        {
            get { return _isHazardousCheck; }
            set
            {
                _isHazardousCheck = value;
                RaisePropertyChanged(() => IsHazardousCheck);
            }
        }

        /// <summary>
        /// Only BaseSubTotal reads it. It is separate from the entity's QuantityEnquired, which
        /// drives SubTotal.
        /// </summary>
        public Int32? OrderLineQuantity
        {
            get { return _orderLineQuantity; }
            set
            {
                _orderLineQuantity = value;
                RaisePropertyChanged(() => OrderLineQuantity);
            }
        }

        public int ItemSequenceNumber
        {
            get { return _itemSequenceNumber; }
            set
            {
                _itemSequenceNumber = value;
                RaisePropertyChanged(() => ItemSequenceNumber);
            }
        }

        public decimal SubTotalBeforeDiscount
        {
            get { return _subTotalBeforeDiscount; }
            set
            {
                _subTotalBeforeDiscount = value;
                RaisePropertyChanged(() => SubTotalBeforeDiscount);
            }
        }

        public decimal SubTotal
        {
            get { return _subTotal; }
            set
            {
                _subTotal = value;
                RaisePropertyChanged(() => SubTotal);
            }
        }

        /// <summary>
        /// Set once by OnInitialised from QuantityEnquired and Units, but it can also be assigned
        /// from outside.
        /// </summary>
        public bool IsSupplierQtyMismatch
        {
            get { return _isSupplierQtyMismatch; }
            set
            {
                _isSupplierQtyMismatch = value;
                RaisePropertyChanged(() => IsSupplierQtyMismatch);
            }
        }

        private bool _hasQuotedValue;

        public bool HasQuoted
        {
            get { return _hasQuotedValue; }
            // MvvmLight's Set raises PropertyChanged only when the new value differs. Unlike the
            // plain setters above, repeated equal assignments are silent.
            set { Set(() => HasQuoted, ref _hasQuotedValue, value); }
        }

        private bool _isLowestPriceValue;

        public bool IsLowestPrice
        {
            get { return _isLowestPriceValue; }
            set { Set(() => IsLowestPrice, ref _isLowestPriceValue, value); }
        }

        private EvraTo.Framework.Common.Model.KPI _subTotalKPIValue;

        /// <summary>
        /// Also uses Set, so it notifies only on a change of reference or value equality as defined
        /// by KPI.
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI SubTotalKPI
        {
            get { return _subTotalKPIValue; }
            set { Set(() => SubTotalKPI, ref _subTotalKPIValue, value); }
        }
    }
    #endregion SupplierOrderLineQuoteDetailViewModel
}
