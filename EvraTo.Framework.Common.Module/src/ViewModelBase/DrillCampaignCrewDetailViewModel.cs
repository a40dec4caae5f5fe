/*
 * Wraps one DrillCampaignCrewDetail entity for binding. Nearly every public property reads and
 * writes straight through to the wrapped Entity, calling AddConditionalIsDirty only when a value
 * really changes and raising PropertyChanged whenever an Entity is present. Construction runs
 * OnInitialised, which composes CrewName from the surname and first name and then registers the
 * property validations. The validations read the private fields _isOtherAttendee and
 * _reportProgressToDate, so the name, position and company checks and the completion-date limit
 * depend on them. IsMeetingAttendend is the one property that also raises an event, and Cleanup
 * detaches every handler of that event before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.DrillCampaign;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DrillCampaignCrewDetailViewModel : BaseEntityWrapper<DrillCampaignCrewDetail>
    {
        /// <summary>
        /// A public delegate field rather than an event, so assigning it with = replaces any
        /// earlier callback.
        /// </summary>
        public Action OnSelected;

        /// <summary>
        /// Also a plain delegate field: = overwrites whatever was set before, while += chains
        /// another callback.
        /// </summary>
        public Action ExternalChanges;

        /// <summary>
        /// Written directly by SetIsSelectedInternally, which then raises change notification for
        /// IsSelected.
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// When true, Company, OtherAttendeeName and Position must each be non-blank; when false,
        /// their validations return string.Empty whatever the properties hold.
        /// </summary>
        private bool _isOtherAttendee;

        /// <summary>
        /// Upper limit for AttendeeCompletionDate in its validation; while this is null, no upper
        /// limit is checked.
        /// </summary>
        private DateTime? _reportProgressToDate;

        /// <summary>
        /// Each rule is a lambda over this instance, so whenever it runs it sees the current values
        /// of _isOtherAttendee, _reportProgressToDate and the properties, not the values at
        /// registration.
        /// </summary>
        private void CreateValidations()
        {
            // Whitespace-only input counts as blank: a Company of three spaces fails while
            // _isOtherAttendee is true.
            this.AddPropertyValidation(() => Company, () => (_isOtherAttendee && string.IsNullOrWhiteSpace(Company)) ? "Company cannot be blank." : string.Empty);

            this.AddPropertyValidation(() => OtherAttendeeName, () => (_isOtherAttendee && string.IsNullOrWhiteSpace(OtherAttendeeName)) ? "Name cannot be blank." : string.Empty);

            this.AddPropertyValidation(() => Position, () => (_isOtherAttendee && string.IsNullOrWhiteSpace(Position)) ? "Position cannot be blank." : string.Empty);

            this.AddPropertyValidation(() => AttendeeCompletionDate, () =>
            {
                // A missing date is reported before any range check, and this applies even to a
                // deleted row.
                if (AttendeeCompletionDate == null)
                {
                    return Messages.DateBlankMessage;
                }
                else if (!IsDeleted && AttendeeCompletionDate != null && _reportProgressToDate != null && AttendeeCompletionDate.Value > _reportProgressToDate.Value)
                {
                    return "Completion date cannot be greater than Report Progresst completion date.";
                }

                // Valid when a date is present and on or before the limit, when no limit is set,
                // or when the row is deleted.
                return null;
            });
        }

        /// <summary>
        /// Sets selection without writing the entity or marking it dirty, then raises the
        /// IsSelected notification so bindings refresh; it does not invoke OnSelected.
        /// </summary>
        public void SetIsSelectedInternally(bool isSelected)
        {
            _isSelected = isSelected;
            RaisePropertyChanged(() => IsSelected);
        }

        /// <summary>
        /// Removes each subscribed handler one by one and then nulls the event, so this instance
        /// keeps no references to its subscribers once base.Cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (IsMeetingAttendendChanged != null)
            {
                foreach (EventHandler d in IsMeetingAttendendChanged.GetInvocationList())
                {
                    IsMeetingAttendendChanged -= d;
                }
                IsMeetingAttendendChanged = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Pattern shared by the entity-backed properties below: the getter yields null without an
        /// Entity. The setter ignores the value entirely without an Entity, writes and calls
        /// AddConditionalIsDirty only when Equals reports a change, and raises PropertyChanged even
        /// when the value is unchanged.
        /// </summary>
        public string VclId
        {
            get
            {
                return Entity != null ? Entity.VclId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VclId, value))
                    {
                        Entity.VclId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VclId);
                }
            }
        }

        public string VdcId
        {
            get
            {
                return Entity != null ? Entity.VdcId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VdcId, value))
                    {
                        Entity.VdcId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VdcId);
                }
            }
        }

        public string CrwId
        {
            get
            {
                return Entity != null ? Entity.CrwId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwId, value))
                    {
                        Entity.CrwId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwId);
                }
            }
        }

        /// <summary>
        /// Overwritten during construction with text composed from CrewSurname and CrewFirstName,
        /// so the stored value is replaced whenever the two differ.
        /// </summary>
        public string CrewName
        {
            get
            {
                return Entity != null ? Entity.CrewName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewName, value))
                    {
                        Entity.CrewName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewName);
                }
            }
        }

        public string RnkId
        {
            get
            {
                return Entity != null ? Entity.RnkId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RnkId);
                }
            }
        }

        public string RankDescription
        {
            get
            {
                return Entity != null ? Entity.RankDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public string RankShortCode
        {
            get
            {
                return Entity != null ? Entity.RankShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public string DepId
        {
            get
            {
                return Entity != null ? Entity.DepId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepId, value))
                    {
                        Entity.DepId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepId);
                }
            }
        }

        public string DepartmentDescription
        {
            get
            {
                return Entity != null ? Entity.DepartmentDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentDescription, value))
                    {
                        Entity.DepartmentDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentDescription);
                }
            }
        }

        public string DepartmentShortCode
        {
            get
            {
                return Entity != null ? Entity.DepartmentShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentShortCode, value))
                    {
                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }

        public string Notes
        {
            get
            {
                return Entity != null ? Entity.Notes : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Notes);
                }
            }
        }

        /// <summary>
        /// Also read by the AttendeeCompletionDate validation: while this is true, the date may
        /// exceed _reportProgressToDate, though it must still be present.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return (Entity != null ? Entity.IsDeleted : false);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Raised by the IsMeetingAttendend setter only when the stored value actually changes,
        /// with this view model as sender and EventArgs.Empty as arguments.
        /// </summary>
        public event EventHandler IsMeetingAttendendChanged;
        public bool IsMeetingAttendend
        {
            get
            {
                return (Entity != null ? Entity.IsMeetingAttendend : false);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsMeetingAttendend, value))
                    {
                        Entity.IsMeetingAttendend = value;
                        AddConditionalIsDirty();
                        // Fired after the entity write and dirty marking but before the
                        // PropertyChanged below, so handlers run ahead of binding notifications
                        // yet already read the new value through the getter.
                        OnIsMeetingAttendendChanged();
                    }

                    RaisePropertyChanged(() => IsMeetingAttendend);
                }
            }
        }

        public string DclIdParticipantType
        {
            get
            {
                return Entity != null ? Entity.DclIdParticipantType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DclIdParticipantType, value))
                    {
                        Entity.DclIdParticipantType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DclIdParticipantType);
                }
            }
        }

        public string ParticipantType
        {
            get
            {
                return Entity != null ? Entity.ParticipantType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParticipantType, value))
                    {
                        Entity.ParticipantType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParticipantType);
                }
            }
        }

        public string Identity
        {
            get
            {
                return Entity != null ? Entity.Identity : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Identity, value))
                    {
                        Entity.Identity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Identity);
                }
            }
        }

        public string OtherAttendeeName
        {
            get
            {
                return Entity != null ? Entity.OtherAttendeeName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OtherAttendeeName, value))
                    {
                        Entity.OtherAttendeeName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OtherAttendeeName);
                }
            }
        }

        public string Position
        {
            get
            {
                return Entity != null ? Entity.Position : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Position);
                }
            }
        }

        public string Company
        {
            get
            {
                return Entity != null ? Entity.Company : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Company, value))
                    {
                        Entity.Company = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Company);
                }
            }
        }

        public string CrwIdTp
        {
            get
            {
                return Entity != null ? Entity.CrwIdTp : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrwIdTp, value))
                    {
                        Entity.CrwIdTp = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrwIdTp);
                }
            }
        }

        /// <summary>
        /// CrewFirstName and CrewSurname feed the CrewName composed in OnInitialised; setting them
        /// later does not recompose CrewName.
        /// </summary>
        public string CrewFirstName
        {
            get
            {
                return Entity != null ? Entity.CrewFirstName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewFirstName);
                }
            }
        }

        public string CrewMiddleName
        {
            get
            {
                return Entity != null ? Entity.CrewMiddleName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewMiddleName);
                }
            }
        }

        public string CrewSurname
        {
            get
            {
                return Entity != null ? Entity.CrewSurname : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewSurname, value))
                    {
                        Entity.CrewSurname = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewSurname);
                }
            }
        }

        public string VdhId
        {
            get
            {
                return Entity != null ? Entity.VdhId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VdhId, value))
                    {
                        Entity.VdhId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VdhId);
                }
            }
        }

        /// <summary>
        /// The null-propagating getter returns null both when there is no Entity and when the
        /// entity has no date, and the validation treats both cases as blank.
        /// </summary>
        public DateTime? AttendeeCompletionDate
        {
            get
            {
                return Entity?.AttendeeCompletionDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AttendeeCompletionDate, value))
                    {
                        Entity.AttendeeCompletionDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttendeeCompletionDate);
                }
            }
        }

        /// <summary>
        /// Wraps a crew attendee the service returned.
        /// </summary>
        public DrillCampaignCrewDetailViewModel(DrillCampaignCrewDetail entity, INavigationContext context) : base(entity, context, false, true, true)
        {
            // Runs after the base constructor; with a null Entity, the CrewName assignment inside
            // OnInitialised is ignored by its setter.
            OnInitialised();
        }

        /// <summary>
        /// Composes CrewName from the surname, then a comma, a space and the first name, each part
        /// only if it is not blank: surname S with first name F gives "S, F", a blank surname with
        /// F gives ", F", and both blank give an empty string. CrewMiddleName is not used.
        /// </summary>
        private void OnInitialised()
        {
            // Goes through the CrewName setter, so AddConditionalIsDirty runs during construction
            // whenever the composed text differs from the stored value.
            CrewName = (!String.IsNullOrWhiteSpace(CrewSurname) ? CrewSurname : string.Empty) +
                (!String.IsNullOrWhiteSpace(CrewFirstName) ? ", " + CrewFirstName : string.Empty);

            CreateValidations();
        }

        /// <summary>
        /// Checks the event for null, so a change with no subscribers does nothing here. Handlers
        /// run synchronously and finish before the setter raises PropertyChanged.
        /// </summary>
        private void OnIsMeetingAttendendChanged()
        {
            if (IsMeetingAttendendChanged != null)
            {
                IsMeetingAttendendChanged(this, EventArgs.Empty);
            }
        }
    }
}
