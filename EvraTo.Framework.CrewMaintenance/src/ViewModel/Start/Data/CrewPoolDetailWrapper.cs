/*
 * Wraps a DummyCrewPoolDetail as a BaseScrollItem, either from a given entity or through an empty
 * parameterless constructor.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data
{
    public class CrewPoolDetailWrapper : BaseScrollItem<DummyCrewPoolDetail>
    {
        public CrewPoolDetailWrapper(DummyCrewPoolDetail entity) : base(entity)
        {
        }

        public CrewPoolDetailWrapper()
        {
        }
    }
}
