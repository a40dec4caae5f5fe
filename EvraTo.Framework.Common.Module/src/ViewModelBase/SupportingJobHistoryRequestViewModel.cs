/*
 * Wraps a SupportingJobHistoryRequest so its search criteria (a date range and a critical flag)
 * can be bound to input controls. Each property reads the entity value, or null when no entity is
 * wrapped. A setter writes the value and calls AddConditionalIsDirty only when the value differs,
 * then raises a change notification for that property on every set.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel for SupportingJobHistoryRequest DTO
    /// </summary>
    public partial class SupportingJobHistoryRequestViewModel : BaseEntityWrapper<SupportingJobHistoryRequest>
    {
        /// <summary>
        /// Gets or sets the "From" date for historical criteria search
        /// </summary>
        public DateTime? FromDate
        {
            get => Entity?.FromDate;
            set
            {
                // A set made before an entity is wrapped is lost, not queued.
                if (Entity != null)
                {
                    // The two dates are checked and stored independently, so a FromDate later than
                    // ToDate is accepted here.
                    if (!Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the "To" date for historical criteria search
        /// </summary>
        public DateTime? ToDate
        {
            get => Entity?.ToDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the critical flag
        /// </summary>
        public bool? IsCritical
        {
            // Kept as three states, so null (no filter) is different from false.
            get => Entity?.IsCritical;
            set
            {
                if (Entity != null)
                {
                    // Moving between null and false counts as a change, because Equals only
                    // matches null with null, so clearing the flag marks the request dirty.
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }
    }
}
