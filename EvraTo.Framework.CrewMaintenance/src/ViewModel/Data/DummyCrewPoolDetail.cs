/*
 * Bindable row describing one crew pool: its id, name, type, office and active flag, each setter
 * raising a change notification through the inherited Set.
 */
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class DummyCrewPoolDetail:BaseViewModel
    {
        #region members
        private string _crewPoolId;
        private string _crewPoolName;
        private CrewPoolType _crewPoolType;
        private string _officeName;
        private bool _isActive;

        #endregion

        #region properties

        public string CrewPoolId { get { return _crewPoolId; } set { Set(() => CrewPoolId, ref _crewPoolId, value); } }

        public string CrewPoolName { get { return _crewPoolName; } set { Set(() => CrewPoolName, ref _crewPoolName, value); } }

        /// <summary>
        /// The property is named PoolType while its field is _crewPoolType, so notifications and
        /// bindings use PoolType. Until it is set, it holds the enum's zero value.
        /// </summary>
        public CrewPoolType PoolType
        {
            get { return _crewPoolType; }
            set { Set(() => PoolType, ref _crewPoolType, value); }
        }

        public string OfficeName { get { return _officeName; } set { Set(() => OfficeName, ref _officeName, value); } }

        public bool IsActive { get { return _isActive; } set { Set(() => IsActive, ref _isActive, value); } }

        #endregion
    }
}
