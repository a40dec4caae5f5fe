/*
 * Exposes a rescheduled job's due-date details for binding, with each property reading from and
 * writing to the wrapped RescheduleActualDetails entity. Every setter follows one pattern. It
 * drops the write when no entity is present, copies a value that differs by Equals and calls
 * AddConditionalIsDirty, and then raises the change event whether or not the value moved. Which
 * constructor is used decides whether an entity exists, and so whether the setters do anything at
 * all.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a rescheduled job's due-date details; setters follow the same rule of writing only to
    /// a present entity and marking dirty only on a real change.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class RescheduleActualDetailsViewModel : BaseEntityWrapper<RescheduleActualDetails>
    {
        /// <summary>
        /// Creates a fresh, empty entity so the setters have a target from the start. Apart from
        /// that, it differs from wrapping a caller's entity only by the extra true passed to the
        /// base.
        /// </summary>
        public RescheduleActualDetailsViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new RescheduleActualDetails(), context, true)
        {
        }

        /// <summary>
        /// Passes nothing to the base, so whether Entity is set depends on the base default. While
        /// Entity stays null, every getter here returns null and every setter does nothing.
        /// </summary>
        public RescheduleActualDetailsViewModel()
        {
        }

        /// <summary>
        /// Wraps the entity the caller supplies rather than creating a new one.
        /// </summary>
        public RescheduleActualDetailsViewModel(RescheduleActualDetails entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        public string PstId
        {
            get => Entity?.PstId;
            set
            {
                if (Entity != null)
                {
                    // Strings compare by content here, so assigning an equal string from another
                    // source leaves the dirty state untouched.
                    if (!Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PstId);
                }
            }
        }

        public string DueDateIntervalTypeId
        {
            get => Entity?.DueDateIntervalTypeId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDateIntervalTypeId, value))
                    {
                        Entity.DueDateIntervalTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDateIntervalTypeId);
                }
            }
        }

        /// <summary>
        /// This value is stored on its own. Setting DueDateIntervalTypeId does not update it, so
        /// the short name and the id can disagree.
        /// </summary>
        public string IntervalTypeShortName
        {
            get => Entity?.IntervalTypeShortName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IntervalTypeShortName, value))
                    {
                        Entity.IntervalTypeShortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalTypeShortName);
                }
            }
        }

        /// <summary>
        /// IntervalValue and IntervalToValue are stored independently; nothing here keeps the "to"
        /// value at or above the "from" value.
        /// </summary>
        public int? IntervalValue
        {
            get => Entity?.IntervalValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IntervalValue, value))
                    {
                        Entity.IntervalValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalValue);
                }
            }
        }

        public int? IntervalToValue
        {
            get => Entity?.IntervalToValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IntervalToValue, value))
                    {
                        // There is no range check, so a zero, negative or below-IntervalValue
                        // number is written exactly as given.
                        Entity.IntervalToValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalToValue);
                }
            }
        }

        /// <summary>
        /// DueDate and ToDueDate are set separately, and no ordering between them is enforced here.
        /// </summary>
        public DateTime? DueDate
        {
            get => Entity?.DueDate;
            set
            {
                if (Entity != null)
                {
                    // DateTime? equality compares ticks, so a value differing only in time of day
                    // still marks the record dirty.
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        public DateTime? ToDueDate
        {
            get => Entity?.ToDueDate;
            set
            {
                if (Entity != null)
                {
                    // ToDueDate is not recalculated from DueDate or the interval values. Each of
                    // these fields changes only through its own setter.
                    if (!Equals(Entity.ToDueDate, value))
                    {
                        Entity.ToDueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToDueDate);
                }
            }
        }
    }
}
