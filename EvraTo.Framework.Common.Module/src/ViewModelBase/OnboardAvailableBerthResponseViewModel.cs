/*
 * Wraps an OnboardAvailableBerthResponse entity as a bindable row for the onboard crew team
 * structure. Most properties read through to Entity, and their setters write back only when the
 * value differs, mark the row dirty and raise a change notification. Five role flags also call
 * partial hooks when they change. OnInitialised derives sync-state flags, days left and a display
 * name from the entity values. GetCrewPersonalDetails, run through
 * NavigateCrewPersonalDetailsCommand, uses those flags plus IsVesselView and a permission check to
 * choose one of three navigation routes, or none.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.CrewOBTeamStructure;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OnboardAvailableBerthResponseViewModel : BaseEntityWrapper<OnboardAvailableBerthResponse>
    {
        /// <summary>
        /// These are public delegate fields rather than events, so any holder can assign or invoke
        /// them; a plain assignment replaces earlier handlers, so subscribers must use += to add
        /// alongside them.
        /// </summary>
        public Action<OnboardAvailableBerthResponseViewModel> CrewSelectionChanged;
        /// <summary>
        /// TeamBerthAccessChange invokes this with the current row; it stays silent while no
        /// handler is attached.
        /// </summary>
        public Action<OnboardAvailableBerthResponseViewModel> TeamAccessChanges;

        /// <summary>
        /// These backing fields hold view-model-only state. None of them is written into Entity,
        /// and changing them never marks the row dirty.
        /// </summary>
        private bool _isUnsycnCrewMember;
        private bool _isUnsyncFromManage;
        private string _vesselId;
        private int _serialNumber;
        private string _crewFullName;
        private int? _daysLeft;
        private KPI _daysLeftForeground;
        private bool _isSelectionEnable;
        private bool _isCrewSelected;

        #region Entity Properties

        /// <summary>
        /// Every entity-backed property follows this pattern. When Entity is null, the getter
        /// returns the type's default and the setter does nothing, not even a notification. When
        /// the value is unchanged, the row is not marked dirty but PropertyChanged still fires. For
        /// example, setting SvlId to "A" when it already holds "A" raises the event but leaves
        /// dirtiness alone.
        /// </summary>
        public string SvlId
        {
            get { return Entity != null ? Entity.SvlId : default(string); }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal, so assigning null over null is not
                    // a change; null against any string is a change.
                    if (!object.Equals(Entity.SvlId, value))
                    {
                        Entity.SvlId = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised outside the equality check, so bindings refresh even when the
                    // assigned value matched the stored one.
                    RaisePropertyChanged(() => SvlId);
                }
            }
        }

        public string RankId
        {
            get { return Entity != null ? Entity.RankId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        public string RankShortCode
        {
            get { return Entity != null ? Entity.RankShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public string RankDescription
        {
            get { return Entity != null ? Entity.RankDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        /// <summary>
        /// With no Entity this reads as 0. The setter's object.Equals compares the boxed ints by
        /// value, so assigning the current number is not a change.
        /// </summary>
        public int RankSequenceNumber
        {
            get { return Entity != null ? Entity.RankSequenceNumber : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankSequenceNumber, value))
                    {
                        Entity.RankSequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankSequenceNumber);
                }
            }
        }

        public string DepartmentId
        {
            get { return Entity != null ? Entity.DepartmentId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentId, value))
                    {
                        Entity.DepartmentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentId);
                }
            }
        }

        public string DepartmentShortCode
        {
            get { return Entity != null ? Entity.DepartmentShortCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentShortCode, value))
                    {
                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }

        public string DepartmentName
        {
            get { return Entity != null ? Entity.DepartmentName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }

        public string JobCode
        {
            get { return Entity != null ? Entity.JobCode : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobCode, value))
                    {
                        Entity.JobCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobCode);
                }
            }
        }

        public string CostCenter
        {
            get { return Entity != null ? Entity.CostCenter : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CostCenter, value))
                    {
                        Entity.CostCenter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CostCenter);
                }
            }
        }

        public string NatId
        {
            get { return Entity != null ? Entity.NatId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NatId, value))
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
            get { return Entity != null ? Entity.NationDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NationDescription, value))
                    {
                        Entity.NationDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NationDescription);
                }
            }
        }

        public string SetId
        {
            get { return Entity != null ? Entity.SetId : default(string); }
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

        public string CrewId
        {
            get { return Entity != null ? Entity.CrewId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public string CrewIdTemp
        {
            get { return Entity != null ? Entity.CrewIdTemp : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewIdTemp, value))
                    {
                        Entity.CrewIdTemp = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewIdTemp);
                }
            }
        }

        public string FirstName
        {
            get { return Entity != null ? Entity.FirstName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FirstName);
                }
            }
        }

        public string LastName
        {
            get { return Entity != null ? Entity.LastName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastName, value))
                    {
                        Entity.LastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastName);
                }
            }
        }

        /// <summary>
        /// When Entity is null the getter yields null rather than a date. The setter counts
        /// null-to-null as no change, and any date against null as a change.
        /// </summary>
        public DateTime? SignOnDate
        {
            get { return Entity != null ? Entity.SignOnDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SignOnDate, value))
                    {
                        Entity.SignOnDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOnDate);
                }
            }
        }

        public DateTime? SignOffDate
        {
            get { return Entity != null ? Entity.SignOffDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SignOffDate, value))
                    {
                        Entity.SignOffDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SignOffDate);
                }
            }
        }

        public string CthId
        {
            get { return Entity != null ? Entity.CthId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CthId, value))
                    {
                        Entity.CthId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CthId);
                }
            }
        }

        public string CtdId
        {
            get { return Entity != null ? Entity.CtdId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CtdId, value))
                    {
                        Entity.CtdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CtdId);
                }
            }
        }

        public string TcdId
        {
            get { return Entity != null ? Entity.TcdId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TcdId, value))
                    {
                        Entity.TcdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TcdId);
                }
            }
        }

        public string AssignedTeamName
        {
            get { return Entity != null ? Entity.AssignedTeamName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AssignedTeamName, value))
                    {
                        Entity.AssignedTeamName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AssignedTeamName);
                }
            }
        }

        /// <summary>
        /// Like the other entity properties, this reads 0 when no Entity is attached, and any
        /// assignment is ignored in that state.
        /// </summary>
        public int TotalRecords
        {
            get { return Entity != null ? Entity.TotalRecords : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalRecords, value))
                    {
                        Entity.TotalRecords = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalRecords);
                }
            }
        }

        public string ParentCthId
        {
            get { return Entity != null ? Entity.ParentCthId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentCthId, value))
                    {
                        Entity.ParentCthId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentCthId);
                }
            }
        }

        public bool IsCrewMemberActive
        {
            get { return Entity != null ? Entity.IsCrewMemberActive : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCrewMemberActive, value))
                    {
                        Entity.IsCrewMemberActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCrewMemberActive);
                }
            }
        }

        /// <summary>
        /// Unlike the plain entity properties, this setter calls OnIsApproverChanged. It does so
        /// only on a real change, after Entity is updated and marked dirty and before
        /// PropertyChanged is raised, so a hook body sees the new value before bindings are told.
        /// </summary>
        public bool IsApprover
        {
            get { return Entity != null ? Entity.IsApprover : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsApprover, value))
                    {
                        Entity.IsApprover = value;
                        AddConditionalIsDirty();
                        OnIsApproverChanged();
                    }
                    RaisePropertyChanged(() => IsApprover);
                }
            }
        }

        /// <summary>
        /// This has the same change-only hook order as IsApprover: write to Entity, mark dirty,
        /// call OnIsAppraiserChanged, then notify.
        /// </summary>
        public bool IsAppraiser
        {
            get { return Entity != null ? Entity.IsAppraiser : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsAppraiser, value))
                    {
                        Entity.IsAppraiser = value;
                        AddConditionalIsDirty();
                        OnIsAppraiserChanged();
                    }
                    RaisePropertyChanged(() => IsAppraiser);
                }
            }
        }

        /// <summary>
        /// OnIsSignOffChanged runs only when the flag actually flips. Reassigning the same value
        /// skips both the hook and the dirty mark, but still notifies.
        /// </summary>
        public bool IsSignOff
        {
            get { return Entity != null ? Entity.IsSignOff : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSignOff, value))
                    {
                        Entity.IsSignOff = value;
                        AddConditionalIsDirty();
                        OnIsSignOffChanged();
                    }
                    RaisePropertyChanged(() => IsSignOff);
                }
            }
        }

        public bool IsBerthAccessDeleted
        {
            get { return Entity != null ? Entity.IsBerthAccessDeleted : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsBerthAccessDeleted, value))
                    {
                        Entity.IsBerthAccessDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsBerthAccessDeleted);
                }
            }
        }

        /// <summary>
        /// The comparison uses decimal equality, which is by numeric value, so assigning 1.00m over
        /// a stored 1.0m is treated as unchanged and does not mark the row dirty.
        /// </summary>
        public decimal? SequenceNumber
        {
            get { return Entity != null ? Entity.SequenceNumber : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SequenceNumber, value))
                    {
                        Entity.SequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SequenceNumber);
                }
            }
        }

        public string Description
        {
            get { return Entity != null ? Entity.Description : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        /// <summary>
        /// This has the same hook pattern as IsApprover, calling OnIsWKRApproverChanged only on an
        /// actual change.
        /// </summary>
        public bool IsWKRApprover
        {
            get { return Entity != null ? Entity.IsWKRApprover : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsWKRApprover, value))
                    {
                        Entity.IsWKRApprover = value;
                        AddConditionalIsDirty();
                        OnIsWKRApproverChanged();
                    }
                    RaisePropertyChanged(() => IsWKRApprover);
                }
            }
        }

        /// <summary>
        /// OnIsWKRDataAdminChanged is called between the dirty mark and the notification, and only
        /// when the stored flag differs from the new value.
        /// </summary>
        public bool IsWKRDataAdmin
        {
            get { return Entity != null ? Entity.IsWKRDataAdmin : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsWKRDataAdmin, value))
                    {
                        Entity.IsWKRDataAdmin = value;
                        AddConditionalIsDirty();
                        OnIsWKRDataAdminChanged();
                    }
                    RaisePropertyChanged(() => IsWKRDataAdmin);
                }
            }
        }

        #endregion
        #region Command and Events

        /// <summary>
        /// This reads the entity-backed properties, so Entity must be attached first; with no
        /// Entity, both flags become false, DaysLeft null and CrewFullName the empty string. For
        /// example, with SvlId empty, CrewIdTemp "T1" and CrewId null, IsUnsycnCrewMember is true
        /// and IsUnsyncFromManage false. With CrewIdTemp "T1" and CrewId "C1", IsUnsyncFromManage
        /// is true whatever SvlId holds. Both flags can be true together.
        /// </summary>
        void OnInitialised()
        {

            // Set to true if this crew from CrewPostingScreen is not synced, but still has crew Id temp
            IsUnsycnCrewMember = String.IsNullOrWhiteSpace(SvlId) && !String.IsNullOrWhiteSpace(CrewIdTemp);

            // Set to true if this crew has been synced from CrewPostingScreen, but still has crew Id temp
            IsUnsyncFromManage = !String.IsNullOrWhiteSpace(CrewIdTemp) && !String.IsNullOrWhiteSpace(CrewId);

            // Only calendar days are compared, so the time of day is ignored. A sign-off date
            // three days after today gives 3, today gives 0, and yesterday gives -1. The value is
            // a snapshot: later SignOffDate assignments do not recompute it.
            DaysLeft = SignOffDate == null ? default(int?) : (SignOffDate.Value.Date - System.DateTime.Today.Date).Days;

            // With LastName "B" and FirstName "A" this gives "B, A". A blank FirstName gives just
            // "B". A null LastName with FirstName "A" gives ", A", because concatenating null adds
            // nothing.
            CrewFullName = LastName + (!String.IsNullOrWhiteSpace(FirstName) ? ", " + FirstName : "");
        }

        /// <summary>
        /// The command is created on the first read and then reused. It has no can-execute
        /// predicate, so it is always enabled even when GetCrewPersonalDetails will end up doing
        /// nothing.
        /// </summary>
        private RelayCommand _navigateCrewPersonalDetailsCommand;
        public RelayCommand NavigateCrewPersonalDetailsCommand
        {
            get { return _navigateCrewPersonalDetailsCommand ?? (_navigateCrewPersonalDetailsCommand = new RelayCommand(GetCrewPersonalDetails)); }
        }

        /// <summary>
        /// The routes are tried in a fixed order. An unsynced member goes to the onboard edit-crew
        /// screen. Otherwise, outside vessel view and with the permission granted, it goes to the
        /// crew summary. Otherwise it goes to the onboard crew details, but only when the berth has
        /// a sign-on date or a crew id.
        /// </summary>
        void GetCrewPersonalDetails()
        {
            // IsUnsycnCrewMember is set only by OnInitialised or an explicit assignment, so if
            // OnInitialised never ran this branch is skipped. The parameter carries both CrewId,
            // usually empty in this state, and CrewIdTemp, and opens in view rather than edit
            // mode.
            if (IsUnsycnCrewMember)
            {
                // Unsynced member has only temp crew Id
                VMService
                    .ModuleNavigationService
                    .OnboardCrewing
                    .EditCrewNavigation(NavigationContext, new OnboardCrewingStartParameter
                    {
                        VesselId = VesselId,
                        CrewId = CrewId,
                        CrewIdTp = CrewIdTemp,
                        IsUnsyncCrew = IsUnsycnCrewMember,
                        IsInEditMode = false,
                        IsCrewStructureApplicable = true
                    });
            }
            else
            {
                // Because of the && short-circuit, GetSecurityKey is not called at all in vessel
                // view. A failed check falls through to the details route below, not to an error.
                if (!IsVesselView && VMService.ModuleService.GetSecurityKey("OnboardCrewing", "ED2A34EC-4298-415C-9259-716ECAE562C3").Permission)
                {
                    // Edit Crew Permission assigned
                    CrewWorkingListViewModel newEntity = new CrewWorkingListViewModel(NavigationContext, false)
                    {
                        CrewId = this.CrewId,
                        CrewForeName = this.FirstName,
                        CrewSurName = this.LastName

                    };
                    // The summary route receives a freshly built CrewWorkingListViewModel carrying
                    // only the id and the two name parts, plus the same CrewId again as a separate
                    // argument.
                    VMService.ModuleNavigationService.Crew.CrewNavigateCrewSummary(newEntity, CrewId, null, false);
                }
                else
                {
                    // No crew permission assigned
                    if (SignOnDate != null || !String.IsNullOrWhiteSpace(CrewId))
                    {
                        // Crew is assigned, Crew_Id != null
                        VMService.ModuleNavigationService.OnboardCrewing
                            .CrewDetailsNavigation(new OnboardCrewingStartParameter
                            {
                                SetId = SetId,
                                VesselId = VesselId,
                                CrewId = CrewId,
                                SvlId = SvlId,
                                SignOnDate = SignOnDate ?? default(DateTime),
                                SignedOffDate = SignOffDate ?? default(DateTime)
                            });
                    }
                }
            }
        }

        /// <summary>
        /// This helper raises TeamAccessChanges for this row. The null check makes it a no-op while
        /// no handler is attached.
        /// </summary>
        void TeamBerthAccessChange()
        {
            if (TeamAccessChanges != null)
            {
                TeamAccessChanges(this);
            }
        }

        #endregion

        /// <summary>
        /// These are partial methods with no body here. If no other part of the class implements
        /// one, calls to it are dropped and the matching setter only updates, dirties and notifies.
        /// </summary>
        partial void OnIsApproverChanged();
        partial void OnIsAppraiserChanged();
        partial void OnIsSignOffChanged();
        partial void OnIsWKRApproverChanged();
        partial void OnIsWKRDataAdminChanged();

        /// <summary>
        /// This is a plain view-model flag. The setter raises PropertyChanged on every assignment,
        /// equal or not, and never touches Entity or dirtiness.
        /// </summary>
        public bool IsUnsycnCrewMember
        {
            get { return _isUnsycnCrewMember; }
            set
            {
                _isUnsycnCrewMember = value;
                RaisePropertyChanged(() => IsUnsycnCrewMember);
            }
        }

        /// <summary>
        /// OnInitialised sets this to true when both CrewIdTemp and CrewId are non-blank.
        /// GetCrewPersonalDetails does not consult it.
        /// </summary>
        public bool IsUnsyncFromManage
        {
            get { return _isUnsyncFromManage; }
            set
            {
                _isUnsyncFromManage = value;
                RaisePropertyChanged(() => IsUnsyncFromManage);
            }
        }

        /// <summary>
        /// VesselId is not part of the entity, so whoever creates the row must set it. Both the
        /// edit-crew and crew-details parameters read it, and they receive null if it was never
        /// assigned.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// This is set by OnInitialised in "last, first" form. Later FirstName or LastName changes
        /// do not rebuild it.
        /// </summary>
        public string CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }

        /// <summary>
        /// This is null when there is no sign-off date, and negative once the sign-off date has
        /// passed. It is not refreshed as days go by, only when OnInitialised runs again or the
        /// value is assigned directly.
        /// </summary>
        public int? DaysLeft
        {
            get { return _daysLeft; }
            set
            {
                _daysLeft = value;
                RaisePropertyChanged(() => DaysLeft);
            }
        }
    }
}
