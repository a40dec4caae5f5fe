/*
 * Holds one crew member's travel, vessel, contract and identity details as bindable properties,
 * plus a passenger list of the same type that can nest to any depth. Every setter passes its
 * backing field by reference to the inherited Set helper along with a property expression, so
 * storing the value and raising the change notice happen in one call. Cleanup works from the
 * leaves inward: the passenger list cleans its items, is emptied and dropped, and only then does
 * the base cleanup run.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Crew
{
    using System;
    using Contracts.Custom.Crew;
    using ModuleNavigation.Crew;
    using Framework.Common.ViewModel;
	using GalaSoft.MvvmLight.Ioc;
	


    /// <summary>
    /// Travel details for one crew member; the passenger list nests further instances of the same
    /// type, so cleanup recurses through the whole tree.
    /// </summary>
    public class CrewTravelParameter : BaseViewModel
    {
        #region Private Members

        private string _lineupId;
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// Arrival and departure are nullable and set independently, and nothing in this class
        /// checks that departure falls after arrival.
        /// </summary>
        private DateTime? _arrivalDate;
        private DateTime? _departureDate;
        private string _portName;
        /// <summary>
        /// A plain flag that no code in this class reads, so setting it changes no behaviour here.
        /// </summary>
        private bool _isHistoricalTravelDetails;
        /// <summary>
        /// Joining is stored apart from the arrival and departure dates, and nothing here derives
        /// one date from another.
        /// </summary>
        private DateTime? _joiningDate;
        /// <summary>
        /// Defaults to 0 until assigned and has no meaning on its own. It is read together with
        /// ContractLengthUnit, a free string that nothing here validates.
        /// </summary>
        private int _contractLength;
        private string _contractLengthUnit;
        private string _crewId;
        private string _crewServiceId;
        private string _crewFirstName;
        private string _crewMiddleName;
        private string _crewLastName;
        private string _crewType;
        private string _crewTypeId;
        private string _rank;
        private string _nationality;
        /// <summary>
        /// Stays null until a list is assigned. An instance can appear inside another instance's
        /// list, which is how the tree is formed.
        /// </summary>
        private SpecialisedObservableCollection<CrewTravelParameter> _passengerList;

        #endregion

        #region Public Properties

        public string LineupId
        {
            get { return _lineupId; }
            set { Set(() => LineupId, ref _lineupId, value); }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        public DateTime? ArrivalDate
        {
            get { return _arrivalDate; }
            set { Set(() => ArrivalDate, ref _arrivalDate, value); }
        }

        public DateTime? DepartureDate
        {
            get { return _departureDate; }
            set { Set(() => DepartureDate, ref _departureDate, value); }
        }

        public string PortName
        {
            get { return _portName; }
            set { Set(() => PortName, ref _portName, value); }
        }

        public bool IsHistoricalTravelDetails
        {
            get { return _isHistoricalTravelDetails; }
            set { Set(() => IsHistoricalTravelDetails, ref _isHistoricalTravelDetails, value); }
        }

        public DateTime? JoiningDate
        {
            get { return _joiningDate; }
            set { Set(() => JoiningDate, ref _joiningDate, value); }
        }

        public int ContractLength
        {
            get { return _contractLength; }
            set { Set(() => ContractLength, ref _contractLength, value); }
        }

        public string ContractLengthUnit
        {
            get { return _contractLengthUnit; }
            set { Set(() => ContractLengthUnit, ref _contractLengthUnit, value); }
        }

        public string CrewId
        {
            get { return _crewId; }
            set { Set(() => CrewId, ref _crewId, value); }
        }

        public string CrewServiceId
        {
            get { return _crewServiceId; }
            set { Set(() => CrewServiceId, ref _crewServiceId, value); }
        }

        public string CrewFirstName
        {
            get { return _crewFirstName; }
            set { Set(() => CrewFirstName, ref _crewFirstName, value); }
        }

        public string CrewMiddleName
        {
            get { return _crewMiddleName; }
            set { Set(() => CrewMiddleName, ref _crewMiddleName, value); }
        }

        public string CrewLastName
        {
            get { return _crewLastName; }
            set { Set(() => CrewLastName, ref _crewLastName, value); }
        }

        public string CrewType
        {
            get { return _crewType; }
            set { Set(() => CrewType, ref _crewType, value); }
        }

        public string CrewTypeId
        {
            get { return _crewTypeId; }
            set { Set(() => CrewTypeId, ref _crewTypeId, value); }
        }

        public string Rank
        {
            get { return _rank; }
            set { Set(() => Rank, ref _rank, value); }
        }

        public string Nationality
        {
            get { return _nationality; }
            set { Set(() => Nationality, ref _nationality, value); }
        }

        public SpecialisedObservableCollection<CrewTravelParameter> PassengerList
        {
            get { return _passengerList; }
            // Assigning a new list only swaps the reference, so Cleanup reaches only the list held
            // at the time it runs, never one that was replaced.
            set { Set(() => PassengerList, ref _passengerList, value); }
        }

        #endregion

        public override void Cleanup()
        {
            // The list is null until something assigns it, so cleanup must tolerate a parameter
            // that never had passengers.
            if (_passengerList != null)
            {
                // Each passenger is cleaned before the list is cleared, because clearing first
                // would drop the references needed to reach them.
                _passengerList.Cleanup();
                _passengerList.Clear();
                // The field is nulled directly rather than through the property, so no change
                // notice for PassengerList is raised during cleanup.
                _passengerList = null;
            }

            // The base cleanup runs last, after this instance has finished releasing its own
            // passenger tree.
            base.Cleanup();
        }
    }
}
