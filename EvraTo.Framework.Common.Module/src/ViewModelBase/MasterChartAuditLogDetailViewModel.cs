/*
 * Presents one MasterChartAuditLogDetail entry to bindings through seven properties that pass
 * reads and writes to the wrapped entity. A write changes the entity and calls
 * AddConditionalIsDirty only when the value differs, and it raises a change notification on each
 * assignment while an entity is present. Without an entity the strings and both dates read as
 * null, and writes are ignored. No constructor is declared, so only the implicit parameterless one
 * exists.
 */
using System;
using System.Linq.Expressions;

using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class MasterChartAuditLogDetailViewModel : BaseEntityWrapper<MasterChartAuditLogDetail>
    {

        #region Properties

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

        public string ActionMessage
        {
            get => Entity?.ActionMessage;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActionMessage, value))
                    {
                        Entity.ActionMessage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionMessage);
                }
            }
        }

        /// <summary>
        /// Event is an ordinary string property, not a .NET event, so it is assigned and bound like
        /// the other strings.
        /// </summary>
        public string Event
        {
            get => Entity?.Event;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Event, value))
                    {
                        Entity.Event = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Event);
                }
            }
        }

        /// <summary>
        /// The comparison is ordinal and case-sensitive, so a change in letter case alone marks the
        /// wrapper dirty.
        /// </summary>
        public string UpdatedBy
        {
            get => Entity?.UpdatedBy;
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

        public string UpdatorRole
        {
            get => Entity?.UpdatorRole;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UpdatorRole, value))
                    {
                        Entity.UpdatorRole = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatorRole);
                }
            }
        }

        /// <summary>
        /// LogDate and LogDateUTC are stored separately, and setting one does not convert or update
        /// the other, so a caller changing the time sets both.
        /// </summary>
        public DateTime? LogDate
        {
            get => Entity == null ? default(DateTime?) : Entity.LogDate;
            set
            {
                if (Entity != null)
                {
                    // object.Equals on DateTime? compares ticks and ignores DateTimeKind, so a
                    // value with equal ticks but a different Kind is treated as unchanged and does
                    // not mark the wrapper dirty.
                    if (!Equals(Entity.LogDate, value))
                    {
                        Entity.LogDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogDate);
                }
            }
        }

        /// <summary>
        /// Null is kept distinct from any date, so replacing null with a date, or a date with null,
        /// marks the wrapper dirty.
        /// </summary>
        public DateTime? LogDateUTC
        {
            get => Entity == null ? default(DateTime?) : Entity.LogDateUTC;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LogDateUTC, value))
                    {
                        Entity.LogDateUTC = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogDateUTC);
                }
            }
        }
        #endregion

    }
}
