/*
 * Wraps a MasterTableMappingResponse so a view can bind to its identifier, description, two rank
 * numbers, table name and module name. Each property reads through to the wrapped entity and
 * writes back into it. When an entity is present, a write calls AddConditionalIsDirty only if the
 * value actually changes, and raises a change notification either way. With no entity, getters
 * return null or zero and setters do nothing.
 */
using System;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class MasterTableMappingResponseViewModel : BaseEntityWrapper<MasterTableMappingResponse>
    {
        /// <summary>
        /// Hands the base the entity, the context and the isStartMarkingDirty flag along with two
        /// fixed flags. The third argument is false here, while the other wrappers in this folder
        /// pass true.
        /// </summary>
        public MasterTableMappingResponseViewModel(MasterTableMappingResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the three-argument constructor with isStartMarkingDirty set to true.
        /// </summary>
        public MasterTableMappingResponseViewModel(MasterTableMappingResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        #region Fields

        private Boolean _isSelected;
        private bool _isExisting;

        #endregion Fields

        #region Properties

        public String Identifier
        {
            get { return Entity?.Identifier; }
            set
            {
                // A null entity makes the setter a no-op, so no notification is raised either.
                if (Entity != null)
                {
                    // String comparison here is ordinal and case-sensitive, so changing "abc" to
                    // "ABC" counts as a change and reaches AddConditionalIsDirty.
                    if (!Object.Equals(Entity.Identifier, value))
                    {
                        Entity.Identifier = value;
                        AddConditionalIsDirty();
                    }
                    // The notification fires even when the value is unchanged, so bound controls
                    // refresh without the wrapper being marked dirty.
                    RaisePropertyChanged(() => Identifier);
                }
            }
        }

        public String Description
        {
            get { return Entity?.Description; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public Decimal RankSequenceNumber
        {
            // Zero stands in for a missing entity, so a reading of 0 does not show whether an
            // entity is present.
            get { return Entity == null ? Decimal.Zero : Entity.RankSequenceNumber; }
            set
            {
                if (Entity != null)
                {
                    // Both values are boxed decimals compared numerically, so changing 1.0 to 1.00
                    // is treated as no change and skips AddConditionalIsDirty.
                    if (!Object.Equals(Entity.RankSequenceNumber, value))
                    {
                        Entity.RankSequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankSequenceNumber);
                }
            }
        }

        public Decimal RankCategorySequenceNumber
        {
            get { return Entity == null ? Decimal.Zero : Entity.RankCategorySequenceNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankCategorySequenceNumber, value))
                    {
                        Entity.RankCategorySequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankCategorySequenceNumber);
                }
            }
        }

        public MasterMappingTablesEnum? TableName
        {
            get { return Entity == null ? default(MasterMappingTablesEnum?) : Entity.TableName; }
            set
            {
                if (Entity != null)
                {
                    // Nullable enums compare by value, so setting null over null, or the same
                    // member again, leaves the dirty state alone.
                    if (!Object.Equals(Entity.TableName, value))
                    {
                        Entity.TableName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TableName);
                }
            }
        }

        public MasterTableMappingModule? ModuleName
        {
            get { return Entity == null ? default(MasterTableMappingModule?) : Entity.ModuleName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ModuleName, value))
                    {
                        Entity.ModuleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ModuleName);
                }
            }
        }

        #endregion Properties
    }
}
