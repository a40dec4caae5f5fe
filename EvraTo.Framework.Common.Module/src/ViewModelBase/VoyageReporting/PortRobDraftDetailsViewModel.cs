/*
 * Holds draft readings (fore, mid, aft, mean) and descriptions for the EOSP, berthed, left-berth
 * and FAOP stages. It can compute the EOSP and FAOP means from their fore and aft readings.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting
{
    public partial class PortRobDraftDetailsViewModel : BaseViewModel
    {
        #region Properties

        private string _eospDescription;
        private string _berthedDescription;
        private string _leftBerthDescription;
        private string _faopDescription;
        private decimal? _eospFore;
        private decimal? _eospMid;
        private decimal? _eospAft;
        private decimal? _eospMean;
        private decimal? _berthedFore;
        private decimal? _berthedMid;
        private decimal? _berthedAft;
        private decimal? _berthedMean;
        private decimal? _leftBerthFore;
        private decimal? _leftBerthMid;
        private decimal? _leftBerthAft;
        private decimal? _leftBerthMean;
        private decimal? _faopFore;
        private decimal? _faopMid;
        private decimal? _faopAft;
        private decimal? _faopMean;
        #endregion

        /// <summary>
        /// The mean is the average of fore and aft only, and a missing reading counts as 0. For
        /// example, fore 8.2 with aft null gives 4.1. Mid readings are ignored, and the berthed and
        /// left-berth means are not computed here.
        /// </summary>
        public void CalculateMeans()
        {
            EospMean = ((EospFore ?? 0) + (EospAft ?? 0)) / 2;
            FaopMean = ((FaopFore ?? 0) + (FaopAft ?? 0)) / 2;
        }
    }
}
