/*
 * Wraps a Lookup entity as a BaseScrollItem, built from a given entity or through a parameterless
 * constructor.
 */
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data
{
    public class CrewContractWrapper : BaseScrollItem<Lookup>
    {
        public CrewContractWrapper(Lookup entity) : base(entity)
        {

        }

        public CrewContractWrapper()
        {

        }
    }
}
