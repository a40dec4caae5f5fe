/*
 * Holds one operating point for a load diagram: engine speed in RPM and the matching power, as
 * doubles that raise change notification through Set.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
    public class PerformanceLoadDiagramViewModel : BaseViewModel
    {
        #region Private fields

        /// <summary>
        /// Plain doubles with no range check; both are 0 until set.
        /// </summary>
        private double _loadPointRPM;

        private double _loadPointPower;

        #endregion

        #region Public properties

        public double LoadPointRPM
        {
            get
            {
                return _loadPointRPM;
            }
            set
            {
                Set(() => LoadPointRPM, ref _loadPointRPM, value);
            }
        }

        public double LoadPointPower
        {
            get
            {
                return _loadPointPower;
            }
            set
            {
                Set(() => LoadPointPower, ref _loadPointPower, value);
            }
        }

        #endregion
    }
}
