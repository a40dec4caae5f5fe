/*
 * Wraps an OrderTrackerDetail entity so its audit dates, user names, event type and row number can
 * be bound to and edited from the UI. Each property getter reads straight from the wrapped Entity
 * held by the base class, and each setter writes back to that same Entity. A setter calls
 * AddConditionalIsDirty only when the incoming value differs from the stored one, but it raises
 * change notification on every write as long as an Entity exists. The two context-taking
 * constructors differ only in whether they wrap a supplied entity or a freshly created one, and in
 * the first flag passed to the base.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using GalaSoft.MvvmLight;


using Microsoft.Practices.Prism.PubSubEvents;
using CommonServiceLocator;

using EvraTo.DataServices.Shared.Enumerations.Common;
using System.Windows.Threading;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Every property here follows one pattern: do nothing without an Entity, compare with
    /// object.Equals, copy and mark dirty on a difference, then notify. A new property added to the
    /// entity needs the same three steps, or edits to it will not reach the dirty state or the
    /// view.
    /// </summary>
    public class OrderTrackerDetailViewModel : BaseEntityWrapper<OrderTrackerDetail>
    {
        /// <summary>
        /// Wraps an entity that already exists. It passes false as the first base flag, where the
        /// constructor that builds a new entity passes true; the other two flags are the same in
        /// both.
        /// </summary>
        public OrderTrackerDetailViewModel(OrderTrackerDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// Creates a blank OrderTrackerDetail to wrap, so Entity is non-null from the start and
        /// every setter takes effect at once.
        /// </summary>
        public OrderTrackerDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new OrderTrackerDetail(), context, true, true, true)
        {
        }

        /// <summary>
        /// Nullable date copied straight through from the entity. Assigning null clears the stored
        /// date and counts as a change when a date was set before.
        /// </summary>
        public DateTime? CreatedDate
        {
            get { return Entity?.CreatedDate; }
            set
            {
                // With no Entity the assignment is dropped silently, with no dirty mark and no
                // notification, so a bound control can show a value that was never stored.
                if (Entity != null)
                {
                    // object.Equals boxes both nullable dates and compares them by value. For
                    // example, writing 5 March over a stored 5 March is equal and skips the dirty
                    // mark, and writing null over null is also equal.
                    if (!object.Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                    }

                    // Sits outside the equality check, so bindings refresh even when the write was
                    // a no-op and nothing was marked dirty.
                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }
        public DateTime? RequestedDate
        {
            get { return Entity?.RequestedDate; }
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
        /// Same pattern as CreatedDate, applied to the entity's AuthoriseDate.
        /// </summary>
        public DateTime? AuthoriseDate
        {
            get { return Entity?.AuthoriseDate; }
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
            get { return Entity?.OrderDate; }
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
        /// <summary>
        /// Same pattern as CreatedDate, applied to DueForDeliveryDate.
        /// </summary>
        public DateTime? DueForDeliveryDate
        {
            get { return Entity?.DueForDeliveryDate; }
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
        public DateTime? ReceivedDate
        {
            get { return Entity?.ReceivedDate; }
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
        /// <summary>
        /// For strings, object.Equals uses ordinal, case-sensitive comparison. Writing "Smith" over
        /// "smith" therefore marks the wrapper dirty, and an empty string over null counts as a
        /// change too.
        /// </summary>
        public string UserName
        {
            get { return Entity?.UserName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserName, value))
                    {
                        Entity.UserName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UserName);
                }
            }
        }
        /// <summary>
        /// Nullable enum taken from OrderAuditLogEventType; null means no event type is stored on
        /// the entity.
        /// </summary>
        public OrderAuditLogEventType? AetId
        {
            get { return Entity?.AetId; }
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed as the same enum type, so the comparison is by
                    // underlying value, and null against null is treated as unchanged.
                    if (!object.Equals(Entity.AetId, value))
                    {
                        Entity.AetId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AetId);
                }
            }
        }
        /// <summary>
        /// The user-name fields from here down pair with the date properties above and use the same
        /// ordinal string comparison as UserName.
        /// </summary>
        public string CreatedBy
        {
            get { return Entity?.CreatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }
        public string RequestedBy
        {
            get { return Entity?.RequestedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestedBy, value))
                    {
                        Entity.RequestedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequestedBy);
                }
            }
        }
        public string AuthoriseBy
        {
            get { return Entity?.AuthoriseBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AuthoriseBy, value))
                    {
                        Entity.AuthoriseBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AuthoriseBy);
                }
            }
        }
        public string OrderedBy
        {
            get { return Entity?.OrderedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderedBy, value))
                    {
                        Entity.OrderedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderedBy);
                }
            }
        }
        public string ExpectedDeliveryBy
        {
            get { return Entity?.ExpectedDeliveryBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExpectedDeliveryBy, value))
                    {
                        Entity.ExpectedDeliveryBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ExpectedDeliveryBy);
                }
            }
        }
        /// <summary>
        /// Same pattern as UserName, applied to ClosedBy.
        /// </summary>
        public string ClosedBy
        {
            get { return Entity?.ClosedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClosedBy, value))
                    {
                        Entity.ClosedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClosedBy);
                }
            }
        }
        /// <summary>
        /// Unlike the other properties this one is a non-nullable int. The getter falls back to 0
        /// when there is no Entity, so a reading of 0 cannot tell a missing entity from a real row
        /// number of 0.
        /// </summary>
        public int RowNumber
        {
            get { return Entity != null ? Entity.RowNumber : 0; }
            set
            {
                if (Entity != null)
                {
                    // Compares two boxed ints by value. Writing 0 over a stored 0 leaves the dirty
                    // state alone but still notifies.
                    if (!object.Equals(Entity.RowNumber, value))
                    {
                        Entity.RowNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RowNumber);
                }
            }
        }
        /// <summary>
        /// The enquiry and quote dates below share the CreatedDate pattern: a null Entity drops the
        /// write, and an equal value only refreshes the binding.
        /// </summary>
        public DateTime? ConvertToEnquiryDate
        {
            get { return Entity?.ConvertToEnquiryDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ConvertToEnquiryDate, value))
                    {
                        Entity.ConvertToEnquiryDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ConvertToEnquiryDate);
                }
            }
        }
        public DateTime? EnquiryInProgressDate
        {
            get { return Entity?.EnquiryInProgressDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EnquiryInProgressDate, value))
                    {
                        Entity.EnquiryInProgressDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EnquiryInProgressDate);
                }
            }
        }
        /// <summary>
        /// Same pattern as CreatedDate, applied to QuoteAvailableDate.
        /// </summary>
        public DateTime? QuoteAvailableDate
        {
            get { return Entity?.QuoteAvailableDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.QuoteAvailableDate, value))
                    {
                        Entity.QuoteAvailableDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => QuoteAvailableDate);
                }
            }
        }
        /// <summary>
        /// The enquiry and quote user names that follow share the UserName pattern, including
        /// case-sensitive change detection.
        /// </summary>
        public string ConvertToEnquiryBy
        {
            get { return Entity?.ConvertToEnquiryBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ConvertToEnquiryBy, value))
                    {
                        Entity.ConvertToEnquiryBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ConvertToEnquiryBy);
                }
            }
        }
        public string EnquiryInProgressBy
        {
            get { return Entity?.EnquiryInProgressBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EnquiryInProgressBy, value))
                    {
                        Entity.EnquiryInProgressBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EnquiryInProgressBy);
                }
            }
        }
        /// <summary>
        /// Same pattern as UserName, applied to QuoteAvailableBy.
        /// </summary>
        public string QuoteAvailableBy
        {
            get { return Entity?.QuoteAvailableBy; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.QuoteAvailableBy, value))
                    {
                        Entity.QuoteAvailableBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => QuoteAvailableBy);
                }
            }
        }
        /// <summary>
        /// Chains implicitly to the base parameterless constructor and supplies no entity or
        /// context here. While Entity stays null, getters return null or 0 and every setter does
        /// nothing.
        /// </summary>
        public OrderTrackerDetailViewModel()
        {
        }


    }
}
