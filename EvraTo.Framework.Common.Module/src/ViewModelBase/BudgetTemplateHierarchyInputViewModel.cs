/*
 * Binds a budget template hierarchy query to the UI by passing each property through to the
 * wrapped Entity. Getters fall back to null for strings and the nullable code, and to false for
 * flags, when no entity is attached. Setters keep one order: ignore the call without an Entity,
 * write and call AddConditionalIsDirty only when object.Equals finds a difference, then always
 * raise the property's change notification. Because setters on a wrapper with no Entity are
 * silently dropped, the entity has to be attached before the UI assigns values.
 */
using System;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The wrapper holds nothing itself; every value lives on the wrapped entity.
    /// </summary>
    public class BudgetTemplateHierarchyInputViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Budget.BudgetTemplateHierarchyInput>
    {
        public string BudgetOptionId
        {
            get
            {
                // Returns null both when no Entity is attached and when the entity's own value is
                // null.
                return (Entity != null) ? Entity.BudgetOptionId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // The comparison is ordinal, so "x" and "X" differ, and null versus "" also
                    // counts as a change.
                    if (!object.Equals(Entity.BudgetOptionId, value))
                    {
                        Entity.BudgetOptionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetOptionId);
                }
            }
        }

        public string BidRequestId
        {
            get
            {
                return (Entity != null) ? Entity.BidRequestId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BidRequestId, value))
                    {
                        Entity.BidRequestId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BidRequestId);
                }
            }
        }

        public string ViewIds
        {
            get
            {
                return (Entity != null) ? Entity.ViewIds : null;
            }
            set
            {
                // Without an Entity the value is lost and no notification is raised, so a bound
                // control keeps showing what the user typed.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ViewIds, value))
                    {
                        Entity.ViewIds = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ViewIds);
                }
            }
        }

        public bool IsSplitupLevelRequired
        {
            get
            {
                // False stands in for a missing entity, so the getter cannot tell that case from
                // an entity whose flag is false.
                return (Entity != null) ? Entity.IsSplitupLevelRequired : false;
            }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed before the comparison, but object.Equals still compares
                    // them by value, so setting false over false does not mark the wrapper dirty.
                    if (!object.Equals(Entity.IsSplitupLevelRequired, value))
                    {
                        Entity.IsSplitupLevelRequired = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised on every set while an Entity exists, even for an
                    // unchanged value.
                    RaisePropertyChanged(() => IsSplitupLevelRequired);
                }
            }
        }

        public bool IsBidRequestITF
        {
            get
            {
                return (Entity != null) ? Entity.IsBidRequestITF : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsBidRequestITF, value))
                    {
                        Entity.IsBidRequestITF = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsBidRequestITF);
                }
            }
        }

        public bool CanGetWithoutBudget
        {
            get
            {
                // Like the other flags, this one reads false when no Entity is attached.
                return (Entity != null) ? Entity.CanGetWithoutBudget : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CanGetWithoutBudget, value))
                    {
                        Entity.CanGetWithoutBudget = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CanGetWithoutBudget);
                }
            }
        }

        public string NationalityId
        {
            get
            {
                return (Entity != null) ? Entity.NationalityId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NationalityId, value))
                    {
                        Entity.NationalityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NationalityId);
                }
            }
        }

        public string CBAId
        {
            get
            {
                return (Entity != null) ? Entity.CBAId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Comparing null with null is equal, so clearing an already empty value
                    // neither writes nor marks the wrapper dirty.
                    if (!object.Equals(Entity.CBAId, value))
                    {
                        Entity.CBAId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CBAId);
                }
            }
        }

        public bool IsFilterData
        {
            get
            {
                return (Entity != null) ? Entity.IsFilterData : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsFilterData, value))
                    {
                        Entity.IsFilterData = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFilterData);
                }
            }
        }

        public bool IsWages
        {
            get
            {
                // Returns false without an Entity.
                return (Entity != null) ? Entity.IsWages : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsWages, value))
                    {
                        Entity.IsWages = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsWages);
                }
            }
        }

        public EvraTo.DataServices.Shared.Enumerations.Accounts.CostSplitupCode? CtsCode
        {
            get
            {
                // A null code means either no Entity or an entity with no code set.
                return (Entity != null) ? Entity.CtsCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Nullable values are compared after boxing: null against null is equal, null
                    // against a code differs, and two equal codes are equal, so only the middle
                    // case writes and marks the wrapper dirty.
                    if (!object.Equals(Entity.CtsCode, value))
                    {
                        Entity.CtsCode = value;
                        AddConditionalIsDirty();
                    }
                    // This notification is raised even when the code was already the same.
                    RaisePropertyChanged(() => CtsCode);
                }
            }
        }    
    }
}
