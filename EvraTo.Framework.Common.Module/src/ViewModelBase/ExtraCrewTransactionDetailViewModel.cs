/*
 * Wraps one ExtraCrewTransactionDetail line of a pay adjustment for editing, exposing entity
 * fields through setters that write to the entity, mark it dirty only when the value differs, and
 * raise a change notification whenever an entity is present. An owner can pass a callback that
 * runs each time PayScaleNameId actually changes, so it can re-check the line. Validation covers
 * the adjustment name, including the public IsPayScaleItemUnique flag, and the amount.
 * AdjustmentType derives a label from PayScaleNameId and IsDeduction, and Cleanup releases the
 * callbacks and the pay item collection.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.Contracts.Custom.Crew;
    using EvraTo.Contracts.Custom.GrossPayroll;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Transacion detail VIew Model for Pay adjustment
    /// </summary>
    public partial class ExtraCrewTransactionDetailViewModel : BaseEntityWrapper<ExtraCrewTransactionDetail>
    {
        #region Fields

        /// <summary>
        /// Action to call when paysacle item selected
        /// </summary>
        private Action<ExtraCrewTransactionDetailViewModel> _validatePayscaleItemType;
        
        /// <summary>
        /// Action to call on Item selected
        /// </summary>
        public Action OnSelected;

        private string _payScaleItemName;

        private DateTime? _fromDate;

        private ManualAdjustmentResponse _selectedAdjustment;

        private bool _isSelected;

        private string _payScaleItemType;

        private int _serialNumber;

        /// <summary>
        /// The pay item list offered for this line; Cleanup calls its Cleanup before dropping the
        /// reference.
        /// </summary>
        private SpecialisedObservableCollection<PayRollPayScaleItemDetail> _payItems;

        private PayRollPayScaleItemDetail _selectedPayItem;

        #endregion

        #region Property

        /// <summary>
        /// Gets or sets TransactionId
        /// </summary>
        public string TransactionId
        {
            get { return this.Entity != null ? this.Entity.TransactionId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TransactionId, value))
                    {
                        this.Entity.TransactionId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TransactionId);
                }
            }
        }

        /// <summary>
        /// Gets or sets PayScaleNameId
        /// </summary>
        public string PayScaleNameId
        {
            get { return this.Entity != null ? this.Entity.PayScaleNameId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PayScaleNameId, value))
                    {
                        this.Entity.PayScaleNameId = value;
                        this.AddConditionalIsDirty();
                        // Invoked after the entity is updated and dirty-marked but before the
                        // notification, so the owner sees the new id; it does not run when the
                        // same id is set again or when no callback was supplied.
                        _validatePayscaleItemType?.Invoke(this);
                    }
                    this.RaisePropertyChanged(() => this.PayScaleNameId);
                }
            }
        }

        /// <summary>
        /// Gets or sets Value
        /// </summary>
        public decimal? Value
        {
            get { return this.Entity != null ? this.Entity.Value : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Value, value))
                    {
                        this.Entity.Value = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Value);
                }
            }
        }

        /// <summary>
        /// Gets or sets IsDeduction
        /// </summary>
        public bool IsDeduction
        {
            get { return this.Entity != null ? this.Entity.IsDeduction : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsDeduction, value))
                    {
                        this.Entity.IsDeduction = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsDeduction);
                }
            }
        }

        /// <summary>
        /// Gets or sets PayScaleName
        /// </summary>
        public string PayScaleName
        {
            get { return this.Entity != null ? this.Entity.PayScaleName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PayScaleName, value))
                    {
                        this.Entity.PayScaleName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PayScaleName);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets IsMultiTransAllowed
        /// </summary>
        public bool IsMultiTransAllowed
        {
            get { return this.Entity != null ? this.Entity.IsMultiTransAllowed : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsMultiTransAllowed, value))
                    {
                        this.Entity.IsMultiTransAllowed = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsMultiTransAllowed);
                }
            }
        }

        /// <summary>
        /// Gets or sets AdjustmentReason
        /// </summary>
        public string AdjustmentReason
        {
            get { return this.Entity != null ? this.Entity.AdjustmentReason : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AdjustmentReason, value))
                    {
                        this.Entity.AdjustmentReason = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AdjustmentReason);
                }
            }
        }

        /// <summary>
        /// Gets if this adjustment is marked cancelled
        /// </summary>
        public bool IsMarkedCancelled
        {
            get { return this.Entity != null ? this.Entity.IsMarkedCancelled : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsMarkedCancelled, value))
                    {
                        this.Entity.IsMarkedCancelled = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsMarkedCancelled);
                }
            }
        }

        /// <summary>
        /// Read by the PayScaleItemName rule; it starts true, so the duplicate message appears only
        /// once other code sets it to false.
        /// </summary>
        public bool IsPayScaleItemUnique = true;

        #endregion

        #region Constructor
        /// <summary>
        /// Wraps an existing entity; the owner's check runs on this line whenever its pay element
        /// changes.
        /// </summary>
        public ExtraCrewTransactionDetailViewModel(ExtraCrewTransactionDetail entity, INavigationContext context, Action<ExtraCrewTransactionDetailViewModel> validatePayscaleItemType)
            : this(entity, context)
        {
            // Assigned after the chained constructor has run OnInitialised and registered the
            // rules, so property changes made during that setup do not reach the callback.
            _validatePayscaleItemType = validatePayscaleItemType;
        }

        /// <summary>
        /// Only this constructor and the one chaining to it register the name and amount rules; the
        /// other constructors call OnInitialised alone.
        /// </summary>
        public ExtraCrewTransactionDetailViewModel(ExtraCrewTransactionDetail entity, INavigationContext context)
            : base(entity, context)
        {
            this.OnInitialised();
            this.AddValidationRules();
        }

        /// <summary>
        /// Passes false to the base where the context-only constructor below passes true along with
        /// a new ExtraCrewTransactionDetail.
        /// </summary>
        public ExtraCrewTransactionDetailViewModel(ExtraCrewTransactionDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        public ExtraCrewTransactionDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ExtraCrewTransactionDetail(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }
        #endregion

        #region Property

        /// <summary>
        /// Empty while no pay element id is set, whatever IsDeduction holds; otherwise, for
        /// example, PayScaleNameId "A1" with IsDeduction true gives "Deduction", and with false
        /// gives "Earning".
        /// </summary>
        public string AdjustmentType
        {
            get
            {
                return string.IsNullOrWhiteSpace(this.PayScaleNameId) ? string.Empty : this.IsDeduction ? "Deduction" : "Earning";
            }
        }
        #endregion Property

        #region Validation
        private void AddValidationRules()
        {
            AddPropertyValidation(() => this.PayScaleItemName, () =>
            {
                // A blank name (null, empty or whitespace) takes precedence over the duplicate
                // message, so an empty name never reports as already existing.
                return string.IsNullOrWhiteSpace(this.PayScaleItemName) ? "Adjustment cannot be blank." : this.IsPayScaleItemUnique ? null : "Adjustment already exist in list.";
            });

            AddPropertyValidation(() => this.Value, () =>
            {
                // Null is reported as blank; any amount below one, including negatives and
                // fractions such as 0.5, is rejected.
                return this.Value == null ? "Amount cannot be blank." : this.Value < 1 ? "Amount must be equal to or greater than one." : null;
            });
        }
        #endregion

        /// <summary>
        /// Drops the selected adjustment and both callbacks so the wrapper no longer holds the
        /// owner's delegates, cleans up and releases the pay item collection, and only then lets
        /// the base clean up.
        /// </summary>
        public override void Cleanup()
        {
            _selectedAdjustment = null;


            _validatePayscaleItemType = null;

            if (this.OnSelected != null)
            {
                this.OnSelected = null;
            }
            if (_payItems != null)
            {
                _payItems.Cleanup();
                _payItems = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Stored on the wrapper, not the entity, and never marks it dirty; it raises a
        /// notification on every set, even an unchanged one, and is the value the adjustment name
        /// rule checks.
        /// </summary>
        public string PayScaleItemName
        {
            get { return _payScaleItemName; }
            set
            {
                _payScaleItemName = value;
                RaisePropertyChanged(() => PayScaleItemName);
            }
        }
        /// <summary>
        /// Returns default(DateTime?), which is null, when no entity is wrapped; a set with no
        /// entity is ignored.
        /// </summary>
        public DateTime? FromDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.FromDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        public SpecialisedObservableCollection<PayRollPayScaleItemDetail> PayItems
        {
            get { return _payItems; }
            set
            {
                _payItems = value;
                RaisePropertyChanged(() => PayItems);
            }
        }

        /// <summary>
        /// Reads 0 when no entity is wrapped; as with FromDate, a change marks the wrapper dirty
        /// and any set with an entity raises a notification.
        /// </summary>
        public int SerialNumber
        {
            get { return Entity == null ? default(int) : Entity.SerialNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SerialNumber);
                }
            }
        }
    }
}
