/*
 * Holds the figures for a dashboard summary as bindable properties, none of which are computed
 * here. A caller assigns each value, and every setter passes the new value and its backing field
 * by reference to the Set helper inherited from BaseViewModel. Nothing links the counts to the
 * percentages, so whoever fills this object must keep them consistent.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.CMP.ViewModel
{
    /// <summary>
    /// Summary widget view model — vessel and crew counts, and contract overdue counts and percentages.
    /// </summary>
    public class CMPDashboardSummaryViewModel : BaseViewModel
    {
        /// <summary>
        /// The backing fields start at zero, so a newly created summary shows zero for every figure
        /// until a caller assigns values.
        /// </summary>
        private int _vesselCount;
        private int _crewOnBoardCount;
        private int _crewOnShoreCount;
        private int _crewPlannedCount;
        private int _crewUnplannedCount;
        /// <summary>
        /// The percentages are decimal rather than int, so fractional values such as 12.5 are kept
        /// as given. No range is enforced here, and the scale (0 to 1 or 0 to 100) is up to whoever
        /// assigns them.
        /// </summary>
        private decimal _oneDayOverduePercentage;
        private int _contractOneDayOverdueCount;
        private decimal _warningOverduePercentage;
        private int _contractWarningOverdueCount;
        private decimal _criticalOverduePercentage;
        private int _contractCriticalOverdueCount;

        #region Public Properties

        public int VesselCount
        {
            get => _vesselCount;
            // The lambda names the property in code, so renaming the property keeps the name
            // passed to Set in step. The field is passed by ref so that Set can update it.
            set => Set(() => VesselCount, ref _vesselCount, value);
        }

        public int CrewOnBoardCount
        {
            get => _crewOnBoardCount;
            set => Set(() => CrewOnBoardCount, ref _crewOnBoardCount, value);
        }

        public int CrewOnShoreCount
        {
            get => _crewOnShoreCount;
            set => Set(() => CrewOnShoreCount, ref _crewOnShoreCount, value);
        }

        public int CrewPlannedCount
        {
            get => _crewPlannedCount;
            set => Set(() => CrewPlannedCount, ref _crewPlannedCount, value);
        }

        public int CrewUnplannedCount
        {
            get => _crewUnplannedCount;
            set => Set(() => CrewUnplannedCount, ref _crewUnplannedCount, value);
        }

        public decimal OneDayOverduePercentage
        {
            get => _oneDayOverduePercentage;
            set => Set(() => OneDayOverduePercentage, ref _oneDayOverduePercentage, value);
        }

        public int ContractOneDayOverdueCount
        {
            get => _contractOneDayOverdueCount;
            set => Set(() => ContractOneDayOverdueCount, ref _contractOneDayOverdueCount, value);
        }

        public decimal WarningOverduePercentage
        {
            get => _warningOverduePercentage;
            set => Set(() => WarningOverduePercentage, ref _warningOverduePercentage, value);
        }

        public int ContractWarningOverdueCount
        {
            get => _contractWarningOverdueCount;
            set => Set(() => ContractWarningOverdueCount, ref _contractWarningOverdueCount, value);
        }

        public decimal CriticalOverduePercentage
        {
            get => _criticalOverduePercentage;
            set => Set(() => CriticalOverduePercentage, ref _criticalOverduePercentage, value);
        }

        public int ContractCriticalOverdueCount
        {
            get => _contractCriticalOverdueCount;
            set => Set(() => ContractCriticalOverdueCount, ref _contractCriticalOverdueCount, value);
        }

        #endregion
    }
}
