/*
 * Wraps a SeaPassageSummary so its date range and total distance can be bound. Each property
 * passes through to Entity. A setter marks the wrapper dirty only when the stored value really
 * changes, and it raises a change notification on every set while an entity is present.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel for SeaPassageSummary DTO
    /// </summary>
    public partial class SeaPassageSummaryViewModel : BaseEntityWrapper<SeaPassageSummary>
    {
        public DateTime? FromDate
        {
            get => Entity?.FromDate;
            set
            {
                // Without an entity the set is ignored and the getter keeps returning null.
                if (Entity != null)
                {
                    if (!Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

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

        public decimal? TotalDistance
        {
            get => Entity?.TotalDistance;
            set
            {
                if (Entity != null)
                {
                    // Boxed decimals compare by numeric value, so changing 12.5 to 12.50 is
                    // treated as no change and does not mark the wrapper dirty.
                    if (!Equals(Entity.TotalDistance, value))
                    {
                        Entity.TotalDistance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalDistance);
                }
            }
        }
    }
}
