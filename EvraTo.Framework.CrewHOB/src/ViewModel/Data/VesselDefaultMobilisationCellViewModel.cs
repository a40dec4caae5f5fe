/*
 * Bindable holder of a user display name, a nullable member role, and crew pool and crew pool team
 * identifiers, each raising change notification through Set. Cleanup resets only MemberRole to
 * null.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewHOB.ViewModel;

namespace EvraTo.Framework.CrewHOB.ViewModel.Data
{
    public class VesselDefaultMobilisationCellViewModel : BaseViewModel
    {
        private string _userDisplayName;
        /// <summary>
        /// Null means no role is set; Cleanup returns it to null.
        /// </summary>
        private int? _memberRole;

        private string _crewPoolTeamId;
        private string _crewPoolId;

        public string UserDisplayName
        {
            get { return _userDisplayName; }
            set
            {
                Set(() => UserDisplayName, ref _userDisplayName, value);
            }
        }

        public int? MemberRole
        {
            get { return _memberRole; }
            set
            {
                Set(() => MemberRole, ref _memberRole, value);
            }
        }

        public string CrewPoolTeamId
        {
            get { return _crewPoolTeamId; }
            set
            {
                Set(() => CrewPoolTeamId, ref _crewPoolTeamId, value);
            }
        }

        public string CrewPoolId
        {
            get { return _crewPoolId; }
            set
            {
                Set(() => CrewPoolId, ref _crewPoolId, value);
            }
        }

        public VesselDefaultMobilisationCellViewModel()
        {
        }

        public override void Cleanup()
        {
            if (MemberRole.HasValue)
            {
                // Guarded by HasValue, so a change notification is raised only when a role was
                // set; the display name and identifiers keep their values.
                MemberRole = default(int?);
            }

            base.Cleanup();
        }
    }
}
