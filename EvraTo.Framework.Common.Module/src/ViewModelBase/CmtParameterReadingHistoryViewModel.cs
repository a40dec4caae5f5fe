/*
 * Exposes one parameter-reading history record to the UI as bindable properties. Most properties
 * pass straight through to the wrapped entity: reads return null while no entity is attached, and
 * writes are then dropped without any notification. A write that changes the stored value marks
 * the wrapper dirty through AddConditionalIsDirty before the change notification is raised. A
 * write of an equal value still raises the notification but leaves dirty tracking alone.
 * ConditionColor and SortOrder live on the view model itself rather than on the entity.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CmtParameterReadingHistoryViewModel : BaseEntityWrapper<CmtParameterReadingHistory>
    {
        /// <summary>
        /// Creates the wrapper without passing an entity; while Entity is null, every pass-through
        /// getter yields null and every setter does nothing.
        /// </summary>
        public CmtParameterReadingHistoryViewModel()
        {
        }

        /// <summary>
        /// The entity and navigation context go unchanged to the base constructor; this class keeps
        /// no fields of its own for either.
        /// </summary>
        public CmtParameterReadingHistoryViewModel(CmtParameterReadingHistory entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Each pass-through property below follows the same pattern: guard on Entity, compare,
        /// write and mark dirty only on a real change, then notify.
        /// </summary>
        public string PwhId
        {
            get { return Entity?.PwhId; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by content, so writing "A" over "A" skips the
                    // write and the dirty mark; two nulls also count as equal.
                    if (!object.Equals(Entity.PwhId, value))
                    {
                        Entity.PwhId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bound controls re-read the
                    // property after every write made while an entity is attached.
                    RaisePropertyChanged(() => PwhId);
                }
            }
        }

        public string CtvId
        {
            get { return Entity?.CtvId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CtvId, value))
                    {
                        Entity.CtvId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CtvId);
                }
            }
        }

        public string CjpId
        {
            get { return Entity?.CjpId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CjpId, value))
                    {
                        Entity.CjpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CjpId);
                }
            }
        }

        public string PhcId
        {
            get { return Entity?.PhcId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PhcId, value))
                    {
                        Entity.PhcId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PhcId);
                }
            }
        }

        public string ParameterName
        {
            get { return Entity?.ParameterName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParameterName, value))
                    {
                        Entity.ParameterName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParameterName);
                }
            }
        }

        /// <summary>
        /// ParameterUnit is stored as given; it is never checked or converted against the numeric
        /// values.
        /// </summary>
        public string ParameterUnit
        {
            get { return Entity?.ParameterUnit; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParameterUnit, value))
                    {
                        Entity.ParameterUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParameterUnit);
                }
            }
        }

        public decimal? MinimumValue
        {
            get { return Entity?.MinimumValue; }
            set
            {
                if (Entity != null)
                {
                    // Boxed decimals compare by numeric value and ignore scale, so writing 5.00
                    // over a stored 5.0 counts as unchanged and the new scale is not written to
                    // the entity.
                    if (!object.Equals(Entity.MinimumValue, value))
                    {
                        Entity.MinimumValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MinimumValue);
                }
            }
        }

        public decimal? MaximumValue
        {
            get { return Entity?.MaximumValue; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaximumValue, value))
                    {
                        Entity.MaximumValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaximumValue);
                }
            }
        }

        /// <summary>
        /// No check against MinimumValue or MaximumValue happens here; a reading outside that range
        /// is stored like any other.
        /// </summary>
        public decimal? ParameterValue
        {
            get { return Entity?.ParameterValue; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParameterValue, value))
                    {
                        Entity.ParameterValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParameterValue);
                }
            }
        }

        public DateTime? CompletedDate
        {
            get { return Entity?.CompletedDate; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so a value that differs from the
                    // stored one just in its DateTimeKind is treated as unchanged and not written.
                    if (!object.Equals(Entity.CompletedDate, value))
                    {
                        Entity.CompletedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompletedDate);
                }
            }
        }

        public DateTime? ClosedDate
        {
            get { return Entity?.ClosedDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClosedDate, value))
                    {
                        Entity.ClosedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClosedDate);
                }
            }
        }

        private String _conditionColor;
        private Int32? _sortOrder;

        private string _conditionColorValue;

        /// <summary>
        /// Held only in the view model, so changing it never touches the entity and never calls
        /// AddConditionalIsDirty from this class; change notification goes through the base Set
        /// helper.
        /// </summary>
        public string ConditionColor
        {
            get { return _conditionColorValue; }
            set { Set(() => ConditionColor, ref _conditionColorValue, value); }
        }

        private int? _sortOrderValue;

        /// <summary>
        /// Like ConditionColor, this is view-only state that is not copied to the entity, so it is
        /// lost whenever a new wrapper is built around the same record.
        /// </summary>
        public int? SortOrder
        {
            get { return _sortOrderValue; }
            set { Set(() => SortOrder, ref _sortOrderValue, value); }
        }
    }
}
