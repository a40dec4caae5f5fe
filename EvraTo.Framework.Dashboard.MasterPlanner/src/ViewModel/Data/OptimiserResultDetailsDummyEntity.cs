/*
 * Holds the figures for one planning cell in an optimiser result as bindable properties on a
 * BaseViewModel: its id, name, manager, vessel count and manning factor. Each setter hands its
 * backing field by reference to the inherited Set helper, together with a lambda naming the
 * property.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data
{
    public class OptimiserResultDetailsDummyEntity : BaseViewModel
    {
        #region Fields
        private int _vesselCount;
        private string _planningCellId;
        private string _planningCellName;
        /// <summary>
        /// The manning factor is a double with no range check here, while the vessel count is an
        /// int.
        /// </summary>
        private double _manningFactor;
        private string _managerName;
        #endregion

        #region Properties
        public int VesselCount
        {
            get => _vesselCount;
            set => Set(() => VesselCount, ref _vesselCount, value);
        }
        public string PlanningCellId
        {
            get => _planningCellId;
            set => Set(() => PlanningCellId, ref _planningCellId, value);
        }
        public string PlanningCellName
        {
            get => _planningCellName;
            set => Set(() => PlanningCellName, ref _planningCellName, value);
        }
        public double ManningFactor
        {
            get => _manningFactor;
            set => Set(() => ManningFactor, ref _manningFactor, value);
        }
        public string ManagerName
        {
            get => _managerName;
            set => Set(() => ManagerName, ref _managerName, value);
        }
        #endregion
    }
}
