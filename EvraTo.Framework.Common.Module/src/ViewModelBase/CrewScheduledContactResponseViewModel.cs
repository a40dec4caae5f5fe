/*
 * Presents one scheduled crew contact record to the UI as a thin wrapper over a
 * CrewScheduledContactResponse entity created in the constructor. Properties read from and write
 * to Entity with one pattern throughout. Writes are ignored without an Entity; a real change is
 * stored and passed to AddConditionalIsDirty; PropertyChanged is raised on every set that reaches
 * the entity. The contact date passes through OnCckDateChanging before it is compared and stored,
 * and two rules check the date and the reason id. Cleanup releases event subscribers and the item
 * held in _assignedBy before handing over to the base class.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Besides the entity, the wrapper keeps a scroll item, a selection flag and a selection event,
    /// and Cleanup is where the item and the event are released.
    /// </summary>
    public class CrewScheduledContactResponseViewModel : BaseEntityWrapper<CrewScheduledContactResponse>
    {
        /// <summary>
        /// Cleanup calls this item's own Cleanup and then drops the reference, so a repeated
        /// Cleanup skips it.
        /// </summary>
        private BaseScrollItem<UserSearchResponse> _assignedBy = null;
        private bool _isSelected = false;
        /// <summary>
        /// Cleanup removes every handler, so after cleanup this view model no longer holds
        /// references to its subscribers.
        /// </summary>
        public event EventHandler IsSelectedChanged;
        /// <summary>
        /// Registers two rules, each returning a message text when the field is invalid and
        /// string.Empty when it passes.
        /// </summary>
        private void CreateValidationRules()
        {

            AddPropertyValidation(() => CckDate,
                () =>
                {
                    // The lower bound is today's local midnight from DateTime.Now.Date, so a
                    // contact date of today at 00:00 passes and one from yesterday fails. The rule
                    // reads the current clock each time, so a date that passed earlier can fail
                    // after the day rolls over.
                    if (CckDate == null)
                        return "Scheduled contact date cannot be blank.";
                    else if (CckDate < DateTime.Now.Date)
                        return "Scheduled contact date must be greater than or equal to today's date.";
                    else
                        return string.Empty;
                });

            AddPropertyValidation(() => CcrId,
                () =>
                {
                    // A whitespace-only reason id is treated as blank.
                    if (string.IsNullOrWhiteSpace(CcrId))
                        return "Scheduled contact reason cannot be blank";
                    else
                        return string.Empty;
                });
        }

        /// <summary>
        /// Tears down this class's state before calling base.Cleanup. Each step checks for null
        /// first, so a second call skips work already done here.
        /// </summary>
        public override void Cleanup()
        {
            if (IsSelectedChanged != null)
            {
                // GetInvocationList returns a snapshot array, so removing handlers inside the loop
                // does not disturb iteration. Nulling the field afterwards clears the event
                // regardless.
                foreach (EventHandler handler in IsSelectedChanged.GetInvocationList())
                {
                    IsSelectedChanged -= handler;
                }
                IsSelectedChanged = null;
            }

            if (this._assignedBy != null)
            {
                this._assignedBy.Cleanup();
                this._assignedBy = null;
            }

            base.Cleanup();
        }
        #region Properties

        public DateTime CckDate
        {
            // Without an Entity the getter returns default(DateTime), i.e. DateTime.MinValue,
            // which the date rule reports as earlier than today.
            get => Entity?.CckDate ?? default(DateTime);

            set
            {
                if (Entity != null)
                {
                    // Normalises before the equality check, so a Local or UTC value falling on the
                    // stored day does not mark the record dirty.
                    OnCckDateChanging(ref value);

                    if (!object.Equals(Entity.CckDate, value))
                    {
                        Entity.CckDate = value;

                        AddConditionalIsDirty();
                    }

                    // Raised even when unchanged, so the view re-reads the normalised date.
                    RaisePropertyChanged(() => CckDate);
                }
            }
        }

        public string CckId
        {
            get => Entity?.CckId;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CckId, value))
                    {
                        Entity.CckId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CckId);
                }
            }
        }

        public string CckNotes
        {
            get => Entity?.CckNotes;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CckNotes, value))
                    {
                        Entity.CckNotes = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CckNotes);
                }
            }
        }

        public string CckUserRequested
        {
            get => Entity?.CckUserRequested;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CckUserRequested, value))
                    {
                        Entity.CckUserRequested = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CckUserRequested);
                }
            }
        }

        public string CcrId
        {
            get => Entity?.CcrId;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CcrId, value))
                    {
                        Entity.CcrId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CcrId);
                }
            }
        }

        public string CctId
        {
            get => Entity?.CctId;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CctId, value))
                    {
                        Entity.CctId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CctId);
                }
            }
        }

        public string CmoId
        {
            get => Entity?.CmoId;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CmoId, value))
                    {
                        Entity.CmoId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CmoId);
                }
            }
        }

        public string CrcId
        {
            get => Entity?.CrcId;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrcId, value))
                    {
                        Entity.CrcId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrcId);
                }
            }
        }

        public string CrwId
        {
            get => Entity?.CrwId;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrwId, value))
                    {
                        Entity.CrwId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwId);
                }
            }
        }

        public string SetId
        {
            get => Entity?.SetId;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SetId);
                }
            }
        }
        public string AplId
        {
            get => Entity?.AplId;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AplId, value))
                    {
                        Entity.AplId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AplId);
                }
            }
        }

        /// <summary>
        /// Stored separately from UserDetailAssignedUser, and setting one here does not update the
        /// other.
        /// </summary>
        public string CckAssignedUsrId
        {
            get => Entity?.CckAssignedUsrId;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CckAssignedUsrId, value))
                    {
                        Entity.CckAssignedUsrId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CckAssignedUsrId);
                }
            }
        }

        /// <summary>
        /// Falls back to false without an Entity. This flag and IsScheduledOverdue are stored
        /// values written through their setters, not computed here from CckDate.
        /// </summary>
        public bool CckCancelled
        {
            get => Entity?.CckCancelled ?? false;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CckCancelled, value))
                    {
                        Entity.CckCancelled = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CckCancelled);
                }
            }
        }

        public bool IsScheduledOverdue
        {
            get => Entity?.IsScheduledOverdue ?? false;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsScheduledOverdue, value))
                    {
                        Entity.IsScheduledOverdue = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsScheduledOverdue);
                }
            }
        }

        /// <summary>
        /// object.Equals defers to the type's own Equals, so whether a distinct but equal instance
        /// counts as unchanged depends on CrewContactReasonDetails. No link to CcrId is kept here.
        /// </summary>
        public CrewContactReasonDetails CrewContactReason
        {
            get => Entity?.CrewContactReason;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewContactReason, value))
                    {
                        Entity.CrewContactReason = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewContactReason);
                }
            }
        }

        public UserDetailAssignedUserDetails UserDetailAssignedUser
        {
            get => Entity?.UserDetailAssignedUser;

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserDetailAssignedUser, value))
                    {
                        Entity.UserDetailAssignedUser = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UserDetailAssignedUser);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Always starts from a new, empty entity. isStartMarkingDirty goes to the base constructor
        /// unchanged, and OnInitialised runs once base construction is done.
        /// </summary>
        public CrewScheduledContactResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewScheduledContactResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only Local or UTC values are touched: they are cut to midnight of their own day and
        /// relabelled Unspecified without time-zone conversion. For example, a UTC value at 18:45
        /// becomes 00:00 of that day. A value that is already Unspecified is stored with its time
        /// of day unchanged.
        /// </summary>
        private void OnCckDateChanging(ref DateTime value)
        {
            if (value.Kind != DateTimeKind.Unspecified)
                value = DateTime.SpecifyKind(value.Date, DateTimeKind.Unspecified);
        }

        #endregion
    }
}
