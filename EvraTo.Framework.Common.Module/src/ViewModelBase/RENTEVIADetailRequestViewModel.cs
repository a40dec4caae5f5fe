/*
 * Maps the start and end dates of a detail request onto the wrapped Entity. Each setter stores a
 * differing value and calls AddConditionalIsDirty, then raises a notification, and does nothing
 * when Entity is null.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps an RENTEVIA detail request; the date range is exposed as non-nullable dates.
    /// </summary>
    public partial class RENTEVIADetailRequestViewModel : BaseEntityWrapper<RENTEVIADetailRequest>
    {
        public DateTime StartDate
        {
            // With no entity this yields default(DateTime), which is DateTime.MinValue, rather
            // than null.
            get { return Entity?.StartDate ?? new DateTime(); }
            set
            {
                if (Entity != null)
                {
                    // The comparison uses ticks only, so a change of Kind alone is not stored.
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was equal, as long as an entity exists.
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }
        public DateTime EndDate
        {
            get { return Entity?.EndDate ?? new DateTime(); }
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
    }
}
