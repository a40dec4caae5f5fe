/*
 * Wraps one WorkFlowMaintainerListResponse row so it can be shown and edited through bindings. It
 * carries identity, naming, template, audit, deletion, paging-count and sort-position fields.
 * Every property is a pass-through to the Entity, with the same rule throughout. A read with no
 * Entity yields the type's default. A write with no Entity is dropped. A write that changes the
 * stored value calls AddConditionalIsDirty. Any write while an Entity exists raises a
 * property-changed notification. No commands, navigation or saving are defined here.
 */
using System;
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight.Command;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.WorkFlowMaintainer;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class WorkFlowMaintainerListResponseViewModel : BaseEntityWrapper<WorkFlowMaintainerListResponse>
    {
        #region All Properties

        public string WorkFlowMaintainerModuleId
        {
            // Reads as null when no Entity is wrapped. The reference-typed properties below follow
            // the same rule.
            get => Entity != null ? Entity.WorkFlowMaintainerModuleId : default;
            set
            {
                if (Entity != null)
                {
                    // Ordinal, case-sensitive comparison. Only a real change updates the Entity
                    // and marks it dirty.
                    if (!Equals(Entity.WorkFlowMaintainerModuleId, value))
                    {
                        Entity.WorkFlowMaintainerModuleId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkFlowMaintainerModuleId);
                }
            }
        }

        public string ModuleIdentifier
        {
            get => Entity != null ? Entity.ModuleIdentifier : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ModuleIdentifier, value))
                    {
                        Entity.ModuleIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ModuleIdentifier);
                }
            }
        }

        public string ModuleName
        {
            get => Entity != null ? Entity.ModuleName : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ModuleName, value))
                    {
                        Entity.ModuleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ModuleName);
                }
            }
        }

        public string WorkFlowId
        {
            get => Entity != null ? Entity.WorkFlowId : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkFlowId, value))
                    {
                        Entity.WorkFlowId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkFlowId);
                }
            }
        }

        public string WorkFlowName
        {
            get => Entity != null ? Entity.WorkFlowName : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkFlowName, value))
                    {
                        Entity.WorkFlowName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkFlowName);
                }
            }
        }

        public string WorkFlowTemplateId
        {
            get => Entity != null ? Entity.WorkFlowTemplateId : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkFlowTemplateId, value))
                    {
                        Entity.WorkFlowTemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkFlowTemplateId);
                }
            }
        }

        public string CreatedBy
        {
            get => Entity != null ? Entity.CreatedBy : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }

        public DateTime? CreatedDate
        {
            // Uses Entity?. so the result is null both when there is no Entity and when no created
            // date is stored.
            get => Entity?.CreatedDate;
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so a value that differs just in
                    // DateTimeKind counts as unchanged and is neither written nor marked dirty.
                    if (!Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }

        public string UpdatedBy
        {
            get => Entity != null ? Entity.UpdatedBy : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        public DateTime? UpdatedDate
        {
            get => Entity?.UpdatedDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatedDate, value))
                    {
                        Entity.UpdatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedDate);
                }
            }
        }

        public bool? IsDeleted
        {
            // Three states: null when there is no Entity or no stored flag, otherwise true or
            // false.
            get => Entity?.IsDeleted;
            set
            {
                if (Entity != null)
                {
                    // Boxed nullable bools compare by value. Writing false over null is a change
                    // and marks dirty, while writing null over null is not.
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public int TotalRecords
        {
            // Non-nullable int, so a missing Entity reads as 0, the same as a stored count of
            // zero. Bindings cannot tell the two apart.
            get => Entity != null ? Entity.TotalRecords : default;
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed and compared by value. For example, writing 25 over a
                    // stored 25 skips AddConditionalIsDirty but still raises the notification
                    // below.
                    if (!Equals(Entity.TotalRecords, value))
                    {
                        Entity.TotalRecords = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalRecords);
                }
            }
        }

        public decimal? SortIndex
        {
            // Nullable decimal, read as null without an Entity.
            get => Entity?.SortIndex;
            set
            {
                if (Entity != null)
                {
                    // Compared by numeric value, so 2.50m written over a stored 2.5m is treated as
                    // no change and the stored 2.5m remains.
                    if (!Equals(Entity.SortIndex, value))
                    {
                        Entity.SortIndex = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SortIndex);
                }
            }
        }

        #endregion
    }
}
