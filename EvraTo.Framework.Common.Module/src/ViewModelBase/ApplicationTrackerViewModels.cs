/*
 * Two view models expose ApplicationTrackerDetail and ApplicationTrackerRequest entities as
 * bindable properties that read and write straight through to Entity. Every setter follows one
 * pattern. With no Entity it does nothing. Otherwise it writes and conditionally marks dirty only
 * when the value differs, then raises a change notification either way. Constructors that receive
 * an entity pass false as the third base argument, while those that build a new entity pass true.
 * Both constructor chains default isStartMarkingDirty to true. FromDate on the request view model
 * also calls the OnFromDateChanged hook after a real change.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;
using System;
using System.ComponentModel;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Contracts.Enums;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds one ApplicationTrackerDetail and keeps no fields of its own; every value lives in the
    /// wrapped entity.
    /// </summary>
    public class ApplicationTrackerDetailViewModel : BaseEntityWrapper<ApplicationTrackerDetail>
    {
        public long ApplicationTrackerId
        {
            // With no entity the getter yields 0, so a binding shows 0 rather than failing on a
            // null reference.
            get { return Entity != null ? Entity.ApplicationTrackerId : 0; }
            set
            {
                // When Entity is null the assignment is dropped silently and no notification is
                // raised, so a bound view keeps showing its old value.
                if (Entity != null)
                {
                    // object.Equals boxes both sides and compares values, so assigning the current
                    // id again neither writes nor marks the entity dirty.
                    if (!object.Equals(Entity.ApplicationTrackerId, value))
                    {
                        Entity.ApplicationTrackerId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bound controls re-read the
                    // property after every assignment while an entity exists.
                    RaisePropertyChanged(() => this.ApplicationTrackerId);
                }
            }
        }
        public string ApplicationType
        {
            get { return Entity != null ? Entity.ApplicationType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApplicationType, value))
                    {
                        Entity.ApplicationType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ApplicationType);
                }
            }
        }
        public string Description
        {
            get { return Entity != null ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Description);
                }
            }
        }
        /// <summary>
        /// Nullable date: a missing entity and an entity with no date both read as null.
        /// </summary>
        public DateTime? Date
        {
            get { return Entity != null ? Entity.Date : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Date, value))
                    {
                        Entity.Date = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Date);
                }
            }
        }
        public int? RunId
        {
            get { return Entity != null ? Entity.RunId : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RunId, value))
                    {
                        Entity.RunId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RunId);
                }
            }
        }


        #region Constructors

        /// <summary>
        /// Wraps an existing entity and starts dirty tracking at once by passing
        /// isStartMarkingDirty as true.
        /// </summary>
        public ApplicationTrackerDetailViewModel(ApplicationTrackerDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// For an existing entity the third base argument is false; the fresh-entity constructors
        /// pass true there instead, which is the only difference besides the entity itself.
        /// </summary>
        public ApplicationTrackerDetailViewModel(ApplicationTrackerDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public ApplicationTrackerDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates an empty ApplicationTrackerDetail, so Entity is non-null and the setters take
        /// effect from the start.
        /// </summary>
        public ApplicationTrackerDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ApplicationTrackerDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Does no setup of its own; the property setters only act once Entity is non-null.
        /// </summary>
        public ApplicationTrackerDetailViewModel()
        {
        }

        #endregion
    }

    public partial class ApplicationTrackerRequestViewModel : BaseEntityWrapper<ApplicationTrackerRequest>
    {
        /// <summary>
        /// Same read-through pattern as the detail view model: a null Entity gives null, and writes
        /// only reach an existing entity.
        /// </summary>
        public string ApplicationTypeId
        {
            get { return Entity != null ? Entity.ApplicationTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApplicationTypeId, value))
                    {
                        Entity.ApplicationTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ApplicationTypeId);
                }
            }
        }
        public string Description
        {
            get { return Entity != null ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Description);
                }
            }
        }
        public DateTime? FromDate
        {
            get { return Entity != null ? Entity.FromDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    // Only a real change of the date reaches the hook below, so reassigning the
                    // same value does not fire it.
                    if (!object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                        // Called after the entity holds the new date and the dirty mark is added,
                        // and before the notification, so a handler sees the updated FromDate.
                        OnFromDateChanged();
                    }
                    RaisePropertyChanged(() => this.FromDate);
                }
            }
        }
        public DateTime? ToDate
        {
            get { return Entity != null ? Entity.ToDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ToDate);
                }
            }
        }
        /// <summary>
        /// A three-state flag that reads null both when the entity holds no value and when there is
        /// no entity.
        /// </summary>
        public bool? IsOnlyServiceExecution
        {
            get { return Entity != null ? Entity.IsOnlyServiceExecution : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOnlyServiceExecution, value))
                    {
                        Entity.IsOnlyServiceExecution = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsOnlyServiceExecution);
                }
            }
        }
        public int? RunId
        {
            get { return Entity != null ? Entity.RunId : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RunId, value))
                    {
                        Entity.RunId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RunId);
                }
            }
        }

        /// <summary>
        /// Partial-method hook with no body here; under C# rules it has an effect only if a part of
        /// this partial class gives it an implementation.
        /// </summary>
        partial void OnFromDateChanged();

        #region Constructors

        public ApplicationTrackerRequestViewModel(ApplicationTrackerRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public ApplicationTrackerRequestViewModel(ApplicationTrackerRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public ApplicationTrackerRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Mirrors the detail view model: a new ApplicationTrackerRequest with true as the third
        /// base argument.
        /// </summary>
        public ApplicationTrackerRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ApplicationTrackerRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        public ApplicationTrackerRequestViewModel()
        {
        }

        #endregion
    }


}
