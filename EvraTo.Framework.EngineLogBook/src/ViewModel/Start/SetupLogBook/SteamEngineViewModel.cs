namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    using System;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.EngineLogBook.ViewModel.Data;

    /// <summary>
    /// Steam Engine View Model
    /// </summary>
    public class SteamEngineViewModel : EngineViewModel
    {
        #region Private Memebers

        /// <summary>
        /// Is GasFlow Meter Available
        /// </summary>
        private bool _isGasFlowMeterAvailable;

        /// <summary>
        /// Is Common GasFlow Meter Available
        /// </summary>
        private bool _isCommonGasFlowMeterAvailable;

        /// <summary>
        /// GasFlow Meter Count
        /// </summary>
        private int _gasFlowMeterCount;

        /// <summary>
        /// Turbines Count
        /// </summary>
        private int _turbinesCount;

        /// <summary>
        /// Main Boilers Count
        /// </summary>
        private int _mainBoilersCount;

        #endregion

        #region Public Properties

        /// <summary>
        /// Sets and gets Is GasFlow Meter Available. 
        /// </summary>
        public bool IsGasFlowMeterAvailable
        {
            get
            {
                return _isGasFlowMeterAvailable;
            }

            set
            {
                // Set raises PropertyChanged only when the value actually differs, so reassigning
                // the same flag notifies no one.
                Set(() => IsGasFlowMeterAvailable, ref _isGasFlowMeterAvailable, value);
            }
        }

        /// <summary>
        /// Sets and gets Is Common GasFlow Meter Available. 
        /// </summary>
        public bool IsCommonGasFlowMeterAvailable
        {
            get
            {
                return _isCommonGasFlowMeterAvailable;
            }

            set
            {
                Set(() => IsCommonGasFlowMeterAvailable, ref _isCommonGasFlowMeterAvailable, value);

                // A common meter means one shared meter for the whole plant, so the count is
                // forced to 1; clearing the flag leaves the count as it was.
                if (_isCommonGasFlowMeterAvailable)
                {
                    // Goes through the property setter so bindings on GasFlowMeterCount are
                    // notified as well.
                    GasFlowMeterCount = 1;
                }
            }
        }

        /// <summary>
        /// Sets and gets GasFlow Meter Count. 
        /// </summary>
        public int GasFlowMeterCount
        {
            get
            {
                return _gasFlowMeterCount;
            }

            set
            {
                Set(() => GasFlowMeterCount, ref _gasFlowMeterCount, value);
            }
        }

        /// <summary>
        /// Sets and gets Turbines Count. 
        /// </summary>
        public int TurbinesCount
        {
            get
            {
                return _turbinesCount;
            }

            set
            {
                // The backing field is stored first, so the checks below read the new value.
                Set(() => TurbinesCount, ref _turbinesCount, value);

                // Each turbine counts as one engine for the base engine model, e.g. 2 turbines
                // give EngineCount 2.
                EngineCount = TurbinesCount;

                // With a single turbine there is only one shaft, so the propeller count is locked
                // at 1; any other count, including 0, unlocks it but keeps the current propeller
                // value.
                if (_turbinesCount == 1)
                {
                    IsPropellerCountFixed = true;
                    PropellerCount = 1;
                }
                else
                {
                    IsPropellerCountFixed = false;
                }
            }
        }

        /// <summary>
        /// Sets and gets Main Boilers Count. 
        /// </summary>
        public int MainBoilersCount
        {
            get
            {
                return _mainBoilersCount;
            }

            set
            {
                Set(() => MainBoilersCount, ref _mainBoilersCount, value);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initialize a new instance of <see cref="SteamEngineViewModel"/> class.
        /// </summary>
        public SteamEngineViewModel()
        {
        }

        /// <summary>
        /// Initialize a new instance of <see cref="SteamEngineViewModel"/> class.
        /// </summary>
        /// <param name="context">Base Navigation context</param>
        /// <param name="commonChangesRaised">Common Changes Raised</param>
        /// <param name="propellerChangesRaised">Propeller Changes Raised</param>
        /// <param name="thrusterChangesRaised">Thruster Changes Raised</param>
        public SteamEngineViewModel(INavigationContext context, Action commonChangesRaised, Action propellerChangesRaised, Action thrusterChangesRaised) : base(context, commonChangesRaised, propellerChangesRaised, thrusterChangesRaised)
        {
            // Steam plants start with the auxiliary boiler flag cleared; the base constructor runs
            // first, so this overrides whatever it set.
            IsAuxBoilerAvailable = false;
        }

        #endregion
    }
}
