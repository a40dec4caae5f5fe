/*
 * Presents a HotelDefectComponentSpares record to bindings as a view model. Each property reads
 * from and writes to the wrapped entity, calls AddConditionalIsDirty only on a real change, and
 * raises property change. IsMarkForOrder, ReorderQuantity, Remark and QuantityUsed carry extra
 * logic. Toggling IsMarkForOrder clears the remark and order quantity and then invokes the
 * OnReorder callback, while per-property validations registered at construction check those
 * fields. Validate refreshes two flag properties before deferring to the base validation. Callers
 * hook in through public Action fields, and Cleanup drops the SelectionChanged handler.
 */
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HotelDefectComponentSparesViewModel : BaseEntityWrapper<HotelDefectComponentSpares>
    {
        /// <summary>
        /// Wraps a new, empty record.
        /// </summary>
        public HotelDefectComponentSparesViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps the given record.
        /// </summary>
        public HotelDefectComponentSparesViewModel(HotelDefectComponentSpares entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        #region Properties.
        /// <summary>
        /// Every entity-backed property below follows this shape. The getter yields null when no
        /// entity is wrapped, or false for the two plain bool properties, IsDeleted and
        /// IsMarkForOrder. The setter is ignored entirely in that case.
        /// </summary>
        public string HrpId
        {
            get
            {
                return this.Entity != null ? this.Entity.HrpId : null;
            }

            set
            {
                // With no entity the setter neither stores the value nor raises a notification.
                if (this.Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares boxed values by value.
                    // Assigning the current value, such as "A" over "A", therefore skips both the
                    // write and AddConditionalIsDirty.
                    if (!object.Equals(this.Entity.HrpId, value))
                    {
                        this.Entity.HrpId = value;
                        AddConditionalIsDirty();
                    }

                    // The notification sits outside the change guard, so it fires on every
                    // assignment while an entity is wrapped, even when the value did not change.
                    this.RaisePropertyChanged(() => this.HrpId);
                }
            }
        }

        public string VivId
        {
            get
            {
                return this.Entity != null ? this.Entity.VivId : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VivId, value))
                    {
                        this.Entity.VivId = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VivId);
                }
            }
        }

        public string VaiId
        {
            get
            {
                return this.Entity != null ? this.Entity.VaiId : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VaiId, value))
                    {
                        this.Entity.VaiId = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VaiId);
                }
            }
        }

        public string ParId
        {
            get
            {
                return this.Entity != null ? this.Entity.ParId : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ParId, value))
                    {
                        this.Entity.ParId = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ParId);
                }
            }
        }

        public string VesId
        {
            get
            {
                return this.Entity != null ? this.Entity.VesId : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesId, value))
                    {
                        this.Entity.VesId = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        public string VesselInventoryName
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselInventoryName : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselInventoryName, value))
                    {
                        this.Entity.VesselInventoryName = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselInventoryName);
                }
            }
        }

        /// <summary>
        /// Nullable, so null, false and true are three distinct stored states. The getter also
        /// returns null when no entity is wrapped, so a caller cannot tell that case from an unset
        /// value.
        /// </summary>
        public bool? IsDangerousGoods
        {
            get
            {
                return this.Entity != null ? this.Entity.IsDangerousGoods : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsDangerousGoods, value))
                    {
                        this.Entity.IsDangerousGoods = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsDangerousGoods);
                }
            }
        }

        public bool? IsCertificateRequired
        {
            get
            {
                return this.Entity != null ? this.Entity.IsCertificateRequired : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsCertificateRequired, value))
                    {
                        this.Entity.IsCertificateRequired = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsCertificateRequired);
                }
            }
        }

        public string MakerReferenceNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.MakerReferenceNumber : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MakerReferenceNumber, value))
                    {
                        this.Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.MakerReferenceNumber);
                }
            }
        }

        public string DrawingPosition
        {
            get
            {
                return this.Entity != null ? this.Entity.DrawingPosition : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DrawingPosition, value))
                    {
                        this.Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DrawingPosition);
                }
            }
        }

        public string PlateSheetNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.PlateSheetNumber : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PlateSheetNumber, value))
                    {
                        this.Entity.PlateSheetNumber = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PlateSheetNumber);
                }
            }
        }

        public string MeasurementUnit
        {
            get
            {
                return this.Entity != null ? this.Entity.MeasurementUnit : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MeasurementUnit, value))
                    {
                        this.Entity.MeasurementUnit = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.MeasurementUnit);
                }
            }
        }

        public int? MinimumStock
        {
            get
            {
                return this.Entity != null ? this.Entity.MinimumStock : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MinimumStock, value))
                    {
                        this.Entity.MinimumStock = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.MinimumStock);
                }
            }
        }

        public int? TechnicalMinimumStock
        {
            get
            {
                return this.Entity != null ? this.Entity.TechnicalMinimumStock : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TechnicalMinimumStock, value))
                    {
                        this.Entity.TechnicalMinimumStock = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TechnicalMinimumStock);
                }
            }
        }

        public int? OperationalMinimumStock
        {
            get
            {
                return this.Entity != null ? this.Entity.OperationalMinimumStock : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OperationalMinimumStock, value))
                    {
                        this.Entity.OperationalMinimumStock = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OperationalMinimumStock);
                }
            }
        }

        public int? RecommendedROB
        {
            get
            {
                return this.Entity != null ? this.Entity.RecommendedROB : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RecommendedROB, value))
                    {
                        this.Entity.RecommendedROB = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RecommendedROB);
                }
            }
        }

        public int? RemainingOnBoard
        {
            get
            {
                return this.Entity != null ? this.Entity.RemainingOnBoard : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RemainingOnBoard, value))
                    {
                        this.Entity.RemainingOnBoard = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RemainingOnBoard);
                }
            }
        }

        public bool? IsCritical
        {
            get
            {
                return this.Entity != null ? this.Entity.IsCritical : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsCritical, value))
                    {
                        this.Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsCritical);
                }
            }
        }

        /// <summary>
        /// Plain bool, so with no entity the getter falls back to false rather than null. Assigning
        /// false over false skips the dirty mark like the other properties.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return this.Entity != null ? this.Entity.IsDeleted : false;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        public int? NewStockValue
        {
            get
            {
                return this.Entity != null ? this.Entity.NewStockValue : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NewStockValue, value))
                    {
                        this.Entity.NewStockValue = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.NewStockValue);
                }
            }
        }

        public int? ReconditionedStockValue
        {
            get
            {
                return this.Entity != null ? this.Entity.ReconditionedStockValue : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReconditionedStockValue, value))
                    {
                        this.Entity.ReconditionedStockValue = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReconditionedStockValue);
                }
            }
        }

        public int? UsedStockValue
        {
            get
            {
                return this.Entity != null ? this.Entity.UsedStockValue : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UsedStockValue, value))
                    {
                        this.Entity.UsedStockValue = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.UsedStockValue);
                }
            }
        }

        public string PtrId
        {
            get
            {
                return this.Entity != null ? this.Entity.PtrId : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PtrId, value))
                    {
                        this.Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PtrId);
                }
            }
        }

        public string ParentPtrId
        {
            get
            {
                return this.Entity != null ? this.Entity.ParentPtrId : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ParentPtrId, value))
                    {
                        this.Entity.ParentPtrId = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ParentPtrId);
                }
            }
        }

        private bool _hasMultipleMappedComponents;

        /// <summary>
        /// Besides the dirty mark, a real change calls the partial OnReorderQuantityChanged hook.
        /// The hook runs after the entity holds the new value and before this property's
        /// notification.
        /// </summary>
        public int? ReorderQuantity
        {
            get
            {
                return this.Entity != null ? this.Entity.ReorderQuantity : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReorderQuantity, value))
                    {
                        this.Entity.ReorderQuantity = value;
                        AddConditionalIsDirty();
                        OnReorderQuantityChanged();
                    }

                    this.RaisePropertyChanged(() => this.ReorderQuantity);
                }
            }
        }

        /// <summary>
        /// Remark is only required while IsMarkForOrder is true; both the registered rule and
        /// Validate check that combination.
        /// </summary>
        public string Remark
        {
            get
            {
                return this.Entity != null ? this.Entity.Remark : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Remark, value))
                    {
                        this.Entity.Remark = value;
                        AddConditionalIsDirty();
                        // Partial hook for a real Remark change. OnIsMarkForOrderChanged also
                        // reaches it when it clears a non-empty remark.
                        OnRemarkChanged();
                    }

                    this.RaisePropertyChanged(() => this.Remark);
                }
            }
        }

        /// <summary>
        /// A real change here resets the order details through OnIsMarkForOrderChanged, which
        /// assigns Remark and ReorderQuantity. Toggling therefore runs those setters, their hooks
        /// and their notifications before this property's own notification.
        /// </summary>
        public bool IsMarkForOrder
        {
            get
            {
                return this.Entity != null ? this.Entity.IsMarkForOrder : false;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsMarkForOrder, value))
                    {
                        this.Entity.IsMarkForOrder = value;
                        AddConditionalIsDirty();
                        OnIsMarkForOrderChanged();
                    }

                    this.RaisePropertyChanged(() => this.IsMarkForOrder);
                }
            }
        }

        public string PilId
        {
            get
            {
                return this.Entity != null ? this.Entity.PilId : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PilId, value))
                    {
                        this.Entity.PilId = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PilId);
                }
            }
        }

        /// <summary>
        /// Serves as the upper bound for QuantityUsed in the registered validation, where a null
        /// value counts as zero.
        /// </summary>
        public int? AvailableStock
        {
            get
            {
                return this.Entity != null ? this.Entity.AvailableStock : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AvailableStock, value))
                    {
                        this.Entity.AvailableStock = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AvailableStock);
                }
            }
        }

        public int? AdjustStock
        {
            get
            {
                return this.Entity != null ? this.Entity.AdjustStock : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AdjustStock, value))
                    {
                        this.Entity.AdjustStock = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AdjustStock);
                }
            }
        }

        /// <summary>
        /// A real change calls the partial OnQuantityUsedChanged hook in addition to the dirty
        /// mark. The validation for this property compares it with AvailableStock.
        /// </summary>
        public int? QuantityUsed
        {
            get
            {
                return this.Entity != null ? this.Entity.QuantityUsed : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.QuantityUsed, value))
                    {
                        this.Entity.QuantityUsed = value;
                        AddConditionalIsDirty();
                        OnQuantityUsedChanged();
                    }

                    this.RaisePropertyChanged(() => this.QuantityUsed);
                }
            }
        }

        public string MlaId
        {
            get
            {
                return this.Entity != null ? this.Entity.MlaId : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MlaId, value))
                    {
                        this.Entity.MlaId = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.MlaId);
                }
            }
        }

        public string PltId
        {
            get
            {
                return this.Entity != null ? this.Entity.PltId : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PltId, value))
                    {
                        this.Entity.PltId = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PltId);
                }
            }
        }

        public string Location
        {
            get
            {
                return this.Entity != null ? this.Entity.Location : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Location, value))
                    {
                        this.Entity.Location = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Location);
                }
            }
        }

        public string Condition
        {
            get
            {
                return this.Entity != null ? this.Entity.Condition : null;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Condition, value))
                    {
                        this.Entity.Condition = value;
                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Condition);
                }
            }
        }

        /// <summary>
        /// Backing field for IsFirstTimeAdded. It lives on the view model only and is never copied
        /// to the entity here.
        /// </summary>
        private bool _isFirstTimeAdded = false;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="HotelDefectComponentSparesViewModel"/> class.
        /// </summary>
        public HotelDefectComponentSparesViewModel(HotelDefectComponentSpares entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Both full constructors end here, and the shorter overloads chain into them, so every
            // instance gets the same property validations.
            this.OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HotelDefectComponentSparesViewModel"/> class.
        /// </summary>
        public HotelDefectComponentSparesViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new HotelDefectComponentSpares(), context, true, isStartMarkingDirty, true)
        {
            // This overload builds a fresh entity and passes true as the third base argument,
            // where the wrapping overload passes false. Both register validations the same way.
            this.OnInitialised();
        }

        #endregion

        #region ValidationFNew
        /// <summary>
        /// Runs after IsMarkForOrder has changed in either direction. Remark is set to an empty
        /// string rather than null, so a null remark still counts as a change and gets a dirty
        /// mark. Clearing ReorderQuantity reaches its hook only if it held a value. Example:
        /// unmarking with ReorderQuantity 4 and Remark "urgent" leaves "" and null, with two dirty
        /// marks and two hook calls.
        /// </summary>
        private void OnIsMarkForOrderChanged()
        {
            this.Remark = "";
            this.ReorderQuantity = null;

            // OnReorder is invoked last, so a listener already sees the cleared remark and
            // quantity.
            if (this.OnReorder != null)
            {
                this.OnReorder();
            }
        }

        /// <summary>
        /// The flags are computed from the current values before base.Validate runs. The value
        /// returned is the base result.
        /// </summary>
        public override bool Validate()
        {
            // When the spare is marked for order, a quantity must be present and positive: 3
            // passes, while 0 or null fails. When it is unmarked, the flag is always true whatever
            // the quantity holds.
            this.IsReorderQuantityValid =
                this.IsMarkForOrder ?
                (this.ReorderQuantity != null && this.ReorderQuantity > 0) : true;

            // The remark must contain a non-whitespace character only while the spare is marked
            // for order. Null, empty and "  " all fail in that case.
            this.IsRemarkValid =
                !this.IsMarkForOrder ||
                !string.IsNullOrWhiteSpace(this.Remark);

            return base.Validate();
        }

        /// <summary>
        /// Both flags start true, so a new view model reports valid until Validate has run.
        /// </summary>
        private bool _isReorderQuantityValid = true;
        private bool _isRemarkValid = true;

        /// <summary>
        /// Called once from each full constructor, after the base constructor has finished.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
        }

        /// <summary>
        /// Each registered rule returns a message for its property, with string.Empty when the rule
        /// has nothing to report. The lambdas read the properties when the rule is evaluated, not
        /// when it is registered.
        /// </summary>
        private void CreateValidations()
        {
            this.AddPropertyValidation(() => this.ReorderQuantity, () => this.ValidateReorderQuantity());
            // Same condition as IsRemarkValid in Validate, expressed as a message for the Remark
            // field.
            this.AddPropertyValidation(() => this.Remark, () => this.IsMarkForOrder && string.IsNullOrWhiteSpace(this.Remark) ? "Remarks cannot be blank" : string.Empty);
            // Lifted comparisons on int? are false when QuantityUsed is null, so a null quantity
            // yields no message. A null AvailableStock becomes 0. QuantityUsed 2 with no stock
            // gives the stock message, 0 gives the positive-value message first, and 3 with stock
            // 5 passes.
            this.AddPropertyValidation(() => this.QuantityUsed, () =>
            this.QuantityUsed <= 0 ? "Quantity used should be greater than 0." :
            this.QuantityUsed > this.AvailableStock.GetValueOrDefault() ? "Quantity used cannot be greater than stock." :
            string.Empty);
        }

        /// <summary>
        /// Message counterpart of IsReorderQuantityValid. It gives separate messages for a null and
        /// a non-positive quantity, and requires nothing when the spare is not marked for order.
        /// Example: marked with 0 gives the greater-than-0 message, while unmarked with -1 gives
        /// none.
        /// </summary>
        private string ValidateReorderQuantity()
        {
            if (this.IsMarkForOrder)
            {
                if (this.ReorderQuantity == null)
                {
                    return "Order quantity cannot be blank.";
                }
                else if (this.ReorderQuantity <= 0)
                {
                    return "Order quantity should be greater than 0.";
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion

        #region RaisePropertyChangedEvents
        /// <summary>
        /// Invokes OnReorder when a handler is assigned; with none assigned it does nothing.
        /// </summary>
        private void RaiseRequestedQuantityChanged()
        {
            if (this.OnReorder != null)
            {
                this.OnReorder();
            }
        }

        /// <summary>
        /// These are public delegate fields rather than events. Assigning with = replaces any
        /// earlier handler, and any holder of the object can invoke or clear them.
        /// </summary>
        public Action SelectionChanged;
        public Action RequestedQuantityChanged;
        /// <summary>
        /// Invoked after a change of the order flag has reset the remark and quantity.
        /// </summary>
        public Action OnReorder;
        public Action QuantityValueChanged;
        private bool _isSelected;

        /// <summary>
        /// Returns the member name from a lambda such as x =&gt; x.Remark. Value-type members such
        /// as x =&gt; x.IsDeleted are boxed to object, which wraps the access in a Convert node, so
        /// the UnaryExpression branch unwraps it. A body that is neither form makes the cast or the
        /// member lookup throw.
        /// </summary>
        public static string PropertyName<T>(Expression<Func<T, object>> expression)
        {
            var memberExpression = expression.Body as MemberExpression ?? ((UnaryExpression)expression.Body).Operand as MemberExpression;
            return memberExpression.Member.Name;
        }
        /// <summary>
        /// Invokes SelectionChanged when a handler is assigned.
        /// </summary>
        private void RaiseSelectionChanged()
        {
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged();
            }
        }

        private bool _isAddToPurchaseBasket;
        private string _spareType;
        #endregion

        #region Cleanup
        /// <summary>
        /// Clears the SelectionChanged handler so this view model no longer holds a reference to
        /// its subscriber, then runs the base cleanup. The other Action fields keep their handlers.
        /// </summary>
        public override void Cleanup()
        {
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged = null;
            }

            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Partial hooks called from the setters after a real change. If no other part of the class
        /// implements one, its calls are removed at compile time.
        /// </summary>
        partial void OnReorderQuantityChanged();
        partial void OnRemarkChanged();
        partial void OnQuantityUsedChanged();

        /// <summary>
        /// Written by Validate. The setter raises the notification on every assignment, changed or
        /// not.
        /// </summary>
        public bool IsReorderQuantityValid
        {
            get { return _isReorderQuantityValid; }
            set
            {
                _isReorderQuantityValid = value;
                RaisePropertyChanged(() => IsReorderQuantityValid);
            }
        }

        /// <summary>
        /// Written by Validate alongside IsReorderQuantityValid, and notified the same way on every
        /// assignment.
        /// </summary>
        public bool IsRemarkValid
        {
            get { return _isRemarkValid; }
            set
            {
                _isRemarkValid = value;
                RaisePropertyChanged(() => IsRemarkValid);
            }
        }

        private bool _hasMultipleMappedComponentsValue;

        /// <summary>
        /// Whether the spare is mapped to more than one component.
        /// </summary>
        public bool HasMultipleMappedComponents
        {
            get { return _hasMultipleMappedComponentsValue; }
            // Set keeps this value in a view-model field, so it is neither written to the entity
            // nor passed through AddConditionalIsDirty.
            set { Set(() => HasMultipleMappedComponents, ref _hasMultipleMappedComponentsValue, value); }
        }

        /// <summary>
        /// Whether the spare was added in this session rather than loaded with the work order.
        /// </summary>
        public bool IsFirstTimeAdded
        {
            get { return _isFirstTimeAdded; }
            // Stored outside the entity like HasMultipleMappedComponents, so changing it does not
            // mark the record dirty.
            set { Set(() => IsFirstTimeAdded, ref _isFirstTimeAdded, value); }
        }
    }
}
