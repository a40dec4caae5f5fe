/*
 * Wraps a budget account-code detail entity for editing; its scalar properties write through to
 * the entity and mark it dirty only on a real change. Changing Quantity or UnitCost recomputes
 * BudgetAmount as their product. A real BudgetAmount change then runs up to two owner callbacks:
 * one receives this row, the other takes no argument. The callback-taking constructors chain to
 * the plain ones and store the callbacks afterwards. Callers can switch the Quantity and UnitCost
 * rules on and off at run time, while the TemplateDesc rule reads an IsDuplicate flag set from
 * outside.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Budget;
using StandardServices = EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module;
using GalaSoft.MvvmLight;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    ///  Acts as a Model for Views that require CopyExistingBudgetAccountCodeDetailViewModel data.
    ///  Acts as a wrapper around (BaseEntityWrapper) generated LLBLGEN Entities classes allow additional notification, validation & Audit features for existing Entities - Data type properties.
    /// </summary>
    public partial class CopyExistingBudgetAccountCodeDetailViewModel : BaseEntityWrapper<CopyExistingBudgetAccountCodeDetail>
    {

        #region Variables

        /// <summary>
        /// Owner callback that receives this row. It is assigned from an Action&lt;object&gt;,
        /// which Action's contravariant parameter allows.
        /// </summary>
        private Action<CopyExistingBudgetAccountCodeDetailViewModel> _onBudgetAmountChanged;

        /// <summary>
        /// Argument-free owner callback, run after _onBudgetAmountChanged.
        /// </summary>
        private Action _onChildBudgetAmountChanged;
        private bool _isDuplicate = false;

        #endregion

        #region Entity Wrapped Properties - Custom Validation as per Business Logic (For Scalar columns)

        /// <summary>
        /// Every wrapped property here follows the same pattern. With no entity, the getter returns
        /// a default and the setter does nothing. Otherwise the entity is written and marked dirty
        /// only when Equals reports a different value, and the notification is raised on every set.
        /// </summary>
        public string MasterAccountCode
        {
            get { return Entity != null ? Entity.MasterAccountCode : null; }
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

        public string TemplateId
        {
            get { return Entity != null ? Entity.TemplateId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TemplateId, value))
                    {
                        Entity.TemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateId);
                }
            }
        }

        public string TemplateDesc
        {
            get { return Entity != null ? Entity.TemplateDesc : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TemplateDesc, value))
                    {
                        Entity.TemplateDesc = value;
                        AddConditionalIsDirty();
                        OnTemplateDescChanged();
                    }
                    RaisePropertyChanged(() => TemplateDesc);
                }
            }
        }

        public string ParentId
        {
            get { return Entity != null ? Entity.ParentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentId, value))
                    {
                        Entity.ParentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentId);
                }
            }
        }

        public decimal BudgetAmount
        {
            // Returns 0 when no entity is wrapped, so the product computed on a Quantity or
            // UnitCost change is then 0 as well.
            get { return Entity != null ? Entity.BudgetAmount : 0.0m; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetAmount, value))
                    {
                        Entity.BudgetAmount = value;
                        AddConditionalIsDirty();
                        // Fires only when the amount actually differs. Setting BudgetAmount
                        // directly does not adjust Quantity or UnitCost.
                        OnBudgetAmountChanged();
                    }
                    RaisePropertyChanged(() => BudgetAmount);
                }
            }
        }

        public bool IsNewCostElement
        {
            get { return Entity != null ? Entity.IsNewCostElement : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsNewCostElement, value))
                    {
                        Entity.IsNewCostElement = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsNewCostElement);
                }
            }
        }

        public bool IsDefaultCostElement
        {
            get { return Entity != null ? Entity.IsDefaultCostElement : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDefaultCostElement, value))
                    {
                        Entity.IsDefaultCostElement = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDefaultCostElement);
                }
            }
        }

        public decimal Quantity
        {
            get { return Entity != null ? Entity.Quantity : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Quantity, value))
                    {
                        Entity.Quantity = value;
                        AddConditionalIsDirty();
                        // Quantity is written to the entity before this call, so the recomputation
                        // uses the new value.
                        OnQuantityChanged();
                    }
                    RaisePropertyChanged(() => Quantity);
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
                        OnUnitCostChanged();
                    }
                    RaisePropertyChanged(() => UnitCost);
                }
            }
        }

        public string SizeId
        {
            get { return Entity != null ? Entity.SizeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SizeId, value))
                    {
                        Entity.SizeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SizeId);
                }
            }
        }

        #endregion

        #region Constructors

        public CopyExistingBudgetAccountCodeDetailViewModel(StandardServices.INavigationContext context, bool isStartMarkingDirty)  // NEW
            : base(new CopyExistingBudgetAccountCodeDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion

        #region Event Methods

        private void OnBudgetAmountChanged()
        {
            // The row-level callback runs before the argument-free one; a null callback is
            // skipped.
            if (_onBudgetAmountChanged != null)
                _onBudgetAmountChanged(this);

            if (_onChildBudgetAmountChanged != null)
                _onChildBudgetAmountChanged();
        }

        private void OnQuantityChanged()
        {
            // Example: Quantity 3 and UnitCost 2.50 give 7.50. The value goes through the
            // BudgetAmount setter, so the owner callbacks run only if 7.50 differs from the stored
            // amount.
            BudgetAmount = Quantity * UnitCost;
        }

        private void OnUnitCostChanged()
        {
            // Same product as OnQuantityChanged. With Quantity 0, any unit cost yields a
            // BudgetAmount of 0.
            BudgetAmount = Quantity * UnitCost;
        }

        #endregion

        #region constructor

        /// <summary>
        /// Wraps an existing entity and passes false as the third base argument, where the NEW
        /// constructor passes a fresh entity with true.
        /// </summary>
        public CopyExistingBudgetAccountCodeDetailViewModel(CopyExistingBudgetAccountCodeDetail entity, StandardServices.INavigationContext context, bool isStartMarkingDirty)  // LOAD
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Chains to the LOAD constructor with isStartMarkingDirty false. OnInitialised has
        /// therefore finished before the callbacks are stored, and any BudgetAmount change during
        /// it reaches no callback.
        /// </summary>
        public CopyExistingBudgetAccountCodeDetailViewModel(CopyExistingBudgetAccountCodeDetail entity, StandardServices.INavigationContext context, Action<object> onBudgetAmountChanged, Action onChildBudgetAmountChanged) // LOAD
            : this(entity, context, false)
        {
            _onChildBudgetAmountChanged = onChildBudgetAmountChanged;
            _onBudgetAmountChanged = onBudgetAmountChanged;
        }

        /// <summary>
        /// Same order as the LOAD overload: the NEW constructor runs fully with isStartMarkingDirty
        /// false before the callbacks are assigned.
        /// </summary>
        public CopyExistingBudgetAccountCodeDetailViewModel(StandardServices.INavigationContext context, Action<object> onBudgetAmountChanged, Action onChildBudgetAmountChanged) // NEW
            : this(context, false)
        {
            _onChildBudgetAmountChanged = onChildBudgetAmountChanged;
            _onBudgetAmountChanged = onBudgetAmountChanged;
        }
        #endregion

        #region Methods

        /// <summary>
        /// TemplateDesc rule: blank text fails first, then the duplicate flag; a passing value
        /// returns an empty string.
        /// </summary>
        private void AddValidations()
        {
            AddPropertyValidation(() => TemplateDesc, () =>
            {
                if (string.IsNullOrWhiteSpace(TemplateDesc))
                    return "Description cannot be blank.";

                if (IsDuplicate)
                    return "Description already exists.";

                return string.Empty;
            }
            );
        }

        /// <summary>
        /// The ContainsKey checks make repeated calls add each rule at most once. Quantity 0 with a
        /// positive UnitCost flags Quantity, and a positive Quantity with UnitCost 0 flags
        /// UnitCost. Both at 0 pass, as does any pair where neither side is positive, such as
        /// Quantity -1 with UnitCost 0.
        /// </summary>
        public void AddValidationsForQuantityAndUnitCost()
        {
            if (!ValidationRules.ContainsKey(GetPropertyName(() => Quantity)))
            {
                AddPropertyValidation(() => Quantity, () =>
                {
                    if (Quantity == 0 && UnitCost > 0)
                    {
                        return "Quantity should be greater than zero.";
                    }

                    return null;
                });
            }

            if (!ValidationRules.ContainsKey(GetPropertyName(() => UnitCost)))
            {
                AddPropertyValidation(() => UnitCost, () =>
                {
                    if (Quantity > 0 && UnitCost == 0)
                    {
                        return "Unit Cost should be greater than zero.";
                    }

                    return null;
                });
            }

        }

        /// <summary>
        /// Each rule is removed only if it is registered, so calling this when the rules were never
        /// added does nothing.
        /// </summary>
        public void RemoveValidationsForQuantityAndUnitCost()
        {
            if (ValidationRules.ContainsKey(GetPropertyName(() => Quantity)))
            {
                RemovePropertyValidation(() => Quantity);
            }

            if (ValidationRules.ContainsKey(GetPropertyName(() => UnitCost)))
            {
                RemovePropertyValidation(() => UnitCost);
            }

        }

        #endregion
        partial void OnTemplateDescChanged();

        /// <summary>
        /// Read by the TemplateDesc rule. It is set from outside, and every set raises notification
        /// even when the value is unchanged.
        /// </summary>
        public bool IsDuplicate
        {
            get { return _isDuplicate; }
            set
            {
                _isDuplicate = value;
                RaisePropertyChanged(() => IsDuplicate);
            }
        }
    }
}
