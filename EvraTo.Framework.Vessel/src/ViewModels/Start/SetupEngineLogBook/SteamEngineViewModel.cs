/*
 * Holds steam-propulsion settings on top of `EngineViewModel`: gas flow meter flags and counts of
 * gas flow meters, turbines and main boilers. Two setters keep related values consistent. Turning
 * on the common gas flow meter sets the meter count to 1, and a single turbine fixes the propeller
 * count to 1. The context constructor marks the auxiliary boiler as unavailable.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    public class SteamEngineViewModel : EngineViewModel
    {
        private bool _isGasFlowMeterAvailable;

        private bool _isCommonGasFlowMeterAvailable;

        private int _gasFlowMeterCount;

        private int _turbinesCount;

        private int _mainBoilersCount;

        public bool IsGasFlowMeterAvailable
        {
            get => this._isGasFlowMeterAvailable;
            set
            {
                Set(() => IsGasFlowMeterAvailable, ref this._isGasFlowMeterAvailable, value);
            }
        }

        public bool IsCommonGasFlowMeterAvailable
        {
            get => this._isCommonGasFlowMeterAvailable;
            set
            {
                Set(() => IsCommonGasFlowMeterAvailable, ref this._isCommonGasFlowMeterAvailable, value);
                // Only switching the common meter on forces the count. Switching it off leaves
                // `GasFlowMeterCount` at its last value.
                if (this._isCommonGasFlowMeterAvailable)
                {
                    this.GasFlowMeterCount = 1;
                }
            }
        }

        public int GasFlowMeterCount
        {
            get => this._gasFlowMeterCount;

            set
            {
                Set(() => GasFlowMeterCount, ref this._gasFlowMeterCount, value);
            }
        }

        public int TurbinesCount
        {
            get => this._turbinesCount;
            set
            {
                Set(() => TurbinesCount, ref this._turbinesCount, value);
                // For example, a `TurbinesCount` of 1 locks `PropellerCount` at 1. Changing to 2
                // unlocks it, but `PropellerCount` keeps whatever value it last had.
                if (this._turbinesCount == 1)
                {
                    this.IsPropellerCountFixed = true;
                    this.PropellerCount = 1;
                }
                else
                {
                    this.IsPropellerCountFixed = false;
                }
            }
        }

        public int MainBoilersCount
        {
            get => this._mainBoilersCount;
            set
            {
                Set(() => MainBoilersCount, ref this._mainBoilersCount, value);
            }
        }

        /// <summary>
        /// The design-time constructor uses a design context and leaves `IsAuxBoilerAvailable`
        /// unset.
        /// </summary>
        public SteamEngineViewModel() : base(NavigationContext.DesignContext()) { }

        public SteamEngineViewModel(INavigationContext context) : base(context)
        {
            this.IsAuxBoilerAvailable = false;

        }
    }
}
