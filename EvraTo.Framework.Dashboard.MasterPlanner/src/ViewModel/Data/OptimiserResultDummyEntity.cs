/*
 * Wraps a DummyLastRunSummaryEntity as a BaseScrollItem. One constructor hands the entity to the
 * base, and the other relies on the base's parameterless constructor.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data
{
    public class OptimiserResultDummyEntity : BaseScrollItem<DummyLastRunSummaryEntity>
    {
        #region Constructor
        public OptimiserResultDummyEntity(DummyLastRunSummaryEntity entity) : base(entity)
        {
        }

        public OptimiserResultDummyEntity()
        {
        }
        #endregion
    }
}
