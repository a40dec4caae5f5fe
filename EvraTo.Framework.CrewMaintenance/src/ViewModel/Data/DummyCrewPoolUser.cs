/*
 * Bindable row describing one user's membership in a crew pool: user id and name, manager and
 * default flags, and member role, each raising a change notification through the inherited Set.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class DummyCrewPoolUser:BaseViewModel
    {
        #region members

        private string _userId;
        private string _userName;
        private bool _isPotManager;
        private bool _isPotDefault;
        private string _memberRole;

        #endregion

        #region properties

        public string UserId { get { return _userId; } set { Set(() => UserId, ref _userId, value); } }

        public string UserName { get { return _userName; } set { Set(() => UserName, ref _userName, value); } }

        /// <summary>
        /// The manager and default flags are independent of each other. Nothing here keeps them
        /// consistent with each other or with MemberRole.
        /// </summary>
        public bool IsPotManager { get { return _isPotManager; } set { Set(() => IsPotManager, ref _isPotManager, value); } }

        public bool IsPotDefault { get { return _isPotDefault; } set { Set(() => IsPotDefault, ref _isPotDefault, value); } }

        public string MemberRole { get { return _memberRole; } set { Set(() => MemberRole, ref _memberRole, value); } }

        #endregion
    }
}
