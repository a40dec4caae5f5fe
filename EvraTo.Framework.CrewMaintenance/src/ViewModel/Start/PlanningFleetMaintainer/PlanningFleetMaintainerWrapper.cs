/*
 * Wraps a Lookup entity as a scroll-list item, which lets planning fleets be listed by the side
 * list.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.PlanningFleetMaintainer
{
    public class PlanningFleetMaintainerWrapper : BaseScrollItem<Lookup>
    {
        #region Constructors
        public PlanningFleetMaintainerWrapper(Lookup entity) : base(entity)
        {
        }

        public PlanningFleetMaintainerWrapper()
        {
        }
        #endregion

    }
}
