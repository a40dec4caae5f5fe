/*
 * Exposes four nullable dates of a wrapped SeaPassageHeaderDetail as bindable properties that read
 * and write straight through to Entity. Every setter follows the same order. With no entity it
 * does nothing. Otherwise it compares the old and new value with object.Equals, and only on a real
 * change writes the value and calls AddConditionalIsDirty. It then raises the change notification
 * whether or not the value changed.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel for SeaPassageHeaderDetail DTO
    /// </summary>
    public partial class SeaPassageHeaderDetailViewModel : BaseEntityWrapper<SeaPassageHeaderDetail>
    {
        /// <summary>
        /// Voyage event start date - denotes sea passage start date
        /// </summary>
        public DateTime? StartDate
        {
            // Reads null when no entity is wrapped, so a bound date shows as empty instead of
            // throwing.
            get => Entity?.StartDate;
            set
            {
                // With no entity the assigned value is dropped and no notification is raised, so a
                // later read still returns null.
                if (Entity != null)
                {
                    // object.Equals boxes both nullable dates: null equals null, and two dates
                    // match only when their values are equal, so assigning the same date again
                    // leaves the dirty state alone.
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even for an unchanged value, so bound controls refresh after every
                    // set.
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        /// <summary>
        /// Voyage event end date - denotes sea passage end date
        /// </summary>
        public DateTime? EndDate
        {
            get => Entity?.EndDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        /// <summary>
        /// Date of last updated sea passage event date
        /// </summary>
        public DateTime? LastUpdatedEventDate
        {
            get => Entity?.LastUpdatedEventDate;
            set
            {
                if (Entity != null)
                {
                    // Each date is compared and written on its own; no rule here ties this date to
                    // StartDate or EndDate.
                    if (!Equals(Entity.LastUpdatedEventDate, value))
                    {
                        Entity.LastUpdatedEventDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastUpdatedEventDate);
                }
            }
        }

        /// <summary>
        /// Event date used for validation checks
        /// </summary>
        public DateTime? EventDateForValidation
        {
            get => Entity?.EventDateForValidation;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EventDateForValidation, value))
                    {
                        Entity.EventDateForValidation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventDateForValidation);
                }
            }
        }
    }
}
