/*
 * Wraps an EventLogSearchRequest so a view can bind to its filter fields: site, two date ranges,
 * description text and a nullable status. Every property reads through to Entity and falls back to
 * null when there is none. Each setter follows one pattern: ignore the call without an entity,
 * write and call AddConditionalIsDirty only when object.Equals reports a change, then raise
 * notification regardless. There are no validations or initialisation hook, so the values are
 * passed on as entered.
 */
using System;
using EvraTo.Framework.Common.Services;
using System.ComponentModel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Replication;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class EventLogSearchRequestViewModel : BaseEntityWrapper<EventLogSearchRequest>
    {
        /// <summary>
        /// A null site id is stored as null.
        /// </summary>
        public int? SiteId
        {
            get
            {
                return Entity != null ? Entity.SiteId : default(int?);
            }
            set
            {
                if (Entity != null)
                {
                    // Equal values, including two nulls, skip both the write and
                    // AddConditionalIsDirty.
                    if (!object.Equals(Entity.SiteId, value))
                    {
                        Entity.SiteId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised whenever an entity exists, even for an unchanged value.
                    RaisePropertyChanged(() => SiteId);
                }
            }
        }
        /// <summary>
        /// Neither FromDate nor ToDate is checked against the other here, so a start later than the
        /// end is accepted.
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return Entity != null ? Entity.FromDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FromDate, value))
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
            get
            {
                return Entity != null ? Entity.ToDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }
        public string Description
        {
            get
            {
                return Entity != null ? Entity.Description : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }
        /// <summary>
        /// Three states are kept apart: true, false and null, and null is also what a missing
        /// entity reads as.
        /// </summary>
        public bool? Status
        {
            get
            {
                return Entity != null ? Entity.Status : default(bool?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }
        /// <summary>
        /// The received range follows the same unchecked pattern as FromDate and ToDate.
        /// </summary>
        public DateTime? ReceivedFromDate
        {
            get
            {
                return Entity != null ? Entity.ReceivedFromDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReceivedFromDate, value))
                    {
                        Entity.ReceivedFromDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedFromDate);
                }
            }
        }
        public DateTime? ReceivedToDate
        {
            get
            {
                return Entity != null ? Entity.ReceivedToDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReceivedToDate, value))
                    {
                        Entity.ReceivedToDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedToDate);
                }
            }
        }

        #region Constructors

        public EventLogSearchRequestViewModel(EventLogSearchRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The third base argument is false when the caller supplies the entity and true in the
        /// overload that creates a new EventLogSearchRequest.
        /// </summary>
        public EventLogSearchRequestViewModel(EventLogSearchRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public EventLogSearchRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Starts from an empty EventLogSearchRequest, so every filter reads as its default until
        /// set.
        /// </summary>
        public EventLogSearchRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EventLogSearchRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Relies on the base parameterless constructor for whatever entity state it sets up.
        /// </summary>
        public EventLogSearchRequestViewModel()
        {
        }

        #endregion
    }
}
