/*
 * Wraps a SpareUsageHistoryDetail entity as a bindable view model. The entity records an adjusted
 * quantity with who made it, when, where and why, along with source and project identifiers. Each
 * property reads through to the entity, falling back to a default when none is wrapped. Each
 * setter writes to the entity, calls AddConditionalIsDirty only on a real change, and then raises
 * a notification. Several constructor overloads choose between wrapping an existing record and
 * creating a new one.
 */
using System;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// There are two constructor chains. The existing-entity overloads pass false as the third base
    /// argument, and the new-entity overloads pass true with a fresh entity. Both forward
    /// isStartMarkingDirty, which the shorter overloads set to true, and both pass true as the
    /// fifth argument. The parameterless constructor passes nothing.
    /// </summary>
    public class SpareUsageHistoryDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.PlannedMaintenance.SpareUsageHistoryDetail>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public SpareUsageHistoryDetailViewModel(EvraTo.Contracts.Custom.PlannedMaintenance.SpareUsageHistoryDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public SpareUsageHistoryDetailViewModel(EvraTo.Contracts.Custom.PlannedMaintenance.SpareUsageHistoryDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public SpareUsageHistoryDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public SpareUsageHistoryDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.Custom.PlannedMaintenance.SpareUsageHistoryDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public SpareUsageHistoryDetailViewModel()
        {
        }

        /// <summary>
        /// Reads null both when the entity holds no quantity and when no entity is wrapped, so
        /// these two cases cannot be told apart through this property.
        /// </summary>
        public Nullable<int> QuantityAdjusted
        {
            get
            {
                return Entity == null ? default(Nullable<int>) : Entity.QuantityAdjusted;
            }
            set
            {
                if (Entity != null)
                {
                    // Nullable values are boxed for object.Equals, so setting 5 over 5, or null
                    // over null, counts as no change and does not mark the wrapper dirty.
                    if (!object.Equals(Entity.QuantityAdjusted, value))
                    {
                        Entity.QuantityAdjusted = value;
                        AddConditionalIsDirty();
                    }
                    
                    // Notification fires on every set while an entity is wrapped, whether or not
                    // the value changed.
                    RaisePropertyChanged(() => QuantityAdjusted);
                }
            }
        }
        public string Comments
        {
            get
            {
                return Entity == null ? default(string) : Entity.Comments;
            }
            set
            {
                if (Entity != null)
                {
                    // Comments are compared by exact ordinal value, so changing only trailing
                    // spaces or letter case still marks the wrapper dirty.
                    if (!object.Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => Comments);
                }
            }
        }
        /// <summary>
        /// Not nullable, so with no entity this reads as default(DateTime), the minimum date,
        /// rather than null.
        /// </summary>
        public DateTime AdjustedOn
        {
            get
            {
                return Entity == null ? default(DateTime) : Entity.AdjustedOn;
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so a value that differs only in Kind
                    // counts as unchanged and is not written to the entity.
                    if (!object.Equals(Entity.AdjustedOn, value))
                    {
                        Entity.AdjustedOn = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => AdjustedOn);
                }
            }
        }
        public string AdjustedBy
        {
            get
            {
                return Entity == null ? default(string) : Entity.AdjustedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AdjustedBy, value))
                    {
                        Entity.AdjustedBy = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => AdjustedBy);
                }
            }
        }
        /// <summary>
        /// Location, like the other text fields, accepts null and passes it straight to the entity.
        /// </summary>
        public string Location
        {
            get
            {
                return Entity == null ? default(string) : Entity.Location;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Location, value))
                    {
                        Entity.Location = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => Location);
                }
            }
        }
        public string Condition
        {
            get
            {
                return Entity == null ? default(string) : Entity.Condition;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Condition, value))
                    {
                        Entity.Condition = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => Condition);
                }
            }
        }
        /// <summary>
        /// Inside this class the simple name Type binds to this property rather than System.Type,
        /// so any type reference added here must be fully qualified.
        /// </summary>
        public string Type
        {
            get
            {
                return Entity == null ? default(string) : Entity.Type;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => Type);
                }
            }
        }
        public string Reason
        {
            get
            {
                return Entity == null ? default(string) : Entity.Reason;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Reason, value))
                    {
                        Entity.Reason = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => Reason);
                }
            }
        }
        public string MlaIdSource
        {
            get
            {
                return Entity == null ? default(string) : Entity.MlaIdSource;
            }
            set
            {
                if (Entity != null)
                {
                    // Source identifiers are compared ordinally and case-sensitively, so a
                    // different casing counts as a new value.
                    if (!object.Equals(Entity.MlaIdSource, value))
                    {
                        Entity.MlaIdSource = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => MlaIdSource);
                }
            }
        }
        public string SourceId
        {
            get
            {
                return Entity == null ? default(string) : Entity.SourceId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => SourceId);
                }
            }
        }
        /// <summary>
        /// Last of the write-through properties; like the rest, a set with no entity is ignored and
        /// raises no notification.
        /// </summary>
        public string ProjectName
        {
            get
            {
                return Entity == null ? default(string) : Entity.ProjectName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProjectName, value))
                    {
                        Entity.ProjectName = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => ProjectName);
                }
            }
        }
    }
}
