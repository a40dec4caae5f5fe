/*
 * Sets up the insurance maintainer list/detail screen. The base class receives two caption strings
 * and a resource icon. The two factory overrides supply the side list and the detail view model,
 * and each is built on this screen's navigation context.
 */
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Insurance.ViewModel.Start.InsuranceMaintainer
{
    public class InsuranceMaintainerStartViewModel : ListDetailViewModel<InsuranceMaintainerPreviewViewModel>
    {
        public InsuranceMaintainerStartViewModel()
        : base("Insurance Maintainer Details", "Insurance Maintainer Details", new ResourceIcon("InsuranceMaintainerGeometry"))
        {

        }
        protected override INavigationChild CreateDetail() =>
        new InsuranceMaintainerStartItemViewModel(NavigationContext);

        protected override INavigationChildCollection CreateSideList() =>
        new InsuranceMaintainerStartItemsViewModel(NavigationContext);

    }
}
