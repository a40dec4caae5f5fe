namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    using EvraTo.Framework.Common.ViewModel;
    using ViewModel.Data;

    /// <summary>
    /// Holds one mobilisation cell's user name, member role and crew pool identifiers, raising
    /// change notification on every property set.
    /// </summary>
    public class VesselDefaultMobilisationCellViewModel : BaseViewModel
    {
        #region // variables

        /// <summary>
        /// variable for userDisplayName
        /// </summary>
        private string _userDisplayName;

        /// <summary>
        /// variable for MemberRole
        /// </summary>
        private int? _memberRole;

        /// <summary>
        /// variable for CrewPoolTeamId
        /// </summary>
        private string _crewPoolTeamId;

        /// <summary>
        /// variable for CrewPoolId
        /// </summary>
        private string _crewPoolId;

        #endregion

        #region // properties
        /// <summary>
        /// Gets or sets user FullName
        /// </summary>
        public string UserDisplayName
        {
            get => _userDisplayName;
            set => Set(() => UserDisplayName, ref _userDisplayName, value);
        }

        /// <summary>
        /// Gets or sets MemberRole
        /// </summary>
        public int? MemberRole
        {
            get => _memberRole;
            set => Set(() => MemberRole, ref _memberRole, value);
        }

        /// <summary>
        /// Gets or sets CrewPoolTeamId
        /// </summary>
        public string CrewPoolTeamId
        {
            get => _crewPoolTeamId;
            set => Set(() => CrewPoolTeamId, ref _crewPoolTeamId, value);
        }

        /// <summary>
        /// Gets or sets CrewPoolId
        /// </summary>
        public string CrewPoolId
        {
            get => _crewPoolId;
            set => Set(() => CrewPoolId, ref _crewPoolId, value);
        }

        #endregion

        #region // constructors

        /// <summary>
        /// VesselDefaultMobilisationCellViewModel Constructor
        /// </summary>
        public VesselDefaultMobilisationCellViewModel()
        {
        }

        #endregion

        #region // public methods

        public override void Cleanup()
        {
            // Setting the role to null raises a change notification before the base cleanup runs.
            if (MemberRole != null)
            {
                MemberRole = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
