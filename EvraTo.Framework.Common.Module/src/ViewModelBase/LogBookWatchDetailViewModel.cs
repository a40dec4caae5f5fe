/*
 * Wraps a LogBookWatchDetail entity for binding. Each entity property reads through to the entity.
 * On set, it writes back only when the value differs, marks the wrapper dirty through
 * AddConditionalIsDirty, and raises PropertyChanged. The setters do nothing while Entity is null.
 * Status is held on the wrapper alone, so changing it neither touches the entity nor marks it
 * dirty.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class LogBookWatchDetailViewModel : BaseEntityWrapper<LogBookWatchDetail>
    {
        /// <summary>
        /// TimeSlotId and TimeSlotDescription are set independently; changing the id does not
        /// refresh the description.
        /// </summary>
        public string TimeSlotId
        {
            get { return Entity?.TimeSlotId; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal, so clearing an already empty value
                    // is not a change and leaves the dirty state alone.
                    if (!object.Equals(Entity.TimeSlotId, value))
                    {
                        Entity.TimeSlotId = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised on every set while an entity exists, even if the value is the
                    // same; only the dirty mark needs a real change.
                    RaisePropertyChanged(() => TimeSlotId);
                }
            }
        }

        public string TimeSlotDescription
        {
            get { return Entity?.TimeSlotDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TimeSlotDescription, value))
                    {
                        Entity.TimeSlotDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TimeSlotDescription);
                }
            }
        }

        public string EngineLogBookId
        {
            get { return Entity?.EngineLogBookId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EngineLogBookId, value))
                    {
                        Entity.EngineLogBookId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EngineLogBookId);
                }
            }
        }
        public DateTime LogDate
        {
            // With no entity the getter returns default(DateTime), which is DateTime.MinValue,
            // rather than null.
            get { return Entity?.LogDate ?? default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only. The same instant given with a
                    // different DateTimeKind counts as unchanged and is not written.
                    if (!Entity.LogDate.Equals(value))
                    {
                        Entity.LogDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogDate);
                }
            }
        }
        public string ShipCondition
        {
            get { return Entity?.ShipCondition; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShipCondition, value))
                    {
                        Entity.ShipCondition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipCondition);
                }
            }
        }
        public string EngineRoomCondition
        {
            get { return Entity?.EngineRoomCondition; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EngineRoomCondition, value))
                    {
                        Entity.EngineRoomCondition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EngineRoomCondition);
                }
            }
        }
        /// <summary>
        /// LogBookCreatedBy and LogBookCreatedById are separate properties; setting one does not
        /// update the other.
        /// </summary>
        public string LogBookCreatedBy
        {
            get { return Entity?.LogBookCreatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogBookCreatedBy, value))
                    {
                        Entity.LogBookCreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogBookCreatedBy);
                }
            }
        }
        public string LogBookCreatedById
        {
            get { return Entity?.LogBookCreatedById; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogBookCreatedById, value))
                    {
                        Entity.LogBookCreatedById = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogBookCreatedById);
                }
            }
        }
        private bool _isSelected;
        /// <summary>
        /// Backing field for Status; it is never read from or written to the entity.
        /// </summary>
        private CompletionStatus _status;

        /// <summary>
        /// Wraps a new, empty watch detail.
        /// </summary>
        public LogBookWatchDetailViewModel()
        {
        }

        /// <summary>
        /// Wraps an existing watch detail.
        /// </summary>
        public LogBookWatchDetailViewModel(LogBookWatchDetail entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// Status uses the base Set helper instead of the entity pattern. It has no Entity null
        /// check and no AddConditionalIsDirty call, so it can be set even on a wrapper that has no
        /// entity.
        /// </summary>
        public CompletionStatus Status
        {
            get { return _status; }
            set { Set(() => Status, ref _status, value); }
        }
    }
}
