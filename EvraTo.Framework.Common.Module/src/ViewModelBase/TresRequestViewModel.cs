/*
 * Wraps a TresRequest so its start and end dates can be bound. Both properties read through to
 * Entity, write only when an entity is wrapped, call AddConditionalIsDirty only on a real change,
 * and raise the change notification on every accepted set.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.VoyageReporting.TRES;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel for TresRequest DTO
    /// </summary>
    public partial class TresRequestViewModel : BaseEntityWrapper<TresRequest>
    {
        /// <summary>
        /// Gets or sets the start date
        /// </summary>
        public DateTime? StartDate
        {
            get => Entity?.StartDate;
            set
            {
                // Assignments made while Entity is null are discarded and raise nothing.
                if (Entity != null)
                {
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the end date
        /// </summary>
        public DateTime? EndDate
        {
            get => Entity?.EndDate;
            set
            {
                if (Entity != null)
                {
                    // EndDate is stored without being compared to StartDate, so any order of the
                    // two dates is kept as given.
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }
    }
}
