/*
 * Wraps one company-service search result so its vetting flag and dates can be edited and bound.
 * Each setter writes through to the entity, marks the wrapper dirty only when the value actually
 * changes, and raises change notification whether or not it changed; a null Entity makes the
 * setter a no-op.
 */
using System;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer
{
    public partial class SearchCompanyServicesByCompanyIdResponseViewModel : BaseEntityWrapper<SearchCompanyServicesByCompanyIdResponse>
    {
        #region Properties

        public bool? VettingRequired
        {
            get => Entity?.VettingRequired;
            // With a null Entity the getter yields null, and the setter neither stores the value
            // nor raises a notification.
            set
            {
                if (Entity != null)
                {
                    // Equals over the boxed nullables: false over false, or null over null, counts
                    // as unchanged and skips AddConditionalIsDirty.
                    if (!Equals(Entity.VettingRequired, value))
                    {
                        Entity.VettingRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VettingRequired);
                }
            }
        }

        public DateTime? StartDate
        {
            get => Entity?.StartDate;
            set
            {
                if (Entity != null)
                {
                    // Dates compare by full DateTime value, so the same day with a different time
                    // of day counts as a change and dirties the wrapper.
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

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

        public DateTime? AddedOn
        {
            get => Entity?.AddedOn;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AddedOn, value))
                    {
                        Entity.AddedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AddedOn);
                }
            }
        }

        /// <summary>
        /// Same write-through pattern as the other dates; setting null over an existing date counts
        /// as a change.
        /// </summary>
        public DateTime? ClosedOrCancelledOn
        {
            get => Entity?.ClosedOrCancelledOn;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClosedOrCancelledOn, value))
                    {
                        Entity.ClosedOrCancelledOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClosedOrCancelledOn);
                }
            }
        }
        #endregion
    }
}
