/*
 * Wraps a CrewMemberTeamResponse entity so a view can edit one crew member's team membership and
 * role flags. Each wrapper property reads straight from the entity. Its setter writes only when an
 * entity exists, marks the wrapper dirty only when the value really differs, and raises
 * PropertyChanged even for an equal value. SetResponsibility turns three of the flags into the
 * display text TeamResp. The flag setters do not refresh that text, so it changes only when
 * SetResponsibility runs or TeamResp is assigned directly.
 */
using System.Linq;
using EvraTo.Contracts.Custom.CrewOBTeamStructure;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewMemberTeamResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.CrewOBTeamStructure.CrewMemberTeamResponse>
    {
        #region Entity wrapper properties

        public string CthId
        {
            get => Entity?.CthId;
            set
            {
                // With no entity the assignment is dropped and no change notification is raised;
                // every setter in this region uses the same guard.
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

        public string TeamName
        {
            get => Entity?.TeamName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TeamName, value))
                    {
                        Entity.TeamName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TeamName);
                }
            }
        }

        public bool IsAppraiser
        {
            // Returns false when there is no entity, matching the default of bool.
            get => Entity != null ? Entity.IsAppraiser : default;
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both bools and compares their values, so ticking an
                    // already ticked flag leaves the dirty state untouched.
                    if (!object.Equals(Entity.IsAppraiser, value))
                    {
                        Entity.IsAppraiser = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAppraiser);
                }
            }
        }

        public bool IsApprover
        {
            get => Entity != null ? Entity.IsApprover : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsApprover, value))
                    {
                        Entity.IsApprover = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsApprover);
                }
            }
        }

        public bool IsSignOff
        {
            get => Entity != null ? Entity.IsSignOff : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSignOff, value))
                    {
                        Entity.IsSignOff = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSignOff);
                }
            }
        }

        public bool IsWKRApprover
        {
            get => Entity != null ? Entity.IsWKRApprover : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsWKRApprover, value))
                    {
                        Entity.IsWKRApprover = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsWKRApprover);
                }
            }
        }

        public bool IsWKRDataAdmin
        {
            get => Entity != null ? Entity.IsWKRDataAdmin : default;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsWKRDataAdmin, value))
                    {
                        Entity.IsWKRDataAdmin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsWKRDataAdmin);
                }
            }
        }

        #endregion

        /// <summary>
        /// The entity is a fresh CrewMemberTeamResponse created here rather than one supplied by
        /// the caller; isStartMarkingDirty is passed through to the base unchanged.
        /// </summary>
        public CrewMemberTeamResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
         : base(new CrewMemberTeamResponse(), context, true, isStartMarkingDirty, true)
        {
            // Runs once per instance, after the base constructor has finished.
            OnInitialised();
        }

       
        /// <summary>
        /// Cached display text that is not stored on the entity, so changing it never marks the
        /// wrapper dirty.
        /// </summary>
        private string _teamResp;

        /// <summary>
        /// Builds a display text from the role flags, in the fixed order Approver, Appraiser,
        /// SignOff, joined by commas without spaces; e.g. approver plus sign-off gives
        /// "Approver,SignOff".
        /// </summary>
        private void SetResponsibility()
        {
            // A new list is built on each call, so the text is rebuilt from scratch and never
            // keeps a role whose flag has since been cleared.
            var teamResp = new System.Collections.Generic.List<string>();

            if (IsApprover)
            {
                teamResp.Add("Approver");
            }
            if (IsAppraiser)
            {
                teamResp.Add("Appraiser");
            }
            if (IsSignOff)
            {
                teamResp.Add("SignOff");
            }

            // When no flag is set the text falls back to "Team Member"; the WKR flags never appear
            // in this text.
            if (teamResp != null && teamResp.Any())
            {
                // With all three flags set the result is "Approver,Appraiser,SignOff".
                TeamResp = string.Join(",", teamResp);
            }
            else
            {
                // The fallback also covers a wrapper whose entity is null, because every flag
                // getter then returns false.
                TeamResp = "Team Member";
            }
        }

       

        /// <summary>
        /// The setter has no equality guard: every assignment raises PropertyChanged, even when the
        /// text is the same.
        /// </summary>
        public string TeamResp
        {
            get { return _teamResp; }
            set
            {
                _teamResp = value;
                RaisePropertyChanged(() => TeamResp);
            }
        }
    }
}
