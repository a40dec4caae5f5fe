/*
 * Engine setup view model for diesel-electric propulsion, adding a propulsion motor count to what
 * EngineViewModel holds. Setting that count copies it into EngineCount and decides whether the
 * propeller count is locked to it.
 */
using Microsoft.Win32;
using System;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    public class DieselElectricEngineViewModel : EngineViewModel
    {
        #region Private Variables
        int _dieselPropulsionMotorCount;
        #endregion

        #region Public Static
        #endregion

        #region Properties
        public int DieselPropulsionMotorCount
        {
            get
            {
                return _dieselPropulsionMotorCount;
            }
            set
            {
                Set(() => DieselPropulsionMotorCount, ref _dieselPropulsionMotorCount, value);

                // EngineCount follows the motor count on every assignment.
                EngineCount = DieselPropulsionMotorCount;

                // Only exactly one motor fixes the propeller count: a count of 1 locks
                // PropellerCount to 1, while 0, 2 or more unlock it and leave PropellerCount at
                // its current value.
                if(_dieselPropulsionMotorCount == 1)
                {
                    IsPropellerCountFixed = true;
                }
                else
                {
                    IsPropellerCountFixed = false;
                }

                if(IsPropellerCountFixed)
                {
                    PropellerCount = _dieselPropulsionMotorCount;
                }
            }
        }
        #endregion

        #region Public Events
        #endregion

        #region Constructor
        public DieselElectricEngineViewModel()
        {

        }

        /// <summary>
        /// The three callbacks are passed straight to EngineViewModel; this class keeps none of its
        /// own.
        /// </summary>
        public DieselElectricEngineViewModel(INavigationContext context, Action commonChangesRaised, Action propellerChangesRaised, Action thrusterChangesRaised)
            : base(context, commonChangesRaised, propellerChangesRaised, thrusterChangesRaised)
        {

        }
        #endregion

        #region Public Methods

        #endregion

        #region Private Methods

        #endregion

        #region Control events

        #endregion

        #region Public Override Methods

        #endregion

        #region Other / Not Organized     
        #endregion
    }
}
