/*
 * Gives a data-bound screen editable access to one EventLogDetail held by BaseEntityWrapper. A
 * setter compares the old and new value with object.Equals and writes the field and calls
 * AddConditionalIsDirty only when they differ. It then raises the change notification for that
 * property either way. The entity is either supplied to a constructor or created fresh, and the
 * constructors pass it to the base with the context and the isStartMarkingDirty choice. State
 * lives only in the wrapped entity; the view model keeps no fields of its own.
 */
using System;
using EvraTo.Framework.Common.Services;
using System.ComponentModel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Replication;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Exposes an event log entry to the screen. Every property reads and writes straight through
    /// to Entity. When there is no Entity, getters return the type's default and setters do
    /// nothing, not even a change notification.
    /// </summary>
    public class EventLogDetailViewModel : BaseEntityWrapper<EventLogDetail>
    {
        /// <summary>
        /// Reads 0 when there is no Entity, so 0 cannot tell an unloaded entry from a real id of 0.
        /// </summary>
        public long EventLogId
        {
            get
            {                
                // The same Entity check is repeated in every getter and setter. Without it,
                // binding a screen before an entry is attached would throw a
                // NullReferenceException on the first read.
                return Entity != null ? Entity.EventLogId : 0;
            }
            set
            {
                if(Entity != null)
                {
                    // The entry is marked dirty only on a real change. Setting the same value
                    // again leaves the dirty state alone.
                    if (!object.Equals(Entity.EventLogId, value))
                    {
                        // The field is written before AddConditionalIsDirty and
                        // RaisePropertyChanged run. Anything reacting to either call therefore
                        // reads the new value through the getter.
                        Entity.EventLogId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised even when the value did not change, so bound
                    // controls re-read it after every set.
                    RaisePropertyChanged(() => EventLogId);
                }
            }
        }
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // A string is compared ordinally and case-sensitively, so "abc" to "ABC"
                    // counts as an edit. Null and "" are not equal, so clearing a null field to ""
                    // also marks the entry dirty.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        // Example: Entity.VesselId is "V1". Setting "V1" again skips this write
                        // and the dirty call but still notifies. Setting "V2" writes the field,
                        // marks the entry dirty, then notifies.
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string VesselName
        {
            get
            {
                return Entity != null ? Entity.VesselName : null;
            }
            set
            {
                if (Entity != null)
                {
                    // VesselName, VesselId and ShortName are separate fields on the entity.
                    // Changing one here does not update or check the others.
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        public string ShortName
        {
            get
            {
                return Entity != null ? Entity.ShortName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShortName, value))
                    {
                        Entity.ShortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShortName);
                }
            }
        }
        /// <summary>
        /// Non-nullable, so with no Entity this reads DateTime.MinValue rather than null.
        /// </summary>
        public DateTime LogDate
        {
            get
            {                
                return Entity != null ? Entity.LogDate : default(DateTime);
            }
            set
            {
                if(Entity != null)
                {
                    // Equals on a DateTime compares ticks only. A value with the same ticks but a
                    // different Kind is treated as unchanged, so neither the dirty flag nor
                    // Entity.LogDate is updated.
                    if (!object.Equals(Entity.LogDate, value))
                    {
                        Entity.LogDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogDate);
                }
            }
        }
        public DateTime? ReceivedOn
        {
            get
            {                
                // default(DateTime?) is null, so this reads the same whether Entity is missing or
                // ReceivedOn is simply unset.
                return Entity != null ? Entity.ReceivedOn : default(DateTime?);
            }
            set
            {
                if(Entity != null)
                {
                    // Two nulls are equal here, so clearing an already empty date does not mark
                    // the entry dirty.
                    if (!object.Equals(Entity.ReceivedOn, value))
                    {
                        // ReceivedOn, InitialDate and LogDate are checked only against their own
                        // previous values. Nothing here compares one date with another.
                        Entity.ReceivedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedOn);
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
                        // String equality here is character by character. For a long text such as
                        // Description, a single trailing space or changed letter counts as an edit
                        // and marks the entry dirty.
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }
        public string EventApplication
        {
            get
            {
                return Entity != null ? Entity.EventApplication : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EventApplication, value))
                    {
                        Entity.EventApplication = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventApplication);
                }
            }
        }
        public string RunningPageOrProc
        {
            get
            {
                return Entity != null ? Entity.RunningPageOrProc : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RunningPageOrProc, value))
                    {
                        Entity.RunningPageOrProc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RunningPageOrProc);
                }
            }
        }
        public string Functionality
        {
            get
            {
                return Entity != null ? Entity.Functionality : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Functionality, value))
                    {
                        Entity.Functionality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Functionality);
                }
            }
        }
        public string Parameter
        {
            get
            {
                return Entity != null ? Entity.Parameter : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Parameter, value))
                    {
                        Entity.Parameter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Parameter);
                }
            }
        }
        public string StackTrace
        {
            get
            {
                return Entity != null ? Entity.StackTrace : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StackTrace, value))
                    {
                        // The whole trace is replaced as one string, with no trimming or merging.
                        // A pasted trace that differs only in line endings is still a change.
                        Entity.StackTrace = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StackTrace);
                }
            }
        }
        public string Comment
        {
            get
            {
                return Entity != null ? Entity.Comment : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comment);
                }
            }
        }
        /// <summary>
        /// Reads false when there is no Entity, the same as an entry that has not been reviewed.
        /// </summary>
        public bool IsReviewed
        {
            get
            {
                return Entity != null ? Entity.IsReviewed : false;
            }
            set
            {
                if (Entity != null)
                {
                    // The boxed bools compare by value, so only a true/false flip marks the entry
                    // dirty.
                    if (!object.Equals(Entity.IsReviewed, value))
                    {
                        // IsReviewed, ReviewedBy and ReviewedOn are independent properties.
                        // Setting one does not fill in or clear the others, so a caller marking an
                        // entry reviewed must set each one itself.
                        Entity.IsReviewed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsReviewed);
                }
            }
        }
        public DateTime? InitialDate
        {
            get
            {                
                return Entity != null ? Entity.InitialDate : default(DateTime?);
            }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.InitialDate, value))
                    {
                        Entity.InitialDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InitialDate);
                }
            }
        }
        public string EventLogType
        {
            get
            {
                return Entity != null ? Entity.EventLogType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EventLogType, value))
                    {
                        Entity.EventLogType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventLogType);
                }
            }
        }
        public string ReviewedBy
        {
            get
            {
                return Entity != null ? Entity.ReviewedBy : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReviewedBy, value))
                    {
                        Entity.ReviewedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReviewedBy);
                }
            }
        }
        /// <summary>
        /// Unlike LogDate this is nullable, so with no Entity it reads null.
        /// </summary>
        public DateTime? ReviewedOn
        {
            get
            {                
                return Entity != null ? Entity.ReviewedOn : default(DateTime?);
            }
            set
            {
                if(Entity != null)
                {
                    if (!object.Equals(Entity.ReviewedOn, value))
                    {
                        // Assigning a date where the field was null is a change, because
                        // object.Equals returns false when only one side is null. The first
                        // assignment writes the field and marks the entry dirty.
                        Entity.ReviewedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReviewedOn);
                }
            }
        }        

        #region Constructors

        /// <summary>
        /// Wraps an existing entry with isStartMarkingDirty set to true. Callers who need the other
        /// setting use the three-argument form.
        /// </summary>
        public EventLogDetailViewModel(EventLogDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The only difference from the context-only path is the third base argument, false here
        /// and true there. What each flag means is decided by BaseEntityWrapper.
        /// </summary>
        public EventLogDetailViewModel(EventLogDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Behaves as the two-argument constructor below with isStartMarkingDirty set to true.
        /// </summary>
        public EventLogDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// A fresh EventLogDetail is created and handed to the base for each instance, so two view
        /// models built this way never share an entity.
        /// </summary>
        public EventLogDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EventLogDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Adds no setup of its own and passes no entity or context to the base. Whether Entity is
        /// set afterwards depends entirely on BaseEntityWrapper's parameterless constructor or a
        /// later assignment.
        /// </summary>
        public EventLogDetailViewModel()
        {
        }

        #endregion
    }
}
