/*
 * Presents one CopiedPostedBudgetDetail record to bindable UI code by wrapping it in
 * BaseEntityWrapper and passing each property through to the wrapped Entity. A setter writes to
 * the entity only when the incoming value differs, and only then flags the wrapper through
 * AddConditionalIsDirty; it raises a change notification for the property whenever an entity is
 * present. Without an entity, getters return null, false, zero or decimal.Zero and setters do
 * nothing. Each instance can hold a collection of instances of this same class, so rows can be
 * nested. Cleanup tears down that collection and the selection callback before handing over to the
 * base class.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.Custom.Budget;
    using EvraTo.Framework.Common.ViewModel;

    public partial class CopiedPostedBudgetDetailViewModel : BaseEntityWrapper<CopiedPostedBudgetDetail>
    {
        /// <summary>
        /// Public delegate field rather than an event, so any holder can overwrite or invoke it
        /// directly; Cleanup sets it to null so this instance stops referencing the handler and its
        /// target.
        /// </summary>
        public Action<CopiedPostedBudgetDetailViewModel> OnIsSelectionChanged;

        /// <summary>
        /// Backing store for ChildBaseCopiedPostedBudgetDetail; its items are instances of this
        /// same class, which is what lets rows nest.
        /// </summary>
        private SpecialisedObservableCollection<CopiedPostedBudgetDetailViewModel> _childBaseCopiedPostedBudgetDetail;

        /// <summary>
        /// These variance, low, high, average and median figures live on the view model rather than
        /// on Entity; none of the entity-backed properties below reads or writes them, and none of
        /// them feeds AddConditionalIsDirty.
        /// </summary>
        private decimal _budgetActualvarianceAmount;

        private decimal _actualBudgetvarianceAmount;

        private bool _hasChildren;

        private bool _isTechnical;

        private bool _isSelected;

        private bool _isChildUnselected;

        private decimal _actualLowAmount;

        private decimal _budgetLowAmount;

        private decimal _actualHighAmount;

        private decimal _budgetHighAmount;

        private decimal _actualAverageAmount;

        private decimal _budgetAverageAmount;

        private decimal _actualMedianAmount;

        private decimal _budgetMedianAmount;

        /// <summary>
        /// Pattern shared by every entity-backed property: with no Entity the getter yields null or
        /// a default and the setter is ignored without raising any notification.
        /// </summary>
        public string TemplateID
        {
            get
            {
                return Entity?.TemplateID;
            }
            set
            {
                if (Entity != null)
                {
                    // A real change is written and reported to AddConditionalIsDirty, so assigning
                    // the value already stored leaves the dirty state untouched.
                    if (!Equals(Entity.TemplateID, value))
                    {
                        Entity.TemplateID = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bound controls refresh on every
                    // assignment as long as Entity exists.
                    RaisePropertyChanged(() => TemplateID);
                }
            }
        }

        public string Description
        {
            get
            {
                return Entity?.Description;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string AccountCode
        {
            get
            {
                return Entity?.AccountCode;
            }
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

        public string BudgetAccountCode
        {
            get
            {
                return Entity?.BudgetAccountCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetAccountCode, value))
                    {
                        Entity.BudgetAccountCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetAccountCode);
                }
            }
        }

        public string MasterAccountCode
        {
            get
            {
                return Entity?.MasterAccountCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MasterAccountCode, value))
                    {
                        Entity.MasterAccountCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MasterAccountCode);
                }
            }
        }

        public bool IsPosting
        {
            get
            {
                // default(bool) is false, so a wrapper with no Entity reports the row as not
                // posting instead of throwing.
                return Entity != null ? Entity.IsPosting : default(bool);
            }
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

        public int Level
        {
            get
            {
                // With no Entity this reads 0, which cannot be told apart from an entity whose
                // Level really is 0.
                return Entity != null ? Entity.Level : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Level, value))
                    {
                        Entity.Level = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Level);
                }
            }
        }

        /// <summary>
        /// ParentID and Level are plain entity values; setting them does not move this instance
        /// into or out of any ChildBaseCopiedPostedBudgetDetail collection.
        /// </summary>
        public string ParentID
        {
            get
            {
                return Entity?.ParentID;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentID, value))
                    {
                        Entity.ParentID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentID);
                }
            }
        }

        public bool IsSplitUp
        {
            get
            {
                return Entity != null ? Entity.IsSplitUp : default(bool);
            }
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

        public int TemplateSortOrder
        {
            get
            {
                return Entity != null ? Entity.TemplateSortOrder : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TemplateSortOrder, value))
                    {
                        Entity.TemplateSortOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateSortOrder);
                }
            }
        }

        public decimal BCGAmount
        {
            get
            {
                // Amounts fall back to decimal.Zero when there is no Entity, so totals built from
                // these getters treat a missing record as zero.
                return Entity != null ? Entity.BCGAmount : decimal.Zero;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed decimals compare by numeric value, not scale: with 1.0 stored,
                    // assigning 1.00 counts as equal, so the entity keeps 1.0 and is not flagged
                    // dirty, though the notification still fires.
                    if (!Equals(Entity.BCGAmount, value))
                    {
                        Entity.BCGAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BCGAmount);
                }
            }
        }

        public decimal AldaVanAmount
        {
            get
            {
                return Entity != null ? Entity.AldaVanAmount : decimal.Zero;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AldaVanAmount, value))
                    {
                        Entity.AldaVanAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AldaVanAmount);
                }
            }
        }

        public decimal BudgetAmount
        {
            get
            {
                return Entity != null ? Entity.BudgetAmount : decimal.Zero;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetAmount, value))
                    {
                        Entity.BudgetAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetAmount);
                }
            }
        }

        public decimal ActualAmount
        {
            get
            {
                return Entity != null ? Entity.ActualAmount : decimal.Zero;
            }
            set
            {
                if (Entity != null)
                {
                    // Same guard as the other amounts: assigning the current ActualAmount again
                    // changes nothing on the entity and records no dirty state.
                    if (!Equals(Entity.ActualAmount, value))
                    {
                        Entity.ActualAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActualAmount);
                }
            }
        }

        public string NodeType
        {
            get
            {
                return Entity?.NodeType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NodeType, value))
                    {
                        Entity.NodeType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NodeType);
                }
            }
        }

        public bool IsLubOil
        {
            get
            {
                return Entity != null ? Entity.IsLubOil : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsLubOil, value))
                    {
                        Entity.IsLubOil = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsLubOil);
                }
            }
        }

        public decimal? LowCost
        {
            get
            {
                // Unlike the amount properties this is nullable, so a missing Entity and an entity
                // with no low cost both read as null through this getter.
                return Entity?.LowCost;
            }
            set
            {
                if (Entity != null)
                {
                    // A null decimal? boxes to null, so Equals(null, null) is true and clearing an
                    // already empty cost marks nothing dirty; going from null to 5 counts as a
                    // change.
                    if (!Equals(Entity.LowCost, value))
                    {
                        Entity.LowCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LowCost);
                }
            }
        }

        public decimal? AvgCost
        {
            get
            {
                return Entity?.AvgCost;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AvgCost, value))
                    {
                        Entity.AvgCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AvgCost);
                }
            }
        }

        public decimal? MedianCost
        {
            get
            {
                return Entity?.MedianCost;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MedianCost, value))
                    {
                        Entity.MedianCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MedianCost);
                }
            }
        }

        public decimal? HighCost
        {
            get
            {
                return Entity?.HighCost;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HighCost, value))
                    {
                        Entity.HighCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HighCost);
                }
            }
        }

        /// <summary>
        /// Releases the nested collection first, then the selection callback, and calls
        /// base.Cleanup last, after the members declared in this class are gone.
        /// </summary>
        public override void Cleanup()
        {
            if (ChildBaseCopiedPostedBudgetDetail != null)
            {
                // The children are cleaned up before the reference is dropped, because after the
                // null assignment this instance can no longer reach them.
                ChildBaseCopiedPostedBudgetDetail.Cleanup();
                // Assigning through the property rather than the field also raises a change
                // notification, so anything bound to the children sees the collection go away.
                ChildBaseCopiedPostedBudgetDetail = null;
            }

            if (OnIsSelectionChanged != null)
            {
                // Dropping the delegate keeps a cleaned-up row from calling a selection handler
                // that still holds on to it.
                OnIsSelectionChanged = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Not stored on Entity, never calls AddConditionalIsDirty and has no equality guard, so
        /// replacing the collection, even with the same instance, always notifies and never marks
        /// the record as changed.
        /// </summary>
        public SpecialisedObservableCollection<CopiedPostedBudgetDetailViewModel> ChildBaseCopiedPostedBudgetDetail
        {
            get { return _childBaseCopiedPostedBudgetDetail; }
            set
            {
                _childBaseCopiedPostedBudgetDetail = value;
                RaisePropertyChanged(() => ChildBaseCopiedPostedBudgetDetail);
            }
        }
    }
}
