/*
 * Holds one per-vessel row of an optimiser result for a planning cell as bindable properties on a
 * BaseViewModel. The row covers counts, proposed cost figures and a manning factor. Every setter
 * passes its backing field by reference to the inherited Set helper, with a lambda naming the
 * property, rather than assigning the field itself.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data
{
    public class OptimiserResultPlanningCellDetailsDummyEntity : BaseViewModel
    {
        #region Fields
        private string _vesselName;
        private int _unplannedBerthCount;
        /// <summary>
        /// Reliever and recruitment counts are stored as double, unlike the int
        /// UnplannedBerthCount, so they can hold fractional values.
        /// </summary>
        private double _relieverCount;
        private double _recruitmentCount;
        private double _proposedWageValue;
        private double _proposedTravelValue;
        /// <summary>
        /// The four proposed values are plain doubles with no unit or range check in this class, so
        /// any value, including a negative one, is stored as given.
        /// </summary>
        private double _proposedRecruitmentValue;
        private double _proposedEscalationValue;
        private double _manningFactor;
        #endregion

        #region Properties
        public string VesselName
        {
            get => _vesselName;
            set => Set(() => VesselName, ref _vesselName, value);
        }
        public int UnplannedBerthCount
        {
            get => _unplannedBerthCount;
            set => Set(() => UnplannedBerthCount, ref _unplannedBerthCount, value);
        }
        public double RelieverCount
        {
            get => _relieverCount;
            set => Set(() => RelieverCount, ref _relieverCount, value);
        }
        public double RecruitmentCount
        {
            get => _recruitmentCount;
            set => Set(() => RecruitmentCount, ref _recruitmentCount, value);
        }
        public double ProposedWageValue
        {
            get => _proposedWageValue;
            set => Set(() => ProposedWageValue, ref _proposedWageValue, value);
        }
        public double ProposedTravelValue
        {
            get => _proposedTravelValue;
            set => Set(() => ProposedTravelValue, ref _proposedTravelValue, value);
        }
        public double ProposedRecruitmentValue
        {
            get => _proposedRecruitmentValue;
            set => Set(() => ProposedRecruitmentValue, ref _proposedRecruitmentValue, value);
        }
        public double ProposedEscalationValue
        {
            get => _proposedEscalationValue;
            set => Set(() => ProposedEscalationValue, ref _proposedEscalationValue, value);
        }
        public double ManningFactor
        {
            get => _manningFactor;
            set => Set(() => ManningFactor, ref _manningFactor, value);
        }
        #endregion
    }
}
