/*
 * Wraps a CrewingLogDetailsResponse entity as a bindable log entry with a date-only filter beside
 * it. There are two construction paths: wrapping a given entity with isNew false, or building a
 * new CrewingLogDetailsResponse with isNew true. The shorter overloads pass true for
 * isStartMarkingDirty, and both paths end in OnInitialised, which seeds LogDateFilter from
 * LogCreatedDate. Entity-backed setters write and call AddConditionalIsDirty only on a real
 * change, and raise PropertyChanged on every assignment while an entity exists.
 */
using System;
using System.Windows;
using System.Linq.Expressions;

using CommonServiceLocator;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Data;

using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewingLogDetailsResponseViewModel : BaseEntityWrapper<CrewingLogDetailsResponse>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CrewingLogDetailsResponseViewModel(CrewingLogDetailsResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CrewingLogDetailsResponseViewModel(CrewingLogDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base has stored the entity, so LogCreatedDate is read from the
            // wrapped entity; if the entity is null, the filter starts at DateTime.MinValue.
            OnInitialised();
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CrewingLogDetailsResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        #region Public Properties

        /// <summary>
        /// This and the properties below ignore writes while Entity is null and notify even when
        /// the value was already equal.
        /// </summary>
        public string EventTypeID
        {
            get { return Entity?.EventTypeID; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EventTypeID, value))
                    {
                        Entity.EventTypeID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EventTypeID);
                }
            }
        }

        public string EventTypeDescription
        {
            get { return Entity?.EventTypeDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EventTypeDescription, value))
                    {
                        Entity.EventTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EventTypeDescription);
                }
            }
        }

        public string LogDescription
        {
            get { return Entity?.LogDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LogDescription, value))
                    {
                        Entity.LogDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LogDescription);
                }
            }
        }

        public string LogCreatedUserName
        {
            get { return Entity?.LogCreatedUserName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LogCreatedUserName, value))
                    {
                        Entity.LogCreatedUserName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LogCreatedUserName);
                }
            }
        }

        public string UserPrimaryRole
        {
            get { return Entity?.UserPrimaryRole; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserPrimaryRole, value))
                    {
                        Entity.UserPrimaryRole = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UserPrimaryRole);
                }
            }
        }

        public DateTime LogCreatedDate
        {
            // new DateTime() equals DateTime.MinValue, so OnInitialised can always take .Date from
            // this value.
            get { return Entity?.LogCreatedDate ?? new DateTime(); }
            set
            {
                if (Entity != null)
                {
                    // Boxed DateTime values compare by ticks and ignore Kind, so a UTC and a local
                    // value with the same ticks count as equal and are not written.
                    if (!Equals(Entity.LogCreatedDate, value))
                    {
                        Entity.LogCreatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LogCreatedDate);
                }
            }
        }

        public string OldValue
        {
            get { return Entity?.OldValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OldValue, value))
                    {
                        Entity.OldValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OldValue);
                }
            }
        }

        public string NewValue
        {
            get { return Entity?.NewValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NewValue, value))
                    {
                        Entity.NewValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NewValue);
                }
            }
        }
        #endregion

        /// <summary>
        /// Stored only here, outside the entity, so changing it never calls AddConditionalIsDirty.
        /// </summary>
        private DateTime? _logDateFilter = null;

        /// <summary>
        /// This is the constructor the single-context overload calls, passing true; it always wraps
        /// a newly created response object marked isNew.
        /// </summary>
        public CrewingLogDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty) :
           base(new CrewingLogDetailsResponse(), context, isNew: true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        private void OnInitialised()
        {
            // Date zeroes the time of day, so a LogCreatedDate of 09:10 on some day yields
            // midnight of that same day; the filter therefore matches by calendar day, not by
            // time.
            LogDateFilter = LogCreatedDate.Date;
            this.RaisePropertyChanged(() => LogDateFilter);
        }

        /// <summary>
        /// Null is stored as is, and because the setter has no equality check, assigning the
        /// current value still raises PropertyChanged.
        /// </summary>
        public DateTime? LogDateFilter
        {
            get { return _logDateFilter; }
            set
            {
                _logDateFilter = value;
                RaisePropertyChanged(() => LogDateFilter);
            }
        }
    }
}
