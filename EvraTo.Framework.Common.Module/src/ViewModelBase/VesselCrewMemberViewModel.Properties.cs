/*
 * Wraps one VesselCrewMember record for editing and adds view state that is never copied into the
 * record: a planning date range, an on-watch flag, a rank lookup, a department list and a status
 * text. Every constructor except the parameterless one calls OnInitialised, which builds the rank
 * lookup and fills Status from IsActive. DepId is the one entity property with side effects:
 * OnDepIdChanging locks or unlocks the rank lookup, and OnDepIdChanged runs only when the
 * department really changes. After construction, a caller prepares validation for one use by
 * calling InitialiseEditCrewDetails for crew editing or InitialiseCrewScheduleDetails for crew
 * scheduling.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a VesselCrewMember for editing. Each property writes through to Entity, calls
    /// AddConditionalIsDirty only when the value actually differs, and raises PropertyChanged on
    /// every assignment. With no Entity, getters return null or false and setters do nothing.
    /// </summary>
    public partial class VesselCrewMemberViewModel : BaseEntityWrapper<VesselCrewMember>
    {
        #region ViewModel Properties

        public string WrkId
        {
            get => Entity?.WrkId;
            set
            {
                if (Entity != null)
                {
                    // The static object.Equals compares strings by value, so null and an empty
                    // string count as different. For example, assigning "" while Entity.WrkId is
                    // null stores "" and marks the record dirty.
                    if (!Equals(Entity.WrkId, value))
                    {
                        Entity.WrkId = value;
                        AddConditionalIsDirty();
                    }
                    // The property name is read from the lambda, so renaming the property keeps
                    // the notification name in step with it.
                    RaisePropertyChanged(() => WrkId);
                }
            }
        }
        public string CrewId
        {
            get => Entity?.CrewId;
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
        public string CrewPersonalDetailId
        {
            get => Entity?.CrewPersonalDetailId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPersonalDetailId, value))
                    {
                        Entity.CrewPersonalDetailId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPersonalDetailId);
                }
            }
        }
        public string RnkId
        {
            get => Entity?.RnkId;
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
        /// <summary>
        /// RankDescription and RnkId are stored separately. Neither setter updates the other, so
        /// code that changes the rank id must also set the description if the two are to match.
        /// </summary>
        public string RankDescription
        {
            get => Entity?.RankDescription;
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
        /// <summary>
        /// DepId and DepartmentName are independent fields on the entity. Setting DepId here does
        /// not change DepartmentName.
        /// </summary>
        public string DepId
        {
            get => Entity?.DepId;
            set
            {
                if (Entity != null)
                {
                    // Runs before the equality check, so the rank lookup's read-only state is
                    // refreshed even when the same department is assigned again.
                    OnDepIdChanging(ref value);
                    // Department side effects run only on a real change, so re-assigning the
                    // current department keeps the selected rank.
                    if (!Equals(Entity.DepId, value))
                    {
                        Entity.DepId = value;
                        AddConditionalIsDirty();
                        // Called after Entity.DepId is written, because OnDepIdChanged reads DepId
                        // back through the getter.
                        OnDepIdChanged();
                    }
                    // Raised last, after both department hooks, so bindings read DepId only once
                    // its side effects have run.
                    RaisePropertyChanged(() => DepId);
                }
            }
        }
        /// <summary>
        /// RgmId and RegimeName, like NatId and NationDescription, are stored as separate values.
        /// Neither setter in each pair updates the other.
        /// </summary>
        public string RgmId
        {
            get => Entity?.RgmId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RgmId, value))
                    {
                        Entity.RgmId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RgmId);
                }
            }
        }
        public string NatId
        {
            get => Entity?.NatId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NatId, value))
                    {
                        Entity.NatId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NatId);
                }
            }
        }
        public string NationDescription
        {
            get => Entity?.NationDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NationDescription, value))
                    {
                        Entity.NationDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NationDescription);
                }
            }
        }
        public string RegimeName
        {
            get => Entity?.RegimeName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RegimeName, value))
                    {
                        Entity.RegimeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RegimeName);
                }
            }
        }
        public string Designation
        {
            get => Entity?.Designation;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Designation, value))
                    {
                        Entity.Designation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Designation);
                }
            }
        }
        /// <summary>
        /// With no Entity the getter returns false, so a view cannot tell a missing record from a
        /// crew member who does not keep watch. Equals boxes both bools and compares their values.
        /// </summary>
        public bool WatchKeeping
        {
            get => Entity != null && Entity.WatchKeeping;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WatchKeeping, value))
                    {
                        Entity.WatchKeeping = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WatchKeeping);
                }
            }
        }
        public string FirstName
        {
            get => Entity?.FirstName;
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
        public string MiddleName
        {
            get => Entity?.MiddleName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MiddleName, value))
                    {
                        Entity.MiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MiddleName);
                }
            }
        }
        public string Surname
        {
            get => Entity?.Surname;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Surname, value))
                    {
                        Entity.Surname = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Surname);
                }
            }
        }
        public string Gender
        {
            get => Entity?.Gender;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Gender, value))
                    {
                        Entity.Gender = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Gender);
                }
            }
        }
        public string DepartmentName
        {
            get => Entity?.DepartmentName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }
        /// <summary>
        /// With no Entity the getter reports false, the same as an unsynced member.
        /// </summary>
        public bool IsSyncedCrewMember
        {
            get => Entity != null && Entity.IsSyncedCrewMember;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsSyncedCrewMember, value))
                    {
                        Entity.IsSyncedCrewMember = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSyncedCrewMember);
                }
            }
        }
        public string PCNNumber
        {
            get => Entity?.PCNNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PCNNumber, value))
                    {
                        Entity.PCNNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PCNNumber);
                }
            }
        }
        public string Address
        {
            get => Entity?.Address;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Address, value))
                    {
                        Entity.Address = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Address);
                }
            }
        }
        public string PassPortNo
        {
            get => Entity?.PassPortNo;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PassPortNo, value))
                    {
                        Entity.PassPortNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PassPortNo);
                }
            }
        }
        /// <summary>
        /// SetStatus is private, so only code in this class can bring Status back in line after
        /// IsActive changes.
        /// </summary>
        public bool IsActive
        {
            get => Entity != null && Entity.IsActive;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        public string CrwIdTp
        {
            get => Entity?.CrwIdTp;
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
        public string MaritalStatus
        {
            get => Entity?.MaritalStatus;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MaritalStatus, value))
                    {
                        Entity.MaritalStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaritalStatus);
                }
            }
        }
        /// <summary>
        /// Stored and dirty-tracked like any other text field; nothing in this class builds the
        /// message.
        /// </summary>
        public string RankChangeMessage
        {
            get => Entity?.RankChangeMessage;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankChangeMessage, value))
                    {
                        Entity.RankChangeMessage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankChangeMessage);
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
                    if (!Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetId);
                }
            }
        }

        public string SvlId
        {
            get => Entity?.SvlId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SvlId, value))
                    {
                        Entity.SvlId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SvlId);
                }
            }
        }

        public string TeamName
        {
            get => Entity?.TeamName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TeamName, value))
                    {
                        Entity.TeamName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TeamName);
                }
            }
        }

        #endregion
        #region ViewModel Methods
        /// <summary>
        /// The shorter overloads pass true for isStartMarkingDirty.
        /// </summary>
        public VesselCrewMemberViewModel(VesselCrewMember entity, INavigationContext context) : this(entity, context, true)
        {
        }
        /// <summary>
        /// Differs from the no-entity constructor only in the third base argument, which is false
        /// here.
        /// </summary>
        public VesselCrewMemberViewModel(VesselCrewMember entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // The base constructor finishes before this body runs, so SetStatus reads IsActive
            // from the wrapped entity and not from a missing one.
            OnInitialised();
        }
        public VesselCrewMemberViewModel(INavigationContext context) : this(context, true)
        {

        }
        /// <summary>
        /// The fresh record goes to the base with true as its third flag, the only difference from
        /// the entity overload.
        /// </summary>
        public VesselCrewMemberViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselCrewMember(), context, true, isStartMarkingDirty, true)
        {
            // Status here reflects whatever IsActive value a new VesselCrewMember starts with.
            OnInitialised();
        }
        /// <summary>
        /// Skips OnInitialised, so RankLookup and Status stay null and the rank and department
        /// hooks do nothing.
        /// </summary>
        public VesselCrewMemberViewModel()
        {

        }
        /// <summary>
        /// The lookup reports picks through SelectedRankChanged. Status is computed here once; the
        /// IsActive setter does not recompute it.
        /// </summary>
        private void OnInitialised()
        {
            // The lookup gets this wrapper's navigation context and a callback for picks. Because
            // it is assigned through the property setter, bindings are told that RankLookup
            // changed.
            RankLookup = new RankLookupControlViewModel(NavigationContext, SelectedRankChanged);
            SetStatus();
        }
        /// <summary>
        /// The value is taken by ref, so the DepId setter compares and stores whatever the value
        /// holds after this call returns.
        /// </summary>
        private void OnDepIdChanging(ref string value)
        {
            // Blank or whitespace-only departments lock the rank lookup, because ranks are
            // filtered by department.
            IsRankLookupReadOnly = string.IsNullOrWhiteSpace(value);
        }

        #endregion
        #region Planning Module
        /// <summary>
        /// A field on this wrapper, not on the entity. Changing it never marks the record dirty,
        /// and Set raises PropertyChanged only when the date differs.
        /// </summary>
        public DateTime MininumFromdate
        {
            get { return _mininumFromdate; }
            set { Set(() => MininumFromdate, ref _mininumFromdate, value); }
        }
        /// <summary>
        /// Nullable so that no start date can be chosen. Nothing in this class compares it with
        /// MininumFromdate or SelectedToDate.
        /// </summary>
        public DateTime? SelectedFromDate
        {
            get { return _selectedFromDate; }
            set
            {
                // The result of Set is ignored, so AddConditionalIsDirty runs even when the same
                // date is assigned again.
                Set(() => SelectedFromDate, ref _selectedFromDate, value);
                AddConditionalIsDirty();
            }
        }
        public DateTime? SelectedToDate
        {
            get { return _selectedToDate; }
            set
            {
                // The same rule as SelectedFromDate applies: the value is kept on the wrapper, not
                // on the entity.
                Set(() => SelectedToDate, ref _selectedToDate, value);
                // Runs whether or not Set found a change, so assigning the same end date again
                // still reaches AddConditionalIsDirty.
                AddConditionalIsDirty();
            }
        }
        public bool IsOnWatch
        {
            get { return _isOnWatch; }
            set
            {
                // IsOnWatch lives only on this wrapper and is separate from the entity's
                // WatchKeeping. Changing it marks the record dirty without writing anything to
                // Entity.
                Set(() => IsOnWatch, ref _isOnWatch, value);
                AddConditionalIsDirty();
            }
        }
        /// <summary>
        /// Replacing the lookup raises PropertyChanged but never marks the record dirty.
        /// </summary>
        public RankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set
            {
                Set(() => RankLookup, ref _rankLookup, value);
            }
        }
        /// <summary>
        /// Written by OnDepIdChanging on every DepId assignment: true when the department is null,
        /// empty or whitespace, false otherwise.
        /// </summary>
        public bool IsRankLookupReadOnly
        {
            get { return _isRankLookupReadOnly; }
            set
            {
                Set(() => IsRankLookupReadOnly, ref _isRankLookupReadOnly, value);
            }
        }
        /// <summary>
        /// Set compares lists by reference. Assigning a new list notifies bindings, but adding
        /// items to the current list raises nothing.
        /// </summary>
        public List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> DepartmentList
        {
            get { return _departmentList; }
            set
            {
                Set(() => DepartmentList, ref _departmentList, value);
            }
        }
        /// <summary>
        /// The setter is public, so a caller can also overwrite the text directly, and a later
        /// SetStatus call replaces it.
        /// </summary>
        public string Status
        {
            get { return _status; }
            set
            {
                Set(() => Status, ref _status, value);
            }
        }

        /// <summary>
        /// For example, an active record gives "Active", while a wrapper with no Entity reads
        /// IsActive as false and gives "Inactive".
        /// </summary>
        private void SetStatus()
        {
            // Fixed display text, taken from IsActive as it is at the time of the call.
            this.Status = this.IsActive ? "Active" : "Inactive";
        }


        #endregion
        #region EditCrew Module

        /// <summary>
        /// Call once on an instance used for crew editing, before its validation results are read.
        /// </summary>
        public void InitialiseEditCrewDetails()
        {
            // Builds the rule set for crew editing. This initialiser does not call
            // InitialiseCrewScheduleDetails, and that method does not call this one.
            EditCrewValidations();
        }

        #endregion

        #region CrewSchedule Module

        /// <summary>
        /// Call once on an instance used for crew scheduling, before its validation results are
        /// read.
        /// </summary>
        public void InitialiseCrewScheduleDetails()
        {
            // Builds the rule set for crew scheduling, separate from the rules that
            // InitialiseEditCrewDetails sets up.
            CreateValidationRules();
        }

        #endregion
        #region IDisposable Support

        #endregion

    }
}
