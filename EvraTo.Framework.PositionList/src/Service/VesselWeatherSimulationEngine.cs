/*
 * Steps the owner view model's playback slider forward by one every three seconds until it reaches
 * the slider maximum, blocking the calling thread; AbortSimulation, called from another thread,
 * sets a flag that ends the loop early.
 */
using System.Threading;
using EvraTo.Framework.PositionList.ViewModel.Start.PositionList;

namespace EvraTo.Framework.PositionList.Service
{
    public class VesselWeatherSimulationEngine
    {
        private readonly PositionListTabViewModel _ownerViewModel;
        private bool _simulationAborted;

        public VesselWeatherSimulationEngine(PositionListTabViewModel ownerViewModel)
        {
            this._ownerViewModel = ownerViewModel;
        }

        public void StartPlayback()
        {
            // Resetting here discards any abort requested before playback starts.
            _simulationAborted = false;
            while (_ownerViewModel.SliderPlaybackValue < _ownerViewModel.SliderMaximumValue)
            {
                Thread.Sleep(3000);
                // Checked only after each sleep, so an abort can take up to three seconds to take
                // effect, and that step's increment is skipped.
                if (_simulationAborted)
                {
                    return;
                }
                _ownerViewModel.SliderPlaybackValue++;
            }
        }

        public void AbortSimulation()
        {
            _simulationAborted = true;
        }
    }
}
