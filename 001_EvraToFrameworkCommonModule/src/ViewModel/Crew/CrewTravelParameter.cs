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
        private DateTime? _arrivalDate;
        private DateTime? _departureDate;
        private string _portName;
        private bool _isHistoricalTravelDetails;
        private DateTime? _joiningDate;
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
        private SpecialisedObservableCollection<CrewTravelParameter> _passengerList;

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
                _passengerList = null;
            }

            base.Cleanup();
        }
    }
}
