/*
 * Two view models wrap planned-maintenance entities and expose their fields as bindable properties
 * that read from and write through to the wrapped Entity. Each setter marks the wrapper dirty only
 * when the value really changes. It still raises a change notification on every assignment while
 * an entity is present. Constructors chain down to the base wrapper: ones given an existing entity
 * pass false as the third flag, and context-only ones create a new entity and pass true. The notes
 * wrapper also supplies fixed save, delete and delete-confirmation messages.
 */
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using System;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ScheduleTaskSupportingNotesViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.PlannedMaintenance.ScheduleTaskSupportingNotes>
    {
        #region ViewModel Properties

        /// <summary>
        /// Getter yields null when no entity is wrapped. The setter follows the pattern shared by
        /// every property here: skip when Entity is null, compare, write, mark dirty, then notify.
        /// </summary>
        public string PsnId
        {
            get
            {
                return Entity == null ? null : Entity.PsnId;
            }
            set
            {
                // With no wrapped entity, an assignment is dropped silently and no notification is
                // raised.
                if (Entity != null)
                {
                    // object.Equals copes with null on either side, so assigning null over null,
                    // or "A" over "A", counts as no change and skips AddConditionalIsDirty.
                    if (!object.Equals(Entity.PsnId, value))
                    {
                        Entity.PsnId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised outside the inequality check, so listeners are notified on every
                    // assignment while an entity is wrapped, not only on changes.
                    RaisePropertyChanged(() => this.PsnId);
                }
            }
        }
        public string PstId
        {
            get
            {
                return Entity == null ? null : Entity.PstId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PstId);
                }
            }
        }
        public string NoteText
        {
            get
            {
                return Entity == null ? null : Entity.NoteText;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NoteText, value))
                    {
                        Entity.NoteText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NoteText);
                }
            }
        }
        public string CreatedBy
        {
            get
            {
                return Entity == null ? null : Entity.CreatedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CreatedBy);
                }
            }
        }
    
        /// <summary>
        /// Falls back to false rather than null when no entity is wrapped. The comparison below
        /// boxes both bools, and object.Equals compares them by value.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return Entity == null ? false : Entity.IsDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Defaults isStartMarkingDirty to true by chaining to the three-argument overload.
        /// </summary>
        public ScheduleTaskSupportingNotesViewModel(ScheduleTaskSupportingNotes entity, INavigationContext context) : this(entity, context, true)
        { }

        /// <summary>
        /// Wraps the supplied entity with false as the third base argument. The caller's
        /// dirty-marking choice and a trailing true are forwarded unchanged.
        /// </summary>
        public ScheduleTaskSupportingNotesViewModel(ScheduleTaskSupportingNotes entity, INavigationContext context, bool isStartMarkingDirty): base(entity, context, false, isStartMarkingDirty, true)
        { }

        public ScheduleTaskSupportingNotesViewModel(INavigationContext context) : this(context, true)
        { }

        /// <summary>
        /// Creates a blank entity and passes true as the third base argument, the reverse of the
        /// existing-entity constructor.
        /// </summary>
        public ScheduleTaskSupportingNotesViewModel(INavigationContext context, bool isStartMarkingDirty): base(new ScheduleTaskSupportingNotes(), context, true, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// Passes no entity or context to the base, so the null checks in every property getter and
        /// setter matter here.
        /// </summary>
        public ScheduleTaskSupportingNotesViewModel()
        { }

        #endregion
        #region Abstract Impl

        /// <summary>
        /// The entity argument is ignored, so every saved note yields the same text.
        /// </summary>
        protected override string GetSuccessSaveMessage(ScheduleTaskSupportingNotes entity)
        {
           return "Supporting notes saved successfully.";
        }

        protected override string GetSuccessDeleteMessage(ScheduleTaskSupportingNotes entity)
        {
            return "Supporting notes deleted successfully.";
        }

        /// <summary>
        /// Shown before a delete, with the same wording whichever note is targeted.
        /// </summary>
        protected override string GetConfirmDeleteMessage(ScheduleTaskSupportingNotes entity)
        {
            return "Are you sure you want to delete supporting note?";
        }

        #endregion
    }

    /// <summary>
    /// Wraps a request carrying a vessel and job identifier. It uses the same write-through,
    /// dirty-on-change and always-notify pattern as the notes wrapper, but has no message
    /// overrides.
    /// </summary>
    public class RoundsScheduleTaskRequestViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.PlannedMaintenance.RoundsScheduleTaskRequest>
    {
        #region ViewModel Properties

        public string VesselId
        {
            get
            {
                return Entity == null ? null : Entity.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    // An unchanged identifier skips dirty marking but still notifies below.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        public string JobId
        {
            get
            {
                return Entity == null ? null : Entity.JobId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.JobId);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Defaults isStartMarkingDirty to true for an existing request.
        /// </summary>
        public RoundsScheduleTaskRequestViewModel(RoundsScheduleTaskRequest entity, INavigationContext context) : this(entity, context, true)
        { }

        public RoundsScheduleTaskRequestViewModel(RoundsScheduleTaskRequest entity, INavigationContext context, bool isStartMarkingDirty): base(entity, context, false, isStartMarkingDirty, true)
        { }

        public RoundsScheduleTaskRequestViewModel(INavigationContext context) : this(context, true)
        { }

        /// <summary>
        /// Starts from a new, empty request with true as the third base flag.
        /// </summary>
        public RoundsScheduleTaskRequestViewModel(INavigationContext context, bool isStartMarkingDirty): base(new RoundsScheduleTaskRequest(), context, true, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// No entity is passed, so the properties rely on their null checks.
        /// </summary>
        public RoundsScheduleTaskRequestViewModel()
        { }

        #endregion
    }
}
