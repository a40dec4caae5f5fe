/*
 * Wraps a Lookup entity as a BaseScrollItem, either from a given entity or through an empty
 * parameterless constructor.
 */
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data
{
     public class ContractTemplateWrapper : BaseScrollItem<Lookup>
    {
        public ContractTemplateWrapper(Lookup entity) : base(entity)
        {

        }

        public ContractTemplateWrapper()
        {

        }
    }
}
