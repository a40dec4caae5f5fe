/*
 * Wraps a CompanyTypeEnum value and shows its description text, taken from GetDescription, for
 * display in lookups.
 */
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class CompanyTypeViewModel : BaseWrapper<CompanyTypeEnum>
    {
        public CompanyTypeViewModel(CompanyTypeEnum entity, Services.INavigationContext navigationContext)
            : base(entity, navigationContext)
        {
        }

        public string CompanyTypeDescription
        {
            get { return Entity.GetDescription(); }
        }
    }
}
