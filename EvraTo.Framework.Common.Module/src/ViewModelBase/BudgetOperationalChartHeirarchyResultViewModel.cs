/*
 * Exposes a BudgetOperationalChartHeirarchyResult record to bindable code through
 * BaseEntityWrapper. Every property reads straight from the wrapped Entity and writes back to it,
 * and the class declares no fields of its own. Each getter yields null when Entity is null, and
 * each setter does nothing at all when Entity is null. When a setter's value differs from the
 * stored one, it writes the entity and calls AddConditionalIsDirty. It then calls
 * RaisePropertyChanged whether or not the value changed. Entity must be assigned before any setter
 * runs, or the writes are silently dropped.
 */
using EvraTo.Contracts.Custom.Budget;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The generic argument fixes the type of Entity, so every accessor below reads and writes
    /// members of BudgetOperationalChartHeirarchyResult. Adding a property here means the contract
    /// type must have a member of the same name.
    /// </summary>
    public class BudgetOperationalChartHeirarchyResultViewModel : BaseEntityWrapper<BudgetOperationalChartHeirarchyResult>
    {
        public string OperationalChartAccId
        {
            // The null-conditional read lets a binding evaluate before an entity is attached: with
            // Entity null it sees null rather than a NullReferenceException.
            get => Entity?.OperationalChartAccId;
            set
            {
                // There is no else branch. A value assigned while Entity is null is discarded and
                // no change notice is raised, so the view keeps whatever it showed before.
                if (Entity != null)
                {
                    // Equals compares strings by value. Assigning a different string instance with
                    // the same characters, such as "A100" over "A100", counts as no change and
                    // leaves the dirty call out.
                    if (!Equals(Entity.OperationalChartAccId, value))
                    {
                        Entity.OperationalChartAccId = value;
                        // This is reached only on a real change, so the dirty call tracks edits
                        // and not repeated assignments of the same value.
                        AddConditionalIsDirty();
                    }
                    // This sits outside the inequality check, so it fires even when nothing
                    // changed. A binding that pushes an unchanged value back still receives a
                    // notice. The lambda refers to the property symbol rather than a string, so
                    // renaming the property keeps the notice in step.
                    RaisePropertyChanged(() => OperationalChartAccId);
                }
            }
        }
        public string OperationalChartAccDesc
        {
            get => Entity?.OperationalChartAccDesc;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OperationalChartAccDesc, value))
                    {
                        Entity.OperationalChartAccDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OperationalChartAccDesc);
                }
            }
        }
        public string ChdId
        {
            get => Entity?.ChdId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChdId, value))
                    {
                        Entity.ChdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChdId);
                }
            }
        }
        /// <summary>
        /// A nullable bool keeps three states. Equals(null, false) is false, so moving from null to
        /// false counts as a change and calls AddConditionalIsDirty.
        /// </summary>
        public bool? OperationalChartIsInactive
        {
            // When no entity is attached this returns null, which a view cannot tell apart from an
            // entity whose flag is unset.
            get => Entity?.OperationalChartIsInactive;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OperationalChartIsInactive, value))
                    {
                        Entity.OperationalChartIsInactive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OperationalChartIsInactive);
                }
            }
        }
        public bool? OperationalChartIsPosting
        {
            get => Entity?.OperationalChartIsPosting;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OperationalChartIsPosting, value))
                    {
                        Entity.OperationalChartIsPosting = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OperationalChartIsPosting);
                }
            }
        }
        /// <summary>
        /// For nullable ints, both sides are boxed before the comparison. 3 against 3 compares
        /// equal and skips the dirty call, while null against 0 does not.
        /// </summary>
        public int? OperationalChartLevel
        {
            get => Entity?.OperationalChartLevel;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OperationalChartLevel, value))
                    {
                        Entity.OperationalChartLevel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OperationalChartLevel);
                }
            }
        }
        /// <summary>
        /// The parent id is stored as given. Nothing here checks that it matches any
        /// OperationalChartAccId, so the wrapper does not enforce consistency of the hierarchy.
        /// </summary>
        public string OperationalChartParentAccId
        {
            get => Entity?.OperationalChartParentAccId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OperationalChartParentAccId, value))
                    {
                        Entity.OperationalChartParentAccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OperationalChartParentAccId);
                }
            }
        }
        public int? OperationalChartSeq
        {
            get => Entity?.OperationalChartSeq;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OperationalChartSeq, value))
                    {
                        Entity.OperationalChartSeq = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OperationalChartSeq);
                }
            }
        }
        /// <summary>
        /// No trimming or format check is applied to the tree string. Whatever value is bound is
        /// written through unchanged.
        /// </summary>
        public string OperationalChartTree
        {
            get => Entity?.OperationalChartTree;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OperationalChartTree, value))
                    {
                        Entity.OperationalChartTree = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OperationalChartTree);
                }
            }
        }
        public string ChhId
        {
            get => Entity?.ChhId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ChhId, value))
                    {
                        Entity.ChhId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChhId);
                }
            }
        }
        public string MasterChartAccId
        {
            get => Entity?.MasterChartAccId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MasterChartAccId, value))
                    {
                        Entity.MasterChartAccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MasterChartAccId);
                }
            }
        }
        public string MasterChartAccDesc
        {
            get => Entity?.MasterChartAccDesc;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MasterChartAccDesc, value))
                    {
                        Entity.MasterChartAccDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MasterChartAccDesc);
                }
            }
        }
        public string MasterChartHeaderId
        {
            get => Entity?.MasterChartHeaderId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MasterChartHeaderId, value))
                    {
                        Entity.MasterChartHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MasterChartHeaderId);
                }
            }
        }
        public string BudgetChartAccId
        {
            get => Entity?.BudgetChartAccId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetChartAccId, value))
                    {
                        Entity.BudgetChartAccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetChartAccId);
                }
            }
        }
        public string BudgetChartDesc
        {
            get => Entity?.BudgetChartDesc;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetChartDesc, value))
                    {
                        Entity.BudgetChartDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetChartDesc);
                }
            }
        }
        public string CtdId
        {
            get => Entity?.CtdId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CtdId, value))
                    {
                        Entity.CtdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CtdId);
                }
            }
        }
        /// <summary>
        /// This is a plain nullable int, so any integer, including a negative one, is accepted and
        /// written to the entity.
        /// </summary>
        public int? CtdInvType
        {
            get => Entity?.CtdInvType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CtdInvType, value))
                    {
                        Entity.CtdInvType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CtdInvType);
                }
            }
        }
        public bool? CtdIsActive
        {
            get => Entity?.CtdIsActive;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CtdIsActive, value))
                    {
                        Entity.CtdIsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CtdIsActive);
                }
            }
        }
        public bool? CtdIsPosting
        {
            get => Entity?.CtdIsPosting;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CtdIsPosting, value))
                    {
                        Entity.CtdIsPosting = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CtdIsPosting);
                }
            }
        }
        public int? CtdLevel
        {
            get => Entity?.CtdLevel;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CtdLevel, value))
                    {
                        Entity.CtdLevel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CtdLevel);
                }
            }
        }
        public string CtdParent
        {
            get => Entity?.CtdParent;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CtdParent, value))
                    {
                        Entity.CtdParent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CtdParent);
                }
            }
        }
        public string CtdTree
        {
            get => Entity?.CtdTree;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CtdTree, value))
                    {
                        Entity.CtdTree = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CtdTree);
                }
            }
        }
        public bool? IsLubOil
        {
            get => Entity?.IsLubOil;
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
        public string NodeType
        {
            get => Entity?.NodeType;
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
        /// <summary>
        /// Setting the count to 0 over null counts as a change, because a boxed null and a boxed 0
        /// are not equal.
        /// </summary>
        public int? OcvsMasterCount
        {
            get => Entity?.OcvsMasterCount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OcvsMasterCount, value))
                    {
                        Entity.OcvsMasterCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OcvsMasterCount);
                }
            }
        }
        /// <summary>
        /// The property shares its name with the enum type. C# resolves BudgetMenuItemType? in the
        /// declaration to the type and Entity?.BudgetMenuItemType to the member, so the two do not
        /// clash.
        /// </summary>
        public BudgetMenuItemType? BudgetMenuItemType
        {
            get => Entity?.BudgetMenuItemType;
            set
            {
                if (Entity != null)
                {
                    // A nullable enum boxes to its underlying enum value, so two equal members
                    // compare equal. Moving from null to any member counts as a change.
                    if (!Equals(Entity.BudgetMenuItemType, value))
                    {
                        Entity.BudgetMenuItemType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetMenuItemType);
                }
            }
        }
    }
}
