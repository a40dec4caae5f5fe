/*
 * Wraps a Departments value and shows its description text, taken from GetDescription, for display
 * in lookups.
 */
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class UserTypeViewModel : BaseWrapper<Departments>
    {
        public string UserTypeDescription
        {
            get { return Entity.GetDescription(); }
        }
    }
}
