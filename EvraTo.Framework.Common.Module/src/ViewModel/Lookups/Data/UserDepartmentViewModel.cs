/*
 * Wraps a Departments value with a navigation context and exposes its description text for
 * display.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class UserDepartmentViewModel : BaseWrapper<Departments>
    {
        public UserDepartmentViewModel(Departments department, INavigationContext context)
            : base(department, context)
        {
        }

        /// <summary>
        /// Evaluated on each read by calling GetDescription on Entity.
        /// </summary>
        public string DepartmentDescription
        {
            get { return Entity.GetDescription(); }
        }
    }
}
