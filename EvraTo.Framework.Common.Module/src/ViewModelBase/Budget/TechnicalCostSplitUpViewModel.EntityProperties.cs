/*
 * Binds a TechnicalCostSplitUp budget row to the view, using the same read-through getters and
 * change-only setters as the other wrappers, plus hooks that let a subclass react to particular
 * edits. Description and DescriptionDetails both route to DescriptionChanged, and Size routes to
 * OnPropertyChanged. Remarks routes to OnSaveCancelChanged and BudgetCompletionStatus to
 * BudgetCompletionStatusChanged, each through a private relay. Every hook is called after
 * AddConditionalIsDirty and before the property's own notification. The empty virtual methods at
 * the end are the override points, and OnInitialised runs at the end of the two constructors that
 * give the base an entity.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Budget
{
    public partial class TechnicalCostSplitUpViewModel : BaseEntityWrapper<TechnicalCostSplitUp>
    {
        /// <summary>
        /// With no entity, strings fall back to null, ints to 0 and bools to false, so a bound row
        /// with nothing wrapped shows empty values rather than throwing.
        /// </summary>
        public string ChartTemplateId
        {
            get { return Entity != null ? Entity.ChartTemplateId : null; }
            set
            {
                if (Entity != null)
                {
                    // Ordinal string comparison decides whether anything happens beyond the
                    // notification, so a case-only change such as "abc" to "ABC" is treated as a
                    // real edit.
                    if (!Equals(Entity.ChartTemplateId, value))
                    {
                        Entity.ChartTemplateId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChartTemplateId);
                }
            }
        }
        public string CostSplitUpId
        {
            get { return Entity != null ? Entity.CostSplitUpId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CostSplitUpId, value))
                    {
                        Entity.CostSplitUpId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CostSplitUpId);
                }
            }
        }
        public string AccountCode
        {
            get { return Entity != null ? Entity.AccountCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }
        public string Description
        {
            get { return Entity != null ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    // Only a real change reaches the hook, so retyping the same description does
                    // not call DescriptionChanged.
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;

                        AddConditionalIsDirty();
                        // Runs after Entity.Description is updated and the dirty call made, but
                        // before listeners hear of Description, so an override reads the new value
                        // first.
                        OnDescriptionChanged();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }
        public string DescriptionDetails
        {
            get { return Entity != null ? Entity.DescriptionDetails : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DescriptionDetails, value))
                    {
                        Entity.DescriptionDetails = value;

                        AddConditionalIsDirty();
                        // Shares the Description hook, so an override of DescriptionChanged cannot
                        // tell which of the two fields changed without checking them itself.
                        OnDescriptionChanged();
                    }

                    RaisePropertyChanged(() => DescriptionDetails);
                }
            }
        }
        public int Year
        {
            // Returns 0 both for a missing entity and for a row whose Year is 0.
            get { return Entity != null ? Entity.Year : 0; }
            set
            {
                if (Entity != null)
                {
                    // The int values are boxed and compared by value, so setting 2 over 2 is no
                    // change and skips the dirty call.
                    if (!Equals(Entity.Year, value))
                    {
                        Entity.Year = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Year);
                }
            }
        }
        public string Quantity
        {
            get { return Entity != null ? Entity.Quantity : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Quantity, value))
                    {
                        Entity.Quantity = value;

                        AddConditionalIsDirty();
                        // Only a change of the Quantity string reaches OnQuantityChanged; because
                        // it is compared as text, "1" and "01" count as different.
                        OnQuantityChanged();
                    }

                    RaisePropertyChanged(() => Quantity);
                }
            }
        }
        public string Size
        {
            get { return Entity != null ? Entity.Size : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Size, value))
                    {
                        Entity.Size = value;

                        AddConditionalIsDirty();
                        // Size edits go to the general OnPropertyChanged hook, so an override of
                        // that hook runs on every real change to Size.
                        OnSizeChanged();
                    }

                    RaisePropertyChanged(() => Size);
                }
            }
        }
        public string Remarks
        {
            get { return Entity != null ? Entity.Remarks : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;

                        AddConditionalIsDirty();
                        // Remarks is the only field wired to the public OnSaveCancelChanged, so
                        // any override of it runs on each real change to Remarks.
                        OnRemarksChanged();
                    }

                    RaisePropertyChanged(() => Remarks);
                }
            }
        }
        /// <summary>
        /// IsPosting, IsSplitUp, IsNewlyAdded and IsDeleted are plain flags: setting one marks the
        /// wrapper dirty and notifies, but calls no hook.
        /// </summary>
        public bool IsPosting
        {
            get { return Entity != null ? Entity.IsPosting : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPosting, value))
                    {
                        Entity.IsPosting = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsPosting);
                }
            }
        }
        public string ParentChartTemplateId
        {
            get { return Entity != null ? Entity.ParentChartTemplateId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentChartTemplateId, value))
                    {
                        Entity.ParentChartTemplateId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParentChartTemplateId);
                }
            }
        }
        public bool IsSplitUp
        {
            get { return Entity != null ? Entity.IsSplitUp : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsSplitUp, value))
                    {
                        Entity.IsSplitUp = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsSplitUp);
                }
            }
        }
        public bool IsNewlyAdded
        {
            get { return Entity != null ? Entity.IsNewlyAdded : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsNewlyAdded, value))
                    {
                        Entity.IsNewlyAdded = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsNewlyAdded);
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
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public string BudgetSummaryAccountCode
        {
            get { return Entity != null ? Entity.BudgetSummaryAccountCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetSummaryAccountCode, value))
                    {
                        Entity.BudgetSummaryAccountCode = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetSummaryAccountCode);
                }
            }
        }
        public string BudgetSummaryId
        {
            get { return Entity != null ? Entity.BudgetSummaryId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetSummaryId, value))
                    {
                        Entity.BudgetSummaryId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetSummaryId);
                }
            }
        }
        /// <summary>
        /// A SortOrder change only calls AddConditionalIsDirty and notifies; nothing in this class
        /// reorders other rows.
        /// </summary>
        public int SortOrder
        {
            get { return Entity != null ? Entity.SortOrder : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SortOrder, value))
                    {
                        Entity.SortOrder = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SortOrder);
                }
            }
        }
        public BudgetCompletionStatus BudgetCompletionStatus
        {
            // default(BudgetCompletionStatus) is the enum's zero value, returned when no entity is
            // wrapped.
            get { return Entity != null ? Entity.BudgetCompletionStatus : default(BudgetCompletionStatus); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetCompletionStatus, value))
                    {
                        Entity.BudgetCompletionStatus = value;

                        AddConditionalIsDirty();
                        // Called before the BudgetCompletionStatus notification, so an override
                        // sees the new status on Entity before listeners are told.
                        OnBudgetCompletionStatusChanged();
                    }

                    RaisePropertyChanged(() => BudgetCompletionStatus);
                }
            }
        }
        /// <summary>
        /// Forwards true for isStartMarkingDirty to the overload that also runs OnInitialised.
        /// </summary>
        public TechnicalCostSplitUpViewModel(TechnicalCostSplitUp entity, INavigationContext context) : this(entity, context, true)
        { 
        }

        /// <summary>
        /// Passes false as the third base argument for a supplied entity, where the create-new
        /// constructor passes true.
        /// </summary>
        public TechnicalCostSplitUpViewModel(TechnicalCostSplitUp entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base has taken the entity, so initialisation can read the wrapped
            // row's fields.
            OnInitialised();
        }

        public TechnicalCostSplitUpViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Creates a new TechnicalCostSplitUp for the base instead of taking one, then runs
        /// OnInitialised in the same way as the wrapping constructor.
        /// </summary>
        public TechnicalCostSplitUpViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new TechnicalCostSplitUp(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Does not run OnInitialised, so any setup done there is absent from instances built this
        /// way.
        /// </summary>
        public TechnicalCostSplitUpViewModel()
        {
        }

        /// <summary>
        /// The private relays let setters call fixed names while the virtual methods below decide
        /// what happens; because Description and DescriptionDetails share this relay, both end in
        /// the same override.
        /// </summary>
        private void OnDescriptionChanged()
        {
            DescriptionChanged();
        }
        private void OnSizeChanged()
        {
            OnPropertyChanged();
        }
        private void OnPreviousBudgetCostChanged()
        {
            OnPropertyChanged();
        }
        /// <summary>
        /// Relays to a public virtual method, whereas the other hooks are protected, so
        /// OnSaveCancelChanged can also be called from outside the class.
        /// </summary>
        private void OnRemarksChanged()
        {
            OnSaveCancelChanged();
        }
        private void OnActualsAmountChanged()
        {
            OnPropertyChanged();
        }
        private void OnBudgetCompletionStatusChanged()
        {
            BudgetCompletionStatusChanged();
        }

        /// <summary>
        /// Empty by default, so unless a subclass overrides it, a Remarks change only marks the
        /// wrapper dirty and notifies.
        /// </summary>
        public virtual void OnSaveCancelChanged()
        {
        }
        /// <summary>
        /// Empty here; an override applies to every relay that calls it, including the one for
        /// Size.
        /// </summary>
        protected virtual void OnPropertyChanged()
        {
        }
        /// <summary>
        /// Override point shared by Description and DescriptionDetails, reached only when one of
        /// them really changes.
        /// </summary>
        protected virtual void DescriptionChanged()
        {
        }
        /// <summary>
        /// Empty unless overridden, and reached only through a real change of
        /// BudgetCompletionStatus.
        /// </summary>
        protected virtual void BudgetCompletionStatusChanged()
        {
        }
    }
}
