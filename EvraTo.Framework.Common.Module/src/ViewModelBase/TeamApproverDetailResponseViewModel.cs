/*
 * Wraps one TeamApproverDetailResponse record for binding. Most public properties read and write
 * straight through to the wrapped entity. A few display values live in private fields of this
 * wrapper: the team role text, the WandRRole text, the full name, and the appraiser and unsynced
 * flags. OnInitialised derives these from the entity, and they stay as they were the last time it
 * or the Set methods ran, because the entity setters here never refresh them. One relay command
 * opens crew details, picking an unsynced-crew edit screen, a crew summary screen or an onboard
 * crew details screen from the unsynced flag, the vessel view flag, a module security permission
 * and whether a crew id is present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.CrewOBTeamStructure;
using EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region TeamApproverDetailResponseViewModel
    public partial class TeamApproverDetailResponseViewModel : BaseEntityWrapper<TeamApproverDetailResponse>
    {

        #region Global Declaration
        private string _vesselId;
        /// <summary>
        /// These backing fields hold values built by SetResponsibility, SetAppraiserFlag and
        /// SetFullName inside this wrapper; they are not stored on the entity.
        /// </summary>
        private string _teamRole;
        private bool _isAppraiser;
        private string _wandRRole;
        private string _crewFullName;
        private bool _isUnsyncCrewMember;
        private bool _appraiserFlag;
        private int _serialNumber;
        /// <summary>
        /// Backs IsUnsycnCrewMember, which OnInitialised computes from the two crew id properties.
        /// </summary>
        private bool _isUnsycnCrewMember;
        #endregion

        /// <summary>
        /// Every entity-backed property follows this pattern. With no entity, the getter yields the
        /// type default and the setter does nothing, not even raise a change notification. With an
        /// entity, a value that differs by object.Equals is stored and marks the wrapper dirty
        /// through AddConditionalIsDirty. The change notification is raised even when the value was
        /// equal.
        /// </summary>
        public string CrewId
        {
            get { return base.Entity != null ? base.Entity.CrewId : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    // object.Equals treats two nulls as equal, so assigning null over null leaves
                    // the dirty state untouched.
                    if (!object.Equals(base.Entity.CrewId, value))
                    {
                        base.Entity.CrewId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewId);
                }
            }
        }

        /// <summary>
        /// A non-blank CrewIdTemp with a blank CrewId is what OnInitialised treats as an unsynced
        /// crew member; the edit navigation passes this value as CrewIdTp.
        /// </summary>
        public string CrewIdTemp
        {
            get { return base.Entity != null ? base.Entity.CrewIdTemp : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.CrewIdTemp, value))
                    {
                        base.Entity.CrewIdTemp = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewIdTemp);
                }
            }
        }

        /// <summary>
        /// FirstName and LastName feed CrewFullName only when SetFullName runs; setting them here
        /// does not rebuild the full name.
        /// </summary>
        public string FirstName
        {
            get { return base.Entity != null ? base.Entity.FirstName : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.FirstName, value))
                    {
                        base.Entity.FirstName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FirstName);
                }
            }
        }

        public string LastName
        {
            get { return base.Entity != null ? base.Entity.LastName : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.LastName, value))
                    {
                        base.Entity.LastName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LastName);
                }
            }
        }

        /// <summary>
        /// IsTeamLead appears as the Appraiser role in TeamRole and is copied into IsAppraiser;
        /// both copies are taken when the Set methods run, not on each assignment here.
        /// </summary>
        public bool IsTeamLead
        {
            get { return base.Entity != null ? base.Entity.IsTeamLead : default(bool); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.IsTeamLead, value))
                    {
                        base.Entity.IsTeamLead = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsTeamLead);
                }
            }
        }

        /// <summary>
        /// IsApprover, IsTeamLead and IsSignOff together make up TeamRole in SetResponsibility.
        /// </summary>
        public bool IsApprover
        {
            get { return base.Entity != null ? base.Entity.IsApprover : default(bool); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.IsApprover, value))
                    {
                        base.Entity.IsApprover = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsApprover);
                }
            }
        }

        public bool IsSignOff
        {
            get { return base.Entity != null ? base.Entity.IsSignOff : default(bool); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.IsSignOff, value))
                    {
                        base.Entity.IsSignOff = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsSignOff);
                }
            }
        }

        /// <summary>
        /// IsWKRApprover and IsWKRDataAdmin feed WandRRole, which is kept apart from TeamRole.
        /// </summary>
        public bool IsWKRApprover
        {
            get { return base.Entity != null ? base.Entity.IsWKRApprover : default(bool); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.IsWKRApprover, value))
                    {
                        base.Entity.IsWKRApprover = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsWKRApprover);
                }
            }
        }

        public string RankDescription
        {
            get { return base.Entity != null ? base.Entity.RankDescription : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.RankDescription, value))
                    {
                        base.Entity.RankDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RankDescription);
                }
            }
        }

        public string AssignedTeamName
        {
            get { return base.Entity != null ? base.Entity.AssignedTeamName : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.AssignedTeamName, value))
                    {
                        base.Entity.AssignedTeamName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AssignedTeamName);
                }
            }
        }

        public string RankShortCode
        {
            get { return base.Entity != null ? base.Entity.RankShortCode : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.RankShortCode, value))
                    {
                        base.Entity.RankShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RankShortCode);
                }
            }
        }

        public string DepartmentId
        {
            get { return base.Entity != null ? base.Entity.DepartmentId : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.DepartmentId, value))
                    {
                        base.Entity.DepartmentId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DepartmentId);
                }
            }
        }

        public string DepartmentShortCode
        {
            get { return base.Entity != null ? base.Entity.DepartmentShortCode : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.DepartmentShortCode, value))
                    {
                        base.Entity.DepartmentShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DepartmentShortCode);
                }
            }
        }

        public string DepartmentName
        {
            get { return base.Entity != null ? base.Entity.DepartmentName : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.DepartmentName, value))
                    {
                        base.Entity.DepartmentName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DepartmentName);
                }
            }
        }

        public string JobCode
        {
            get { return base.Entity != null ? base.Entity.JobCode : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.JobCode, value))
                    {
                        base.Entity.JobCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.JobCode);
                }
            }
        }

        public string CostCenter
        {
            get { return base.Entity != null ? base.Entity.CostCenter : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.CostCenter, value))
                    {
                        base.Entity.CostCenter = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CostCenter);
                }
            }
        }

        public string NatId
        {
            get { return base.Entity != null ? base.Entity.NatId : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.NatId, value))
                    {
                        base.Entity.NatId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.NatId);
                }
            }
        }

        public string NationDescription
        {
            get { return base.Entity != null ? base.Entity.NationDescription : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.NationDescription, value))
                    {
                        base.Entity.NationDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.NationDescription);
                }
            }
        }

        /// <summary>
        /// The nullable dates are compared boxed through object.Equals, so null and a set date
        /// count as different and two equal dates count as unchanged.
        /// </summary>
        public DateTime? SignOnDate
        {
            get { return base.Entity != null ? base.Entity.SignOnDate : default(DateTime?); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.SignOnDate, value))
                    {
                        base.Entity.SignOnDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SignOnDate);
                }
            }
        }

        public DateTime? SignOffDate
        {
            get { return base.Entity != null ? base.Entity.SignOffDate : default(DateTime?); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.SignOffDate, value))
                    {
                        base.Entity.SignOffDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SignOffDate);
                }
            }
        }

        /// <summary>
        /// Passed on as SvlId when the onboard crew details navigation runs.
        /// </summary>
        public string SvlId
        {
            get { return base.Entity != null ? base.Entity.SvlId : default(string); }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(base.Entity.SvlId, value))
                    {
                        base.Entity.SvlId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SvlId);
                }
            }
        }

        public bool IsWKRDataAdmin
        {
            get { return this.Entity != null ? this.Entity.IsWKRDataAdmin : default(bool); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsWKRDataAdmin, value))
                    {
                        this.Entity.IsWKRDataAdmin = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsWKRDataAdmin);
                }
            }
        }

        /* Method Calling On Initialization */
        private void OnInitialised()
        {
            // Unsynced means a temporary crew id exists but no real crew id yet. For example,
            // CrewIdTemp "T1" with CrewId null gives true, while any non-blank CrewId gives false
            // whatever CrewIdTemp holds.
            this.IsUnsycnCrewMember = (!string.IsNullOrWhiteSpace(this.CrewIdTemp) && string.IsNullOrWhiteSpace(this.CrewId));
            #region Auto Prepare Properties
            // These three read only entity-backed properties, so their order among themselves does
            // not matter. They must run after the entity is set, or they see defaults and produce
            // an empty TeamRole, a false IsAppraiser and a null CrewFullName.
            SetResponsibility();
            SetFullName();
            SetAppraiserFlag();
            #endregion
        }
        /// <summary>
        /// It can also be set from outside; the setter raises a notification every time, even for
        /// an unchanged value, and never marks the wrapper dirty.
        /// </summary>
        public bool IsUnsycnCrewMember
        {
            get
            {
                return _isUnsycnCrewMember;
            }
            set
            {
                _isUnsycnCrewMember = value;
                RaisePropertyChanged(() => IsUnsycnCrewMember);
            }
        }
        private RelayCommand _navigateCrewPersonalDetailsCommand;
        public RelayCommand NavigateCrewPersonalDetailsCommand
        {
            get
            {
                // Built on first read and reused afterwards; no can-execute predicate is given, so
                // the command is always enabled.
                return _navigateCrewPersonalDetailsCommand ?? (_navigateCrewPersonalDetailsCommand = new RelayCommand(GetCrewPersonalDetails));
            }
        }
        //Crew Details Naviagation
        private void GetCrewPersonalDetails()
        {
            // An unsynced crew member has no real crew id yet, so it goes to the edit navigation,
            // which also receives the temporary id, with IsInEditMode passed as false.
            if (this.IsUnsycnCrewMember)
            {
                //Unsync Crew Edit Naviagtion
                VMService.ModuleNavigationService.OnboardCrewing.EditCrewNavigation(NavigationContext, new OnboardCrewingStartParameter
                {
                    VesselId = this.VesselId,
                    CrewId = this.CrewId,
                    CrewIdTp = this.CrewIdTemp,
                    IsUnsyncCrew = this.IsUnsycnCrewMember,
                    IsInEditMode = false,
                    IsCrewStructureApplicable = true
                });
            }
            else
            {
                // Outside the vessel view, a user holding this OnboardCrewing security key
                // permission gets the crew summary screen. The permission lookup is skipped when
                // IsVesselView is true, because && short-circuits.
                if (!this.IsVesselView && this.VMService.ModuleService.GetSecurityKey("OnboardCrewing", "ED2A34EC-4298-415C-9259-716ECAE562C3").Permission)
                {
                    //Navigate Crew General Particulars From VSM
                    CrewWorkingListViewModel crew = new CrewWorkingListViewModel(NavigationContext, false) { CrewId = this.CrewId, CrewForeName = this.FirstName, CrewSurName = this.LastName };
                    // The summary navigation takes a new crew working list item seeded with the
                    // crew id and both names; VesselId and SvlId are not passed on this path.
                    this.VMService.ModuleNavigationService.Crew.CrewNavigateCrewSummary(crew, this.CrewId, null, false);
                }
                else
                {
                    // With no real crew id there is nothing to open, so the command does nothing.
                    if (!string.IsNullOrWhiteSpace(this.CrewId))
                    {
                        // Both dates are passed as the default DateTime value, not taken from
                        // SignOnDate or SignOffDate.
                        this.VMService.ModuleNavigationService.OnboardCrewing.CrewDetailsNavigation(new ModuleNavigation.OnboardCrewing.OnboardCrewingStartParameter
                        {
                            VesselId = this.VesselId,
                            CrewId = this.CrewId,
                            SignOnDate = new DateTime(),
                            SignedOffDate = new DateTime(),
                            SvlId = this.SvlId
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Builds TeamRole as a comma-joined list with no spaces, in the fixed order Approver,
        /// Appraiser, SignOff. For example, IsApprover and IsSignOff true with IsTeamLead false
        /// give "Approver,SignOff", and no flags give an empty string rather than null.
        /// </summary>
        private void SetResponsibility()
        {
            List<string> strings = new List<string>();
            if (IsApprover)
            {
                strings.Add("Approver");
            }
            if (IsTeamLead)
            {
                strings.Add("Appraiser");
            }
            if (IsSignOff)
            {
                strings.Add("SignOff");
            }
            // Clearing first raises a change notification for the empty value before the joined
            // text is assigned.
            this.TeamRole = "";
            this.TeamRole = string.Join(",", strings);

            // WandRRole uses a comma plus a space, unlike TeamRole. Both flags give "Approver,
            // Data Admin", and Data Admin alone on a fresh wrapper gives "Data Admin". With
            // neither flag, WandRRole keeps its previous value, which is null on a fresh wrapper.
            if (IsWKRApprover)
            {
                this.WandRRole = "Approver";
            }
            if (IsWKRDataAdmin)
            {
                // The separator is added only when WandRRole already holds text, so a lone Data
                // Admin role gets no leading comma.
                WandRRole += (!string.IsNullOrWhiteSpace(this.WandRRole) ? ", " : "") + "Data Admin";
            }
        }

        /// <summary>
        /// A team lead is the appraiser of the team, as SetResponsibility names the role.
        /// </summary>
        private void SetAppraiserFlag()
        {
            this.IsAppraiser = IsTeamLead;
        }

        /// <summary>
        /// In this class only SetAppraiserFlag sets it, so it holds IsTeamLead as of the last time
        /// that method ran.
        /// </summary>
        public bool IsAppraiser
        {
            get { return _isAppraiser; }
            set
            {
                _isAppraiser = value;
                RaisePropertyChanged(() => IsAppraiser);
            }
        }

        /// <summary>
        /// Formats the name as last name, comma, first name. LastName "Doe" with FirstName "Ann"
        /// gives "Doe, Ann", and a blank FirstName gives just "Doe". A null LastName with FirstName
        /// "Ann" gives ", Ann", since null concatenates as empty.
        /// </summary>
        private void SetFullName()
        {
            this.CrewFullName = LastName + (!string.IsNullOrWhiteSpace(FirstName) ? (", " + FirstName) : "");
            // An empty or whitespace-only result, such as when both names are missing, is stored
            // as null rather than as an empty string.
            if (string.IsNullOrWhiteSpace(this.CrewFullName))
            {
                this.CrewFullName = null;
            }
        }

        /// <summary>
        /// Not stored on the entity, so whoever creates the wrapper must set it; it is passed as
        /// VesselId to both onboard crewing navigations.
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
        /// TeamRole, WandRRole and CrewFullName are display values kept only in this wrapper. Their
        /// setters always notify and never call AddConditionalIsDirty, so rebuilding them never
        /// makes the record dirty.
        /// </summary>
        public string TeamRole
        {
            get { return _teamRole; }
            set
            {
                _teamRole = value;
                RaisePropertyChanged(() => TeamRole);
            }
        }

        public string WandRRole
        {
            get { return _wandRRole; }
            set
            {
                _wandRRole = value;
                RaisePropertyChanged(() => WandRRole);
            }
        }

        public string CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }
    }
    #endregion
}
