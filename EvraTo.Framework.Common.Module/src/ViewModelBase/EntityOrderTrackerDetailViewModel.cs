/*
 * Exposes six nullable dates of an order tracker record for binding, each read from and written to
 * the same field on the wrapped Entity. A missing Entity makes every date read as null and every
 * assignment a no-op. A setter marks the record dirty only when the new value differs, but it
 * notifies the view on every assignment that reaches an Entity.
 */
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This is a Entity ViewModel Class whose basic function is to expose Entity properties for binding into View.
    /// </summary>
    public class EntityOrderTrackerDetailViewModel : BaseEntityWrapper<EntityOrderTrackerDetail>
    {
        /// <summary>
        /// Null means the record holds no date, and it is also what a view sees before an Entity is
        /// attached; the two cases look the same through this property.
        /// </summary>
        public DateTime? CreatedDate
        {
            get { return Entity != null ? Entity.CreatedDate : null; }
            set
            {
                if (Entity != null)
                {
                    // Equals on boxed nullable dates treats null over null as unchanged and
                    // compares set values by ticks, so a change of DateTimeKind alone is not
                    // recorded.
                    if (!object.Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }

        public DateTime? RequestedDate
        {
            get { return Entity != null ? Entity.RequestedDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestedDate, value))
                    {
                        Entity.RequestedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequestedDate);
                }
            }
        }

        /// <summary>
        /// No ordering between the dates is enforced: an authorise date earlier than the requested
        /// date is stored as given.
        /// </summary>
        public DateTime? AuthoriseDate
        {
            get { return Entity != null ? Entity.AuthoriseDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AuthoriseDate, value))
                    {
                        Entity.AuthoriseDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuthoriseDate);
                }
            }
        }

        public DateTime? OrderDate
        {
            get { return Entity != null ? Entity.OrderDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderDate, value))
                    {
                        Entity.OrderDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderDate);
                }
            }
        }

        public DateTime? DueForDeliveryDate
        {
            get { return Entity != null ? Entity.DueForDeliveryDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DueForDeliveryDate, value))
                    {
                        Entity.DueForDeliveryDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DueForDeliveryDate);
                }
            }
        }

        /// <summary>
        /// Assigning null over a stored date is a real change, so clearing it marks the record
        /// dirty like any other edit.
        /// </summary>
        public DateTime? ReceivedDate
        {
            get { return Entity != null ? Entity.ReceivedDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReceivedDate, value))
                    {
                        Entity.ReceivedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReceivedDate);
                }
            }
        }
    }
}
