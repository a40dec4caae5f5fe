/*
 * Wraps one crew detail entity as a bindable row. Entity-backed properties read through to Entity,
 * store only real changes, mark the row dirty for them and raise change notification. Every
 * constructor then runs OnInitialised, which enables crew selection, builds CrewName from the
 * names and registers the outside attendee rules. The owner reacts to the row through public
 * delegate fields, mainly OnHasMeetingAttendedChecked, and can opt in to the acknowledgement date
 * rule. UpdateAcknowledgeDetails copies a request through the same setters, so hooks and dirty
 * marking run as for manual edits.
 */
using System;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Services;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class JSACrewDetailViewModel : BaseEntityWrapper<JSACrewDetail>
    {
        /// <summary>
        /// Like the other Entity-backed properties here, the getter gives null while Entity is
        /// null, and the setter then does nothing at all, not even raise a notification. With an
        /// entity, a differing value is stored and recorded through AddConditionalIsDirty, and the
        /// notification is raised whether or not the value changed.
        /// </summary>
        public string JclId
        {
            get
            {
                return Entity == null ? null : Entity.JclId;
            }
            set
            {
                if (Entity != null)
                {
                    // Equals here is object.Equals(object, object): two nulls are equal and
                    // strings compare by content, so writing "A" over an equal "A" neither stores
                    // nor marks dirty.
                    if (!Equals(Entity.JclId, value))
                    {
                        Entity.JclId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JclId);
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
                    if (!Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobId);
                }
            }
        }

        public string CrewId
        {
            get
            {
                return Entity == null ? null : Entity.CrewId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        /// <summary>
        /// RankId, Rank and RankShortCode are stored independently; no setter looks up or updates
        /// the others, so a caller changing the rank must set all three itself.
        /// </summary>
        public string RankId
        {
            get
            {
                return Entity == null ? null : Entity.RankId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        /// <summary>
        /// DeptId, Department and DepartmentShortCode are likewise independent, so changing the id
        /// leaves the name and short code as they were.
        /// </summary>
        public string DeptId
        {
            get
            {
                return Entity == null ? null : Entity.DeptId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeptId, value))
                    {
                        Entity.DeptId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DeptId);
                }
            }
        }

        public string Department
        {
            get
            {
                return Entity == null ? null : Entity.Department;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Department, value))
                    {
                        Entity.Department = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Department);
                }
            }
        }

        public string DepartmentShortCode
        {
            get
            {
                return Entity == null ? null : Entity.DepartmentShortCode;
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

        public string Rank
        {
            get
            {
                return Entity == null ? null : Entity.Rank;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Rank, value))
                    {
                        Entity.Rank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Rank);
                }
            }
        }

        public string RankShortCode
        {
            get
            {
                return Entity == null ? null : Entity.RankShortCode;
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

        /// <summary>
        /// CrewName is built from LastName and FirstName only in OnInitialised. Changing either
        /// name later does not rebuild it, so a caller that edits names must also set CrewName.
        /// </summary>
        public string LastName
        {
            get
            {
                return Entity == null ? null : Entity.LastName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastName, value))
                    {
                        Entity.LastName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastName);
                }
            }
        }

        public string FirstName
        {
            get
            {
                return Entity == null ? null : Entity.FirstName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FirstName);
                }
            }
        }

        /// <summary>
        /// Besides the usual dirty tracking, a real change here notifies the owner through
        /// OnHasMeetingAttendedChecked, and it also decides whether the acknowledgement date is
        /// required.
        /// </summary>
        public bool? HasMeetingAttended
        {
            get
            {
                return Entity == null ? null : Entity.HasMeetingAttended;
            }
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed bool? values, so null and false differ. Moving from
                    // null to false counts as a change: the entity is updated, the row is marked
                    // dirty and the owner's hook fires.
                    if (!Equals(Entity.HasMeetingAttended, value))
                    {
                        Entity.HasMeetingAttended = value;
                        AddConditionalIsDirty();
                        // Called only when the value actually changes and after the entity is
                        // updated, so the handler reads the new value. It runs before the change
                        // notification below.
                        OnHasMeetingAttendedChanged();
                    }

                    RaisePropertyChanged(() => HasMeetingAttended);
                }
            }
        }

        public bool? HasWorkInstructionUnderstood
        {
            get
            {
                return Entity == null ? null : Entity.HasWorkInstructionUnderstood;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HasWorkInstructionUnderstood, value))
                    {
                        Entity.HasWorkInstructionUnderstood = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HasWorkInstructionUnderstood);
                }
            }
        }

        public bool? HasSatisfiedWithPrecaution
        {
            get
            {
                return Entity == null ? null : Entity.HasSatisfiedWithPrecaution;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HasSatisfiedWithPrecaution, value))
                    {
                        Entity.HasSatisfiedWithPrecaution = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HasSatisfiedWithPrecaution);
                }
            }
        }

        public string Notes
        {
            get
            {
                return Entity == null ? null : Entity.Notes;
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
        /// Non-nullable, so it reads false while Entity is null.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return Entity == null ? default : Entity.IsDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed and compared by value, so writing false over false
                    // leaves the row clean.
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public string Status
        {
            get
            {
                return Entity == null ? null : Entity.Status;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Status);
                }
            }
        }

        public DateTime? JoinDate
        {
            get
            {
                return Entity == null ? null : Entity.JoinDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JoinDate, value))
                    {
                        Entity.JoinDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JoinDate);
                }
            }
        }

        public string CRW_ID_TP
        {
            get
            {
                return Entity == null ? null : Entity.CRW_ID_TP;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CRW_ID_TP, value))
                    {
                        Entity.CRW_ID_TP = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CRW_ID_TP);
                }
            }
        }

        /// <summary>
        /// Reads 0, not null, while Entity is null.
        /// </summary>
        public int RankSequenceNumber
        {
            get
            {
                return Entity == null ? 0 : Entity.RankSequenceNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankSequenceNumber, value))
                    {
                        Entity.RankSequenceNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankSequenceNumber);
                }
            }
        }

        /// <summary>
        /// This and the three following Other* setters call a partial hook after a real change, so
        /// other logic can react to edits of the outside attendee fields.
        /// </summary>
        public string OtherIdentityNo
        {
            get
            {
                return Entity == null ? null : Entity.OtherIdentityNo;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OtherIdentityNo, value))
                    {
                        Entity.OtherIdentityNo = value;
                        AddConditionalIsDirty();
                        // The hook runs only after a real change, once the entity already holds
                        // the new value, and before the notification for OtherIdentityNo.
                        OnOtherIdentityNoChanged();
                    }

                    RaisePropertyChanged(() => OtherIdentityNo);
                }
            }
        }

        public string OtherCrewName
        {
            get
            {
                return Entity == null ? null : Entity.OtherCrewName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OtherCrewName, value))
                    {
                        Entity.OtherCrewName = value;
                        AddConditionalIsDirty();
                        OnOtherCrewNameChanged();
                    }

                    RaisePropertyChanged(() => OtherCrewName);
                }
            }
        }

        public string OtherPosition
        {
            get
            {
                return Entity == null ? null : Entity.OtherPosition;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OtherPosition, value))
                    {
                        Entity.OtherPosition = value;
                        AddConditionalIsDirty();
                        OnOtherPositionChanged();
                    }

                    RaisePropertyChanged(() => OtherPosition);
                }
            }
        }

        public string OtherCompany
        {
            get
            {
                return Entity == null ? null : Entity.OtherCompany;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OtherCompany, value))
                    {
                        Entity.OtherCompany = value;
                        AddConditionalIsDirty();
                        OnOtherCompanyChanged();
                    }

                    RaisePropertyChanged(() => OtherCompany);
                }
            }
        }

        public DateTime? AcknowledgedOn
        {
            get
            {
                return Entity == null ? null : Entity.AcknowledgedOn;
            }
            set
            {
                if (Entity != null)
                {
                    // With the opt-in rule, HasMeetingAttended true and AcknowledgedOn null yields
                    // "Acknowledgement Date is mandatory."; setting any date here makes the rule
                    // return null again.
                    if (!Equals(Entity.AcknowledgedOn, value))
                    {
                        Entity.AcknowledgedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AcknowledgedOn);
                }
            }
        }

        /// <summary>
        /// These backing fields hold screen state only and are never written to Entity, so they do
        /// not affect the dirty state.
        /// </summary>
        private bool _isSelected;
        private bool _isOtherAttendee;
        private string _crewName;
        private bool _isCrewSelectionEnable;
        private bool _isCrewRemoveCheck;

        /// <summary>
        /// Must run before validation is relied on: it registers the outside attendee rules and
        /// builds the display name. Example: LastName "Smith" with FirstName "Ann" gives "Smith,
        /// Ann"; a blank first name gives "Smith"; a blank last name gives ", Ann".
        /// </summary>
        private void OnInitialised()
        {
            // Crew selection starts enabled for every new wrapper.
            IsCrewSelectionEnable = true;
            // Blankness is tested with IsNullOrWhiteSpace, so a last name of "  " is dropped
            // entirely. A non-blank value is copied with any spaces around it, and the comma is
            // added only when the first name is non-blank.
            CrewName = (string.IsNullOrWhiteSpace(LastName) ? string.Empty : LastName) +
                       (string.IsNullOrWhiteSpace(FirstName) ? string.Empty : ", " + FirstName);
            // The rules are lambdas, so they read the properties each time they are checked, not
            // at registration; setting names or flags before or after this call gives the same
            // results.
            CreateValidations();
        }
        /// <summary>
        /// Single delegate set by the owner. It gets this row so the owner knows which crew entry
        /// changed. Null means no listener.
        /// </summary>
        public Action<JSACrewDetailViewModel> OnHasMeetingAttendedChecked;
        /// <summary>
        /// Reached only from the HasMeetingAttended setter after a real change, so
        /// UpdateAcknowledgeDetails also notifies the owner whenever it changes the flag, for
        /// example from null to false.
        /// </summary>
        private void OnHasMeetingAttendedChanged()
        {
            if(OnHasMeetingAttendedChecked != null)
            {
                OnHasMeetingAttendedChecked(this);
            }
        }

        /// <summary>
        /// These are plain public fields, not events: assigning one replaces any earlier handler,
        /// and each is checked for null before it is invoked.
        /// </summary>
        public Action OnSelected;
        public Action OnSelectAllChanged;
        public Action ExternalChanges;

        /// <summary>
        /// OnSelected runs before OnSelectAllChanged so the owner can update the single row before
        /// it recomputes the select-all state. Either may be null.
        /// </summary>
        private void RaiseOnSelected()
        {
            if (OnSelected != null)
            {
                OnSelected();
            }

            if(OnSelectAllChanged != null)
            {
                OnSelectAllChanged();
            }
        }

        /// <summary>
        /// The delegate takes no argument, so a listener that needs to know which row changed must
        /// capture the row when it subscribes.
        /// </summary>
        private void RaiseExternalChanges()
        {
            if(ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// Each rule returns an empty string for valid and a message for invalid. The rules apply
        /// only while _isOtherAttendee is true, so regular crew rows never fail them.
        /// </summary>
        private void CreateValidations()
        {
            // Whitespace-only input counts as blank, so "  " fails just like null.
            AddPropertyValidation(() => OtherCompany,
                       () => _isOtherAttendee && string.IsNullOrWhiteSpace(OtherCompany) ? "Company cannot be blank." : string.Empty);
            AddPropertyValidation(() => OtherCrewName,
                       () => _isOtherAttendee && string.IsNullOrWhiteSpace(OtherCrewName) ? "Name cannot be blank." : string.Empty);
            AddPropertyValidation(() => OtherPosition,
                       () => _isOtherAttendee && string.IsNullOrWhiteSpace(OtherPosition) ? "Position cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Copies an acknowledgement onto this row. A null request does nothing. Each step goes
        /// through the property setters, so the row becomes dirty only where a value really
        /// changes.
        /// </summary>
        public void UpdateAcknowledgeDetails(AcknowledgeCrewDetailRequest crew)
        {
            if(crew != null)
            {
                // A null flag in the request becomes false, not null, so after this call the three
                // checkboxes are never left in the indeterminate state.
                HasMeetingAttended = crew.IsMeetingAttended ?? false;
                HasWorkInstructionUnderstood = crew.IsInstructionUnderstood ?? false;
                HasSatisfiedWithPrecaution = crew.IsSatisfiedWithPrecautions ?? false;
                // AcknowledgedOn is set after HasMeetingAttended, so when a listener or validation
                // runs in between it can still see the old date.
                AcknowledgedOn = crew.AcknowledgedOn;
                // Unlike the three flags, a null AcknowledgedOn or ToolboxComments is copied as it
                // is, so it clears an earlier date or note and marks the row dirty when one was
                // set.
                Notes = crew.ToolboxComments;
            }
        }

        /// <summary>
        /// Separate from CreateValidations, so the owner opts in. A second call adds the rule
        /// again.
        /// </summary>
        public void CreateValidationsAcknowledgementDate()
        {
            // Returns null for valid, where the other rules return an empty string. The date is
            // required only when attendance is true. Attendance of null or false always passes.
            AddPropertyValidation(() => AcknowledgedOn,
                       () => !HasMeetingAttended.GetValueOrDefault() || AcknowledgedOn != null ? null : "Acknowledgement Date is mandatory.");
        }
        /// <summary>
        /// These are declared without a body, so another part of this partial class may implement
        /// any of them; where none does, the calls in the Other* setters do nothing.
        /// </summary>
        partial void OnOtherIdentityNoChanged();
        partial void OnOtherCrewNameChanged();
        partial void OnOtherPositionChanged();
        partial void OnOtherCompanyChanged();

        /// <summary>
        /// Backed only by _crewName: the setter stores without an equality check, always raises the
        /// notification and never marks the row dirty, so building the name in OnInitialised leaves
        /// a fresh row clean.
        /// </summary>
        public string CrewName
        {
            get { return _crewName; }
            set
            {
                _crewName = value;
                RaisePropertyChanged(() => CrewName);
            }
        }

        /// <summary>
        /// Same pattern as CrewName: screen state only, notification on every write and no effect
        /// on the entity or the dirty state.
        /// </summary>
        public bool IsCrewSelectionEnable
        {
            get { return _isCrewSelectionEnable; }
            set
            {
                _isCrewSelectionEnable = value;
                RaisePropertyChanged(() => IsCrewSelectionEnable);
            }
        }

        /// <summary>
        /// Builds a fresh JSACrewDetail, so Entity is never null for rows made this way and every
        /// setter writes through from the start.
        /// </summary>
        public JSACrewDetailViewModel(INavigationContext context)
            : base(new JSACrewDetail(), context, true, true, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Passes only the entity and context, so the base uses its own defaults for the remaining
        /// arguments. When Entity is null, OnInitialised still runs: both names read null, so
        /// CrewName becomes an empty string.
        /// </summary>
        public JSACrewDetailViewModel(JSACrewDetail entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// The caller chooses isStartMarkingDirty, which goes to the base as its fourth argument.
        /// The initial writes in OnInitialised go to CrewName and IsCrewSelectionEnable, whose
        /// setters never touch the entity or the dirty state.
        /// </summary>
        public JSACrewDetailViewModel(JSACrewDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
