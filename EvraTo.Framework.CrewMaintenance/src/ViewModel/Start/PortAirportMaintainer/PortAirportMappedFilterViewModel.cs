/*
 * One airport row in the mapping dialog lists: the airport details wrapper plus a check flag and a
 * drag title. A change to IsAirportSelected calls the callback given by the owning collection, so
 * that collection can re-evaluate its add and remove commands. The parameterless constructor
 * leaves no callback set.
 */
using System;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.PortAirportMaintainer
{
    public class PortAirportMappedFilterViewModel : AirportDetailsViewModel, IDragData
    {
        #region Variable
        private System.Action _selectedAirportChangedAction;
        private bool _isAirportSelected;
        #endregion
        #region Property
        public bool IsAirportSelected
        {
            get
            {
                return _isAirportSelected;
            }
            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // value does not fire the callback.
                if (Set(() => IsAirportSelected, ref _isAirportSelected, value))
                {
                    if (_selectedAirportChangedAction != null)
                    {
                        _selectedAirportChangedAction();
                    }
                }
            }
        }
        #endregion
        #region Constructors
         public PortAirportMappedFilterViewModel(AirportDetails entity, INavigationContext navigationContext, System.Action selectedAirportChangedAction) : base(entity, navigationContext)
        {
            _selectedAirportChangedAction = selectedAirportChangedAction;
        }

        public PortAirportMappedFilterViewModel()
        {
        }
        #endregion

        #region Interface - IDragData
        public string DragTitle
        {
            get
            {
                // Title shown while dragging: the airport name of the wrapped entity.
                return Entity.AirportName;
            }
        }
        #endregion

        #region cleanup

        public override void Cleanup()
        {
            // Dropping the callback stops a row that is still referenced from calling back into
            // its old collection.
            _selectedAirportChangedAction = null;
            base.Cleanup();
        }
        #endregion
    }
}
