/*
 * Wraps an early-payment discount detail entity for editing and passes each stored property
 * through to the wrapped Entity. Days and Discount are mirrored by the nullable DiscountDays and
 * DiscountRate, which carry the validation rules. Construction copies the entity values into the
 * mirrors, then registers rules that reject null or zero. Setting either mirror writes a non-null
 * value back to the entity property and, when IsMarkDirty holds, marks the wrapper dirty.
 * OfficesAppliedTo is computed text that only raises a change notification when UpdateCount is
 * called.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CompanyEarlyPaymentDiscountDetailViewModel : BaseEntityWrapper<CompanyEarlyPaymentDiscountDetail>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CompanyEarlyPaymentDiscountDetailViewModel(CompanyEarlyPaymentDiscountDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CompanyEarlyPaymentDiscountDetailViewModel(CompanyEarlyPaymentDiscountDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor, so Entity is already set when its Days and Discount
            // are copied into the validated mirrors.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CompanyEarlyPaymentDiscountDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        #region Public Properties
        /// <summary>
        /// Stored properties share one pattern. With no Entity the setter does nothing. Otherwise
        /// dirty marking happens only on an actual change, and the change notification is raised on
        /// every assignment.
        /// </summary>
        public string PddId
        {
            get { return Entity != null ? Entity.PddId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PddId, value))
                    {
                        Entity.PddId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PddId);
                }
            }
        }

        public string CmpId
        {
            get { return Entity != null ? Entity.CmpId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CmpId, value))
                    {
                        Entity.CmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmpId);
                }
            }
        }

        public int Days
        {
            get { return Entity != null ? Entity.Days : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Days, value))
                    {
                        Entity.Days = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Days);
                }
            }
        }

        public decimal Discount
        {
            get { return Entity != null ? Entity.Discount : 0m; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Discount, value))
                    {
                        Entity.Discount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Discount);
                }
            }
        }

        public bool IsForAllOffice
        {
            get { return Entity != null ? Entity.IsForAllOffice : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsForAllOffice, value))
                    {
                        Entity.IsForAllOffice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsForAllOffice);
                }
            }
        }

        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public string AccountingCompanyId
        {
            get { return Entity != null ? Entity.AccountingCompanyId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        public string OfficesAppliedTo
        {
            get
            {
                // With IsForAllOffice true this gives "All Office(s)". Otherwise three applicable
                // office ids give "3 Office(s)", and a null list or null Entity gives "0
                // Office(s)".
                return IsForAllOffice ? string.Format("{0} Office(s)", "All") : string.Format("{0} Office(s)", Entity?.ApplicableOfficeIds != null ? Entity.ApplicableOfficeIds.Count : 0);
            }
        }

        #endregion

        #region Private Variables

        /// <summary>
        /// Nullable mirrors of Days and Discount. They can hold an empty input for validation to
        /// flag while the entity keeps its last value.
        /// </summary>
        private int? _discountDays;
        private decimal? _discountRate;

        #endregion

        #region Constructors
        /// <summary>
        /// Path for a new entity: it wraps a freshly created entity and passes true where the
        /// existing-entity constructor passes false. isStartMarkingDirty is forwarded unchanged.
        /// </summary>
        public CompanyEarlyPaymentDiscountDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CompanyEarlyPaymentDiscountDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        #endregion

        #region Public Methods
        public void UpdateCount()
        {
            // OfficesAppliedTo has no backing field or setter, so this is its only change
            // notification in the class. Call it after ApplicableOfficeIds changes so bound text
            // refreshes.
            RaisePropertyChanged(() => OfficesAppliedTo);
        }
        #endregion

        #region Private Methods

        //To initialize the control
        void OnInitialised()
        {
            // Assigning the mirrors runs their change handlers. These write the same values back
            // to Days and Discount, which is no entity change and so no conditional dirty marking,
            // and they call AddIsDirty if IsMarkDirty is already true at this point.
            DiscountDays = Days;
            DiscountRate = Discount;
            // Rules are added after the mirrors are seeded, so the seeding happens before any rule
            // exists.
            AddvalidationRules();
        }

        // To add validation rules
        void AddvalidationRules()
        {
            AddPropertyValidation(() => DiscountDays, () =>
            {
                // Null or 0 fails with the message, and any other value passes, a negative one
                // included. For example 0 gives "Days is missing." and 15 gives null.
                if (!DiscountDays.HasValue || (DiscountDays.HasValue && DiscountDays.Value == 0))
                {
                    return "Days is missing.";
                }
                return null;
            });

            AddPropertyValidation(() => DiscountRate, () =>
            {
                // Same rule for the rate: null or 0m fails, while 2.5 passes.
                if (!DiscountRate.HasValue || (DiscountRate.HasValue && DiscountRate.Value == 0))
                {
                    return "Discount is missing.";
                }
                return null;
            });
        }

        // To handle discount days change event
        #region Events
        void OnDiscountDaysChanged()
        {
            // A null mirror leaves Days at its previous value. Clearing a value of 30 keeps Days
            // at 30 while the rule reports the field as missing.
            if (DiscountDays.HasValue)
            {
                Days = DiscountDays.Value;
            }

            // Runs on every assignment, even when Days was unchanged, so with IsMarkDirty set,
            // reassigning the same value still calls AddIsDirty.
            if (IsMarkDirty)
            {
                AddIsDirty();
            }
        }
        
        // To handle discount rate change event
        void OnDiscountRateChanged()
        {
            if (DiscountRate.HasValue)
            {
                Discount = DiscountRate.Value;
            }

            if (IsMarkDirty)
            {
                AddIsDirty();
            }
        }
        #endregion

        #endregion

        public int? DiscountDays
        {
            get { return _discountDays; }
            set
            {
                // There is no equality check here. Every assignment raises the notification and
                // runs OnDiscountDaysChanged, which is what pushes the value into Days.
                _discountDays = value;
                RaisePropertyChanged(() => DiscountDays);
                OnDiscountDaysChanged();
            }
        }

        public decimal? DiscountRate
        {
            get { return _discountRate; }
            set
            {
                // Same flow as DiscountDays: OnDiscountRateChanged pushes non-null rates into
                // Discount.
                _discountRate = value;
                RaisePropertyChanged(() => DiscountRate);
                OnDiscountRateChanged();
            }
        }
    }
}
