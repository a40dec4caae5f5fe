/*
 * Wraps a CrewLogDetail entity as a bindable log row and keeps a date-only filter value beside it.
 * The only constructor creates a new CrewLogDetail, passes isNew true, and seeds LogDateFilter
 * from the entity's LogDate with the time of day removed. Entity-backed setters write and call
 * AddConditionalIsDirty only when the value changes, and raise PropertyChanged on every assignment
 * while an entity exists. LogDateFilter lives only in the view model: it is never compared, never
 * flagged dirty, and notifies on each set.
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
    public partial class CrewLogDetailViewModel : BaseEntityWrapper<CrewLogDetail>
    {
        #region Public Properties
        /// <summary>
        /// Every entity-backed property below follows the same pattern: null entity gives null or a
        /// default and ignores writes, an equal value skips the dirty call, and notification always
        /// follows.
        /// </summary>
        public string LogId
        {
            get { return Entity?.LogId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LogId, value))
                    {
                        Entity.LogId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LogId);
                }
            }
        }

        public string EventDescription
        {
            get { return Entity?.EventDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EventDescription, value))
                    {
                        Entity.EventDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EventDescription);
                }
            }
        }

        public DateTime LogDate
        {
            // new DateTime() is DateTime.MinValue, so reading LogDate.Date cannot fail for lack of
            // an entity.
            get { return Entity?.LogDate ?? new DateTime(); }
            set
            {
                if (Entity != null)
                {
                    // Boxed DateTime values compare by ticks only, so a value that differs from
                    // the stored one only in its Kind counts as unchanged and is not written.
                    if (!Equals(Entity.LogDate, value))
                    {
                        Entity.LogDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LogDate);
                }
            }
        }

        public string UserDisplayName
        {
            get { return Entity?.UserDisplayName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserDisplayName, value))
                    {
                        Entity.UserDisplayName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UserDisplayName);
                }
            }
        }

        public string UserRole
        {
            get { return Entity?.UserRole; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserRole, value))
                    {
                        Entity.UserRole = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UserRole);
                }
            }
        }

        public string OldValueDescription
        {
            get { return Entity?.OldValueDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OldValueDescription, value))
                    {
                        Entity.OldValueDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OldValueDescription);
                }
            }
        }

        public string NewValueDescription
        {
            get { return Entity?.NewValueDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NewValueDescription, value))
                    {
                        Entity.NewValueDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NewValueDescription);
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

        #endregion

        /// <summary>
        /// Kept in the view model rather than the entity, so changing it leaves the entity and its
        /// dirty state untouched.
        /// </summary>
        private DateTime? _logDateFilter = null;

        /// <summary>
        /// Always wraps a freshly built CrewLogDetail; OnInitialised runs after the base
        /// constructor, so Entity is already set when LogDate is read.
        /// </summary>
        public CrewLogDetailViewModel(INavigationContext context, bool isStartMarkingDirty) :
           base(new CrewLogDetail(), context, isNew: true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        private void OnInitialised()
        {
            // Date keeps the calendar day and zeroes the time, so a LogDate of 14:35 on some day
            // gives midnight of that same day; a default LogDate gives DateTime.MinValue.
            LogDateFilter = LogDate.Date;
            this.RaisePropertyChanged(() => LogDateFilter);
        }

        /// <summary>
        /// Null is accepted and stored as is; the setter has no equality check, so assigning the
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
