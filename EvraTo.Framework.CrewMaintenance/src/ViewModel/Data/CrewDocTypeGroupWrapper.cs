/*
 * Wraps a Lookup as a scroll item through BaseScrollItem, with constructors for an existing Lookup
 * or none.
 */
using System.Linq;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Data
{
    public class CrewDocTypeGroupWrapper : BaseScrollItem<EvraTo.DataServices.Shared.Contracts.Common.Lookup>
    {
        public CrewDocTypeGroupWrapper(EvraTo.DataServices.Shared.Contracts.Common.Lookup entity) : base(entity)
        {

        }

        public CrewDocTypeGroupWrapper() : base()
        {

        }
    }

}
