/*
 * Exposes a ChangeLogResponse entity's text fields as bindable properties that read and write
 * straight through to the wrapped Entity. Every setter follows one pattern. It does nothing when
 * Entity is null, writes and calls AddConditionalIsDirty only when the value really differs, and
 * raises PropertyChanged whether or not it changed. Getters return null when there is no Entity.
 * The constructors either wrap a supplied entity or create a new ChangeLogResponse, and pass the
 * dirty-tracking flag on to the base wrapper.
 */
using System;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew.Generated
{
    public partial class ChangeLogResponseViewModel : BaseEntityWrapper<ChangeLogResponse>
    {
        #region Properties

        public string EventTypeId
        {
            get
            {
                return Entity?.EventTypeId;
            }
            set
            {
                // With no Entity the assignment is dropped silently and no change notification is
                // raised.
                if (Entity != null)
                {
                    // object.Equals compares strings by value and treats two nulls as equal, so
                    // assigning the same text leaves the dirty state untouched.
                    if (!object.Equals(Entity.EventTypeId, value))
                    {
                        Entity.EventTypeId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bound views re-read the
                    // property after every assignment.
                    RaisePropertyChanged(() => EventTypeId);
                }
            }
        }
        public string EventTypeDescription
        {
            get
            {
                return Entity?.EventTypeDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EventTypeDescription, value))
                    {
                        Entity.EventTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventTypeDescription);
                }
            }
        }
        public string LogDescription
        {
            get
            {
                return Entity?.LogDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogDescription, value))
                    {
                        Entity.LogDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogDescription);
                }
            }
        }
        public string LogCreatedUserName
        {
            get
            {
                return Entity?.LogCreatedUserName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogCreatedUserName, value))
                    {
                        Entity.LogCreatedUserName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogCreatedUserName);
                }
            }
        }
        public string LogCreatedUserRole
        {
            get
            {
                return Entity?.LogCreatedUserRole;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogCreatedUserRole, value))
                    {
                        Entity.LogCreatedUserRole = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogCreatedUserRole);
                }
            }
        }
        public string OldValue
        {
            get
            {
                return Entity?.OldValue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OldValue, value))
                    {
                        Entity.OldValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OldValue);
                }
            }
        }
        public string NewValue
        {
            get
            {
                return Entity?.NewValue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NewValue, value))
                    {
                        Entity.NewValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NewValue);
                }
            }
        }
        #endregion

        #region Other Properties

        /// <summary>
        /// Computed on every read from LogCreatedDate with its time part removed; a log created at
        /// 14:30 on a given day yields midnight of that day. It has no setter and raises no
        /// notification of its own.
        /// </summary>
        public DateTime UpdatedOnDate
        {
            get { return LogCreatedDate.Date; }
        }
        #endregion
        #region Constructors

        /// <summary>
        /// Wraps an existing entity and passes false as the third base argument, where the
        /// constructor that creates a new entity passes true.
        /// </summary>
        public ChangeLogResponseViewModel(ChangeLogResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true and gets its fresh entity from the next
        /// constructor.
        /// </summary>
        public ChangeLogResponseViewModel(INavigationContext context) : this(context, true)
        {

        }

        /// <summary>
        /// Wraps a newly created, empty ChangeLogResponse instead of a supplied one.
        /// </summary>
        public ChangeLogResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : 
            base(new ChangeLogResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Leaves all setup to the base class's parameterless constructor; no entity or context is
        /// passed from here.
        /// </summary>
        public ChangeLogResponseViewModel()
        {

        }
        #endregion
    }
}
