using GalaSoft.MvvmLight;
using EvraTo.DataServices;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    /// <summary>
    /// Wraps an EntSparePartResponse as one spare-part order line. Every property setter does
    /// nothing while Entity is null. It marks the wrapper dirty only when the value actually
    /// changes, but raises PropertyChanged on every assignment, so bindings refresh even when the
    /// same value is written back.
    /// </summary>
    public class EntSparePartResponseDetailViewModel : BaseEntityWrapper<EntSparePartResponse>, IDragData
    {
        private bool _validateAccId;
        private GeneralLedgerVoucherAccount _accountEntity;
        private string _coyId;
        /// <summary>
        /// Equals(object, object) is used so null-to-null is treated as no change and does not mark
        /// the line dirty.
        /// </summary>
        public string EpiId
        {
            get { return Entity != null ? Entity.EpiId : null; }
            set
            {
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

        public string EntityInventoryName
        {
            get { return Entity != null ? Entity.EntityInventoryName : null; }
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

        public string MakerReferenceNumber
        {
            get { return Entity != null ? Entity.MakerReferenceNumber : null; }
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

        public string MeasurementUnit
        {
            get { return Entity != null ? Entity.MeasurementUnit : null; }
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

        public string EppId
        {
            get { return Entity != null ? Entity.EppId : null; }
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

        public string ComponentName
        {
            get { return Entity != null ? Entity.ComponentName : null; }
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

        /// <summary>
        /// For the nullable numeric fields, Equals compares boxed values, so null against null, or
        /// 5 against 5, counts as unchanged.
        /// </summary>
        public int? RemainingOnBoard
        {
            get { return Entity?.RemainingOnBoard; }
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

        public string OrderLineId
        {
            get { return Entity != null ? Entity.OrderLineId : null; }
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

        public int? OrderLineNumber
        {
            get { return Entity?.OrderLineNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderLineNumber, value))
                    {
                        Entity.OrderLineNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderLineNumber);
                }
            }
        }

        public int? QuantityEnquired
        {
            get { return Entity?.QuantityEnquired; }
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
        public decimal? UnitPrice
        {
            get { return Entity?.UnitPrice; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnitPrice, value))
                    {
                        Entity.UnitPrice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnitPrice);
                }
            }
        }
        public decimal? DiscountPercent
        {
            get { return Entity?.DiscountPercent; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DiscountPercent, value))
                    {
                        Entity.DiscountPercent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DiscountPercent);
                }
            }
        }
        public decimal? TotalCost
        {
            get { return Entity?.TotalCost; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalCost, value))
                    {
                        Entity.TotalCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalCost);
                }
            }
        }
        public string AccId
        {
            get { return Entity != null ? Entity.AccId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccId, value))
                    {
                        Entity.AccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccId);
                }
            }
        }

        public string AccDescription
        {
            get { return Entity != null ? Entity.AccDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccDescription, value))
                    {
                        Entity.AccDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccDescription);
                }
            }
        }

        public AuxiliaryDetail AuxiliaryDetail
        {
            get { return Entity != null ? Entity.AuxiliaryDetail : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AuxiliaryDetail, value))
                    {
                        Entity.AuxiliaryDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuxiliaryDetail);
                }
            }
        }
        public decimal? LastPurchaseCost
        {
            get { return Entity?.LastPurchaseCost; }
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

        public decimal? LastSalesCost
        {
            get { return Entity?.LastSalesCost; }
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
        /// Title shown while the line is dragged. It is the inventory name, or null when no entity
        /// is wrapped.
        /// </summary>
        public string DragTitle { get { return Entity != null ? Entity.EntityInventoryName : null; } }
        public bool ValidateAccId { get { return _validateAccId; } set { Set(() => ValidateAccId, ref _validateAccId, value); } }
        /// <summary>
        /// Computed on every read and never null. A missing unit price or quantity gives 0, and a
        /// missing discount means no discount. Example: price 50, discount 10, quantity 4 gives (50
        /// - 50 * 10 / 100) * 4 = 45 * 4 = 180.
        /// </summary>
        public decimal? NetAmount => (UnitPrice.GetValueOrDefault() - UnitPrice.GetValueOrDefault() * DiscountPercent.GetValueOrDefault() / 100) * QuantityEnquired.GetValueOrDefault();
        public int? AllocatedQuantity
        {
            // Unlike the other getters, this returns 0 rather than null when no entity is wrapped.
            get { return Entity != null ? Entity.AllocatedQuantity : 0; }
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
        public string Text
        {
            get { return Entity != null ? Entity.Text : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Text, value))
                    {
                        Entity.Text = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Text);
                }
            }
        }

        /// <summary>
        /// Only this constructor registers validation rules. Lines built through the other
        /// constructors are never checked for quantity or text. The company id is stored after the
        /// chained constructors have finished.
        /// </summary>
        public EntSparePartResponseDetailViewModel(EntSparePartResponse entity, string coyId, INavigationContext context) : this(entity, context, true)
        {
            _coyId = coyId;
            AddValidationRules();
        }

        /// <summary>
        /// Wraps an existing entity and passes false as the third base argument, where the
        /// new-entity constructor passes true.
        /// </summary>
        public EntSparePartResponseDetailViewModel(EntSparePartResponse entity, INavigationContext context, bool isStartMarkingDirty):base(entity, context, false, isStartMarkingDirty, true)
        {
        }
       
        public EntSparePartResponseDetailViewModel(INavigationContext context) : this(context, true)
        {
            
        }
        
        /// <summary>
        /// Starts from a fresh, empty EntSparePartResponse, so every field begins null until it is
        /// set.
        /// </summary>
        public EntSparePartResponseDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EntSparePartResponse(), context, true, isStartMarkingDirty, true)
        {
            
        }

        /// <summary>
        /// Passes no entity or navigation context to the base type and registers no validation
        /// rules.
        /// </summary>
        public EntSparePartResponseDetailViewModel()
        {
            
        }
        
        /// <summary>
        /// Clears AuxiliaryDetail before setting the account, so details from the previously chosen
        /// account are not kept with the new one. A null selection clears AccId.
        /// </summary>
        private async void AccountingCompanySelectionChanged(ChartAccountDetailResponseViewModel obj)
        {
            AuxiliaryDetail = new AuxiliaryDetail();
            if (obj != null)
            {
                AccId = obj.AccountId;
            }
            else
            {
                AccId = null;
            }
        }
        
        /// <summary>
        /// Each rule returns an error message, or null when the value is valid.
        /// </summary>
        private void AddValidationRules()
        {
            ValidationRules.Add(ObservableObject.GetPropertyName(() => QuantityEnquired), () =>
            {
                // The null test has to come first. A lifted comparison such as null <= 0 is false
                // in C#, so a blank quantity would otherwise pass as valid.
                if (QuantityEnquired == null)
                {
                    return "Quantity cannot be blank.";

                }
                if (QuantityEnquired <= 0)
                {
                    return "Quantity should be greater than 0.";

                }
                return null;
            });
          
            // Whitespace-only text counts as blank.
            AddPropertyValidation(() => Text, () => string.IsNullOrWhiteSpace(Text) ? "Text cannot be blank" : null);
        }
        
        /// <summary>
        /// Drops the account reference before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            _accountEntity = null;
            base.Cleanup();
        }

    }
}
