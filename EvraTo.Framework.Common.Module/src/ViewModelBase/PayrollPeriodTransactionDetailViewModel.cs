/*
 * Presents one PayrollPeriodTransactionDetail line to bindings: each edited field is written to
 * the wrapped Entity, marked dirty through the base and announced with PropertyChanged. A change
 * to PayScaleNameId also passes this view model to an optional callback supplied by its owner.
 * PayScaleItemName and IsPayScaleItemUnique live only in the view model and feed the validation
 * rules, which only the entity-and-context constructor registers; the callback constructor chains
 * to it, while the two isStartMarkingDirty constructors skip them. Cleanup clears the callbacks
 * and selected adjustment before the base cleanup.
 */
using System;
using System.Linq.Expressions;

using GalaSoft.MvvmLight;

using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PayrollPeriodTransactionDetailViewModel : BaseEntityWrapper<PayrollPeriodTransactionDetail>
    {
        #region Properties
        /// <summary>
        /// Wraps one manual earning or deduction line for a pay period; every setter does nothing
        /// while Entity is null.
        /// </summary>
        public string TransactionId
        {
            get
            {
                // Null without an entity; the getters below default the same way, with false for
                // the flags and null for the nullable amount and date.
                return ((this.Entity != null) ? this.Entity.TransactionId : default(string));
            }
            set
            {
                if ((this.Entity != null))
                {
                    // Ordinal, case-sensitive string comparison: changing "A1" to "a1" counts as a
                    // change and marks the line dirty.
                    if ((Equals(this.Entity.TransactionId, value) == false))
                    {
                        this.Entity.TransactionId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TransactionId);
                }
            }
        }

        public string AllotmentId
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.AllotmentId : default(string));
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.AllotmentId, value) == false))
                    {
                        this.Entity.AllotmentId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AllotmentId);
                }
            }
        }

        public string PeriodTransactionHeaderId
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.PeriodTransactionHeaderId : default(string));
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.PeriodTransactionHeaderId, value) == false))
                    {
                        this.Entity.PeriodTransactionHeaderId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PeriodTransactionHeaderId);
                }
            }
        }

        public string PayScaleNameId
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.PayScaleNameId : default(string));
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.PayScaleNameId, value) == false))
                    {
                        this.Entity.PayScaleNameId = value;
                        this.AddConditionalIsDirty();
                        // Runs only when the id actually changes, after the new value is stored
                        // and the line marked dirty, so the callback reads the updated
                        // PayScaleNameId; it also runs before PropertyChanged, so bindings hear of
                        // the change only after the callback returns. With no callback supplied
                        // the null-conditional skips the call.
                        _validatePayscaleItemType?.Invoke(this);
                    }
                    this.RaisePropertyChanged(() => this.PayScaleNameId);
                }
            }
        }

        public string PalId
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.PalId : default(string));
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.PalId, value) == false))
                    {
                        this.Entity.PalId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PalId);
                }
            }
        }

        public string ClientId
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.ClientId : default(string));
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.ClientId, value) == false))
                    {
                        this.Entity.ClientId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ClientId);
                }
            }
        }

        /// <summary>
        /// Null and zero are kept apart here: the validation rule reports a blank amount for null
        /// and a separate message for zero.
        /// </summary>
        public Nullable<decimal> Value
        {
            get
            {
                // A missing entity and a null stored amount both read as null here, so the amount
                // rule reports the blank message in either case.
                return ((this.Entity != null) ? this.Entity.Value : default(Nullable<decimal>));
            }
            set
            {
                if ((this.Entity != null))
                {
                    // Equals on nullable decimals compares by value, so 5.0 and 5.00 count as
                    // equal and do not mark the line dirty.
                    if ((Equals(this.Entity.Value, value) == false))
                    {
                        this.Entity.Value = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Value);
                }
            }
        }

        /// <summary>
        /// Decides whether AdjustmentType reads Deduction or Earning once a pay scale is chosen.
        /// </summary>
        public bool IsDeduction
        {
            get
            {
                // False without an entity, though AdjustmentType then reads empty anyway because
                // PayScaleNameId is also null.
                return ((this.Entity != null) ? this.Entity.IsDeduction : false);
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.IsDeduction, value) == false))
                    {
                        this.Entity.IsDeduction = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsDeduction);
                }
            }
        }

        public string PayId
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.PayId : default(string));
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.PayId, value) == false))
                    {
                        this.Entity.PayId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PayId);
                }
            }
        }

        public string PayScaleName
        {
            get
            {
                // Stored on the entity and separate from the view-only PayScaleItemName that the
                // name rule checks, so filling this one does not clear the blank-name message.
                return ((this.Entity != null) ? this.Entity.PayScaleName : default(string));
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.PayScaleName, value) == false))
                    {
                        this.Entity.PayScaleName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PayScaleName);
                }
            }
        }

        /// <summary>
        /// Backing value for PayScaleItemName, held only here and never copied to the entity, so
        /// editing it neither changes the stored record nor marks it dirty.
        /// </summary>
        private string _payScaleItemName;

        /// <summary>
        /// Nothing in this class reads this flag; the name rule consults only IsPayScaleItemUnique,
        /// whatever value this holds.
        /// </summary>
        public bool IsMultiTransAllowed
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.IsMultiTransAllowed : false);
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.IsMultiTransAllowed, value) == false))
                    {
                        this.Entity.IsMultiTransAllowed = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsMultiTransAllowed);
                }
            }
        }

        public string AdjustmentReason
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.AdjustmentReason : default(string));
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.AdjustmentReason, value) == false))
                    {
                        this.Entity.AdjustmentReason = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AdjustmentReason);
                }
            }
        }

        /// <summary>
        /// Only stored and notified here; neither validation rule reads it, so a line marked
        /// cancelled is still checked for its name and amount.
        /// </summary>
        public bool IsMarkedCancelled
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.IsMarkedCancelled : false);
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.IsMarkedCancelled, value) == false))
                    {
                        this.Entity.IsMarkedCancelled = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsMarkedCancelled);
                }
            }
        }

        public string PayrollPeriodHeaderId
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.PayrollPeriodHeaderId : default(string));
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.PayrollPeriodHeaderId, value) == false))
                    {
                        this.Entity.PayrollPeriodHeaderId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PayrollPeriodHeaderId);
                }
            }
        }

        public string PRLPeriodAccumulatorId
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.PRLPeriodAccumulatorId : default(string));
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.PRLPeriodAccumulatorId, value) == false))
                    {
                        this.Entity.PRLPeriodAccumulatorId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PRLPeriodAccumulatorId);
                }
            }
        }

        public string FundRequestId
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.FundRequestId : default(string));
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.FundRequestId, value) == false))
                    {
                        this.Entity.FundRequestId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FundRequestId);
                }
            }
        }

        public string CrewId
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.CrewId : default(string));
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.CrewId, value) == false))
                    {
                        this.Entity.CrewId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewId);
                }
            }
        }

        public string CrewFirstName
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.CrewFirstName : default(string));
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.CrewFirstName, value) == false))
                    {
                        this.Entity.CrewFirstName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewFirstName);
                }
            }
        }

        public string CrewMiddleName
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.CrewMiddleName : default(string));
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.CrewMiddleName, value) == false))
                    {
                        this.Entity.CrewMiddleName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewMiddleName);
                }
            }
        }

        /// <summary>
        /// CrewFirstName, CrewMiddleName and CrewLastName are only stored and notified here; no
        /// property in this class combines them into a full name.
        /// </summary>
        public string CrewLastName
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.CrewLastName : default(string));
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.CrewLastName, value) == false))
                    {
                        this.Entity.CrewLastName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewLastName);
                }
            }
        }

        public string CurId
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.CurId : default(string));
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.CurId, value) == false))
                    {
                        this.Entity.CurId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CurId);
                }
            }
        }

        private DateTime? _fromDate;

        public bool IsInvoiceCreated
        {
            get
            {
                return ((this.Entity != null) ? this.Entity.IsInvoiceCreated : false);
            }
            set
            {
                if ((this.Entity != null))
                {
                    if ((Equals(this.Entity.IsInvoiceCreated, value) == false))
                    {
                        this.Entity.IsInvoiceCreated = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsInvoiceCreated);
                }
            }
        }

        /// <summary>
        /// A public field with no change notification; whoever runs the duplicate check must set it
        /// before validation is read, otherwise the uniqueness message is not shown. It starts
        /// true, so a new line is treated as unique.
        /// </summary>
        public bool IsPayScaleItemUnique = true;

        private ManualAdjustmentResponse _selectedAdjustment;
        /// <summary>
        /// Owner callback set only by the constructor that takes it; every other constructor leaves
        /// it null, so on those lines a PayScaleNameId change reaches no owner.
        /// </summary>
        private Action<PayrollPeriodTransactionDetailViewModel> _validatePayscaleItemType;
        private bool _isSelected;

        /// <summary>
        /// Callback for selection; it is cleared in Cleanup so the view model no longer holds a
        /// reference to the subscriber.
        /// </summary>
        public Action OnSelected;

        private string _payScaleItemType;
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Wraps an existing entity; the owner's check runs on this line whenever its pay element
        /// changes.
        /// </summary>
        public PayrollPeriodTransactionDetailViewModel(PayrollPeriodTransactionDetail entity, INavigationContext context, Action<PayrollPeriodTransactionDetailViewModel> validatePayscaleItemType)
            : this(entity, context)
        {
            // Assigned only after the chained constructor has finished OnInitialised and
            // AddValidationRules, so nothing done during those steps can invoke the callback.
            _validatePayscaleItemType = validatePayscaleItemType;
        }

        public PayrollPeriodTransactionDetailViewModel(PayrollPeriodTransactionDetail entity, INavigationContext context)
            : base(entity, context)
        {
            // OnInitialised runs before the rules are added, so anything it sets on this line is
            // in place when validation is registered.
            OnInitialised();
            // Called only from this constructor; the callback constructor gets the rules through
            // the chain, but the two isStartMarkingDirty constructors never register them.
            AddValidationRules();
        }

        /// <summary>
        /// Wraps an existing entity passed in by the caller; the base receives false here, whereas
        /// the other constructor passes true along with a new entity.
        /// </summary>
        public PayrollPeriodTransactionDetailViewModel(PayrollPeriodTransactionDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            // No AddValidationRules call follows, so lines built this way carry neither the item
            // name rule nor the amount rule.
            OnInitialised();
        }

        /// <summary>
        /// Creates a new blank line; with a null Value and no item name, validation starts in error
        /// until both are filled in.
        /// </summary>
        public PayrollPeriodTransactionDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PayrollPeriodTransactionDetail(), context, true, isStartMarkingDirty)
        {
            // Like the constructor above, this one does not call AddValidationRules.
            OnInitialised();
        }
        #endregion Constructors


        /// <summary>
        /// Empty until a pay scale id is set, so a line without a pay scale shows no type even when
        /// IsDeduction is true.
        /// </summary>
        public string AdjustmentType
        {
            // Derived only from PayScaleNameId and IsDeduction, with no change notification of its
            // own, so the view shows the new text only after something else refreshes it.
            get { return (string.IsNullOrWhiteSpace(PayScaleNameId) ? string.Empty : (IsDeduction? "Deduction" : "Earning")); }
        }
        /// <summary>
        /// Each rule pairs a property expression with a function returning an error message, or
        /// null when valid; the lambdas read the current values each time they are invoked, not the
        /// values present at registration.
        /// </summary>
        private void AddValidationRules()
        {
            // E.g. name "Bonus" with IsPayScaleItemUnique false gives the already-exists message,
            // "Bonus" with the flag true passes, and "  " gives the blank message whatever the
            // flag holds.
            AddPropertyValidation(() => PayScaleItemName,
              () =>
              {
                  // The blank check runs first, so an empty name never shows the duplicate
                  // message.
                  return string.IsNullOrWhiteSpace(PayScaleItemName) ? "Adjustment cannot be blank." :
                        (!IsPayScaleItemUnique) ? "Adjustment already exist in list." : null
                       ;
              }
            );

            // Examples: null gives the blank message, 0 and 0.5 give the minimum message, 1 and
            // 250.75 pass, and negative amounts such as -10 also fail the minimum.
            AddPropertyValidation(() => Value,
              () =>
              {
                  // A null amount and an amount below one get separate messages.
                  return Value == null ? "Amount cannot be blank." :
                      Value < 1 ? "Amount must be equal to or greater than one."
                       : null;
              }
            );
        }

        /// <summary>
        /// Drops callbacks and the selected adjustment before the base cleanup so the view model
        /// keeps no references to other objects.
        /// </summary>
        public override void Cleanup()
        {
            // Cleared before base.Cleanup so no reference to the selected response outlives this
            // call.
            _selectedAdjustment = null;
            // After this, PayScaleNameId changes still write to the entity and mark it dirty but
            // no longer reach the owner.
            _validatePayscaleItemType = null;
            if (this.OnSelected != null)
            {
                OnSelected = null;
            }

            // The base cleanup runs last, after this class's own references are gone.
            base.Cleanup();
        }

        /// <summary>
        /// Unlike the entity-backed properties, this setter has no entity guard or equality check:
        /// it raises PropertyChanged on every assignment, works while Entity is null and never
        /// marks the line dirty.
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
        /// Follows the same guarded write-through pattern as the other entity-backed properties,
        /// reading and writing the entity's FromDate directly.
        /// </summary>
        public DateTime? FromDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.FromDate; }
            set
            {
                if (Entity != null)
                {
                    // Nullable DateTime equality: null to a date, or one date to another, marks
                    // the line dirty, while null to null does not.
                    if (!Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }
    }
}
