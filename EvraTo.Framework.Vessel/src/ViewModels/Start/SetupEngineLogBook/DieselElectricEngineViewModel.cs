/*
 * Adapts the engine setup to diesel-electric propulsion by letting the motor count drive the
 * propeller fields inherited from EngineViewModel, fixing the propeller count when exactly one
 * motor is set.
 */
namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Framework.Common.Services;

    public class DieselElectricEngineViewModel : EngineViewModel
    {

        #region Fields
        private int _dieselPropulsionMotorCount;
        #endregion Fields

        #region Properties
        public int DieselPropulsionMotorCount
        {
            get => _dieselPropulsionMotorCount;
            set
            {
                Set(() => DieselPropulsionMotorCount, ref _dieselPropulsionMotorCount, value);

                // Exactly one motor fixes the propeller count; any other value, including zero or
                // a negative number, unfixes it and leaves PropellerCount as it was.
                if (_dieselPropulsionMotorCount == 1)
                {
                    IsPropellerCountFixed = true;
                }
                else
                {
                    IsPropellerCountFixed = false;
                }

                if (IsPropellerCountFixed == true)
                {
                    // Writing PropellerCount through its property also rebuilds the pitch list,
                    // here with a single entry numbered 1.
                    PropellerCount = _dieselPropulsionMotorCount;
                }
            }
        }
        #endregion Properties

        #region Constructors
        public DieselElectricEngineViewModel() : base(NavigationContext.DesignContext())
        {
        }

        public DieselElectricEngineViewModel(INavigationContext context) : base(context)
        {
        }
        #endregion Constructors
    }
}
