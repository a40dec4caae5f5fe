using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Budget
{
    /// <summary>
    /// Editable wrapper for one technical cost split-up line. All setters follow one rule. When
    /// Entity is null they do nothing. The entity field is written, and dirty marking is requested,
    /// only when the new value differs from the stored one. The property's own notification is
    /// raised either way, so a binding that pushes back the same value is still refreshed.
    /// </summary>
    public class TechnicalCostSplitUpViewModel : BaseEntityWrapper<TechnicalCostSplitUp>
    {
        public string ChartTemplateId
        {
            // Without an entity, getters fall back to null, 0, false or the enum default, so
            // bindings read a value instead of failing.
            get { return Entity != null ? Entity.ChartTemplateId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChartTemplateId, value))
                    {
                        Entity.ChartTemplateId = value;

                        AddConditionalIsDirty();
                    }

                    // This sits outside the equality check, so it fires on every assignment,
                    // including a repeated one.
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
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;

                        AddConditionalIsDirty();
                        // This runs after the entity is updated and dirty marking is requested, so
                        // an override of DescriptionChanged sees the new text. DescriptionDetails
                        // calls the same hook.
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
                        OnDescriptionChanged();
                    }

                    RaisePropertyChanged(() => DescriptionDetails);
                }
            }
        }
        public decimal OperationalCost
        {
            get { return Entity != null ? Entity.OperationalCost : 0; }
            set
            {
                if (Entity != null)
                {
                    // Boxed decimals compare by value. Replacing 1.0 with 1.00 is therefore not a
                    // change and does not mark the line dirty.
                    if (!Equals(Entity.OperationalCost, value))
                    {
                        Entity.OperationalCost = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OperationalCost);
                }
            }
        }
        public int Year
        {
            get { return Entity != null ? Entity.Year : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Year, value))
                    {
                        Entity.Year = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Year);
                }
            }
        }
        public decimal Cost
        {
            get { return Entity != null ? Entity.Cost : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Cost, value))
                    {
                        Entity.Cost = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Cost);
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
                        // A real Quantity change also raises UnitCost, then calls
                        // OnPropertyChanged. Quantity's own notification comes last.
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
                        OnSizeChanged();
                    }

                    RaisePropertyChanged(() => Size);
                }
            }
        }
        public decimal UnitCost
        {
            get { return Entity != null ? Entity.UnitCost : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnitCost, value))
                    {
                        Entity.UnitCost = value;

                        AddConditionalIsDirty();
                        // This mirrors Quantity: a UnitCost change also raises Quantity, so a view
                        // that reads both fields together is refreshed from either edit.
                        OnUnitCostChanged();
                    }

                    RaisePropertyChanged(() => UnitCost);
                }
            }
        }
        public decimal PreviousBudgetCost
        {
            get { return Entity != null ? Entity.PreviousBudgetCost : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PreviousBudgetCost, value))
                    {
                        Entity.PreviousBudgetCost = value;

                        AddConditionalIsDirty();
                        OnPreviousBudgetCostChanged();
                    }

                    RaisePropertyChanged(() => PreviousBudgetCost);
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
                        // Remarks changes go to OnSaveCancelChanged, not OnPropertyChanged.
                        OnRemarksChanged();
                    }

                    RaisePropertyChanged(() => Remarks);
                }
            }
        }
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
        public double TemplateLevel
        {
            get { return Entity != null ? Entity.TemplateLevel : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TemplateLevel, value))
                    {
                        Entity.TemplateLevel = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TemplateLevel);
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
        public decimal BudgetSummaryCost
        {
            get { return Entity != null ? Entity.BudgetSummaryCost : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetSummaryCost, value))
                    {
                        Entity.BudgetSummaryCost = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetSummaryCost);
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
        public decimal ActualsAmount
        {
            get { return Entity != null ? Entity.ActualsAmount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActualsAmount, value))
                    {
                        Entity.ActualsAmount = value;

                        AddConditionalIsDirty();
                        OnActualsAmountChanged();
                    }

                    RaisePropertyChanged(() => ActualsAmount);
                }
            }
        }
        public BudgetCompletionStatus BudgetCompletionStatus
        {
            // With no entity, this reports the enum's default member.
            get { return Entity != null ? Entity.BudgetCompletionStatus : default(BudgetCompletionStatus); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetCompletionStatus, value))
                    {
                        Entity.BudgetCompletionStatus = value;

                        AddConditionalIsDirty();
                        // This hook runs only when the status value actually changes, never on a
                        // repeated assignment.
                        OnBudgetCompletionStatusChanged();
                    }

                    RaisePropertyChanged(() => BudgetCompletionStatus);
                }
            }
        }
        /// <summary>
        /// This overload starts marking dirty straight away.
        /// </summary>
        public TechnicalCostSplitUpViewModel(TechnicalCostSplitUp entity, INavigationContext context) : this(entity, context, true)
        { 
        }

        /// <summary>
        /// The third base argument is false because the caller supplies the entity. The
        /// constructors that create a new entity pass true.
        /// </summary>
        public TechnicalCostSplitUpViewModel(TechnicalCostSplitUp entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // This must follow the base constructor, which sets Entity, so that normalisation has
            // something to act on.
            OnInitialised();
        }

        public TechnicalCostSplitUpViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// This constructor wraps a freshly created entity and still normalises it through
        /// OnInitialised.
        /// </summary>
        public TechnicalCostSplitUpViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new TechnicalCostSplitUp(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Only the base parameterless constructor runs here. OnInitialised is skipped, so no
        /// normalisation happens. If no entity is wrapped, every getter returns its fallback and
        /// every setter is a no-op.
        /// </summary>
        public TechnicalCostSplitUpViewModel()
        {
        }

        private void OnInitialised()
        {
            // Whitespace-only details, for example "   ", are stored as null.
            if (Entity != null && string.IsNullOrWhiteSpace(Entity.DescriptionDetails))
            {
                // This writes Entity directly instead of going through the property. That way
                // construction does not mark the line dirty, call DescriptionChanged or raise
                // notifications.
                Entity.DescriptionDetails = null;
            }
        }

        private void OnDescriptionChanged()
        {
            DescriptionChanged();
        }

        private void OnQuantityChanged()
        {
            RaisePropertyChanged(() => UnitCost);
            OnPropertyChanged();
        }
        private void OnSizeChanged()
        {
            OnPropertyChanged();
        }
        private void OnUnitCostChanged()
        {
            RaisePropertyChanged(() => Quantity);
            OnPropertyChanged();
        }
        private void OnPreviousBudgetCostChanged()
        {
            OnPropertyChanged();
        }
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
        /// This is called only after a real Remarks change. It is public, unlike the other hooks.
        /// </summary>
        public virtual void OnSaveCancelChanged()
        {
        }
        /// <summary>
        /// This is called only after a real change of Quantity, Size, UnitCost, PreviousBudgetCost
        /// or ActualsAmount. Cost, OperationalCost and the other fields never reach it.
        /// </summary>
        protected virtual void OnPropertyChanged()
        {
        }
        /// <summary>
        /// This is called after a real change of Description or DescriptionDetails.
        /// </summary>
        protected virtual void DescriptionChanged()
        {
        }
        protected virtual void BudgetCompletionStatusChanged()
        {
        }
    }
}
